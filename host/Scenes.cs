// The scene list: Unity's scenes are not written, so for each scene this names the objects that the scene
// file would hold, by path, and the game's scripts on them, and sets the few fields the editor would set.
// The scripts look up or make the rest of their children themselves. Objects are built inactive and then
// switched on, so every script of the scene exists before the first Awake, as when Unity loads a scene.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>Build order: index 0 is the first scene, as in Unity's build settings.</summary>
	public static readonly string[] Levels = { "start", "server_set_check", "preload", "menu", "game_menu", "FarmMap", "TrenningZone" };

	const string IM = "UIRoot/InterfaseManager/";

	static readonly Dictionary<string, string[]> list = new Dictionary<string, string[]>
	{
		{ "start", new[] { "DownloadObb:DownloadObbExample" } },
		{ "server_set_check", new[] { "pnl_Server_List:pnl_Server_List", "pnl_No_Validator:pnl_No_Validator" } },
		{ "preload", new[] { "ServerInit:ServerInit", "preLoader:preLoader" } },
		{ "menu", new[] { "Menu:pnl_Menu", "Menu/WaitPanel:pnl_Wait_Panel", "Menu/RegistrPanel:pnl_Registr_Panel", "Menu/RecoverPanel:pnl_Recover_Panel" } },
		{ "game_menu", new[] { "UIRoot/InterfaseManager:InterfaseManager", IM + "Left_Menu:pnl_LeftMenu", IM + "Information:pnl_Information",
			IM + "Chat:pnl_Chat", IM + "PlayerList:pnl_Players", IM + "Barracks:pnl_Barracks", IM + "Map:pnl_Map", IM + "Shop:pnl_Shop",
			IM + "AddSkill:pnl_Add_Skills", IM + "ItemCount:pnl_ItemCount", IM + "AddSkillPopUp:pnl_Add_Skill_PopUp",
			IM + "PlayerOnServerDetals:pnl_Chars_Detals", IM + "PushMsg:pnl_PushMsg", IM + "MinusWSkill:pnl_MinusWSkill",
			IM + "BattleMenu:pnl_Battle_Menu", IM + "BattleMenu/BGPopUp:pnl_FindBattle_PopUp", IM + "Upgrade:pnl_Upgrade", IM + "Rating:pnl_Rating",
			IM + "OffMenu:pnl_Off_Menu", IM + "Settings:pnl_Settings", IM + "AdminMessagesPopap:pnl_Admin_Msg", IM + "Friends:pnl_Friends",
			IM + "FrendPopUp:pnl_Friend_Pop_UP", IM + "Web:pnl_Web_Pay", IM + "HelpTopic:pnl_Help", IM + "FarmBattlePopup:pnl_Farm_Battle_Popup",
			IM + "BinusCode:pnl_Bonus_Code", IM + "MailSystem:pnl_Mail_Menu" } },
		{ "FarmMap", new[] { "UIRoot/FarmInterfase:FarmInterfase" } },
		{ "battle", new[] { "world", "MapManager:MapManager_v2,ControlManager", "TORDATEC:TORDATEC_Main", "UIRoot/MainInterfase:MainInterfase" } },
	};

	public static void Install()
	{
		EngineLoop.levels = Levels;
		EngineLoop.SceneBuilder = Build;
	}

	/// <summary>Builds a scene's objects; a name the list does not hold is a battle map, loaded by the name the server gives.</summary>
	public static void Build(string scene)
	{
		string[] spec;
		if (!list.TryGetValue(scene, out spec)) spec = list["battle"];
		List<GameObject> roots = new List<GameObject>();
		GameObject cam = Root("Main Camera", roots);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		GameObject gui = Root("GUICamera", roots);
		gui.AddComponent<Camera>();
		gui.AddComponent<UICamera>();
		foreach (string entry in spec)
		{
			string[] parts = entry.Split(':');
			GameObject go = At(parts[0], roots);
			if (parts.Length > 1)
				foreach (string script in parts[1].Split(','))
					if (go.AddComponent(script) == null) throw new InvalidOperationException("no script " + script);
		}
		if (scene == "server_set_check")
			Root("pnl_No_Validator", roots).GetComponent<pnl_No_Validator>().t_s_list = Root("pnl_Server_List", roots).transform;
		if (scene == "menu")
			At("Menu/PassCheckbox", roots).AddComponent<UICheckbox>().startsChecked = false;
		Func<string, GameObject> at = p => At(p, roots);
		Lobby(scene, at);
		Shop(scene, at);
		Barracks(scene, at);
		Battle(scene, at);
		Farm(scene, at);
		foreach (GameObject go in roots) go.SetActive(true);
	}

	// Each part of the game adds the objects and editor-set fields its jobs need (Scenes.*.cs); at(PATH)
	// gives the object at PATH in the scene being built, made (inactive until the scene starts) if missing.
	static partial void Lobby(string scene, Func<string, GameObject> at);
	static partial void Shop(string scene, Func<string, GameObject> at);
	static partial void Barracks(string scene, Func<string, GameObject> at);
	static partial void Battle(string scene, Func<string, GameObject> at);
	static partial void Farm(string scene, Func<string, GameObject> at);

	static GameObject At(string path, List<GameObject> roots)
	{
		string[] parts = path.Split(new[] { '/' }, 2);
		GameObject go = Root(parts[0], roots);
		return parts.Length > 1 ? go.transform.FindChild(parts[1]).gameObject : go;
	}

	static GameObject Root(string name, List<GameObject> roots)
	{
		GameObject go = roots.Find(r => r.name == name);
		if (go != null) return go;
		go = new GameObject(name);
		go.SetActive(false);
		roots.Add(go);
		return go;
	}
}
