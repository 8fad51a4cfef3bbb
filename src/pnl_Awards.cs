/*
 * End-of-battle awards panel. Start caches its controls, parks the panel off-screen and loads the
 * award icon prefab. ShowAwards, which needs Start to have run, brings the panel on-screen and
 * adds one icon per entry of BattleManager.battleAwards. It picks the win or lose text from the
 * last entry, hands the last award to pnl_Awards_Percent and fills the gold label. The end-battle
 * button either asks the server to end the battle or loads the game_menu scene, depending on
 * BattleManager.isRun.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Manager;
using Models;
using UnityEngine;
using Object = UnityEngine.Object;

public class pnl_Awards : MonoBehaviour
{
	    private UIGrid grid;

        private GameObject aw_Ico;
	    private BasicControl b_EndBattle;
        private BasicControl b_Close;
	    private UILabel l_gold;
	    private UILabel l_game_result;

	void Start () 
    {
        b_EndBattle = (BasicControl)transform.FindChild("b_EndBattle").GetComponent("BasicControl");
        b_EndBattle.addEventListener("button_click", new DRADELOR.Events.DRADELOR_EventHandler(ButtonClickHandler));
        b_Close = (BasicControl)transform.FindChild("b_Close").GetComponent("BasicControl");
        b_Close.addEventListener("button_click", new DRADELOR.Events.DRADELOR_EventHandler(ButtonClickHandler));
        l_gold = (UILabel)transform.FindChild("Golds").GetComponent("UILabel");
	    l_game_result = (UILabel)transform.FindChild("game_result").GetComponent("UILabel");
	    grid = (UIGrid)transform.FindChild("awpanel").GetComponent("UIGrid");
        // Hidden by moving to x -5000; ShowAwards moves it back to the origin.
        transform.localPosition = new Vector3(-5000,0,0);
        aw_Ico = (GameObject)Resources.Load("Pref/Panels/awIcon", typeof(GameObject));
	}
    void ButtonClickHandler(object target, EventArgs args)
    {
        if(target == b_Close)
        {
        }
        else if(target == b_EndBattle)
        {
            if(!BattleManager.isRun)
            {
                ServerInit.photonServer.EndBattle();
            }
            else
            {
                Application.LoadLevel("game_menu");
            }
        }
    }

    public void ShowAwards()
    {
        ControlManager.mInterfase.CloseInventory();
        transform.localPosition = new Vector3(0, 0, 0);
        int gold = 0;
        int f_bm = 0;
        int f_rm = 0;

        // Used only when battleAwards is empty, so pnl_Awards_Percent still receives an award in
        // that case.
        mdl_Battle_Award aw = new mdl_Battle_Award(1);

        if(BattleManager.battleAwards.Count > 0)
        {
            int win_team = 0;

            foreach(mdl_Battle_Award battle_aw in BattleManager.battleAwards.Values)
            {

                // Icons start far off at x 10000 until the grid repositions them.
                GameObject tempGO = (GameObject)Object.Instantiate(aw_Ico, new Vector3(10000, 0, 0), transform.localRotation);
                tempGO.transform.parent = grid.transform;
                tempGO.transform.localScale = new Vector3(1, 1, 1);
                tempGO.transform.localPosition = new Vector3(10000, 0, 0);

                // The displayed name is looked up in MapManager_v2.mapCharDic by the award ID.
                tempGO.GetComponent<pnl_Awards_Ico>().Init(MapManager_v2.mapCharDic[battle_aw.ID].ch_name, battle_aw);
                
                gold += battle_aw.p_gold;
                // win_team, f_bm, f_rm and aw all end up holding the last enumerated entry, while
                // gold sums p_gold over every entry.
                win_team = battle_aw.ID;

                f_bm = battle_aw.f_bm;
                f_rm = battle_aw.f_rm;

                aw = battle_aw;
            }
            if(BattleManager.battleAwards[win_team].t_type == 1)
            {
                NGUITools.PlaySound(SoundManager.wSound["boi_viigran_Apanie_udachnoe"], 1, 1);
                l_game_result.text = Utilit.Localizer.GetText("global.game_win");
                l_game_result.color = Color.green;
            }
            else
            {
                NGUITools.PlaySound(SoundManager.wSound["proigran_boi_ili_pobeg_s_boya"], 1, 1);
                l_game_result.text = Utilit.Localizer.GetText("global.game_lose");
                l_game_result.color = Color.red;
            }
        }

        transform.FindChild("AwardsPercent").GetComponent<pnl_Awards_Percent>().Show(aw);

        // With two awards of 100 and 50 gold, %GRM% becomes "150"; %GBM% is always "0".
        string st = Utilit.Localizer.GetText("battle.set_gold");
        st = st.Replace("%GRM%", gold.ToString());
        st = st.Replace("%GBM%", "0");
        st = st.Replace("%FRM%", f_rm.ToString());
        st = st.Replace("%FBM%", f_bm.ToString());
        l_gold.text = st;
        StartCoroutine(ReUpdate());
    }
    // ReSharper disable once InconsistentNaming
    IEnumerator ReUpdate()
    {
        // Repositioning is requested a tenth of a second after the icons are parented to the grid.
        yield return new WaitForSeconds(0.1f);
        grid.repositionNow = true;
    }
}
