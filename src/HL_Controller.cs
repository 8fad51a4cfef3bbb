using UnityEngine;

public class HL_Controller : MonoBehaviour {

	HighlightableObject ho;
	public int status;

	// Use this for initialization
	void Start () {
		ho = transform.GetComponent<HighlightableObject> ();
	}
	
	// Update is called once per frame
	void Update () {
		// This runs every frame: status 1 gives red, and anything else gives a transparent
		// highlight.
		if (status == 1) {
			ho.On(Color.red);
		} else {
			ho.On(new Color(1,1,1,0));
		}

	}

}
