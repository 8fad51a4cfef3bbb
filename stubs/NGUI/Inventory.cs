// Stand-in for NGUI's inventory example (NGUI plug-in examples): item definitions (InvBaseItem) grouped in
// databases (InvDatabase), item instances (InvGameItem), and the
// slots that show and swap items (UIItemSlot, UIItemStorage). src/ holds the rest of the example.
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class InvBaseItem
{
	public enum Slot { None, Weapon, Shield, Body, Shoulders, Bracers, Boots, Trinket, _LastDoNotUse }

	public int id16;
	public string name;
	public Slot slot = Slot.None;
	public int minItemLevel = 1;
	public int maxItemLevel = 50;
	public GameObject attachment;
}

[System.Serializable]
public class InvGameItem
{
	public enum Quality { Broken, Cursed, Damaged, Worn, Sturdy, Polished, Improved, Crafted, Superior, Enchanted, Epic, Legendary, _LastDoNotUse }

	public Quality quality = Quality.Sturdy;
	public int itemLevel = 1;
	int mBaseItemID;
	InvBaseItem mBaseItem;

	public InvGameItem (int id, InvBaseItem bi) { mBaseItemID = id; mBaseItem = bi; }

	public int baseItemID { get { return mBaseItemID; } }
	public InvBaseItem baseItem { get { return mBaseItem ?? (mBaseItem = InvDatabase.FindByID(mBaseItemID)); } }
	public string name { get { return baseItem == null ? null : quality + " " + baseItem.name; } }
}

public class InvDatabase : MonoBehaviour
{
	static readonly List<InvDatabase> mActive = new List<InvDatabase>();

	public int databaseID;
	public List<InvBaseItem> items = new List<InvBaseItem>();

	/// <summary>The active databases.</summary>
	static public InvDatabase[] list { get { return mActive.ToArray(); } }

	void OnEnable () { mActive.Add(this); }
	void OnDisable () { mActive.Remove(this); }

	/// <summary>An item by its full ID: database ID in the high 16 bits, item ID in the low 16.</summary>
	static public InvBaseItem FindByID (int id32)
	{
		foreach (InvDatabase db in mActive)
			if (db.databaseID == (id32 >> 16))
				foreach (InvBaseItem item in db.items) if (item.id16 == (id32 & 0xFFFF)) return item;
		return null;
	}
}


public class UIItemStorage : MonoBehaviour
{
	public int maxItemCount = 8;
	List<InvGameItem> mItems = new List<InvGameItem>();

	public List<InvGameItem> items { get { while (mItems.Count < maxItemCount) mItems.Add(null); return mItems; } }

	public InvGameItem GetItem (int slot) { return (slot < items.Count) ? mItems[slot] : null; }

	/// <summary>Stores the item in the slot and returns what was there; out of range, the item comes back.</summary>
	public InvGameItem Replace (int slot, InvGameItem item)
	{
		if (slot >= items.Count) return item;
		InvGameItem prev = mItems[slot];
		mItems[slot] = item;
		return prev;
	}
}

/// <summary>A slot showing an item. A click picks its item up, or puts down the held one (swapping);
/// dropping a dragged slot onto it does the same.</summary>
public abstract class UIItemSlot : MonoBehaviour
{
	static InvGameItem mDraggedItem;

	abstract protected InvGameItem observedItem { get; }
	abstract protected InvGameItem Replace (InvGameItem item);

	void OnClick ()
	{
		if (mDraggedItem != null) OnDrop(null);
		else if (observedItem != null) mDraggedItem = Replace(null);
	}

	void OnDrag (Vector2 delta)
	{
		if (mDraggedItem == null && observedItem != null) mDraggedItem = Replace(null);
	}

	void OnDrop (GameObject go)
	{
		mDraggedItem = Replace(mDraggedItem);
	}
}
