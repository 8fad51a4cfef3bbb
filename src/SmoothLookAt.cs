using UnityEngine;

public class SmoothLookAt : MonoBehaviour {

	public Transform target;
	public float damping = 6.0f;
	public bool smooth = true;


	void Start () {
		// Make the rigid body not change rotation
		smooth = false;
		if (rigidbody)
			rigidbody.freezeRotation = true;
	}
	
	/// <summary>
	/// LateUpdate lets the facing use positions after this frame's movement.
	/// </summary>
	void LateUpdate () {
		if (target) {
			if (smooth) {
				// Look at and dampen the rotation
				Quaternion rotation = Quaternion.LookRotation(target.position - transform.position);
				transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * damping);
			}
			else {
				// Just lookat
				transform.LookAt(target);
			}
		}
	}
}
