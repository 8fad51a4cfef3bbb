/*
 * Controls how one character is shown: head, body and legs renderers, the current weapon, shadow,
 * glow ring, life label, indicator and highlight. Outside code calls IsShow, IsShowStop, IsHide or
 * IsHideNow with an id, and visualID holds the last id applied: show calls are skipped while it is
 * 1 and IsHide is skipped while it is 0. ShowNow forces a full reveal, sets visualID to 1 and
 * raises isShowNow for 8 seconds, during which both hide calls do nothing. Every frame Update
 * re-finds parts that became null, recolors the glow ring and hides the weapon and radius discs
 * after death.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class PlayerView : MonoBehaviour {

	private int state = 0; //state 0 - all hide, 1some view 2 -all viewс
	public bool isEnemy = false;

	private GameObject[] enemyList;

	public GameObject head;
	public GameObject body;
	public GameObject legs;
	public GameObject pistolet;
	public GameObject shadow;
	public GameObject glow;

	public List<GameObject> wp;
	public Dictionary<string,GameObject> weapons;

	public playerMove pMove;
	private UILabel life_text;

	public HL_Controller hl_control;

	private GameObject view_radius;
	private GameObject shoot_radius;

	public float viewD = 8;
	/// <summary>
	/// Name of the current weapon object and the key into weapons; when no entry matches, the hide
	/// paths fall back to HideAllWeapon.
	/// </summary>
	public string getCurentWp = string.Empty;
	/// <summary>
	/// Comma-separated: fields 0 to 2 are the head, body and foot armor ids, and fields 3 to 5 are
	/// their mark numbers.
	/// </summary>
	public string getCurrentArmor = string.Empty;
	private int visualID = -1;

	/// <summary>
	/// True only during ShowNow's 8 second window; it blocks IsHide and IsHideNow.
	/// </summary>
	public bool isShowNow = false;
	/// <summary>
	/// Whether the model is currently shown; Update and ReUpdateWeaponEvent check it before
	/// revealing parts or the weapon.
	/// </summary>
	public bool isShowThis = false;

	List<GameObject> detectedEnemy;

	public GameObject testGO;

	Texture2D circus;
	Texture2D glow_circus;

	Texture2D h;
	Texture2D b;
	Texture2D f;

	/// <summary>
	/// Subscribed here and removed in OnDisable, so a disabled view gets no weapon or texture
	/// events.
	/// </summary>
	void OnEnable(){
		Manager.BattleManager.ChangVeaponModel +=  ReUpdateWeaponEvent;
		SMRendererToGameObjectCopier.CopySMRenderersToGameObjectComplitEvent += TextureChangerForUp;
	}
	void OnDisable(){
		Manager.BattleManager.ChangVeaponModel -=  ReUpdateWeaponEvent;
		SMRendererToGameObjectCopier.CopySMRenderersToGameObjectComplitEvent -= TextureChangerForUp;
	}

	/// <summary>
	/// Resets state before Start; viewD is recomputed by ReUpdateRadius in Start.
	/// </summary>
	void Awake(){
		visualID = -1;
		isShowNow = false;
		isShowThis = false;
		state = 0;
		isEnemy = false;
		viewD = 8f;
	}

	void Start () {
		head = transform.FindChild ("Man").FindChild ("Head").gameObject;
		legs = transform.FindChild ("Man").FindChild ("Foot").gameObject;
		body = transform.FindChild ("Man").FindChild ("Body").gameObject;
		hl_control = transform.FindChild("Man").GetComponent<HL_Controller>();

		life_text = transform.FindChild ("progress").FindChild ("p_life_text").GetComponent<UILabel>();

		view_radius = transform.FindChild ("viewDistance").gameObject;
		shoot_radius = transform.FindChild ("shootDistance").gameObject;

		pMove = transform.GetComponent<playerMove>();
		// Stays empty until GetPlayer fills it 0.1 seconds later.
		enemyList = new GameObject[0];
		ReUpdateRadius ();
		StartCoroutine (GetPlayer ());

		weapons = new Dictionary<string,GameObject>();
		detectedEnemy = new List<GameObject>();

		// Loaded once; h, b and f are the default part textures used when an armor slot id is 0.
		circus = (Texture2D)Resources.Load("Texture/glow/a_krug",typeof(Texture2D));
		glow_circus = (Texture2D)Resources.Load("Texture/glow/a_circle_of_selection_wo_glow",typeof(Texture2D));
		h = (Texture2D)Resources.Load("Armor/0/Head_0",typeof(Texture2D));
		b = (Texture2D)Resources.Load("Armor/0/Body_0",typeof(Texture2D));
		f = (Texture2D)Resources.Load("Armor/0/Foot_0",typeof(Texture2D));
		// Each weapon starts hidden and is keyed by its GameObject name, so two weapons with the
		// same name would make Add throw.
		foreach(GameObject gg in wp){
			gg.renderer.enabled = false;
			weapons.Add(gg.name,gg);
		}
	}

	/// <summary>
	/// The tag lookup runs once after the delay, so objects tagged "Enemy" later are not in
	/// enemyList.
	/// </summary>
	IEnumerator GetPlayer(){
		yield return new WaitForSeconds(0.1f);
		enemyList = GameObject.FindGameObjectsWithTag ("Enemy");
	}

	/// <summary>
	/// Проверка видимости цели
	/// </summary>
	/// <returns><c>true</c>, if check view was ised, <c>false</c> otherwise.</returns>
	/// <param name="eP">E p.</param>
	public bool IsCheckView(Vector3 eP){


		// The ray starts at the character's map cell, not its transform, and both ends are raised
		// 2.5 units.
		Vector3 start = TORDATEC.TORDATEC_Main.map_generator.l_map [GetComponent<playerMove>().cellID].GO.transform.localPosition;
		Vector3 start_p = new Vector3(start.x,start.y+2.5f,start.z);
		Vector3 end   = new Vector3 (eP.x,eP.y+2.5f,eP.z);

		// Mask 256 is bit 8, so only colliders on layer 8 can block the line.
		int l = 256;
		Ray r = new Ray (start_p, end - start_p);
		float dist = Vector3.Distance (start_p, end);
		// The ray length is the distance to the target, so colliders beyond it do not count; no
		// hit means visible.
		if (!Physics.Raycast (r, dist,l)) {
			return true;
		}
		return false;

	}

	// Update is called once per frame
	void Update () {
		// A part that became null is found again by name; on another team's model that is not
		// shown, the new part is hidden at once.
		if (head == null) {		

			head = transform.FindChild ("Man").FindChild ("Head").gameObject;
			if(pMove.chr.playerTeam != Manager.BattleManager.myTeam && !isShowThis){
				head.renderer.enabled = false;
			}
		}
		if (legs == null) {
			legs = transform.FindChild ("Man").FindChild ("Foot").gameObject;
			if(pMove.chr.playerTeam != Manager.BattleManager.myTeam && !isShowThis){
				legs.renderer.enabled = false;
			}
		}
		if (body == null) {
			body = transform.FindChild ("Man").FindChild ("Body").gameObject;
			if(pMove.chr.playerTeam != Manager.BattleManager.myTeam && !isShowThis){
				body.renderer.enabled = false;
			}
		}
		// The ring turns red while ControlManager.check_char_to_shoot equals this ID, otherwise it
		// takes team_color; checking the current color first keeps ti.SetColor from running every
		// frame.
		if(isEnemy){
			glow.renderer.material.mainTexture = circus;
			if(ControlManager.check_char_to_shoot == pMove.ID){
				if(glow.renderer.material.color != Color.red){
					glow.renderer.material.color = Color.red;
					pMove.ti.SetColor(Color.red);
				}
			}else{
				if(glow.renderer.material.color != team_color){
					glow.renderer.material.color = team_color;
					pMove.ti.SetColor(team_color);
				}
			}
		}else{
			// The local player's own character gets glow_circus, other friendly characters circus.
			if(pMove.chr._PlayerName != Manager.PlayerManager._PlayerData.name){
				glow.renderer.material.mainTexture = circus;
			}else{
				glow.renderer.material.mainTexture = glow_circus;
			}
		}
		// The ring spins only for the character under control and only while walking is allowed.
		if (ControlManager.player == gameObject && !isEnemy && ControlManager.mapManager.canWalk) {
			MuveGlow();
		}

		// Runs every frame after death, keeping the weapon and radius discs hidden.
		if (pMove.isDie) {
			if (weapons.ContainsKey (this.getCurentWp)) {
				weapons [this.getCurentWp].renderer.enabled = false;
			} else {
				HideAllWeapon ();
			}
			HideRadius ();
		}
	}

	/// <summary>
	/// Must be started as a coroutine. visualID stays 1 after the wait, so show calls stay skipped
	/// until an IsHide sets a new id; only isShowNow is cleared.
	/// </summary>
	public System.Collections.IEnumerator ShowNow(){
		isShowNow = true;
		visualID = 1;
		head.renderer.enabled = true;
		legs.renderer.enabled = true;
		body.renderer.enabled = true;
		IndicatorController.indicatorList[pMove.ID].GetComponent<TestIndicator>().IsShow();
		life_text.color = new Color(1,1,1,1);
		if (weapons.ContainsKey (this.getCurentWp)) {
			weapons [this.getCurentWp].renderer.enabled = true;
		}
		shadow.renderer.enabled = true;
		glow.renderer.enabled = true;
		hl_control.status = 0;
		isShowThis = true;
		yield return new WaitForSeconds(8f);
		isShowNow = false;
		EnemyShowHideManager.isLoad = true;
	}

	/**
	 * isShowStop - запускается после ShowNow, может перезаписать только статус Hide,
	 * т.е при ShowNow(видеть все) 8 секунд, могу присылать только Show.
	 */
	public void IsShowStop(int id){
		// Does nothing during ShowNow's lock. The -1 set for a null part is overwritten by id at
		// the end.
		if (visualID != 1) {
			UnityEngine.Debug.Log("show stop = "+visualID);
			if (head != null) {
				head.renderer.enabled = true;
			} else {
				visualID = -1;
			}
			if (legs != null) {
				legs.renderer.enabled = true;
			} else {
				visualID = -1;
			}
			if (body != null) {
				body.renderer.enabled = true;
			} else {
				visualID = -1;
			}
			IndicatorController.indicatorList [pMove.ID].GetComponent<TestIndicator> ().IsShow ();
			life_text.color = new Color (1, 1, 1, 1);
			if (weapons.ContainsKey (this.getCurentWp)) {
				weapons [this.getCurentWp].renderer.enabled = true;
			}
			shadow.renderer.enabled = true;
			glow.renderer.enabled = true;
			hl_control.status = 0;
			isShowThis = true;
			visualID = id;
		}
	}

	/// <summary>
	/// Показать все визуализации
	/// </summary>
	public void IsShow(int id){
		// Same result as IsShowStop, with the indicator updated first and no log.
		if (visualID != 1) {
			IndicatorController.indicatorList [pMove.ID].GetComponent<TestIndicator> ().IsShow ();
			if (head != null) {
				head.renderer.enabled = true;
			} else {
				visualID = -1;
			}
			if (legs != null) {
				legs.renderer.enabled = true;
			} else {
				visualID = -1;
			}
			if (body != null) {
				body.renderer.enabled = true;
			} else {
				visualID = -1;
			}
			life_text.color = new Color (1, 1, 1, 1);
			if (weapons.ContainsKey (this.getCurentWp)) {
				weapons [this.getCurentWp].renderer.enabled = true;
			}
			shadow.renderer.enabled = true;
			glow.renderer.enabled = true;
			hl_control.status = 0;
			isShowThis = true;		
			visualID = id;
		}
	}

	/// <summary>
	/// hl_control.status 1 makes HL_Controller draw a red highlight; a dead character is marked
	/// shown but not highlighted.
	/// </summary>
	public void IsShoot(int id){
		isShowThis = true;
		if (!pMove.isDie) {
			hl_control.status = 1;
		}
	}

	public void IsNotShoot(int id){
		hl_control.status = 0;
	}

	public void IsHide(int id){
			// Example: IsHide(0) then IsHide(0) hides once, since visualID is then 0, while
			// IsHide(2) after that runs again.
			if (visualID != 0 && !isShowNow) {
			UnityEngine.Debug.Log ("hide = " + visualID);

				if (head != null) {
					head.renderer.enabled = false;
				} else {
					visualID = -1;
				}
				if (legs != null) {
					legs.renderer.enabled = false;
				} else {
					visualID = -1;
				}
				if (body != null) {
					body.renderer.enabled = false;
				} else {
					visualID = -1;
				}

				IndicatorController.indicatorList [pMove.ID].GetComponent<TestIndicator> ().IsHide ();
				life_text.color = new Color (1, 1, 1, 0);
				if (weapons.ContainsKey (this.getCurentWp)) {
					weapons [this.getCurentWp].renderer.enabled = false;
				} else {
					HideAllWeapon ();
				}
				shadow.renderer.enabled = false;
				glow.renderer.enabled = false;
				hl_control.status = 0;
				isShowThis = false;			
				visualID = id;

		}
	}

	public GameObject testgameobject;
	/// <summary>
	/// Gated only by isShowNow; visualID is not updated except by the -1 for a null part.
	/// </summary>
	public void IsHideNow(){
		if(!isShowNow){
			testgameobject = head;
			if (head != null) {
				head.renderer.enabled = false;
			} else {
				visualID = -1;
			}
			if (legs != null) {
				legs.renderer.enabled = false;
			} else {
				visualID = -1;
			}
			if (body != null) {
				body.renderer.enabled = false;
			} else {
				visualID = -1;
			}
			IndicatorController.indicatorList[pMove.ID].GetComponent<TestIndicator>().IsHide();
			life_text.color = new Color(1,1,1,0);
			if (weapons.ContainsKey (this.getCurentWp)) {
				weapons [this.getCurentWp].renderer.enabled = false;
			}else{
				HideAllWeapon();
			}
			shadow.renderer.enabled = false;
			glow.renderer.enabled = false;
			hl_control.status = 0;
			isShowThis = false;
			UnityEngine.Debug.Log("is hide now = "+pMove.chr.ch_ID+" -- "+visualID);
		}
	}

	public void ShowRadius(){
		view_radius.renderer.enabled = true;
		shoot_radius.renderer.enabled = true;
	}

	public void HideRadius(){
		view_radius.renderer.enabled = false;
		shoot_radius.renderer.enabled = false;
	}

	private void HideAllWeapon(){
		foreach(GameObject gg in weapons.Values){
			gg.renderer.enabled = false;
		}
	}

	public void ReUpdateRadius(){
		// Example: base visibility 5 plus a skill add of 2 plus 1 gives viewD 8, so the disc scale
		// is 18.75*8 = 150.
		viewD = pMove.chr.ch_sk_visibility + Utilit.SkillsConfigParser._skillsList["visibility"][pMove.chr.ch_skill_buy.skill_visibility_lvl].@add + 1f;
		float curentScaleForRendere = 18.75f*viewD;
		Vector3 curentScaleForRendere_vec = new Vector3(curentScaleForRendere,0.001f,curentScaleForRendere);
		view_radius.transform.localScale = curentScaleForRendere_vec;
		// The larger disc goes to height 1 and the smaller to 1.2, so the smaller one sits above
		// it.
		if (view_radius.transform.localScale.x >= shoot_radius.transform.localScale.x) {
			Vector3 ps = view_radius.transform.localPosition;
			view_radius.transform.localPosition = new Vector3 (ps.x, 1f, ps.z);
			ps = shoot_radius.transform.localPosition;
			shoot_radius.transform.localPosition = new Vector3 (ps.x, 1.2f, ps.z);
		}else{
			Vector3 ps = view_radius.transform.localPosition;
			view_radius.transform.localPosition = new Vector3 (ps.x, 1.2f, ps.z);
			ps = shoot_radius.transform.localPosition;
			shoot_radius.transform.localPosition = new Vector3 (ps.x, 1f, ps.z);
		}
	}

	/// <summary>
	/// Every weapon in wp is hidden for any sender, while armor is reloaded only when sender
	/// matches this character's ID.
	/// </summary>
	public void ReUpdateWeaponEvent(object sender, EventArgs e){
		foreach (GameObject gg in this.wp) {
			gg.renderer.enabled = false;
		}
		if (getCurrentArmor != string.Empty && (int)sender == pMove.ID) {
			string[] s = getCurrentArmor.Split (new char[]{ ',' });
				
			// Starts from the default textures; a slot is replaced only when its armor id is above
			// 0. Example: "3,0,0,2,…" loads "Armor/3/mark_02/head_02" and keeps the body and foot
			// defaults.
			Texture2D[] tex = {h,b,f};
			if (int.Parse (s [0]) > 0) {
				tex [0] = (Texture2D)Resources.Load ("Armor/" + int.Parse (s [0]) + "/mark_0" + int.Parse (s [3]) + "/head_0" + int.Parse (s [3]), typeof(Texture2D));
			}
			if (int.Parse (s [1]) > 0) {
				tex [1] = (Texture2D)Resources.Load ("Armor/" + int.Parse (s [1]) + "/mark_0" + int.Parse (s [4]) + "/body_0" + int.Parse (s [4]), typeof(Texture2D));
			}
			if (int.Parse (s [2]) > 0) {
				tex [2] = (Texture2D)Resources.Load ("Armor/" + int.Parse (s [2]) + "/mark_0" + int.Parse (s [5]) + "/foot_0" + int.Parse (s [5]), typeof(Texture2D));
			}
			// False only for an enemy that is neither forced shown nor shown.
			bool eS = true;
			if(isEnemy && !isShowNow && !isShowThis){
				eS = false;
			}
			MapManager_v2.armManager.ApplyingToMmodelBaracks (gameObject, int.Parse (s [0]), int.Parse (s [1]), int.Parse (s [2]), pMove.ID, tex, eS);
			// Re-initializes the highlight on "Man" after the new armor is applied.
			transform.FindChild ("Man").GetComponent<HighlightableObject>().ReinitMaterials();
		}
		// The current weapon is shown again unless it belongs to another team and the model is
		// hidden.
		if (weapons.ContainsKey (this.getCurentWp)) {
			if(pMove.chr.playerTeam != Manager.BattleManager.myTeam && !isShowThis){
			}else{
				weapons [this.getCurentWp].renderer.enabled = true;
			}
		} 
	}

	public void TextureChangerForUp(object sender, EventArgs e){
		if(((int)sender) == pMove.ID){
		}
	}

	/// <summary>
	/// Set by SetGlowColor; Update restores it when this enemy stops being the shot target.
	/// </summary>
	private Color team_color;
	public void SetGlowColor(Color col){
		team_color = col;
		glow.renderer.material.color = col;
	}

	public void MuveGlow(){
		// Turns 40 degrees per second around the local z axis.
		glow.transform.Rotate(new Vector3(0f, 0f, 1f), Time.deltaTime * 40);
	}
}
