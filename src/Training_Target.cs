using UnityEngine;
using System.Collections;
using Manager;
using TORDATEC;

/// <summary>
/// Target of the training map ("TrenningZone", tag "training_target"). t_id is its index in
/// MapManager_v2.target_list, the id the server's training actions name; cellID is set by the map
/// cell it stands on (MapCell). A full life bar is 400 (TargetIndicator).
/// </summary>
public class Training_Target : MonoBehaviour {

	public int t_life = 400;
	public int t_id = -1;
	public int cellID = -1;

	private bool isDestroyed = false;
	private Quaternion upright;

	void Start(){
		upright = transform.localRotation;
	}

	/// <summary>
	/// Hit reaction: the target tips back 15 degrees and swings back upright over half a second.
	/// </summary>
	public void SetForce(){
		if(!isDestroyed) StartCoroutine(Swing());
	}

	IEnumerator Swing(){
		Quaternion back = upright * Quaternion.Euler(-15f, 0f, 0f);
		transform.localRotation = back;
		for(float t = 0f; t < 0.5f; t += Time.deltaTime){
			transform.localRotation = Quaternion.Lerp(back, upright, t / 0.5f);
			yield return null;
		}
		transform.localRotation = upright;
	}

	/// <summary>
	/// Takes the target off the field: hidden, no longer hit, and its cell walkable again. The
	/// object stays in target_list, so the end-of-training check still reads its t_life.
	/// </summary>
	public void DestroyTarget(){
		if(isDestroyed) return;
		isDestroyed = true;
		foreach(Renderer r in GetComponentsInChildren<Renderer>()) r.enabled = false;
		if(collider != null) collider.enabled = false;
		if(cellID >= 0){
			MapCell cell = TORDATEC_Main.map_generator.l_map[cellID].GO.GetComponent<MapCell>();
			cell.isBuild = false;
			cell.isEnable = true;
			cell.SetFree();
		}
	}

	/// <summary>
	/// Blast damage on the training map, as playerMove.MinusExplosion does for a fighter: the log
	/// line at once, the loss after wait_time, and the end-of-training check when it falls.
	/// </summary>
	public IEnumerator MinusExplosion(int dmg, string fr, float wait_time){
		string dmgText = string.Empty;
		if(dmg <= 0){
			dmgText = Utilit.Localizer.GetText("battle.set_no_dmg");
		}else{
			dmgText = Utilit.Localizer.GetText("battle.set_dmg");
		}
		dmgText = dmgText.Replace("%FROM%", fr);
		dmgText = dmgText.Replace("%TO%", gameObject.name);
		dmgText = dmgText.Replace("%DMG%", dmg.ToString());
		pnl_Battle_Chat.SetChat(new Models.mdl_Battle_Chat(EN_Log_Type.EN_LOG_TYPE_BATTLE, dmgText, "b_log"));

		yield return new WaitForSeconds(wait_time);
		if(isDestroyed) yield break;
		t_life -= dmg;
		SetForce();
		PointUpController.ShowPoint(transform.position, dmg, 1);
		if(t_life <= 0){
			DestroyTarget();
			BattleManager.CheckEndTrening();
		}
	}
}
