using UnityEngine;

/// <summary>
/// Pins this object to one fixed world rotation, whatever its parent does.
/// </summary>
public class player_shadow_plane : MonoBehaviour {

  private Vector3 startposs ;
  

	// Use this for initialization
	void Start () {
   
	  startposs= new Vector3(270, 229.2384f, 0);
	
	}
	
	// Update is called once per frame
	void Update () {
	 
	  // Reapplied every frame, so any other rotation is overwritten.
	  transform.eulerAngles = startposs;
	
	}
    

  
}
