/*
 * Drives a panel that lets the player spend skill points on one character across nine fixed
 * skills. Show stores the character and the purchase popup, reveals the panel and fills every
 * skill button from the character's skill levels and the skills config. A plus click then opens
 * the popup with that skill's 1-based number, its key and the character index. Start must run
 * before Show, since it looks up the child controls and builds the parallel skills and button
 * arrays. When player data reloads while the panel is enabled, the buttons are rebuilt from the
 * fresh data and the static isSendSkillUp flag is cleared.
 */
using UnityEngine;
using System;

public class pnl_Add_Skills : MonoBehaviour
{
    /// <summary>
    /// Replaced by the entry at charId on each rebuild, so after a reload it holds the fresh
    /// object, not the one passed to Show.
    /// </summary>
    private Models.mdl_Character character;
    private UIPanel panel;
    private UILabel skillText;
    private UILabel charName;
    private BasicControl b_close;
    private BasicControl b_plus_h1;
    private BasicControl b_plus_h2;
    private BasicControl b_plus_h3;
    private BasicControl b_plus_h4;
    private BasicControl b_plus_h5;
    private BasicControl b_plus_h6;
    private BasicControl b_plus_h7;
    private BasicControl b_plus_h8;
    private BasicControl b_plus_h9;

    /// <summary>
    /// Supplied by Show, not found in Start, so a plus click is only handled once Show has run.
    /// </summary>
    private pnl_Add_Skill_PopUp buyPopUp;

    /// <summary>
    /// Position of the character in the player's character list; the popup receives this index, not
    /// the character object.
    /// </summary>
    private int charId;
    private string[] skills;

    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps the static event from calling a
    /// disabled panel.
    /// </summary>
    void OnEnable()
    {
        Manager.PlayerManager.PlayerDataLoad += OnUpdateSkillEvent;
    }

    void OnDisable()
    {
        Manager.PlayerManager.PlayerDataLoad -= OnUpdateSkillEvent;
    }

    void Start()
    {
        panel = (UIPanel)transform.GetComponent("UIPanel");
        skillText = (UILabel)transform.FindChild("SkillTest").GetComponent("UILabel");
        charName = (UILabel)transform.FindChild("CharName").GetComponent("UILabel");
        b_close = (BasicControl)transform.FindChild("B_Close").GetComponent("BasicControl");
        b_close.addEventListener("button_click", ButtonClickHandler);
        b_plus_h1 = (BasicControl)transform.FindChild("B_Plus_h1").GetComponent("BasicControl");
        b_plus_h1.addEventListener("button_click", ButtonClickHandler);
        b_plus_h2 = (BasicControl)transform.FindChild("B_Plus_h2").GetComponent("BasicControl");
        b_plus_h2.addEventListener("button_click", ButtonClickHandler);
        b_plus_h3 = (BasicControl)transform.FindChild("B_Plus_h3").GetComponent("BasicControl");
        b_plus_h3.addEventListener("button_click", ButtonClickHandler);
        b_plus_h4 = (BasicControl)transform.FindChild("B_Plus_h4").GetComponent("BasicControl");
        b_plus_h4.addEventListener("button_click", ButtonClickHandler);
        b_plus_h5 = (BasicControl)transform.FindChild("B_Plus_h5").GetComponent("BasicControl");
        b_plus_h5.addEventListener("button_click", ButtonClickHandler);
        b_plus_h6 = (BasicControl)transform.FindChild("B_Plus_h6").GetComponent("BasicControl");
        b_plus_h6.addEventListener("button_click", ButtonClickHandler);
        b_plus_h7 = (BasicControl)transform.FindChild("B_Plus_h7").GetComponent("BasicControl");
        b_plus_h7.addEventListener("button_click", ButtonClickHandler);
        b_plus_h8 = (BasicControl)transform.FindChild("B_Plus_h8").GetComponent("BasicControl");
        b_plus_h8.addEventListener("button_click", ButtonClickHandler);
        b_plus_h9 = (BasicControl)transform.FindChild("B_Plus_h9").GetComponent("BasicControl");
        b_plus_h9.addEventListener("button_click", ButtonClickHandler);

        // Hides by moving the panel far off screen and disabling the UIPanel; Show reverses both
        // steps.
        transform.localPosition = new Vector3(5000f, 0f, -100f);
        panel.enabled = false;

        // The order here must match the level array built in ButtonTextInsert and the button array
        // below, because all three are read with the same index.
        skills = new[] { "moves", "visibility", "life", "medication", "defense", "capacity", "fire_range", "increased_dmg", "accuracy" };
        // button[i] is the plus button for skills[i], so b_plus_h1 maps to "moves" and b_plus_h9
        // to "accuracy".
        button = new[] {b_plus_h1.gameObject, b_plus_h2.gameObject, b_plus_h3.gameObject, b_plus_h4.gameObject, b_plus_h5.gameObject, b_plus_h6.gameObject, b_plus_h7.gameObject, b_plus_h8.gameObject, b_plus_h9.gameObject};
    }

    /// <summary>
    /// While true, every plus click is ignored; OnUpdateSkillEvent sets it back to false on each
    /// player data load.
    /// </summary>
    public static bool isSendSkillUp = false;
    /// <summary>
    /// A plus click opens the popup only if the character has at least one available skill point
    /// and no request is pending; otherwise nothing happens.
    /// </summary>
    private void ButtonClickHandler( object target, EventArgs args )
    {
        if (target == b_close)
        {
            transform.localPosition = new Vector3(5000f, 0f, -100f);
            panel.enabled = false;
            InterfaseManager.popUpShow = false;
            // Besides hiding the panel, closing clears the global popup flag and passes
            // pnl_Barracks.curentCheck on to InterfaseManager.
            InterfaseManager.ChangCharIdStatus(pnl_Barracks.curentCheck);
        }
        else if (target == b_plus_h1 && character.ch_sk_available_point > 0 && !isSendSkillUp)
        {
            // The popup gets a 1-based number with the 0-based skill key, so button h3 sends 3
            // with skills[2], "life".
            buyPopUp.Show(1,skills[0],charId);
        }
        else if (target == b_plus_h2 && character.ch_sk_available_point > 0 && !isSendSkillUp)
        {
            buyPopUp.Show(2, skills[1], charId);
        }
        else if (target == b_plus_h3 && character.ch_sk_available_point > 0 && !isSendSkillUp)
        {
            buyPopUp.Show(3, skills[2], charId);
        }
        else if (target == b_plus_h4 && character.ch_sk_available_point > 0 && !isSendSkillUp)
        {
            buyPopUp.Show(4, skills[3], charId);
        }
        else if (target == b_plus_h5 && character.ch_sk_available_point > 0 && !isSendSkillUp)
        {
            buyPopUp.Show(5, skills[4], charId);
        }
        else if (target == b_plus_h6 && character.ch_sk_available_point > 0 && !isSendSkillUp)
        {
            buyPopUp.Show(6, skills[5], charId);
        }
        else if (target == b_plus_h7 && character.ch_sk_available_point > 0 && !isSendSkillUp)
        {
            buyPopUp.Show(7, skills[6], charId);
        }
        else if (target == b_plus_h8 && character.ch_sk_available_point > 0 && !isSendSkillUp)
        {
            buyPopUp.Show(8, skills[7], charId);
        }
        else if (target == b_plus_h9 && character.ch_sk_available_point > 0 && !isSendSkillUp)
        {
            buyPopUp.Show(9, skills[8], charId);
        }
    }

    public void Show(Models.mdl_Character chr, pnl_Add_Skill_PopUp buyPop)
    {
        character = chr;
        buyPopUp = buyPop;
        // IndexOf compares against the live character list, so chr must be an element of that list
        // for the later lookups in ButtonTextInsert to work.
        charId = Manager.PlayerManager._PlayerData.characters.IndexOf(chr);
        transform.localPosition = new Vector3(0f, 0f, -330f);
        panel.enabled = true;
        InterfaseManager.popUpShow = true;
        charName.text = chr.ch_name;

        ReUpdate();
    }

    private void ReUpdate()
    {
        ButtonTextInsert();
    }

    /// <summary>
    /// Rebuilds the buttons only while the panel is visible, but clears the pending flag on every
    /// load, whether or not the panel is visible.
    /// </summary>
    private void OnUpdateSkillEvent(object sender, EventArgs e)
    {
        if (panel.enabled)
        {
            ButtonTextInsert();
        }
        isSendSkillUp = false;
    }

    /// <summary>
    /// Sets each button to one of five states by checking, in order, whether the skill is maxed,
    /// whether the character level is too low, and whether credits or gold cover the next level's
    /// cost. Only the last state enables the button's collider.
    /// </summary>
    private void ButtonTextInsert()
    {
        character = Manager.PlayerManager._PlayerData.characters[charId];
        string buttonTText = string.Empty;
        string buttonText = string.Empty;
        string msg = string.Empty;
        int type = 0;

        Models.mdl_Skill_Buy m = character.ch_skill_buy;
        // Current level per skill, ordered like the skills array.
        int[] a = new[] { m.skill_moves_lvl, m.skill_visibility_lvl, m.skill_life_lvl, m.skill_medication_lvl, m.skill_defense_lvl, m.skill_capacity_lvl, m.skill_fire_range_lvl, m.skill_increased_lvl, m.skill_accuracy_lvl };

        for (int i = 0; i < skills.Length; i++)
        {
            // The config list holds one entry per level starting at 0, so its top level is Count -
            // 1; a skill at level 2 with 5 entries shows "2/4".
            buttonTText = a[i] + "/" + (Utilit.SkillsConfigParser._skillsList[skills[i]].Count - 1);
            type = 0;
            // Maxed when no entry exists at the next level: with 5 entries and level 4, 5 <= 5
            // holds, and indexing a[i] + 1 below would run past the list.
            if (Utilit.SkillsConfigParser._skillsList[skills[i]].Count <= a[i] + 1)
            {
                button[i].collider.enabled = false;
                buttonText = string.Empty;
                msg = string.Empty;
                button[i].transform.FindChild("imgf").GetComponent<UISprite>().color = new Color(1f, 1f, 1f, 0f);
            }
            else if (Utilit.SkillsConfigParser._skillsList[skills[i]][a[i] + 1].required > character.ch_level)
            {
                button[i].collider.enabled = false;
                buttonText = string.Empty;
                button[i].transform.FindChild("imgf").GetComponent<UISprite>().color = new Color(1f, 1f, 1f, 0f);
                // The message names the level needed to buy the next skill level.
                msg = Utilit.Localizer.GetText("global.skils_no_lvl") + " " + Utilit.SkillsConfigParser._skillsList[skills[i]][a[i] + 1].required;
            }
            else if (Utilit.SkillsConfigParser._skillsList[skills[i]][a[i] + 1].type == "ingame" && Utilit.SkillsConfigParser._skillsList[skills[i]][a[i] + 1].coast > Manager.PlayerManager._PlayerData.credits)
            {
                button[i].collider.enabled = false;
                // "ingame" costs are compared with credits and "real" costs with gold; each type
                // gets its own icon sprite.
                buttonText = "[bee22d]" + Utilit.SkillsConfigParser._skillsList[skills[i]][a[i] + 1].coast + "[-]";
                button[i].transform.FindChild("imgf").GetComponent<UISprite>().color = new Color(1f, 1f, 1f, 1f);
                button[i].transform.FindChild("imgf").GetComponent<UISprite>().spriteName = "r16";
                msg = Utilit.Localizer.GetText("global.skils_no_money");
            }
            else if (Utilit.SkillsConfigParser._skillsList[skills[i]][a[i] + 1].type == "real" && Utilit.SkillsConfigParser._skillsList[skills[i]][a[i] + 1].coast > Manager.PlayerManager._PlayerData.gold)
            {
                button[i].collider.enabled = false;
                buttonText = "[bee22d]" + Utilit.SkillsConfigParser._skillsList[skills[i]][a[i] + 1].coast + "[-]";
                button[i].transform.FindChild("imgf").GetComponent<UISprite>().color = new Color(1f, 1f, 1f, 1f);
                button[i].transform.FindChild("imgf").GetComponent<UISprite>().spriteName = "b16";
                msg = Utilit.Localizer.GetText("global.skils_no_money");
            }
            else
            {
                // Affordable path; a cost type other than "ingame" or "real" leaves the icon's
                // previous sprite in place.
                button[i].transform.FindChild("imgf").GetComponent<UISprite>().color = new Color(1f, 1f, 1f, 1f);
                if (Utilit.SkillsConfigParser._skillsList[skills[i]][a[i] + 1].type == "ingame")
                {
                    button[i].transform.FindChild("imgf").GetComponent<UISprite>().spriteName = "r16";
                }
                else if
                    (Utilit.SkillsConfigParser._skillsList[skills[i]][a[i] + 1].type == "real")
                {
                    button[i].transform.FindChild("imgf").GetComponent<UISprite>().spriteName = "b16";
                }
                buttonText = "[bee22d]" + Utilit.SkillsConfigParser._skillsList[skills[i]][a[i] + 1].coast + "[-]";
                button[i].collider.enabled = true;
                msg = string.Empty;
            }
            // type is passed as 0 in every case, and the skill's display name comes from a
            // localized key ending in the loop index.
            button[i].GetComponent<pnl_Add_Skill_Button>().Init(Utilit.Localizer.GetText("character.skills_name.sk_" + i), buttonTText, buttonText, type, msg);
        }
    }
    private GameObject[] button;
}
