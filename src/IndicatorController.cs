using UnityEngine;
using System.Collections.Generic;
using Models;
using Manager;
using TORDATEC;

/// <summary>
/// Makes and keeps the life bars (TestIndicator) of the fighters on a battle map, keyed by the
/// fighter's map ID, and fills or hides their info panels.
/// </summary>
public class IndicatorController {

	public static Dictionary<int, GameObject> indicatorList = new Dictionary<int, GameObject>();

	private static GameObject indicatorPref;

	/// <summary>
	/// Makes the life bar of fighter obj under the battle interface. t 1 shows the bar at once
	/// (own side); enemies (2) show it when they are seen.
	/// </summary>
	public static void CreateLifeIndicator(GameObject obj, int id, int t){
		// Bars of an earlier battle were destroyed with its scene.
		List<int> gone = new List<int>();
		foreach(KeyValuePair<int, GameObject> kv in indicatorList){
			if(kv.Value == null) gone.Add(kv.Key);
		}
		foreach(int k in gone) indicatorList.Remove(k);
		if(indicatorList.ContainsKey(id)){
			Object.Destroy(indicatorList[id]);
			indicatorList.Remove(id);
		}

		if(indicatorPref == null) indicatorPref = (GameObject)Resources.Load("Pref/Panels/TestIndicator", typeof(GameObject));
		GameObject go = (GameObject)Object.Instantiate(indicatorPref, new Vector3(-5000, 0, 0), Quaternion.identity);
		if(ControlManager.mInterfase != null) go.transform.parent = ControlManager.mInterfase.transform;
		go.transform.localScale = new Vector3(1, 1, 1);
		go.GetComponent<TestIndicator>().Init(obj, t);
		indicatorList.Add(id, go);
	}

	/// <summary>
	/// Fills every bar's info panel. The local player's fighters show their life, weapon damage,
	/// armour and range; enemies show what the fighter under control would do to them (first
	/// damage range, accuracy, distance); other players' allies show name and level only.
	/// </summary>
	public static void GetInfo(){
		if(MapManager_v2.objList == null) return;
		string myName = PlayerManager._PlayerData.name;
		playerMove shooter = null;
		if(ControlManager.player != null){
			shooter = ControlManager.player.GetComponent<playerMove>();
			// Weapon figures are known only for the local player's own fighters.
			if(shooter.chr._PlayerName != myName) shooter = null;
		}

		foreach(KeyValuePair<int, GameObject> kv in MapManager_v2.objList){
			if(!indicatorList.ContainsKey(kv.Key) || indicatorList[kv.Key] == null) continue;
			playerMove pm = kv.Value.GetComponent<playerMove>();
			int t = 0;
			if(pm.chr._PlayerName == myName) t = 1;
			else if(pm.chr.playerTeam != BattleManager.myTeam && shooter != null) t = 2;

			mdl_Test_Indicator mti = new mdl_Test_Indicator(pm.chr, t);
			if(t == 1){
				mti.current_dmg = PlayerManager.GetCurentWeaponDmg(pm.chr.ch_ID).ToArray();
				mti.arrmor = PlayerManager.GetCurentArrmor(pm.chr.ch_ID);
				mti.max_dist = PlayerManager.GetCurentFireRangeChar(pm.chr.ch_ID)[1];
			}else if(t == 2){
				List<int> d = PlayerManager.GetCurentWeaponDmg(shooter.chr.ch_ID);
				mti.dmg = new int[]{d[0], d[1]};
				mti.acur = PlayerManager.GetCurentWeaponAcur(shooter.chr.ch_ID)[0];
				// Cell to cell, floored, as ControlManager.CanShoot measures a shot.
				Vector3 a = TORDATEC_Main.map_generator.l_map[shooter.cellID].GO.transform.position;
				Vector3 b = TORDATEC_Main.map_generator.l_map[pm.cellID].GO.transform.position;
				mti.shoot_dist = (int)System.Math.Floor(Vector3.Distance(a, b));
			}
			indicatorList[kv.Key].GetComponent<TestIndicator>().UpdateInfo(mti);
		}
	}

	public static void HideInfo(){
		foreach(GameObject go in indicatorList.Values){
			if(go != null) go.GetComponent<TestIndicator>().InfoHide();
		}
	}
}
