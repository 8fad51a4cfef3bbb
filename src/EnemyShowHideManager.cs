using UnityEngine;
using System.Collections.Generic;
using Models;
using Manager;
using TORDATEC;

/// <summary>
/// Works out on this client which enemies the local side sees. team_a holds the local side's
/// fighters (own and allies), team_b the enemies, by map ID. An enemy is seen while a living
/// fighter of team_a has it within its view distance (PlayerView.viewD) with a clear line
/// (PlayerView.IsCheckView). Changes go to PlayerView.IsShow / IsHide; an enemy newly seen while
/// one of the local player's fighters walks stops that walk (playerMove.enemyDetected).
/// Seen enemies that the fighter under control can hit from its cell are highlighted
/// (PlayerView.IsShoot / IsNotShoot).
/// </summary>
public class EnemyShowHideManager : MonoBehaviour {

	/// <summary>
	/// Visual ids handed to PlayerView; 1 is PlayerView.ShowNow's own.
	/// </summary>
	const int VIEW_HIDE = 0;
	const int VIEW_SHOW = 2;

	public static Dictionary<int, mdl_Enemy_View> team_a;
	public static Dictionary<int, mdl_Enemy_View> team_b;
	/// <summary>
	/// Set when every fighter's view must be sent again: once the map has loaded, and when a
	/// ShowNow reveal ends. The first one switches the handling on.
	/// </summary>
	public static bool isLoad = false;

	private bool isRun = false;

	/// <summary>
	/// Statics outlive the scene, so each battle map starts from empty tables.
	/// </summary>
	public void Init(){
		team_a = new Dictionary<int, mdl_Enemy_View>();
		team_b = new Dictionary<int, mdl_Enemy_View>();
		isLoad = false;
		isRun = false;
	}

	void Update(){
		if(!isRun && !isLoad) return;
		if(team_b == null || MapManager_v2.objList == null) return;
		bool force = isLoad;
		isLoad = false;
		isRun = true;

		playerMove shooter = null;
		if(ControlManager.player != null && ControlManager.mapManager != null && ControlManager.mapManager.canWalk){
			shooter = ControlManager.player.GetComponent<playerMove>();
		}

		foreach(mdl_Enemy_View ev in team_b.Values){
			if(!MapManager_v2.objList.ContainsKey(ev.id)) continue;
			GameObject enemy = MapManager_v2.objList[ev.id];
			playerMove em = enemy.GetComponent<playerMove>();
			PlayerView pv = enemy.GetComponent<PlayerView>();
			if(em.isDie) continue;

			bool seen = IsSeen(enemy.transform.position);
			if(force || seen != ev.isView){
				if(seen){
					pv.IsShow(VIEW_SHOW);
					if(!force && !ev.isView) StopWalker();
				}else{
					pv.IsHide(VIEW_HIDE);
				}
				ev.isView = seen;
			}

			bool canShoot = seen && shooter != null && CanHit(shooter, em);
			if(force || canShoot != ev.isShoot){
				if(canShoot) pv.IsShoot(VIEW_SHOW); else pv.IsNotShoot(VIEW_SHOW);
				ev.isShoot = canShoot;
			}
		}
	}

	/// <summary>
	/// Whether a living fighter of the local side sees the point.
	/// </summary>
	bool IsSeen(Vector3 pos){
		foreach(mdl_Enemy_View av in team_a.Values){
			if(!MapManager_v2.objList.ContainsKey(av.id)) continue;
			GameObject g = MapManager_v2.objList[av.id];
			playerMove pm = g.GetComponent<playerMove>();
			if(pm.isDie) continue;
			PlayerView v = g.GetComponent<PlayerView>();
			Vector3 a = new Vector3(g.transform.position.x, 0f, g.transform.position.z);
			Vector3 b = new Vector3(pos.x, 0f, pos.z);
			if(Vector3.Distance(a, b) <= v.viewD && v.IsCheckView(pos)) return true;
		}
		return false;
	}

	/// <summary>
	/// A newly seen enemy stops the walk of the local player's walking fighter at its next cell.
	/// </summary>
	void StopWalker(){
		foreach(mdl_Enemy_View av in team_a.Values){
			if(!MapManager_v2.objList.ContainsKey(av.id)) continue;
			playerMove pm = MapManager_v2.objList[av.id].GetComponent<playerMove>();
			if(pm.IsMoved && !pm.enemyDetected && pm.chr._PlayerName == PlayerManager._PlayerData.name){
				pm.enemyDetected = true;
				SoundManager.PlaySound("ostanovka_pri_obnoruzenii");
			}
		}
	}

	/// <summary>
	/// Range and line test of ControlManager.CanShoot (cell to cell, 2.5 up, only layer 8 blocks),
	/// without its "too far" note. Weapon ranges are known only for the local player's fighters.
	/// </summary>
	bool CanHit(playerMove shooter, playerMove target){
		if(shooter.chr._PlayerName != PlayerManager._PlayerData.name) return false;
		Vector3 p = TORDATEC_Main.map_generator.l_map[shooter.cellID].GO.transform.position;
		Vector3 e = TORDATEC_Main.map_generator.l_map[target.cellID].GO.transform.position;
		Vector3 plPos = new Vector3(p.x, p.y + 2.5f, p.z);
		Vector3 psPos = new Vector3(e.x, e.y + 2.5f, e.z);
		float d = Vector3.Distance(plPos, psPos);
		int[] fr = PlayerManager.GetCurentFireRangeChar(shooter.chr.ch_ID);
		if(d < fr[0] || d >= fr[1] + 1) return false;
		return !Physics.Raycast(new Ray(plPos, psPos - plPos), (int)System.Math.Floor(d), 1 << 8);
	}
}
