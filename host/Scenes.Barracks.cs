// The barracks' ("game_menu") objects and editor-set fields that its jobs need: the soldier list's scrollbar,
// the tagged colliders of the storage, bag and hand/head/body/legs grids that a dragged item drops on, the
// stat skill buttons (started before the panel fills them) and the character card, whose heal asks through
// the lobby's shared popup.
using System;
using UnityEngine;

public static partial class Scenes
{
	static partial void Barracks(string scene, Func<string, GameObject> at)
	{
		if (scene != "game_menu") return;
		const string B = IM + "Barracks/";
		at(IM + "Barracks").GetComponent<pnl_Barracks>().char_slide = at(B + "Charachter/CharScrollBar").AddComponent<UIScrollBar>();
		foreach (string[] g in new[] { new[] { "AllItem/AllItemPanel/AllItemGrid", "gred" }, new[] { "SelectCharItems/CharItemPanel/CurentCharItemGrid", "inventory" },
			new[] { "Charachter/l_hend_grid", "l_hend" }, new[] { "Charachter/r_hend_grid", "r_hend" }, new[] { "Charachter/b_head", "b_head" },
			new[] { "Charachter/b_body", "b_body" }, new[] { "Charachter/b_legs", "b_legs" } })
		{
			GameObject grid = at(B + g[0]);
			grid.tag = g[1];
			grid.AddComponent<BoxCollider>();
		}
		for (int i = 1; i <= 9; i++) at(IM + "AddSkill/B_Plus_h" + i).AddComponent<pnl_Add_Skill_Button>();
		at(B + "About").AddComponent<pnl_About>().t_Trenning_PopUp = at(IM + "BattleMenu/TrenningPopUp").transform;
	}
}
