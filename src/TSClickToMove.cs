using UnityEngine;

/// <summary>
/// Sample click-to-move implementation. Usually used for ARPGs.
/// </summary>

[AddComponentMenu( "FOW Example/Click To Move" )]
public class TSClickToMove : MonoBehaviour
{
	/// <summary>
	/// Layer mask used for raycasting.
	/// </summary>

	public LayerMask layerMask = 1 << 0;

	/// <summary>
	/// Key that must be pressed to initiate the move action.
	/// </summary>

	public KeyCode keyCode = KeyCode.Mouse1;

	/// <summary>
	/// Cached transform.
	/// </summary>

	Transform mTrans;

	/// <summary>
	/// Target destination.
	/// </summary>

	Vector3 mTarget;

	/// <summary>
	/// Mouse press position.
	/// </summary>

	Vector2 mMousePress;

	void Start ()
	{
		mTrans = transform;
		mTarget = mTrans.position;
	}

	void Update ()
	{
		if ( Input.GetKeyDown( keyCode ) )
        {
            mMousePress = Input.mousePosition;
        }

		if ( Input.GetKeyUp( keyCode ) )
		{
			// A press and release more than 5 pixels apart counts as a drag and sets no target.
			if ( Vector2.Distance( Input.mousePosition, mMousePress ) > 5f )
            {
                return;
            }

			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay( Input.mousePosition );

			// Only hits within 300 units on layerMask count; a miss keeps the previous target.
			if ( Physics.Raycast( ray, out hit, 300f, layerMask ) )
            {
                mTarget = hit.point;
            }
		}

		Vector3 pos = mTrans.position;

		float dist = Vector3.Distance( pos, mTarget );

		if ( dist > 0.001f )
		{
			// Moves at 10 units per second, independent of frame rate.
			pos = Vector3.MoveTowards( pos, mTarget, 10f * Time.deltaTime );

			// Snaps height to the active terrain. This needs a Terrain in the scene, or it throws.
			pos.y = Terrain.activeTerrain.SampleHeight( pos );

			mTrans.position = pos;
		}
	}
}
