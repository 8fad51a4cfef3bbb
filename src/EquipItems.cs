using UnityEngine;

/// <summary>
/// Script attached to the button or object that resets all equipment.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	/// <summary>
	/// List of items to equip.
	/// </summary>

	public int[] itemIDs;

	void Start ()
	{
		// With no IDs nothing is equipped, but the component is still removed afterwards.
		if (itemIDs != null && itemIDs.Length > 0)
		{
			// Get the equipment chain of objects
			InvEquipment equip = GetComponent<InvEquipment>();
			// The component is created when missing, so equipping always has a target.
			if (equip == null) equip = gameObject.AddComponent<InvEquipment>();

			// Integer Random.Range excludes the upper bound, so qualities 0 to 11 are drawn.
			const int maxQuality = 12;

			// Equip all items
			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int id = itemIDs[i];
				InvBaseItem baseItem = InvDatabase.FindByID(id);

				if (baseItem != null)
				{
					InvGameItem gameItem = new InvGameItem(id, baseItem);
					gameItem.quality = (InvGameItem.Quality)Random.Range(0, maxQuality); // Assign a random quality
					gameItem.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel); // Random item level
					equip.Equip(gameItem);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + id);
			}
		}

		// Remove this script as it's no longer needed
		Destroy(this);
	}
}
