// The battle part of the scene list: the battle menu's buttons in the lobby; on a battle map (and the
// training zone) the spawn markers and camera rig the map scripts look for, and the prefabs they load
// (Resources gives blank ones): the fighter Pref/Player3, the grid cell Pref/CellModel, the drop box;
// the HUD's panels the scene holds; in the training zone the training targets.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	static partial void Battle(string scene, Func<string, GameObject> at)
	{
		if (scene == "game_menu")
		{
			const string BM = IM + "BattleMenu/";
			at(BM + "TrenningMenu/B_B_99x99").AddComponent<pnl_button_trnning>();
			at(IM + "BattleMenu").GetComponent<pnl_Battle_Menu>().t_Trenning_PopUp = at(BM + "TrenningPopUp").transform;
			at(BM + "TrenningPopUp").AddComponent<pnl_Trenning_PopUp>().transform.localPosition = new Vector3(10000f, 0f, -480f);
			foreach (int mode in new[] { 11, 22, 33, 44, 1212, 2222, 3232, 1414, 3131 })
				at(BM + "StatCounters/c_" + mode).AddComponent<pnl_Battle_Stat_Counetr>().game_type = mode;
			return;
		}
		if (list.ContainsKey(scene)) return;
		// The grid's size, set per map scene in the editor: a map's name is Map_W_H.
		string[] wh = scene.Split('_');
		if (wh[0] == "Map") at("TORDATEC").GetComponent<TORDATEC.TORDATEC_Main>().Map = new[] { int.Parse(wh[1]), int.Parse(wh[2]) };
		// Spawn markers (used by fighters with no cell yet): red in one corner, blue in the other.
		for (int i = 0; i < 4; i++)
		{
			Marker(at("world/redtr" + i), "redtr", new Vector3(2 + i, 0, 2));
			Marker(at("world/bluetr" + i), "bluetr", new Vector3(27 - i, 0, 27));
		}
		at("cameraTrg").AddComponent<cameraTouchMove>();
		at("UIRoot/MainInterfase/CharPanel").AddComponent<pnl_Char_Panel>();
		at("UIRoot/MainInterfase/BattleChat").AddComponent<pnl_Battle_Chat>();
		at("UIRoot/MainInterfase/Awards").AddComponent<pnl_Awards>();
		at("UIRoot/MainInterfase/Awards/AwardsPercent").AddComponent<pnl_Awards_Percent>();
		at("UIRoot/MainInterfase/OffMenu").AddComponent<pnl_Menu_Btl>();
		for (int i = 1; i <= 4; i++) at("UIRoot/MainInterfase/CharPanel/b_t" + i).AddComponent<ButtonWork2>();
		// The in-battle inventory grid: a medkit dropped on it heals (pnl_Item_InBattle reads the tag).
		GameObject inv = at("UIRoot/MainInterfase/Inventar/InventarPnl/inventarGrid");
		inv.tag = "inventory";
		inv.AddComponent<BoxCollider>();
		// The opened drop's grid: items dropped on it, or taken from it, go through the count panel.
		GameObject drop = at("UIRoot/MainInterfase/Drop/outGrid");
		drop.tag = "out";
		drop.AddComponent<BoxCollider>();
		at("UIRoot/MainInterfase/ItemCount").AddComponent<pnl_Item_Count_In_Btl>();
		// Tips for new players while walking is blocked, the help overlay (b_help), the minimap with a
		// marker (a blank prefab) for each fighter.
		at("UIRoot/MainInterfase/Tips").AddComponent<pnl_Tips>();
		at("UIRoot/MainInterfase/HelpTutorial").AddComponent<pnl_Help_Tutorial>();
		at("UIRoot/MainInterfase/MiniMap").AddComponent<battle_map>().mapPly = Resources.Load<GameObject>("Pref/MiniMapPlayer");
		Prefabs();
		if (scene != "TrenningZone") return;
		// The training targets: tagged, on a cell (its contact gives the target its cellID), listed in
		// target_list by t_id, each with its life bar.
		MapManager_v2 mm = at("MapManager").GetComponent<MapManager_v2>();
		Vector3[] spots = { new Vector3(10, 0, 10), new Vector3(12, 0, 8), new Vector3(8, 0, 12) };
		for (int i = 0; i < spots.Length; i++)
		{
			GameObject t = at("world/Target" + (i + 1));
			t.tag = "training_target";
			t.transform.localPosition = spots[i];
			t.AddComponent<Rigidbody>();
			t.AddComponent<BoxCollider>();
			t.AddComponent<Training_Target>().t_id = i;
			mm.target_list.Add(t);
			at("UIRoot/MainInterfase/TargetIndicator" + (i + 1)).AddComponent<TargetIndicator>().go = t;
		}
	}

	static void Marker(GameObject go, string tag, Vector3 at) { go.tag = tag; go.transform.localPosition = at; }

	/// <summary>The prefabs' contents, once: Resources keeps the same blank object for a path.</summary>
	static void Prefabs()
	{
		GameObject cell = Resources.Load<GameObject>("Pref/CellModel");
		if (cell.GetComponents<MapCell>().Length > 0) return;
		cell.tag = "mapCell";
		cell.layer = 9;
		cell.AddComponent<BoxCollider>();
		cell.AddComponent<MapCell>();

		GameObject p = Resources.Load<GameObject>("Pref/Player3");
		p.AddComponent<Rigidbody>().isKinematic = true;
		BoxCollider body = p.AddComponent<BoxCollider>();
		body.isTrigger = true;
		body.size = new Vector3(0.2f, 1f, 0.2f);
		p.transform.FindChild("Player").gameObject.AddComponent<BoxCollider>();
		GameObject ring = p.transform.FindChild("choperview").gameObject;
		BoxCollider rc = ring.AddComponent<BoxCollider>();
		rc.isTrigger = true;
		rc.size = new Vector3(0.1f, 0.2f, 0.1f);
		rc.center = new Vector3(0f, 0.1f, 0f);
		ring.transform.localRotation = Quaternion.Euler(90f, 0f, 0f);
		ring.AddComponent<ChorerColider>();
		p.AddComponent<playerMove>();
		PlayerView view = p.AddComponent<PlayerView>();
		view.glow = p.transform.FindChild("glow").gameObject;
		view.shadow = p.transform.FindChild("shadowPlane").gameObject;
		view.wp = new List<GameObject>();
		foreach (string w in new[] { "hend", "Pistol", "DesertEgle", "Revolver", "UZI", "P90", "hkmp5", "AKM", "M16", "Scar", "Machinegun", "MGNew",
			"M249", "Shoot Gun", "Shoot Gun2", "M24", "Sniper Rifle", "SRNew", "SnipShot", "Crossbow", "Grenade", "F1", "RPG", "M79", "MLR",
			"Hammer", "Macheto", "Shield" })
			view.wp.Add(p.transform.FindChild("Man/weapons/" + w).gameObject);
		p.AddComponent<PlayerShoot>();

		GameObject drop = Resources.Load<GameObject>("Pref/Drop");
		drop.AddComponent<Rigidbody>();
		drop.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.5f);
		drop.AddComponent<drop_box>();
	}
}
