using UnityEngine;

/// <summary>
/// Camera rig ("cameraTrg", the camera is its child). A drag with the left or middle button moves
/// the rig over the ground while isMove is set ("cam_move"), and turns it round its vertical axis
/// when isMove is clear ("cam_around"). When traget is set the rig glides to it and lets it go.
/// </summary>
public class cameraTouchMove : MonoBehaviour {

	/// <summary>
	/// true: a drag pans the rig; false: a drag turns it. Switched by the battle and farm screens.
	/// </summary>
	public static bool isMove = true;
	/// <summary>
	/// Object to glide to; cleared once the rig stands over it.
	/// </summary>
	public static GameObject traget;

	public float moveSpeed = 0.02f;
	public float turnSpeed = 0.25f;
	public float glideSpeed = 5f;

	private bool isDrag = false;
	private Vector3 lastMouse;

	public void SetTarget(GameObject g){
		traget = g;
	}

	void Update () {
		if(Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(2)){
			// A press that starts on the interface does not drag the camera.
			isDrag = !UICameraCheck.isUI;
			lastMouse = Input.mousePosition;
		}
		if(Input.GetMouseButtonUp(0) || Input.GetMouseButtonUp(2)){
			isDrag = false;
		}

		if(isDrag){
			Vector3 delta = Input.mousePosition - lastMouse;
			lastMouse = Input.mousePosition;
			if(delta != Vector3.zero){
				// Any drag by hand cancels a glide in progress.
				traget = null;
				if(isMove){
					// The ground follows the pointer: dragging right moves the rig left, relative
					// to the way the rig faces.
					Vector3 right = transform.right;
					Vector3 forward = new Vector3(transform.forward.x, 0f, transform.forward.z);
					if(forward != Vector3.zero) forward = forward.normalized;
					right = new Vector3(right.x, 0f, right.z);
					transform.position -= (right * delta.x + forward * delta.y) * moveSpeed;
				}else{
					transform.Rotate(0f, delta.x * turnSpeed, 0f);
				}
			}
		}

		if(traget != null){
			Vector3 to = new Vector3(traget.transform.position.x, transform.position.y, traget.transform.position.z);
			transform.position = Vector3.Lerp(transform.position, to, Time.deltaTime * glideSpeed);
			if(Vector3.Distance(transform.position, to) < 0.05f){
				transform.position = to;
				traget = null;
			}
		}
	}
}
