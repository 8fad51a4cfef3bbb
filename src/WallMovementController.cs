/*
 * Swings the object along a sine around its starting position on the selected axes, each by its
 * amplitude component.
 */
using UnityEngine;

public class WallMovementController : MonoBehaviour {

    public Vector3 amplitude = Vector3.one;
    public bool moveX;
    public bool moveY;
    public bool moveZ;

    Transform tr;
    float counter;
    Vector3 initialOffsets;

	// Use this for initialization
	void Awake () {
        tr = this.GetComponent<Transform>();
        initialOffsets = tr.position;
        counter = 0;
	}
	
	// Update is called once per frame
	void Update () {
        // At 1.2 radians per second one swing cycle takes about 5.2 seconds.
        counter += Time.deltaTime * 1.2f;
        Vector3 temp = new Vector3(
            moveX ? initialOffsets.x + amplitude.x * Mathf.Sin(counter) : initialOffsets.x, 
            moveY ? initialOffsets.y + amplitude.y * Mathf.Sin(counter) : initialOffsets.y, 
            moveZ ? initialOffsets.z + amplitude.z * Mathf.Sin(counter) : initialOffsets.z
        );
        // Position is overwritten every frame, so other changes to it do not persist.
        tr.position = temp;
	}
}
