// Stand-in for NGUI's inventory example InvEquipment (NGUI plug-in): a character's equipment. It uses the
// InvAttachmentPoint example script that src/ holds, so, as in Unity's single script assembly, it is
// compiled with the game's scripts (src/Game.csproj), not with the other stand-ins.
using UnityEngine;

public class InvEquipment : MonoBehaviour
{
	InvGameItem[] mItems;
	InvAttachmentPoint[] mAttachments;

	/// <summary>Puts the item in its slot and returns what was there, or the item itself when it does not fit.</summary>
	public InvGameItem Replace (InvBaseItem.Slot slot, InvGameItem item)
	{
		InvBaseItem baseItem = (item != null) ? item.baseItem : null;
		if (slot == InvBaseItem.Slot.None)
		{
			if (item != null) Debug.LogWarning("Can't equip \"" + item.name + "\" because it doesn't specify an item slot");
			return item;
		}
		if (baseItem != null && baseItem.slot != slot) return item;
		if (mItems == null) mItems = new InvGameItem[(int)InvBaseItem.Slot._LastDoNotUse];
		InvGameItem prev = mItems[(int)slot - 1];
		mItems[(int)slot - 1] = item;
		if (mAttachments == null) mAttachments = GetComponentsInChildren<InvAttachmentPoint>();
		foreach (InvAttachmentPoint ip in mAttachments)
			if (ip.slot == slot) ip.Attach(baseItem != null ? baseItem.attachment : null);
		return prev;
	}

	public InvGameItem Equip (InvGameItem item)
	{
		if (item == null) return null;
		if (item.baseItem != null) return Replace(item.baseItem.slot, item);
		Debug.LogWarning("Can't resolve the item ID of " + item.baseItemID);
		return item;
	}

	public InvGameItem GetItem (InvBaseItem.Slot slot)
	{
		int index = (int)slot - 1;
		return (slot != InvBaseItem.Slot.None && mItems != null && index < mItems.Length) ? mItems[index] : null;
	}
}
