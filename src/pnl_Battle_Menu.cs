/*
 * Runs a battle-selection menu. Start finds ten buttons under four menu roots and wires them all
 * to one click handler. It also caches six status labels and a character grid, then asks the
 * server for room status right away and every 20 seconds. A click checks the player's selected
 * characters, and for two buttons also money or a farm cooldown. It then either opens the search
 * pop-up and sends a numeric mode code to the server, or shows a localized message. Player and
 * range events, or the static char_reload flag, rebuild the grid and re-enable only the buttons
 * that fit the selected count.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Models;

public class pnl_Battle_Menu : MonoBehaviour
{
	/// <summary>
	/// Six labels under mainScreen. RoomStatusUpdate fills label k from serverStat[k], for k from 1
	/// to 6.
	/// </summary>
	UILabel l_d1; UILabel l_d2; UILabel l_d3;
	UILabel l_d4; UILabel l_d5; UILabel l_d6;
	/// <summary>
	/// Found by child name in Start. ButtonClickHandler compares the sender against these
	/// references to tell which button was clicked.
	/// </summary>
	BasicControl b_find_1x1; BasicControl b_find_2x2; BasicControl b_find_3x3; BasicControl b_find_4x4; BasicControl b_find_12x12; BasicControl b_find_22x22; BasicControl b_find_32x32; BasicControl b_find_14x14; BasicControl b_find_99x99; BasicControl b_find_31x31;


	// grid
	UIGrid g_char_grid;
	/// <summary>
	/// Instances currently parented to the grid. ShowCaracter destroys every one and starts a new
	/// list on each rebuild.
	/// </summary>
	List<GameObject> charGo;
	/// <summary>
	/// Prefab loaded from Resources in Start; every grid entry is an Instantiate of it.
	/// </summary>
	GameObject go_char;
	/// <summary>
	/// Reset to 0 at the start of every rebuild so the rebuilt list is shown from its first entry.
	/// </summary>
	static UIScrollBar char_scrol;
	/// <summary>
	/// Grid's local position captured in Start. Reposition restores it after a rebuild has parked
	/// the grid off-screen.
	/// </summary>
	Vector3 gbp;
	/// <summary>
	/// Any code can set this to true; the next Update then calls ShowCaracter once and clears it.
	/// </summary>
	public static bool char_reload;

	// parent
	public static Transform t_TeamBattle;
	public static Transform t_Trening;
	public static Transform t_Farm;
	/// <summary>
	/// Not assigned in this class. The training button calls Show(0) on the pnl_Trenning_PopUp
	/// component found on it.
	/// </summary>
	public Transform t_Trenning_PopUp;

	/// <summary>
	/// Awake runs before any Start, so the static roots are set before Start methods of scene
	/// objects read them.
	/// </summary>
	void Awake(){
		// Start looks up LeftMenu again by name rather than through this field.
		t_OneBattle = transform.FindChild("LeftMenu").transform;
		t_TeamBattle = transform.FindChild("RightMenu").transform;
		t_Trening  = transform.FindChild("TrenningMenu").transform;
		t_Farm  = transform.FindChild("FarmMenu").transform;
	}

	public static Transform t_OneBattle = null;
	void Start()
	{
		// LeftMenu buttons. Each one registers the same handler for the "button_click" event.
		b_find_1x1 = (BasicControl) transform.FindChild("LeftMenu").FindChild("B_B_1x1").GetComponent("BasicControl");
		b_find_1x1.addEventListener("button_click", ButtonClickHandler);
		b_find_2x2 = (BasicControl) transform.FindChild("LeftMenu").FindChild("B_B_2x2").GetComponent("BasicControl");
		b_find_2x2.addEventListener("button_click", ButtonClickHandler);
		b_find_3x3 = (BasicControl) transform.FindChild("LeftMenu").FindChild("B_B_3x3").GetComponent("BasicControl");
		b_find_3x3.addEventListener("button_click", ButtonClickHandler);
		b_find_4x4 = (BasicControl) transform.FindChild("LeftMenu").FindChild("B_B_4x4").GetComponent("BasicControl");
		b_find_4x4.addEventListener("button_click", ButtonClickHandler);

		// Field names differ from child names here: b_find_12x12 is B_B_P_1x1, and b_find_14x14 is
		// B_B_P_4x4.
		b_find_12x12 = (BasicControl) transform.FindChild("RightMenu").FindChild("B_B_P_1x1").GetComponent("BasicControl");
		b_find_12x12.addEventListener("button_click", ButtonClickHandler);
		b_find_22x22 = (BasicControl) transform.FindChild("RightMenu").FindChild("B_B_P_2x2").GetComponent("BasicControl");
		b_find_22x22.addEventListener("button_click", ButtonClickHandler);
		b_find_32x32 = (BasicControl) transform.FindChild("RightMenu").FindChild("B_B_P_3x3").GetComponent("BasicControl");
		b_find_32x32.addEventListener("button_click", ButtonClickHandler);
		b_find_14x14 = (BasicControl) transform.FindChild("RightMenu").FindChild("B_B_P_4x4").GetComponent("BasicControl");
		b_find_14x14.addEventListener("button_click", ButtonClickHandler);
		// The training and farm menus each hold a single button.
		b_find_99x99 = (BasicControl) transform.FindChild("TrenningMenu").FindChild("B_B_99x99").GetComponent("BasicControl");
		b_find_99x99.addEventListener("button_click", ButtonClickHandler);
		b_find_31x31 = (BasicControl) transform.FindChild("FarmMenu").FindChild("B_F_3x3").GetComponent("BasicControl");
		b_find_31x31.addEventListener("button_click", ButtonClickHandler);

		l_d1 = (UILabel) transform.FindChild("mainScreen").FindChild("d_1_stat").GetComponent("UILabel");
		l_d2 = (UILabel) transform.FindChild("mainScreen").FindChild("d_2_stat").GetComponent("UILabel");
		l_d3 = (UILabel) transform.FindChild("mainScreen").FindChild("d_3_stat").GetComponent("UILabel");
		l_d4 = (UILabel) transform.FindChild("mainScreen").FindChild("d_4_stat").GetComponent("UILabel");
		l_d5 = (UILabel) transform.FindChild("mainScreen").FindChild("d_5_stat").GetComponent("UILabel");
		l_d6 = (UILabel) transform.FindChild("mainScreen").FindChild("d_6_stat").GetComponent("UILabel");

		g_char_grid = (UIGrid) transform.FindChild("CharPanel").FindChild("CharGrid").GetComponent("UIGrid");
		// Cast of the Resources.Load result. If nothing is found at that path, go_char is null and
		// later Instantiate calls fail.
		go_char = (GameObject) Resources.Load("Pref/Panels/CharInBatle", typeof(GameObject));
		charGo = new List<GameObject>();
		// Must be read before any ShowCaracter call, because ShowCaracter moves the grid to x =
		// -10000.
		gbp = g_char_grid.transform.localPosition;
		
		char_scrol = (UIScrollBar) transform.FindChild("bg_char_set").FindChild("CharScroll").GetComponent("UIScrollBar");

		// InvokeRepeating with a 0 delay also schedules a call at once, then one every 20 seconds.
		// It keeps running while the component is disabled, but labels change only while
		// RoomStatusUpdate is subscribed.
		GetServerRoomStatus();
		InvokeRepeating("GetServerRoomStatus", 0, 20);
	}
	
	/// <summary>
	/// Each branch pairs a minimum selected-character count with a mode code. For example, clicking
	/// the 2x2 button with one selected character shows "global.battle_no_player" with %COUNT%
	/// replaced by "2", and nothing is sent to the server.
	/// </summary>
	void ButtonClickHandler(object target, System.EventArgs args)
	{
		if(target == b_find_1x1) {
			if(Manager.PlayerManager._PlayerData.selectedChars.Count >= 1)
			{
				// The pop-up is shown before the request is sent, so it is already open when the
				// reply comes back.
				InterfaseManager.FindBatlePopUpShow();
				ServerInit.photonServer.GetFindOponent(11);
			}
			else
			{
				string t_text = Utilit.Localizer.GetText("global.battle_no_player");
				t_text = t_text.Replace("%COUNT%","1");
				InterfaseManager.ShowServerMsg(t_text);
			}
		}
		else if(target == b_find_2x2){
			if(Manager.PlayerManager._PlayerData.selectedChars.Count >= 2)
			{
				InterfaseManager.FindBatlePopUpShow();
				ServerInit.photonServer.GetFindOponent(22);
			}
			else
			{
				string t_text = Utilit.Localizer.GetText("global.battle_no_player");
				t_text = t_text.Replace("%COUNT%","2");
				InterfaseManager.ShowServerMsg(t_text);
			}
		}
		else if(target == b_find_3x3){
			if(Manager.PlayerManager._PlayerData.selectedChars.Count >= 3)
			{
				InterfaseManager.FindBatlePopUpShow();
				ServerInit.photonServer.GetFindOponent(33);
			}
			else
			{
				string t_text = Utilit.Localizer.GetText("global.battle_no_player");
				t_text = t_text.Replace("%COUNT%","3");
				InterfaseManager.ShowServerMsg(t_text);
			}
		}
		else if(target == b_find_4x4){
			if(Manager.PlayerManager._PlayerData.selectedChars.Count >= 4)
			{
				InterfaseManager.FindBatlePopUpShow();
				ServerInit.photonServer.GetFindOponent(44);
			}
			else
			{
				string t_text = Utilit.Localizer.GetText("global.battle_no_player");
				t_text = t_text.Replace("%COUNT%","4");
				InterfaseManager.ShowServerMsg(t_text);
			}
		}

		else if(target == b_find_12x12){
			// The right-menu checks use the same thresholds as the left ones, except b_find_14x14,
			// which needs only one character.
			if(Manager.PlayerManager._PlayerData.selectedChars.Count >= 1)
			{
				InterfaseManager.FindBatlePopUpShow();
				ServerInit.photonServer.GetFindOponent(1212);
			}
			else
			{
				string t_text = Utilit.Localizer.GetText("global.battle_no_player");
				t_text = t_text.Replace("%COUNT%","1");
				InterfaseManager.ShowServerMsg(t_text);
			}
		}
		else if(target == b_find_22x22){
			if(Manager.PlayerManager._PlayerData.selectedChars.Count >= 2)
			{
				InterfaseManager.FindBatlePopUpShow();
				ServerInit.photonServer.GetFindOponent(2222);
			}
			else
			{
				string t_text = Utilit.Localizer.GetText("global.battle_no_player");
				t_text = t_text.Replace("%COUNT%","2");
				InterfaseManager.ShowServerMsg(t_text);
			}
		}
		else if(target == b_find_32x32){
			if(Manager.PlayerManager._PlayerData.selectedChars.Count >= 3)
			{
				InterfaseManager.FindBatlePopUpShow();
				ServerInit.photonServer.GetFindOponent(3232);
			}
			else
			{
				string t_text = Utilit.Localizer.GetText("global.battle_no_player");
				t_text = t_text.Replace("%COUNT%","3");
				InterfaseManager.ShowServerMsg(t_text);
			}
		}
		else if(target == b_find_14x14){
			if(Manager.PlayerManager._PlayerData.selectedChars.Count >= 1)
			{
				InterfaseManager.FindBatlePopUpShow();
				ServerInit.photonServer.GetFindOponent(1414);
			}
			else
			{
				string t_text = Utilit.Localizer.GetText("global.battle_no_player");
				t_text = t_text.Replace("%COUNT%","1");
				InterfaseManager.ShowServerMsg(t_text);
			}
		}
		else if(target == b_find_99x99){
			// && binds tighter than ||, so there are two separate cases. A Curent_Credit_Trening
			// above 4 needs at least 3 gold; 4 or less needs 1000 credits. For example, a value of
			// 5 with 2 gold shows the no-money message.
			if(pnl_button_trnning.Curent_Credit_Trening > 4 && Manager.PlayerManager._PlayerData.gold < 3  ||
				pnl_button_trnning.Curent_Credit_Trening <= 4 && Manager.PlayerManager._PlayerData.credits < 1000) {
					//No mony
					InterfaseManager.ShowServerMsg2("global.no_money_fo_this");
				}
			else{
				// Training needs exactly one selected character. Zero, or two and more, show
				// "global.tranning_no".
				if(Manager.PlayerManager._PlayerData.selectedChars.Count == 1)
				{
					t_Trenning_PopUp.GetComponent<pnl_Trenning_PopUp>().Show(0);
				}
				else{
					InterfaseManager.ShowServerMsg2("global.tranning_no");
				}
			}

		}
		else if(target == b_find_31x31){
			// An active farm cooldown (nextInsideTime > 0) takes priority in the else-if. It shows
			// "global.battle_farm_out" whatever the character count; only with no cooldown does a
			// count below 3 report the missing players.
			if(Manager.PlayerManager._PlayerData.selectedChars.Count >= 3 && Manager.PlayerManager._PlayerFarm.nextInsideTime <= 0)
			{
				InterfaseManager.FindBatlePopUpShow();
				ServerInit.photonServer.GetFindOponent(3131);
			}
			else if(Manager.PlayerManager._PlayerFarm.nextInsideTime > 0){
				string t_text = Utilit.Localizer.GetText("global.battle_farm_out");
				InterfaseManager.ShowServerMsg(t_text);
			}
			else
			{
				string t_text = Utilit.Localizer.GetText("global.battle_no_player");
				t_text = t_text.Replace("%COUNT%","3");
				InterfaseManager.ShowServerMsg(t_text);
			}
		}
	}

	/// <summary>
	/// Three events trigger the same rebuild. OnDisable removes exactly these handlers, so a
	/// disabled menu neither rebuilds nor updates its labels.
	/// </summary>
	void OnEnable()
	{
		Manager.ServerStatusManager.ServerRoomStatusEvent += RoomStatusUpdate;
		Manager.PlayerManager.PlayerSelectedCharReload += ShowCaracter;		
		Manager.PlayerManager.PlayerDataLoad += ShowCaracter;

		pnl_Battle_Menu_Main_Button.NewDiapazonSetEvent += ShowCaracter;
	}
	
	void OnDisable()
	{
		Manager.ServerStatusManager.ServerRoomStatusEvent -= RoomStatusUpdate;
		Manager.PlayerManager.PlayerSelectedCharReload -= ShowCaracter;
		Manager.PlayerManager.PlayerDataLoad -= ShowCaracter;

		pnl_Battle_Menu_Main_Button.NewDiapazonSetEvent -= ShowCaracter;
	}

	/// <summary>
	/// Rebuilds the character grid from scratch. It destroys the old entries, parks the grid
	/// off-screen, and adds one entry for each character in the level range, highest experience
	/// first. It then restores the grid's position after the frame ends and refreshes the buttons.
	/// Sender and arguments are ignored, so Update calls it with nulls.
	/// </summary>
	public void ShowCaracter(object sender, System.EventArgs e){

		char_scrol.scrollValue = 0;

		for(int i=0; charGo.Count > 0 && i < charGo.Count; i++) {
			// Destroy takes effect at the end of the frame, which is why the list is replaced
			// rather than cleared, and why Reposition waits.
			Destroy(charGo[i].gameObject);
		}

		charGo = new List<GameObject>();
		g_char_grid.repositionNow = true;
		// Keeps the grid out of view while entries are added and laid out. Reposition moves it
		// back to gbp.
		g_char_grid.transform.localPosition = new Vector3(-10000, 0, 0);
		// добавляем персонажей

		List<Models.mdl_Character> tmpChars = new List<Models.mdl_Character>(Manager.PlayerManager._PlayerData.characters);
		
		// Comparing ply2 to ply1 sorts by ch_exp in descending order; for example, 300 comes
		// before 120.
		tmpChars.Sort(delegate(Models.mdl_Character ply1, Models.mdl_Character ply2) { return ply2.ch_exp.CompareTo(ply1.ch_exp); });
		foreach (Models.mdl_Character chrPr in tmpChars)
		{
				// Both bounds are inclusive. With diapazon {6, 10}, a level-10 character is added
				// and a level-11 one is not.
				if(chrPr.ch_level >= InterfaseManager.diapazon[0] && chrPr.ch_level <= InterfaseManager.diapazon[1])
				{
					// Instantiated at this panel's position, then reparented under the grid with
					// scale reset to 1.
					GameObject chr1 = (GameObject) Instantiate(go_char, transform.position, transform.rotation);
					charGo.Add(chr1);
					chr1.transform.parent = g_char_grid.transform;
					chr1.transform.localScale = new Vector3(1,1,1);
					
					chr1.GetComponent<pnl_Char_In_Battle>().Init(chrPr);
					chr1.GetComponent<pnl_Char_In_Battle>().Recheck();
				}
				else
				{
					// Out-of-range characters still get an instance that runs Init and Recheck. It
					// is then destroyed at zero scale and never joins the grid or charGo.
					GameObject chr1 = (GameObject) Instantiate(go_char, transform.position, transform.rotation);
					chr1.transform.localScale = new Vector3(0,0,0);
					chr1.GetComponent<pnl_Char_In_Battle>().Init(chrPr);
					chr1.GetComponent<pnl_Char_In_Battle>().Recheck();
					Destroy(chr1);
				}
		}
		StartCoroutine(Reposition());
		// Called after the grid build so the buttons match the current selectedChars count.
		RecheckButton();
	}

	/// <summary>
	/// Maps a level to a band in steps of five: 1–5 gives 1, 6–10 gives 2, and so on up to 26–30,
	/// which gives 6. Any level above 30 gives 0, while 0 or a negative level gives 1. For example,
	/// 17 returns 4.
	/// </summary>
	public static int GetChrDiapazon(int chrLvl)
	{
		if(chrLvl <=5)
		{return 1;}
		else if(chrLvl <=10)
		{return 2;}
		else if(chrLvl <=15)
		{return 3;}
		else if(chrLvl <=20)
		{return 4;}
		else if(chrLvl <=25)
		{return 5;}
		else if(chrLvl <=30)
		{return 6;}
		else
		{return 0;}
	}

	/// <summary>
	/// Waits for the end of the frame, so pending destroys have happened and new children exist,
	/// before the grid repositions and returns to its stored place.
	/// </summary>
	IEnumerator Reposition(){
		yield return new WaitForEndOfFrame();
		g_char_grid.repositionNow = true;
		g_char_grid.transform.localPosition = gbp;
	}

	/// <summary>
	/// Index 0 of serverStat is not read here. Each label gets the localized prefix followed by the
	/// number.
	/// </summary>
	public void RoomStatusUpdate(object sender, System.EventArgs e) {
		l_d1.text = Utilit.Localizer.GetText("global.online_battle") + Manager.ServerStatusManager.serverStat[1].ToString();
		l_d2.text = Utilit.Localizer.GetText("global.online_battle") + Manager.ServerStatusManager.serverStat[2].ToString();
		l_d3.text = Utilit.Localizer.GetText("global.online_battle") + Manager.ServerStatusManager.serverStat[3].ToString();
		l_d4.text = Utilit.Localizer.GetText("global.online_battle") + Manager.ServerStatusManager.serverStat[4].ToString();
		l_d5.text = Utilit.Localizer.GetText("global.online_battle") + Manager.ServerStatusManager.serverStat[5].ToString();
		l_d6.text = Utilit.Localizer.GetText("global.online_battle") + Manager.ServerStatusManager.serverStat[6].ToString();
	}
	
	/// <summary>
	/// Only sends the request. The answer arrives through ServerRoomStatusEvent and reaches
	/// RoomStatusUpdate.
	/// </summary>
	public void GetServerRoomStatus() {
		ServerInit.photonServer.GetServerRoomStatus();
	}

	/// <summary>
	/// Disables all ten buttons, then enables those allowed for the count. A count of 0, or above
	/// 4, leaves every button disabled. The training button is enabled only at count 1 and the farm
	/// button only at count 3; b_find_14x14 is enabled at counts 1 and 4.
	/// </summary>
	private void RecheckButton(){
		int shrCount = Manager.PlayerManager._PlayerData.selectedChars.Count;
		b_find_1x1.GetComponent<EnableDisableControl>().DisableNoColl();
		b_find_2x2.GetComponent<EnableDisableControl>().DisableNoColl();
		b_find_3x3.GetComponent<EnableDisableControl>().DisableNoColl();
		b_find_4x4.GetComponent<EnableDisableControl>().DisableNoColl();

		b_find_12x12.GetComponent<EnableDisableControl>().DisableNoColl();
		b_find_22x22.GetComponent<EnableDisableControl>().DisableNoColl();
		b_find_32x32.GetComponent<EnableDisableControl>().DisableNoColl();
		b_find_14x14.GetComponent<EnableDisableControl>().DisableNoColl();

		b_find_99x99.GetComponent<EnableDisableControl>().DisableNoColl();

		b_find_31x31.GetComponent<EnableDisableControl>().DisableNoColl();

		if(shrCount == 1)
		{
			b_find_1x1.GetComponent<EnableDisableControl>().Enable_Not_Fool_Alpha();

			b_find_12x12.GetComponent<EnableDisableControl>().Enable_Not_Fool_Alpha();

			b_find_99x99.GetComponent<EnableDisableControl>().Enable_Not_Fool_Alpha();

			b_find_14x14.GetComponent<EnableDisableControl>().Enable_Not_Fool_Alpha();
		}
		else if(shrCount == 2)
		{
			b_find_1x1.GetComponent<EnableDisableControl>().Enable_Not_Fool_Alpha();

			b_find_12x12.GetComponent<EnableDisableControl>().Enable_Not_Fool_Alpha();

			b_find_2x2.GetComponent<EnableDisableControl>().Enable_Not_Fool_Alpha();

			b_find_22x22.GetComponent<EnableDisableControl>().Enable_Not_Fool_Alpha();
		}
		else if(shrCount == 3)
		{
			b_find_1x1.GetComponent<EnableDisableControl>().Enable_Not_Fool_Alpha();

			b_find_12x12.GetComponent<EnableDisableControl>().Enable_Not_Fool_Alpha();

			b_find_2x2.GetComponent<EnableDisableControl>().Enable_Not_Fool_Alpha();

			b_find_22x22.GetComponent<EnableDisableControl>().Enable_Not_Fool_Alpha();

			b_find_3x3.GetComponent<EnableDisableControl>().Enable_Not_Fool_Alpha();

			b_find_32x32.GetComponent<EnableDisableControl>().Enable_Not_Fool_Alpha();

			b_find_31x31.GetComponent<EnableDisableControl>().Enable_Not_Fool_Alpha();
		}
		else if(shrCount == 4)
		{
			b_find_1x1.GetComponent<EnableDisableControl>().Enable_Not_Fool_Alpha();
			
			b_find_12x12.GetComponent<EnableDisableControl>().Enable_Not_Fool_Alpha();
			
			b_find_2x2.GetComponent<EnableDisableControl>().Enable_Not_Fool_Alpha();
			
			b_find_22x22.GetComponent<EnableDisableControl>().Enable_Not_Fool_Alpha();
			
			b_find_3x3.GetComponent<EnableDisableControl>().Enable_Not_Fool_Alpha();
			
			b_find_32x32.GetComponent<EnableDisableControl>().Enable_Not_Fool_Alpha();
			
			b_find_4x4.GetComponent<EnableDisableControl>().Enable_Not_Fool_Alpha();
			
			b_find_14x14.GetComponent<EnableDisableControl>().Enable_Not_Fool_Alpha();
		}
	}

	void Update(){
		// The flag is cleared after the rebuild, so one request causes one rebuild, even if it was
		// set several times in the same frame.
		if(char_reload){
			ShowCaracter(null,null);
			char_reload=false;
		}
	}
}
