/*
 * A Unity panel that shows one character's name and statistics and handles its buttons: close,
 * rename, remove character, toggle experience gain and add life. Start looks up the child controls
 * and routes every button to one handler, so it must run before Show or any click. Show picks the
 * character by index from the player's data, stores it in chr and fills the labels. Every button
 * branch except close reads chr, so those branches need Show to have run first. The panel is
 * hidden by moving it off-screen, not by deactivating it.
 */
using UnityEngine;

using Models;
using Manager;

public class pnl_About : MonoBehaviour {

    private UILabel	l_char_name;
    private UILabel	l_char_statistic;
	
	private UILabel l_stop_xp;
	
	private BasicControl b_close_panel;
    private BasicControl b_set_name;
	private BasicControl b_kick_char;
	
	private BasicControl b_stop_xp;
    private BasicControl b_add_life;
	
	private UISprite s_all_rank;
	
	private Models.mdl_Character chr;

    private string[] class_name_beck;

    public Transform t_Trenning_PopUp;
	
	public pnl_About(){ }
	
	void OnEnable()
	{
		Manager.PlayerManager.PlayerDataLoad += OnUpdateNameEvent;
	}
	
	void OnDisable()
	{
		// Unsubscribing here pairs with OnEnable, so re-enabling the panel does not add the
		// handler a second time.
		Manager.PlayerManager.PlayerDataLoad -= OnUpdateNameEvent;
	}

	void Start ()
	{
		b_close_panel = 	(BasicControl)transform.FindChild("B_Close").GetComponent("BasicControl");
		b_close_panel.addEventListener("button_click", ButtonClickHandler);
		
		b_set_name = 		(BasicControl)transform.FindChild("B_Set_Name").GetComponent("BasicControl");
		b_set_name.addEventListener("button_click", ButtonClickHandler);
		
		b_kick_char = 		(BasicControl)transform.FindChild("B_Destroy").GetComponent("BasicControl");
		b_kick_char.addEventListener("button_click", ButtonClickHandler);
		
		b_stop_xp = 		(BasicControl)transform.FindChild("B_Stop_XP").GetComponent("BasicControl");
		b_stop_xp.addEventListener("button_click", ButtonClickHandler);
		l_stop_xp =			(UILabel)b_stop_xp.transform.FindChild("Label").GetComponent<UILabel>();
		
		b_add_life = 		(BasicControl)transform.FindChild("B_Add_Life").GetComponent("BasicControl");
		b_add_life.addEventListener("button_click", ButtonClickHandler);
		
		l_char_name = 		(UILabel)transform.FindChild("CharName").GetComponent("UILabel");
		l_char_statistic = 	(UILabel)transform.FindChild("Statistic").GetComponent("UILabel");
		
		s_all_rank = 		(UISprite)transform.FindChild("AllRankIcon").GetComponent("UISprite");


        class_name_beck = new string[] { 
            Utilit.Localizer.GetText("wp_skills.w_hand")     + "\n200%\n$10", 
            Utilit.Localizer.GetText("wp_skills.w_light")    + "\n200%\n$10", 
            Utilit.Localizer.GetText("wp_skills.w_automatic")+ "\n200%\n$10", 
            Utilit.Localizer.GetText("wp_skills.w_sniper")   + "\n200%\n$10", 
            Utilit.Localizer.GetText("wp_skills.w_throwing") + "\n200%\n$10", 
            Utilit.Localizer.GetText("wp_skills.w_heavy")    + "\n200%\n$10",  
            Utilit.Localizer.GetText("wp_skills.w_shotgun")  + "\n200%\n$10"
        };
	}
	
    private void ButtonClickHandler(object target, System.EventArgs args){
		if(target == b_close_panel){
			// Hiding moves the panel to x -5000 but keeps z -260, the same depth Show uses when it
			// brings the panel back.
			transform.localPosition = new Vector3(-5000, 0, -260);
			return;
		} else if(target == b_stop_xp){
			// The toggle needs level 6 or more. The server gets 1 to stop and 0 to resume, and the
			// local flag is set to match so ChengButton can relabel at once.
			if(chr.ch_level >= 6){
				if(chr.isExpStop == 0){
					ServerInit.photonServer.StopXp(chr.ch_ID, 1);
					chr.isExpStop = 1;
					InterfaseManager.ShowServerMsg2("global.stop_xp");
				} else {
					ServerInit.photonServer.StopXp(chr.ch_ID, 0);
					chr.isExpStop = 0;
					InterfaseManager.ShowServerMsg2("global.start_xp");
				}	
				ChengButton();	
			} else {
				InterfaseManager.ShowServerMsg2("global.need_6_lvl_for_on");
			}
			return;
		} else if(target == b_add_life){
			// Life can be added only while current life is below the base life skill plus the
			// bonus for the bought life-skill level. The player also needs at least 500 credits;
			// then the training popup opens with argument 1.
			if(chr.curentLife < chr.ch_sk_life + Utilit.SkillsConfigParser._skillsList["life"][chr.ch_skill_buy.skill_life_lvl].add ){
				if(PlayerManager._PlayerData.credits < 500){
					InterfaseManager.ShowServerMsg2("global.no_money_to_add_life");
				} else {
					t_Trenning_PopUp.GetComponent<pnl_Trenning_PopUp>().Show(1);
				}
			} else {
				InterfaseManager.ShowServerMsg2("global.life_fool");
			}
			return;
		}
		
        // The branches above return early, so close, stop-xp and add-life work even during a
        // battle search; rename and remove are refused while it is active.
        if (!pnl_FindBattle_PopUp.isBattleFind)
        {

            if (target == b_set_name)
            {
                transform.parent.FindChild("ChangName").GetComponent<pnl_Chang_Name>().Init(chr.ch_ID, chr.ch_name);
                transform.localPosition = new Vector3(-5000, 0, -260);

            } else if (target == b_kick_char)
            {               
                transform.localPosition = new Vector3(-5000, 0, -260);
                
				// GetCharItem is true when no inventory item belongs to this character. If the
				// character still holds items and is also the last one, no branch matches and the
				// panel is only hidden.
				if(GetCharItem() && !GetLastChar()){
					transform.parent.FindChild("AddChar").GetComponent<pnl_Add_Char>().Init("kik");
				} else if(!GetCharItem() && !GetLastChar()){
					InterfaseManager.ShowServerMsg(Utilit.Localizer.GetText("global.item_out_char"));
				} else if(GetCharItem() && GetLastChar()){
					InterfaseManager.ShowServerMsg(Utilit.Localizer.GetText("global.last_char"));
				}
            }
        }else
        {
            InterfaseManager.ShowServerMsg2("global.no_do_this_char");
        }
	}
    public void Show(int char_set)
    {
		transform.localPosition = new Vector3(0, 0, -260);
		chr = PlayerManager._PlayerData.characters[char_set];

        l_char_name.text        = chr.ch_name;
		ChengButton();
        l_char_statistic.text   = string.Empty;
        l_char_statistic.text   = 
			chr.ch_level     + "\n"
           + chr.ch_exp      + "\n"
           + Manager.PlayerManager.GetRankName(Manager.PlayerManager.GetRankLvlIco(chr.ch_rank) - 1) + "\n"
		   + GetRankTxt()  + "\n\n"
           + chr.ch_statistic.GetRaiting() + "\n"
           + chr.ch_statistic.game + "\n"
           + chr.ch_statistic.win  + "\n"
           + chr.ch_statistic.lose + "\n"
           + chr.ch_statistic.kill + "\n"
           + chr.ch_statistic.death + "\n"
           + chr.ch_statistic.set_dmg + "\n"
           + chr.ch_statistic.get_dmg;
		
    }
	public string GetRankTxt(){
		// Ranks of zero or below are wrapped in colour tags so the label renders them red, e.g. -3
		// becomes "[ff0000]-3[-]".
		if(chr.ch_rank > 0){
			return chr.ch_rank.ToString();
		} else {
			return "[ff0000]"+chr.ch_rank+"[-]";
		}		
	}

	public void ChengButton(){
		// isExpStop 0 means experience is still gained, so the button offers stopping and is shown
		// in red.
		if(chr.isExpStop == 0){
			l_stop_xp.text 	= Utilit.Localizer.GetText("global.b_stop_xp");
			l_stop_xp.color = Color.red;
		} else {
			l_stop_xp.text 	= Utilit.Localizer.GetText("global.b_start_xp");
			l_stop_xp.color = Color.white;
		} 
	}
	
	void OnUpdateNameEvent(object sender, System.EventArgs e)
	{
	}
	
	//		Item		//
	private bool GetCharItem(){
		foreach(mdl_Inventory_Item inv in PlayerManager._PlayerData.allPlayerItems){
			// Returns false at the first item whose owner ID matches this character; an empty
			// inventory gives true.
			if(Manager.ItemManager.GetInventarItemPlayerID(inv) == chr.ch_ID ){
				return false;
			}
		}
		return true;
	}
	private bool GetLastChar(){
		// True for one character, and also when the list is empty.
		if(PlayerManager._PlayerData.characters.Count > 1){
			return false;
		} else {
			return true;
		}
	}
	
}
