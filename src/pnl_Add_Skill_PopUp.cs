/*
 * Confirmation popup for buying the next level of a character's skill. Show stores the skill, its
 * id and the character index, builds localized text from the skill config entry one level above
 * the character's current level, and moves the panel on screen. The close and buy buttons both
 * hide it again. The buy button first passes the stored values to the player manager's purchase
 * call, then sets pnl_Add_Skills.isSendSkillUp. Start must run before Show, because Show uses the
 * panel and label that Start looks up.
 */
using UnityEngine;
using System;

public class pnl_Add_Skill_PopUp : MonoBehaviour {
    private BasicControl b_close;
    private BasicControl b_buy;

    private UIPanel panel;
    private UILabel l_text;

    /// <summary>
    /// These fields are set by Show and read back by the buy button, so Show must run before a buy
    /// click.
    /// </summary>
    private int id;
    private string skill;
    private int chId;

	void Start ()
	{
        panel = (UIPanel)transform.GetComponent("UIPanel");
	    b_close = (BasicControl)transform.FindChild("B_Close").GetComponent("BasicControl");
        b_close.addEventListener("button_click", ButtonClickHandler);
        b_buy = (BasicControl)transform.FindChild("B_Buy").GetComponent("BasicControl");
        b_buy.addEventListener("button_click", ButtonClickHandler);

        l_text = (UILabel)transform.FindChild("CharName").GetComponent("UILabel");
	}

    private void ButtonClickHandler( object target, EventArgs args )
    {
        if (target == b_close)
        {
            // The panel is hidden by moving it far off-screen and disabling it, and
            // InterfaseManager.popUpShow is cleared to match. Show reverses all three.
            transform.localPosition = new Vector3(5000f, 0f, -100f);
            panel.enabled = false;
            InterfaseManager.popUpShow = false;
        }
        else if (target == b_buy)
        {
            Manager.PlayerManager.TryToBuySkill(id, skill, chId);

            transform.localPosition = new Vector3(5000f, 0f, -100f);
            panel.enabled = false;
            InterfaseManager.popUpShow = false;

            pnl_Add_Skills.isSendSkillUp = true;
        }
    }

    public void Show(int id, string skill, int chId)
    {
        this.id = id;
        this.skill = skill;
        this.chId = chId;
        Models.mdl_Skill_Buy a = Manager.PlayerManager._PlayerData.characters[chId].ch_skill_buy;
        // Levels are listed in the same order as the names in GetSkillsCountByName, so a name's
        // index selects its current level.
        int[] b = new[] { a.skill_moves_lvl, a.skill_visibility_lvl, a.skill_life_lvl, a.skill_medication_lvl, a.skill_defense_lvl, a.skill_capacity_lvl, a.skill_fire_range_lvl, a.skill_increased_lvl, a.skill_accuracy_lvl };
        // The config is read at level + 1, the level about to be bought. For example, a life skill
        // at level 2 reads _skillsList["life"][3].
        Utilit.mdl_Skill_Config m = Utilit.SkillsConfigParser._skillsList[skill][b[GetSkillsCountByName(skill)] + 1];

	    string tmpString = string.Empty;
        if(skill=="increased_dmg")
            tmpString = Utilit.Localizer.GetText("character.text.chr_add_skill_popup2");
        else
            tmpString = Utilit.Localizer.GetText("character.text.chr_add_skill_popup");

        tmpString = tmpString.Replace("%SKILS%", Utilit.Localizer.GetText("character.skills_name_3." + skill).ToUpper());
        tmpString = tmpString.Replace("%SKILSNAME%", Utilit.Localizer.GetText("character.skills_name_2." + skill).ToUpper());
        tmpString = tmpString.Replace("%COST%", m.coast + " " + Utilit.SkillsConfigParser.GetFoolValute(m.type)); 
        if (skill == "increased_dmg")
        {
            tmpString = tmpString.Replace("%PLUS%", m.plus + "%");
            // The second bonus is two thirds of the first: a plus of "30" gives 30 / 3 * 2 = 20,
            // shown as 20%.
            tmpString = tmpString.Replace("%PLUS2%", int.Parse(m.plus) / 3f * 2f + "%");
        }
        else
            tmpString = tmpString.Replace("%PLUS%", m.plus.ToString());
        l_text.text = tmpString;

        transform.localPosition = new Vector3(0f, 0f, -430f);
        panel.enabled = true;
        InterfaseManager.popUpShow = true;
    }

    /// <summary>
    /// Maps a skill name to its slot in the level array. A name not in the list returns 0, the
    /// moves slot.
    /// </summary>
    private int GetSkillsCountByName(string name)
    {
        string[] skills = new[] { "moves", "visibility", "life", "medication", "defense", "capacity", "fire_range", "increased_dmg", "accuracy" };
        if (name == skills[0])
            return 0;
        if (name == skills[1])
            return 1;
        if (name == skills[2])
            return 2;
        if (name == skills[3])
            return 3;
        if (name == skills[4])
            return 4;
        if (name == skills[5])
            return 5;
        if (name == skills[6])
            return 6;
        if (name == skills[7])
            return 7;
        if (name == skills[8])
            return 8;
        return 0;
    }

    void Update () {
	
	}
}
