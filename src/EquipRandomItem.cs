using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Script attached to the button or object that creates and equips a random item.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;

		// All database items (they are defined in InvDatabase prefab)
		List<InvBaseItem> items = InvDatabase.list[0].items;

		// Random.Range(0, 0) returns 0, which would index past the end of an empty list.
		if (items.Count == 0) return;

		// Integer Random.Range excludes the maximum, so quality ends up between 0 and 11.
		const int maxQuality = 12;

		// Choose a random item index
		int itemIndex = Random.Range(0, items.Count);

		// Get the database items that corresponds to this item index
		InvBaseItem baseItem = items[itemIndex];

		// Create a new item
		InvGameItem newItem = new InvGameItem(itemIndex, baseItem);

		// Assign a random quality and a random item level
		newItem.quality = (InvGameItem.Quality)Random.Range(0, maxQuality);
		newItem.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);

		// Replace item
		equipment.Equip(newItem);
	}
}
