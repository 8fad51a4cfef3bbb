using UnityEngine;
using System;
using Manager;
using Models;

/// <summary>
/// One item row of the upgrade panel (prefab "Upgrade_Item"), in the list of free items and in the
/// chosen soldier's list. index is the item's position in the player's allPlayerItems. A click
/// chooses the item for the upgrade (pnl_Upgrade.SetCurenItemUpgrade, which shows its upgrade
/// table and the buy buttons); the row is drawn highlighted while it is the chosen one
/// (pnl_Upgrade.ChecID).
/// </summary>
public class pnl_Upgrade_Item : MonoBehaviour
{
	private BasicControl b_set;
	private UILabel l_name;
	private UILabel l_count;
	private UISprite s_img;
	private UISprite s_bg;

	private mdl_Inventory_Item item;
	private int index = -1;

	void Awake()
	{
		b_set = (BasicControl)GetComponent("BasicControl");
		b_set.addEventListener("button_click", ButtonClickHandler);

		l_name = (UILabel)transform.FindChild("Label").GetComponent("UILabel");
		l_name.gameObject.AddComponent<FontResizer>();
		l_count = (UILabel)transform.FindChild("L_Count").GetComponent("UILabel");
		l_count.gameObject.AddComponent<FontResizer>();

		s_img = (UISprite)transform.FindChild("img").GetComponent("UISprite");
		s_img.gameObject.AddComponent<FontResizer>().Init(true);
		s_bg = (UISprite)transform.FindChild("Background").GetComponent("UISprite");
	}

	public void Init(mdl_Inventory_Item item, int index)
	{
		this.item = item;
		this.index = index;

		mdl_Item it = ItemManager.GetItem(item.id);
		l_name.text = it.show_name + ItemManager.GetItemStatus(it.up_type);
		l_count.text = (item.amount > 1) ? item.amount.ToString() : string.Empty;
		s_img.spriteName = it.img;
		s_bg.spriteName = ItemManager.GetMKBg(it);
	}

	private void ButtonClickHandler(object target, EventArgs args)
	{
		if (target == b_set && item != null)
		{
			InterfaseManager.t_Upgrade.GetComponent<pnl_Upgrade>().SetCurenItemUpgrade(item.id, index);
		}
	}

	void Update()
	{
		if (item != null && pnl_Upgrade.ChecID == index)
		{
			s_bg.color = new Color(1, 0, 0, 1);
		}
		else
		{
			s_bg.color = new Color(1, 1, 1, 1);
		}
	}
}
