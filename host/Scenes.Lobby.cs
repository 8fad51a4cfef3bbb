// The lobby's ("game_menu") objects and editor-set fields that its jobs need: the info bar's popups, the online
// list's find input, and the battle menu's main buttons, which hold the fonts the lobby's lists use.
using System;
using UnityEngine;

public static partial class Scenes
{
	static partial void Lobby(string scene, Func<string, GameObject> at)
	{
		if (scene != "game_menu") return;
		at(IM + "Information/InfoPopUp").AddComponent<pnl_Info_Msg>().check = at(IM + "Information/InfoPopUp/Check").transform;
		at(IM + "PlayerList").GetComponent<pnl_Players>().text_Label = at(IM + "PlayerList/Input").AddComponent<UIInput>();
		pnl_Battle_Menu_Main_Button b = at(IM + "BattleMenu/mainScreen/MainButtons").AddComponent<pnl_Battle_Menu_Main_Button>();
		Func<string, UIFont> font = n => at(IM + "BattleMenu/mainScreen/MainButtons/" + n).AddComponent<UIFont>();
		b.helios_16 = font("helios_16"); b.helios_18b = font("helios_18b"); b.helios_22 = font("helios_22"); b.helios_25b = font("helios_25b");
	}
}
