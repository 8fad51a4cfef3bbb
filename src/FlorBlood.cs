using UnityEngine;

public class FlorBlood : MonoBehaviour {

	// Use this for initialization
	void Start () {
		transform.localScale = new Vector3(0,0,0);
	}
	
	// Update is called once per frame
	void Update () {
		// The Lerp toward 2 never reaches it. Fading starts past 1.5, and the object is destroyed
		// once alpha drops below 0.1.
		transform.localScale = Vector3.Lerp(transform.localScale,new Vector3(2,2,2),Time.deltaTime*0.4f);
		if(transform.localScale.x>1.5f){
			renderer.material.color = Color.Lerp(renderer.material.color,new Color(1,1,1,0),Time.deltaTime*0.6f);
		}
		if(renderer.material.color.a<0.1f){
			Destroy(gameObject);	
		}
	}
}
