/*
 * Capacity bar for one character. Start caches the bar sprite and five labels. ReUpdateUpdate,
 * which needs Start to have run, draws the current load against the maximum: base ch_sk_capacity
 * plus the capacity skill's add at the bought level.
 */
using Manager;
using Models;
using UnityEngine;

public class pnl_Battle_Charachter : MonoBehaviour
{
    private UISprite s_capacity;
    private UILabel l_capacity_1;
    private UILabel l_capacity_2;
    private UILabel l_capacity_3;
    private UILabel l_capacity_4;
    private UILabel l_capacity_5;
	void Start () {
	    s_capacity = (UISprite)transform.FindChild("Capacity").GetComponent("UISprite");
        l_capacity_1 = (UILabel)transform.FindChild("l_t_s").GetComponent("UILabel");
        l_capacity_2 = (UILabel)transform.FindChild("l_t_s1").GetComponent("UILabel");
        l_capacity_3 = (UILabel)transform.FindChild("l_t_s2").GetComponent("UILabel");
        l_capacity_4 = (UILabel)transform.FindChild("l_t_s3").GetComponent("UILabel");
        l_capacity_5 = (UILabel)transform.FindChild("l_t_s4").GetComponent("UILabel");
	}

    public void ReUpdateUpdate(mdl_Character chr)
    {
        // The bar is 315 units wide at full load; a maximum of 100 and a load of 50 give 157.5,
        // and a load above the maximum is clamped to 315.
        float y = (315f/(chr.ch_sk_capacity + Utilit.SkillsConfigParser._skillsList["capacity"][chr.ch_skill_buy.skill_capacity_lvl].add))* Manager.PlayerManager.GetCurentCharCapacity(chr.ch_ID);
        if (y > 315)
        {
            y = 315;
        }
        s_capacity.transform.localScale = new Vector3(y, 14, 1);
        l_capacity_1.text = Manager.PlayerManager.GetCurentCharCapacity(chr.ch_ID).ToString();
        // Threshold labels are 50%, 70%, 90% and 100% of the maximum, truncated by the int cast: a
        // maximum of 105 shows 52, 73, 94 and 105.
        l_capacity_2.text = ((int)((chr.ch_sk_capacity + Utilit.SkillsConfigParser._skillsList["capacity"][chr.ch_skill_buy.skill_capacity_lvl].add) * 0.5f)).ToString();
        l_capacity_3.text = ((int)((chr.ch_sk_capacity + Utilit.SkillsConfigParser._skillsList["capacity"][chr.ch_skill_buy.skill_capacity_lvl].add) * 0.7f)).ToString();
        l_capacity_4.text = ((int)((chr.ch_sk_capacity + Utilit.SkillsConfigParser._skillsList["capacity"][chr.ch_skill_buy.skill_capacity_lvl].add) * 0.9f)).ToString();
        l_capacity_5.text = (chr.ch_sk_capacity + Utilit.SkillsConfigParser._skillsList["capacity"][chr.ch_skill_buy.skill_capacity_lvl].add).ToString();
	}
}
