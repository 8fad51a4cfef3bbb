/*
 * Turns off the scene object named FX, if present, at start.
 */
using UnityEngine;

public class pnl_FX_Enable : MonoBehaviour {


	void Start () {

		GameObject fxobj = GameObject.Find ("FX");

		if(fxobj != null) {
			fxobj.SetActive(false);
		}

	
	}
	

}
