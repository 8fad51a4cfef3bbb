/*
 * Shows the bonus percentages behind a battle reward. Show fills four-slot arrays, indexed 0
 * coins, 1 xp, 2 rank and 3 masters as ShowText uses them. The premium bonuses come from the
 * player's active premium entries, the rank bonuses from the team rank level and the difficulty
 * bonuses from the award's room_c. Show then sums the three sources into all_up, and each label
 * lists them on separate lines.
 */
using Manager;
using Models;
using UnityEngine;

public class pnl_Awards_Percent : MonoBehaviour
{
    private UILabel l_a_xp;
    private UILabel l_a_rang;
    private UILabel l_a_masters;
    private UILabel l_a_coins;
    void Start () 
    {
        l_a_xp = (UILabel)transform.FindChild("b_awards_xp").GetComponent("UILabel");
        l_a_rang = (UILabel)transform.FindChild("b_awards_rang").GetComponent("UILabel");
        l_a_masters = (UILabel)transform.FindChild("b_awards_masters").GetComponent("UILabel");
        l_a_coins = (UILabel)transform.FindChild("b_awards_coins").GetComponent("UILabel");
    }

    int[] premium_up = new int[4];
    int[] rang_up = new int[4];
    int[] diff_up = new int[4];
    int[] all_up = new int[4];

    public void Show(mdl_Battle_Award awards)
    {
        GetPremiumUp();
        GetRangUp();   
        GetDiffUp(awards.room_c);
        GetAllUp();
        ShowText();
    }
    void ShowText()
    {
        l_a_coins.text = "+" + premium_up[0] + "%\n" +
                         "+" + rang_up[0] + "%\n" +
                         "+" + diff_up[0] + "%\n";

        l_a_xp.text =    "+" + premium_up[1] + "%\n" +
                         "+" + rang_up[1] + "%\n" +
                         "+" + diff_up[1] + "%\n";

        l_a_rang.text =  "+" + premium_up[2] + "%\n" +
                         "+" + rang_up[2] + "%\n" +
                         "+" + diff_up[2] + "%\n";

        l_a_masters.text =  "+" + premium_up[3] + "%\n" +
                            "+" + rang_up[3] + "%\n" +
                            "+" + diff_up[3] + "%\n";
    }

    void GetPremiumUp()
    {
        mdl_Player player = PlayerManager._PlayerData;
        if(player.curent_basic > -1)
        {
            // Premium effect slots map effect[1] to coins, effect[0] to xp, effect[4] to rank and
            // effect[2] to masters; a curent_basic of -1 skips this block.
            premium_up[3] = (int)Parsers.BankParser.premium_list[player.curent_basic].effect[2];
            premium_up[0] = (int)Parsers.BankParser.premium_list[player.curent_basic].effect[1];
            premium_up[1] = (int)Parsers.BankParser.premium_list[player.curent_basic].effect[0];
            premium_up[2] = (int)Parsers.BankParser.premium_list[player.curent_basic].effect[4];
        }
        if (player.curent_master > -1)
        {
            // A master premium adds only to the masters and rank slots.
            premium_up[3] += (int)Parsers.BankParser.premium_list[player.curent_master].effect[2];
            premium_up[2] += (int)Parsers.BankParser.premium_list[player.curent_master].effect[4];
        }
    }

    void GetRangUp()
    {
        int player_rang = PlayerManager.GetTeamRankLvl(PlayerManager.GerRankRaiting());
        if(player_rang > 0)
        {
            // Rank level 3 gives coins 3 and rank 3, while xp and masters get (int)1.5 = 1; a
            // level of 0 or below adds nothing.
            rang_up[0] = (int)(1 * player_rang);
            rang_up[3] = (int)(0.5f * player_rang);
            rang_up[1] = (int)(0.5f * player_rang);
            rang_up[2] = (int)(1 * player_rang);
        }
    }

    void GetDiffUp(int coff)
    {
        diff_up[0] = 0;
        // A room coefficient of 10 adds 10% to xp, rank and masters and nothing to coins.
        diff_up[1] = coff;
        diff_up[2] = coff;
        diff_up[3] = coff;
    }

    void GetAllUp()
    {
        // Coins with premium 10, rank 3 and difficulty 0 total 13.
        all_up[0] = (premium_up[0] + rang_up[0]) + diff_up[0];
        all_up[1] = (premium_up[1] + rang_up[1]) + diff_up[1];
        all_up[2] = (premium_up[2] + rang_up[2]) + diff_up[2];
        all_up[3] = (premium_up[3] + rang_up[3]) + diff_up[3];
    }
}
