using UnityEngine;

/// <summary>
/// This script instantiates and parents the specified game object to it's position.
/// Very useful for attaching weapons of different shapes to melee units (for example),
/// without resorting to messy scripted logic.
/// </summary>

[AddComponentMenu("NGUI/Examples/Item Attachment Point")]
public class InvAttachmentPoint : MonoBehaviour
{
	/// <summary>
	/// Equipment slot where the item will be attached once it gets equipped.
	/// </summary>

	public InvBaseItem.Slot slot;
	
	GameObject mPrefab;
	GameObject mChild;

	/// <summary>
	/// Attach the specified prefab to this attachment point. The prefab will be instantiated immediately,
	/// or if there is an existing object already attached it will be swapped out.
	/// </summary>

	public GameObject Attach (GameObject prefab)
	{
		// Passing the same prefab again keeps the existing child instead of spawning a new one.
		if (mPrefab != prefab)
		{
			mPrefab = prefab;

			// If a child object already exists, destroy it
			if (mChild != null) Destroy(mChild);

			// A null prefab only clears the point.
			if (mPrefab != null)
			{
				Transform t = transform;

				// Create the item and extract the inventory data
				mChild = Instantiate(mPrefab, t.position, t.rotation) as GameObject;

				// The game item must use identity rotation and full scale to be displayed correctly
				Transform ct = mChild.transform;
				// The child is parented after spawning, then its local values are reset. This
				// keeps it exactly on the point with its own rotation and scale, whatever the
				// point's transform.
				ct.parent = t;
				ct.localPosition = Vector3.zero;
				ct.localRotation = Quaternion.identity;
				ct.localScale = Vector3.one;
			}
		}
		return mChild;
	}
}
