/*
 * Spins the object each frame by rx, ry and rz degrees per second around its local axes.
 */
using UnityEngine;

public class RotateAll : MonoBehaviour {

	public Vector3 Pivot;
	public int rx,ry,rz;
	
	void Start () {
	}
	
	void Update () {
		transform.Rotate(rx* Time.deltaTime,ry*Time.deltaTime,rz*Time.deltaTime);
	}
}
