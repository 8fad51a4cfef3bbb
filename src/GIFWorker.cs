using UnityEngine;

/// <summary>
/// Both callbacks are empty, so it does no work at runtime.
/// </summary>
public class GIFWorker : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
