/*
 * Drives the farm's confirmation dialog for three actions: buying or raising a farm building,
 * upgrading the farm level, and collecting produced resources. Show, ShowLvlUp and ShowCashOutNew
 * each move the panel into view and store the action in type (Show also stores the building id).
 * Each then checks player and farm data to decide whether the confirm button is visible, and fills
 * the label with localized text. ButtonClickHandler later reads those fields to choose which
 * server request to send, then moves the panel away. Start must run before any Show method,
 * because the Show methods write to l_text.
 */
using UnityEngine;
using DRADELOR.Events;
using System;

public class pnl_Buy_Farm_Builds : MonoBehaviour {

	private BasicControl b_Buy;
	private BasicControl b_Cancel;
	private UILabel l_text;

	/// <summary>
	/// Building id from the last Show call, sent with the buy request; stays -1 until Show has run.
	/// </summary>
	private int buy_build_type = -1;
	/// <summary>
	/// Action the confirm button performs: "buy", "lvlup" or "cashout". While it is empty, a click
	/// on Buy only moves the panel away.
	/// </summary>
	private string type = string.Empty;

	/// <summary>
	/// Finds the children by name, so the prefab must contain B_Buy, B_Close and Label. Both
	/// buttons share one handler, which tells them apart by the sender.
	/// </summary>
	void Start () {
		b_Buy = transform.FindChild ("B_Buy").GetComponent<BasicControl> ();
		b_Buy.addEventListener("button_click", new DRADELOR_EventHandler(ButtonClickHandler));

		b_Cancel = transform.FindChild ("B_Close").GetComponent<BasicControl> ();
		b_Cancel.addEventListener("button_click", new DRADELOR_EventHandler(ButtonClickHandler));

		l_text = transform.FindChild ("Label").GetComponent<UILabel> ();
	}

	// Button
	private void ButtonClickHandler(object target, System.EventArgs args) {

		if(target == b_Buy) {
			// The panel is hidden by moving it far off screen rather than deactivating it, and
			// each Show method moves it back to z = -300.
			transform.localPosition = new Vector3(-2000,0,0);
			if(type == "buy"){
				ServerInit.photonServer.BuyFarmBuild(buy_build_type);
			}
			else if(type == "lvlup"){
				ServerInit.photonServer.FarmLvlUp();
			}	
			else if(type == "cashout"){
				ServerInit.photonServer.FarmStartCashOut();
				// After a cash-out request the local farm state is updated at once: the door is
				// marked open and the next inside time is recalculated, without waiting for a
				// server reply.
				Manager.PlayerManager._PlayerFarm.isDoorOpen = 1;
				FarmManager.SetNextInsideTime();
			}		
		}
		else if(target == b_Cancel) {
			transform.localPosition = new Vector3(-2000,0,0);  // CLOSE DIALOG
		}
	}


	
	/// <summary>
	/// Sets four blocking flags (cost, lvl_farm, lvl_def, other). If any is set, the Buy button is
	/// hidden and the description gets red lines giving the reasons. get_char_lvl and get_farm_lvl
	/// hold the levels the player still needs, and these are shown in those lines.
	/// </summary>
	public void Show(int bbt) {


		Debug.Log (bbt);
		buy_build_type = bbt;
		type = "buy";
		transform.localPosition = new Vector3(0,0,-300);

		bool cost = false;
		bool lvl_def = false;
		bool lvl_farm = false;
		bool other = false;

		int get_char_lvl = 0;
		int get_farm_lvl = 0;


		// Appended right after the cost number as the currency name. It is red by default and
		// switches to blue for gate levels of 2 and above.
		string color = "[ff3838] Red Mordon[-]";
		string cost_param = string.Empty;

		/*
		 * 6 - Gate
		 * 5 - Wall
		 * 4 - Tower
		 * 3 - Angar
		 * 2 - PV
		 * 1 - PNV
		 */

		if (bbt == 6) {

			// Gate levels 0 and 1 cost credits and use list entry bbt (6). Higher gate levels cost
			// gold and use entry bbt+1 (7). The requirements depend on the gate level already
			// built: 0 needs farm level 2 and character level 9; 1 needs farm 3 and character 12;
			// 2 needs farm 4 and character 16; 3 needs farm 5 and character 26.
			if(Manager.PlayerManager._PlayerFarm.farm_b_Gate <= 1) {
				if(Manager.FarmParserManager.farm_build_list[bbt].cost > Manager.PlayerManager._PlayerData.credits) {
					cost = true;
				}
				

				if(Manager.PlayerManager._PlayerFarm.farm_b_Gate == 0) {
					if(2 > Manager.PlayerManager._PlayerFarm.farm_lvl) {
						lvl_farm = true;
						get_farm_lvl = 2;
					}
					if(9 > Manager.PlayerManager.GetMaxCharLvl()) {
						lvl_def = true;
						get_char_lvl = 9;
					}
				}
				else if(Manager.PlayerManager._PlayerFarm.farm_b_Gate == 1) {
					if(3 > Manager.PlayerManager._PlayerFarm.farm_lvl) {
						lvl_farm = true;
						get_farm_lvl = 3;
					}
					if(12 > Manager.PlayerManager.GetMaxCharLvl()) {
						lvl_def = true;
						get_char_lvl = 12;
					}
				}
				cost_param = Manager.FarmParserManager.farm_build_list[bbt].cost.ToString();
			}
			else {
				// BLUE
				if(Manager.FarmParserManager.farm_build_list[bbt+1].cost > Manager.PlayerManager._PlayerData.gold) {
					cost = true;
				}
				// For a gate level above 3, neither level branch matches, so only the gold cost is
				// checked.
				if(Manager.PlayerManager._PlayerFarm.farm_b_Gate == 2) {
					if(4 > Manager.PlayerManager._PlayerFarm.farm_lvl) {
						lvl_farm = true;
						get_farm_lvl = 4;
					}

					if(16 > Manager.PlayerManager.GetMaxCharLvl()) {
						lvl_def = true;
						get_char_lvl = 16;
					}
				}
				else if(Manager.PlayerManager._PlayerFarm.farm_b_Gate == 3) {
					if(5 > Manager.PlayerManager._PlayerFarm.farm_lvl) {
						lvl_farm = true;
						get_farm_lvl = 5;
					}
					if(26 > Manager.PlayerManager.GetMaxCharLvl()) {
						lvl_def = true;
						get_char_lvl = 26;
					}
				}
				cost_param = Manager.FarmParserManager.farm_build_list[bbt+1].cost.ToString();
				color = "[008bff] Blue Mordon[-]";
			}

			
		

		}
		else {

			// Buildings other than the gate take their credit cost and both level thresholds from
			// their own list entry. The branches below may override the level thresholds.
			if(Manager.FarmParserManager.farm_build_list[bbt].cost > Manager.PlayerManager._PlayerData.credits) {
				cost = true;
			}
			
			if(Manager.FarmParserManager.farm_build_list[bbt].get_lvl_farm > Manager.PlayerManager._PlayerFarm.farm_lvl) {
				lvl_farm = true;
				get_farm_lvl = Manager.FarmParserManager.farm_build_list[bbt].get_lvl_farm;

			}
			if(Manager.FarmParserManager.farm_build_list[bbt].get_lvl_char > Manager.PlayerManager.GetMaxCharLvl()) {
				lvl_def = true;
				get_char_lvl = Manager.FarmParserManager.farm_build_list[bbt].get_lvl_char;
			}

			// skl
			if(bbt == 3) {
				// For bbt 3, lvl_def starts true and is cleared only when the highest character
				// level is above the threshold for the current farm_b_Angar. The thresholds are 2,
				// 7, 13 and 19 for 0 to 3 built, so the required levels are 3, 8, 14 and 20. If
				// farm_b_Angar is above 3, no branch matches, so the building stays blocked and
				// keeps the list's get_lvl_char.
				lvl_def = true;
				lvl_farm = false;
				// The farm level needed grows with each level already built. For example,
				// get_lvl_farm 1 with farm_b_Angar 2 needs farm level 3.
				if(Manager.FarmParserManager.farm_build_list[bbt].get_lvl_farm + Manager.PlayerManager._PlayerFarm.farm_b_Angar > Manager.PlayerManager._PlayerFarm.farm_lvl) {
					lvl_farm = true;
					get_farm_lvl = Manager.FarmParserManager.farm_build_list[bbt].get_lvl_farm + Manager.PlayerManager._PlayerFarm.farm_b_Angar;
				}

				if(Manager.PlayerManager._PlayerFarm.farm_b_Angar == 0 && Manager.PlayerManager.GetMaxCharLvl() > 2) {
					lvl_def = false;
				}
				else if(Manager.PlayerManager._PlayerFarm.farm_b_Angar == 0 && Manager.PlayerManager.GetMaxCharLvl() <= 2) {
					get_char_lvl = 3;
				}
				else if(Manager.PlayerManager._PlayerFarm.farm_b_Angar == 1 && Manager.PlayerManager.GetMaxCharLvl() > 7) {
					lvl_def = false;
				}
				else if(Manager.PlayerManager._PlayerFarm.farm_b_Angar == 1 && Manager.PlayerManager.GetMaxCharLvl() <= 7) {
					get_char_lvl = 8;
				}
				else if(Manager.PlayerManager._PlayerFarm.farm_b_Angar == 2 && Manager.PlayerManager.GetMaxCharLvl() > 13) {
					lvl_def = false;
				}
				else if(Manager.PlayerManager._PlayerFarm.farm_b_Angar == 2 && Manager.PlayerManager.GetMaxCharLvl() <= 13) {
					get_char_lvl = 14;
				}
				else if(Manager.PlayerManager._PlayerFarm.farm_b_Angar == 3 && Manager.PlayerManager.GetMaxCharLvl() > 19) {
					lvl_def = false;
				}
				else if(Manager.PlayerManager._PlayerFarm.farm_b_Angar == 3 && Manager.PlayerManager.GetMaxCharLvl() <= 19) {
					get_char_lvl = 20;
				}
			
			}

			// TOW add 1 def
			if(bbt == 4) {
				// The tower ignores the list's character threshold. Each tower level needs one
				// more character level: with farm_b_Tower 5 and highest character level 5, the
				// tower is blocked and needs level 6.
				lvl_def = false;

				if(Manager.PlayerManager._PlayerFarm.farm_b_Tower >= Manager.PlayerManager.GetMaxCharLvl()) {
					lvl_def = true;
					get_char_lvl = Manager.PlayerManager._PlayerFarm.farm_b_Tower + 1;
				}

			}
			// WALL add 4 def
			if(bbt == 5) {
				lvl_def = false;
				// The wall allows four levels per character level. With farm_b_Wall 8 and highest
				// character level 2, 8 >= 8 blocks it, and floor(8 / 4) + 1 = 3 is shown as the
				// required level.
				if(Manager.PlayerManager._PlayerFarm.farm_b_Wall >= Manager.PlayerManager.GetMaxCharLvl() * 4) {
					lvl_def = true;
					get_char_lvl = (int)(Math.Floor(Manager.PlayerManager._PlayerFarm.farm_b_Wall/4f)) + 1;
				}
			}

			cost_param = Manager.FarmParserManager.farm_build_list[bbt].cost.ToString();
		}




		// Both branches write the same description. The blocking branch adds a blank line, then an
		// NGUI red colour block with one localized line for each failed check, then closes the
		// colour.
		if(cost || lvl_farm || lvl_def || other) {

			transform.FindChild ("B_Buy").GetComponent<Show_Hide_Button> ().Hide ();  // DISABLE B

			l_text.text = string.Empty;
			l_text.text = Utilit.Localizer.GetText("farm.text_yes_buy_farm_buld");

			l_text.text = l_text.text.Replace("%TYPE%",GetBuildName(bbt));
			l_text.text = l_text.text.Replace("%COST%",cost_param + color);
			// Attack, defence and warehouse values always come from entry bbt, even when the gate
			// cost was read from entry bbt+1.
			l_text.text = l_text.text.Replace("%ATACK%",Manager.FarmParserManager.farm_build_list[bbt].attack.ToString());
			l_text.text = l_text.text.Replace("%DEFF%",Manager.FarmParserManager.farm_build_list[bbt].deff.ToString());
			l_text.text = l_text.text.Replace("%GET_G%",Manager.FarmParserManager.farm_build_list[bbt].warehouse_g.ToString());
			l_text.text = l_text.text.Replace("%GET_R%",Manager.FarmParserManager.farm_build_list[bbt].warehouse_r.ToString()) + "\n\n";


			l_text.text += "[ff0000]";

			if(cost) {
				l_text.text += Utilit.Localizer.GetText("farm.text_no_buy_cost")+"\n";
			}

			if(lvl_farm) {
				l_text.text += Utilit.Localizer.GetText("farm.text_no_buy_farmlvl")+"\n";
			}

			if(lvl_def) {
				l_text.text += Utilit.Localizer.GetText("farm.text_no_buy_charlvl")+"\n";
			}

			if(other) {
				l_text.text += Utilit.Localizer.GetText("farm.text_no_buy_all")+"\n";
			}
			// The level placeholders are filled only after every reason line has been appended, so
			// any of those lines can use them.
			l_text.text = l_text.text.Replace("%LVL%", Manager.PlayerManager.GetMaxCharLvl().ToString() );
			l_text.text = l_text.text.Replace("%BUYLVL%",get_char_lvl.ToString() );

			l_text.text = l_text.text.Replace("%FLVL%", Manager.PlayerManager._PlayerFarm.farm_lvl.ToString() );
			l_text.text = l_text.text.Replace("%FARMLVL%",get_farm_lvl.ToString() );


			l_text.text += "[-]";
		}
		else {

			transform.FindChild ("B_Buy").GetComponent<Show_Hide_Button> ().Show ();

			l_text.text = string.Empty;
			l_text.text = Utilit.Localizer.GetText("farm.text_yes_buy_farm_buld");

			l_text.text = l_text.text.Replace("%TYPE%",GetBuildName(bbt));
			l_text.text = l_text.text.Replace("%COST%",cost_param + color);


			l_text.text = l_text.text.Replace("%ATACK%",Manager.FarmParserManager.farm_build_list[bbt].attack.ToString());
			l_text.text = l_text.text.Replace("%DEFF%",Manager.FarmParserManager.farm_build_list[bbt].deff.ToString());

			l_text.text = l_text.text.Replace("%GET_G%",Manager.FarmParserManager.farm_build_list[bbt].warehouse_g.ToString());
			l_text.text = l_text.text.Replace("%GET_R%",Manager.FarmParserManager.farm_build_list[bbt].warehouse_r.ToString() );
		}

		// The caption is set on every call because the same button also serves the cash-out and
		// level-up dialogs, which give it other captions.
		this.transform.FindChild ("B_Buy").transform.FindChild ("Label").GetComponent<UILabel> ().text = Utilit.Localizer.GetText("farm.text_buy_button");
	}


	/// <summary>
	/// The checks run in order and the first one that fails decides the text. The first check
	/// blocks if less than 1000 has been produced. The second blocks if the character level is too
	/// low for the farm. If both pass, the button is shown only when IsInsideEnable returns false;
	/// otherwise a waiting text with the next time is shown.
	/// </summary>
	public void ShowCashOutNew() {

		transform.localPosition = new Vector3(0,0,-300);

		type = "cashout";


		if(Manager.PlayerManager._PlayerFarm.farm_produce_g < 1000) {

			transform.FindChild ("B_Buy").GetComponent<Show_Hide_Button> ().Hide (); // DISABLE B
			l_text.text = string.Empty;
			l_text.text = Utilit.Localizer.GetText("farm.text_cashout_r_n");  // ENABLE TXT
			l_text.text = l_text.text.Replace("%TIME%",FarmManager.GenNextInsideTime() );
			
		}
		else if(!FarmManager.GetPlayerLvlForCashOutFarm()) {
			
			transform.FindChild ("B_Buy").GetComponent<Show_Hide_Button> ().Hide (); // DISABLE B
			l_text.text = string.Empty;
			l_text.text = Utilit.Localizer.GetText("farm.text_ceshout_no_char");  // ENABLE TXT
			l_text.text = l_text.text.Replace("%DI%",Manager.PlayerManager._PlayerFarm.farm_lvl.ToString() );
			l_text.text = l_text.text.Replace("%TIME%",FarmManager.GenNextInsideTime() );
		}
		else if(!FarmManager.IsInsideEnable()) {
			
			transform.FindChild ("B_Buy").GetComponent<Show_Hide_Button> ().Show (); // ENABLE B
			l_text.text = string.Empty;
			l_text.text = Utilit.Localizer.GetText("farm.text_cashout_r_g");  // ENABLE TXT
			l_text.text = l_text.text.Replace("%R%",Manager.PlayerManager._PlayerFarm.farm_produce_r.ToString() );
			l_text.text = l_text.text.Replace("%G%",Manager.PlayerManager._PlayerFarm.farm_produce_g.ToString() );
		}
		else {
			
			transform.FindChild ("B_Buy").GetComponent<Show_Hide_Button> ().Hide (); // DISABLE B
			l_text.text = string.Empty;
			l_text.text = Utilit.Localizer.GetText("farm.text_cashout_n_n");  // ENABLE TXT
			l_text.text = l_text.text.Replace("%TIME%",FarmManager.GenNextInsideTime() );
		}
	
		this.transform.FindChild ("B_Buy").transform.FindChild ("Label").GetComponent<UILabel> ().text = Utilit.Localizer.GetText("farm.text_get_money");
	}

	/// <summary>
	/// The player level check comes first, then the check that all buildings for the next level
	/// exist, then the currency check. Farm levels below 4 pay in credits and levels 4 and above
	/// pay in gold. The amount always comes from GetFarmLevelCost of the current level.
	/// </summary>
	public void ShowLvlUp () {
	
		transform.localPosition = new Vector3(0,0,-300);
		
		type = "lvlup";

		if(!FarmManager.GetPlayerLvlForUpgardeFarm()) {
			
			transform.FindChild ("B_Buy").GetComponent<Show_Hide_Button> ().Hide (); // DISABLE B
			
			l_text.text = string.Empty;
			l_text.text = Utilit.Localizer.GetText("farm.text_levelup_quest")+"\n";  // ENABLE TXT
			

			// When the level requirement fails, the cost line is still shown, and the red lines
			// list every unmet requirement.
			if(Manager.PlayerManager._PlayerFarm.farm_lvl < 4) {
				string my_t = Utilit.Localizer.GetText("farm.farm_cost_rm_t")+"\n\n";

				l_text.text += my_t.Replace("%COST%",FarmManager.GetFarmLevelCost(Manager.PlayerManager._PlayerFarm.farm_lvl).ToString());
			}
			else {
				string my_t = Utilit.Localizer.GetText("farm.farm_cost_bm_t")+"\n\n";
				
				l_text.text += my_t.Replace("%COST%",FarmManager.GetFarmLevelCost(Manager.PlayerManager._PlayerFarm.farm_lvl).ToString());
			}

			l_text.text += "[ff0000]";
			l_text.text += Utilit.Localizer.GetText("farm.text_levelup_no_char");
			// %DI% becomes the next farm level, so with farm_lvl 2 the text shows 3.
			l_text.text = l_text.text.Replace("%DI%",(Manager.PlayerManager._PlayerFarm.farm_lvl + 1).ToString() );
			l_text.text += "[-]\n";

			if(!FarmManager.GetAllBuildingBuild(Manager.PlayerManager._PlayerFarm.farm_lvl + 1)) {
				l_text.text += "[ff0000]";
				// The localization key is built from the next level; with farm_lvl 2 it is
				// "farm.text_levelup_no_build_3".
				l_text.text += Utilit.Localizer.GetText("farm.text_levelup_no_build_"+(Manager.PlayerManager._PlayerFarm.farm_lvl + 1));
				l_text.text += "[-]";
			}


		}
		else if(!FarmManager.GetAllBuildingBuild(Manager.PlayerManager._PlayerFarm.farm_lvl + 1)) {
			
			transform.FindChild ("B_Buy").GetComponent<Show_Hide_Button> ().Hide (); // DISABLE B
			l_text.text = string.Empty;
			l_text.text = Utilit.Localizer.GetText("farm.text_levelup_quest")+"\n";  // ENABLE TXT

			if(Manager.PlayerManager._PlayerFarm.farm_lvl < 4) {
				string my_t = Utilit.Localizer.GetText("farm.farm_cost_rm_t")+"\n\n";
				
				l_text.text += my_t.Replace("%COST%",FarmManager.GetFarmLevelCost(Manager.PlayerManager._PlayerFarm.farm_lvl).ToString());
			}
			else {
				string my_t = Utilit.Localizer.GetText("farm.farm_cost_bm_t")+"\n\n";
				
				l_text.text += my_t.Replace("%COST%",FarmManager.GetFarmLevelCost(Manager.PlayerManager._PlayerFarm.farm_lvl).ToString());
			}


			l_text.text += "[ff0000]";
			l_text.text += Utilit.Localizer.GetText("farm.text_levelup_no_build_"+(Manager.PlayerManager._PlayerFarm.farm_lvl+1));
			l_text.text += "[-]";
		}
		else if(Manager.PlayerManager._PlayerFarm.farm_lvl < 4) {
			// At this point both requirements are met, so only the credit balance decides whether
			// Upgrade is offered.
			if(Manager.PlayerManager._PlayerData.credits >= FarmManager.GetFarmLevelCost(Manager.PlayerManager._PlayerFarm.farm_lvl)) {
				
				transform.FindChild ("B_Buy").GetComponent<Show_Hide_Button> ().Show (); // ENABLE B
				l_text.text = string.Empty;
				l_text.text = Utilit.Localizer.GetText("farm.text_levelup_quest")+"\n";  // ENABLE TXT

				l_text.text += Utilit.Localizer.GetText("farm.text_levelup_yes_rm");
				l_text.text = l_text.text.Replace("%COST%",FarmManager.GetFarmLevelCost(Manager.PlayerManager._PlayerFarm.farm_lvl).ToString());
			}
			else {
				transform.FindChild ("B_Buy").GetComponent<Show_Hide_Button>().Hide (); // DISABLE B
				l_text.text = string.Empty;
				l_text.text = Utilit.Localizer.GetText("farm.text_levelup_quest")+"\n";  // ENABLE TXT
				
				l_text.text += "[ff0000]";
				l_text.text += Utilit.Localizer.GetText("farm.text_levelup_no_money");
				l_text.text += "[-]";
			}
		}
		else {
			if(Manager.PlayerManager._PlayerData.gold >= FarmManager.GetFarmLevelCost(Manager.PlayerManager._PlayerFarm.farm_lvl)) {
				transform.FindChild ("B_Buy").GetComponent<Show_Hide_Button> ().Show (); // ENABLE B
				l_text.text = string.Empty;
				l_text.text = Utilit.Localizer.GetText("farm.text_levelup_quest")+"\n";  // ENABLE TXT

				l_text.text += Utilit.Localizer.GetText("farm.text_levelup_yes_bm");
				l_text.text = l_text.text.Replace("%COST%",FarmManager.GetFarmLevelCost(Manager.PlayerManager._PlayerFarm.farm_lvl).ToString());
			}
			else {
				transform.FindChild ("B_Buy").GetComponent<Show_Hide_Button> ().Hide (); // DISABLE B
				l_text.text = string.Empty;
				l_text.text = Utilit.Localizer.GetText("farm.text_levelup_quest")+"\n";  // ENABLE TXT
				
				l_text.text += "[ff0000]";
				l_text.text += Utilit.Localizer.GetText("farm.text_levelup_no_money");
				l_text.text += "[-]";
			}
		}
		this.transform.FindChild ("B_Buy").transform.FindChild ("Label").GetComponent<UILabel> ().text = Utilit.Localizer.GetText("farm.text_upgrade");
	}

	/// <summary>
	/// Ids 22 and 11 share the names of 2 and 1. Any other unlisted id returns an empty string,
	/// which leaves %TYPE% blank in the description.
	/// </summary>
	public string GetBuildName(int bbt) {
		if(bbt == 2 || bbt == 22) {
			return (Utilit.Localizer.GetText("farm.name_b_pv"));
		}
		else if(bbt == 1 || bbt == 11) {
			return (Utilit.Localizer.GetText("farm.name_b_pnv"));
		}
		else if(bbt == 3) {
			return (Utilit.Localizer.GetText("farm.name_b_skl"));
		}
		else if(bbt == 6) {
			return (Utilit.Localizer.GetText("farm.name_b_gate"));
		}
		else if(bbt == 4) {
			return (Utilit.Localizer.GetText("farm.name_b_tower"));
		}
		else if(bbt == 5) {
			return (Utilit.Localizer.GetText("farm.name_b_wall"));
		}
		return string.Empty;
	}

}
