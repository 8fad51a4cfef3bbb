/*
 * Popup for one character's weapon skills. It lists seven skill values against their caps and
 * sends each raise-class or lower-skill press to a pnl_Skills_Work_PopUp, with a mode number
 * chosen from gold, level and skill checks. Awake wires all buttons and parks the panel off-screen
 * with its UIPanel disabled. Show stores the character, moves the panel into view, and fills the
 * text and class buttons. While enabled, PlayerManager.PlayerWSkillsUpdateEvent rebuilds the text,
 * and the close button hides the panel and passes pnl_Barracks.curentCheck to InterfaseManager.
 */
using UnityEngine;
using Manager;
using Models;
using System;
using Utilit;

public class pnl_MinusWSkill : MonoBehaviour
{
    /// <summary>
    /// Set by Show; every handler reads it, so a button press before Show has no character to work
    /// on.
    /// </summary>
    Models.mdl_Character chr;
    /// <summary>
    /// The character's index in the player's characters list, from List.IndexOf, so -1 if it is not
    /// in the list; it is handed to the popup.
    /// </summary>
    int charId;
    UIPanel panel;
    UILabel skillName, skillText, charName;
    BasicControl b_close;
    /// <summary>
    /// Seven lower buttons and seven class buttons, each matched by position to one weapon skill:
    /// hand, light, automatic, sniper, throwing, heavy, shotgun.
    /// </summary>
    BasicControl b_minus_h1, b_minus_h2, b_minus_h3, b_minus_h4, b_minus_h5, b_minus_h6, b_minus_h7;
    BasicControl b_class_1, b_class_2, b_class_3, b_class_4, b_class_5, b_class_6, b_class_7;
    Transform t_pop_up;

    void OnEnable()
    {
        PlayerManager.PlayerWSkillsUpdateEvent += ReUpdateEvent;
        PlayerManager.PlayerDataLoad += OnUpdateNameEvent;
    }

    void OnDisable()
    {
        PlayerManager.PlayerWSkillsUpdateEvent -= ReUpdateEvent;
        PlayerManager.PlayerDataLoad -= OnUpdateNameEvent;
    }

    void Awake()
    {
        panel = transform.GetComponent<UIPanel>();
        skillText = transform.FindChild("SkillTest").GetComponent<UILabel>();
        charName = transform.FindChild("CharName").GetComponent<UILabel>();
        skillName = transform.FindChild("sLabel").GetComponent<UILabel>();

        b_close = transform.FindChild("B_Close").GetComponent<BasicControl>();
        b_close.addEventListener("button_click", new DRADELOR.Events.DRADELOR_EventHandler(ButtonClickHandler));

        b_minus_h1 = transform.FindChild("B_minus_1").GetComponent<BasicControl>();
        b_minus_h1.addEventListener("button_click", new DRADELOR.Events.DRADELOR_EventHandler(ButtonClickHandler));
        b_minus_h2 = transform.FindChild("B_minus_2").GetComponent<BasicControl>();
        b_minus_h2.addEventListener("button_click", new DRADELOR.Events.DRADELOR_EventHandler(ButtonClickHandler));
        b_minus_h3 = transform.FindChild("B_minus_3").GetComponent<BasicControl>();
        b_minus_h3.addEventListener("button_click", new DRADELOR.Events.DRADELOR_EventHandler(ButtonClickHandler));
        b_minus_h4 = transform.FindChild("B_minus_4").GetComponent<BasicControl>();
        b_minus_h4.addEventListener("button_click", new DRADELOR.Events.DRADELOR_EventHandler(ButtonClickHandler));
        b_minus_h5 = transform.FindChild("B_minus_5").GetComponent<BasicControl>();
        b_minus_h5.addEventListener("button_click", new DRADELOR.Events.DRADELOR_EventHandler(ButtonClickHandler));
        b_minus_h6 = transform.FindChild("B_minus_6").GetComponent<BasicControl>();
        b_minus_h6.addEventListener("button_click", new DRADELOR.Events.DRADELOR_EventHandler(ButtonClickHandler));
        b_minus_h7 = transform.FindChild("B_minus_7").GetComponent<BasicControl>();
        b_minus_h7.addEventListener("button_click", new DRADELOR.Events.DRADELOR_EventHandler(ButtonClickHandler));

        b_class_1 = transform.FindChild("B_C1").GetComponent<BasicControl>();
        b_class_1.addEventListener("button_click", new DRADELOR.Events.DRADELOR_EventHandler(ButtonClickHandler));
        b_class_2 = transform.FindChild("B_C2").GetComponent<BasicControl>();
        b_class_2.addEventListener("button_click", new DRADELOR.Events.DRADELOR_EventHandler(ButtonClickHandler));
        b_class_3 = transform.FindChild("B_C3").GetComponent<BasicControl>();
        b_class_3.addEventListener("button_click", new DRADELOR.Events.DRADELOR_EventHandler(ButtonClickHandler));
        b_class_4 = transform.FindChild("B_C4").GetComponent<BasicControl>();
        b_class_4.addEventListener("button_click", new DRADELOR.Events.DRADELOR_EventHandler(ButtonClickHandler));
        b_class_5 = transform.FindChild("B_C5").GetComponent<BasicControl>();
        b_class_5.addEventListener("button_click", new DRADELOR.Events.DRADELOR_EventHandler(ButtonClickHandler));
        b_class_6 = transform.FindChild("B_C6").GetComponent<BasicControl>();
        b_class_6.addEventListener("button_click", new DRADELOR.Events.DRADELOR_EventHandler(ButtonClickHandler));
        b_class_7 = transform.FindChild("B_C7").GetComponent<BasicControl>();
        b_class_7.addEventListener("button_click", new DRADELOR.Events.DRADELOR_EventHandler(ButtonClickHandler));
        t_pop_up = transform.FindChild("PopUp").transform;

        // The hidden state is x 5000 plus a disabled UIPanel; Show and the close button switch
        // between this state and the visible one.
        transform.localPosition = new Vector3(5000, 0, -100);
        panel.enabled = false;
    }

    void ButtonClickHandler(object target, EventArgs args)
    {
        if (target == b_close)
        {
            transform.localPosition = new Vector3(5000, 0, -100);
            panel.enabled = false;
            // Closing also clears the shared popUpShow flag that Show set.
            InterfaseManager.popUpShow = false;
            InterfaseManager.ChangCharIdStatus(pnl_Barracks.curentCheck);
        }
        else if (target == b_minus_h1)
        {
            // Each button passes its 1-based number. The down handler uses it as an array index
            // with a filler at 0, and the up handler forwards it unchanged.
            SkillDownButtonSet(1);
        }
        else if (target == b_minus_h2)
        {
            SkillDownButtonSet(2);
        }
        else if (target == b_minus_h3)
        {
            SkillDownButtonSet(3);
        }
        else if (target == b_minus_h4)
        {
            SkillDownButtonSet(4);
        }
        else if (target == b_minus_h5)
        {
            SkillDownButtonSet(5);
        }
        else if (target == b_minus_h6)
        {
            SkillDownButtonSet(6);
        }
        else if (target == b_minus_h7)
        {
            SkillDownButtonSet(7);
        }

        else if (target == b_class_1)
        {
            SkillUpButtonSet(1);
        }
        else if (target == b_class_2)
        {
            SkillUpButtonSet(2);
        }
        else if (target == b_class_3)
        {
            SkillUpButtonSet(3);
        }
        else if (target == b_class_4)
        {
            SkillUpButtonSet(4);
        }
        else if (target == b_class_5)
        {
            SkillUpButtonSet(5);
        }
        else if (target == b_class_6)
        {
            SkillUpButtonSet(6);
        }
        else if (target == b_class_7)
        {
            SkillUpButtonSet(7);
        }
    }

    void SkillUpButtonSet(int button)
    {
        // Raising needs at least 50 gold and a free class slot from IsLevelOk, giving mode 1. A
        // gold shortage is checked first and gives mode 4; otherwise a full slot count gives mode
        // 3.
        if (PlayerManager._PlayerData.gold >= 50 && IsLevelOk(chr.ch_level))
        {
            t_pop_up.GetComponent<pnl_Skills_Work_PopUp>().Init(1, button, charId);
        }
        else
        {
            if (PlayerManager._PlayerData.gold < 50)
            {
                t_pop_up.GetComponent<pnl_Skills_Work_PopUp>().Init(4, button, charId);
            }
            else if (!IsLevelOk(chr.ch_level))
            {
                t_pop_up.GetComponent<pnl_Skills_Work_PopUp>().Init(3, button, charId);
            }
        }
    }

    void SkillDownButtonSet(int button)
    {
        float[] arr = new float[] { };
        // Index 0 is a filler, so button numbers 1 to 7 land on hand through shotgun.
        arr = new float[] { 1, chr.ch_w_skils.w_hand, chr.ch_w_skils.w_light, chr.ch_w_skils.w_automatic, chr.ch_w_skils.w_sniper, chr.ch_w_skils.w_throwing, chr.ch_w_skils.w_heavy, chr.ch_w_skils.w_shotgun };
        // Mode 2 needs at least 10 gold and a skill above 10; otherwise mode 5 for too little
        // gold, or mode 6 for a skill at 10 or below.
        if (PlayerManager._PlayerData.gold >= 10 && arr[button] > 10)
        {
            t_pop_up.GetComponent<pnl_Skills_Work_PopUp>().Init(2, button, charId);
        }
        else
        {
            if (PlayerManager._PlayerData.gold < 10)
            {
                t_pop_up.GetComponent<pnl_Skills_Work_PopUp>().Init(5, button, charId);
            }
            else if (arr[button] <= 10)
            {
                t_pop_up.GetComponent<pnl_Skills_Work_PopUp>().Init(6, button, charId);
            }
        }
    }

    public void Show(mdl_Character chr)
    {
        this.chr = chr;
        // Must run before ReUpdate and CheckClassButton, which read chr.
        charId = PlayerManager._PlayerData.characters.IndexOf(chr);
        transform.localPosition = new Vector3(0, 0, -400);
        panel.enabled = true;
        InterfaseManager.popUpShow = true;
        charName.text = "[2fc63a]" + chr.ch_name + "[-]";
        // The skill name column comes from pnl_Barracks, followed by the localized total-cap
        // heading.
        skillName.text = pnl_Barracks.GetWPSkill_2() + "\n\n[2fc63a]" + Localizer.GetText("wp_skills.w_max_sum")+"[-]";

        ReUpdate();
        CheckClassButton();
    }

    public void CheckClassButton()
    {
        int sum = 0;
        int[] arr = new int[] { };
        arr = new int[] { chr.ch_w_skils.class_hand, chr.ch_w_skils.class_light, chr.ch_w_skils.class_automatic, chr.ch_w_skils.class_sniper, chr.ch_w_skils.class_throwing, chr.ch_w_skils.class_heavy, chr.ch_w_skils.class_shotgun };
        BasicControl[] mas = new BasicControl[] { b_class_1, b_class_2, b_class_3, b_class_4, b_class_5, b_class_6, b_class_7 };
        // A class value above 1 hides that class button. Otherwise the button is shown, its
        // collider enabled and its text reset to the raise label.
        for (int i = 0; i < arr.Length; i++)
        {
            if (arr[i] > 1)
            {
                mas[i].GetComponent<Show_Hide_Button>().Hide();
                sum++;
            }
            else
            {
                mas[i].collider.enabled = true;
                mas[i].GetComponent<Show_Hide_Button>().Show();
                mas[i].transform.FindChild("Label").GetComponent<UILabel>().text = Localizer.GetText("wp_skills.b_skill_up");
            }
        }
    }

    public void ReUpdateEvent(System.Object sender, System.EventArgs e)
    {
        ReUpdate();
    }

    private void ReUpdate()
    {
        // The per-skill cap grows by 5 per level from 20 at level 1 and stops at 100, which it
        // reaches at level 17; level 10 gives 65.
        int maxSkills = 20 + (chr.ch_level - 1) * 5;
        if (maxSkills > 100)
        {
            maxSkills = 100;
        }

        int sum = 0;
        // The total cap is 105 plus 5 per level up to level 34, where it is 270, then 10 per level
        // beyond that. Level 40 gives 330, and the 430 cap is reached at level 50.
        if (chr.ch_level <= 34)
        {
            sum = 105 + (chr.ch_level - 1) * 5;
        }
        else
        {
            sum = 270 + (chr.ch_level - 34) * 10;
        }

         if (sum > 430)
        {
            sum = 430;
        }

        // Skills are floats. {0:0.##} prints at most two decimals and drops trailing zeros, so
        // 12.5 shows as "12.5" and 12.0 as "12".
        float sum2 = chr.ch_w_skils.w_hand + chr.ch_w_skils.w_light + chr.ch_w_skils.w_automatic + chr.ch_w_skils.w_sniper + chr.ch_w_skils.w_throwing + chr.ch_w_skils.w_heavy + chr.ch_w_skils.w_shotgun;
        // One "value/cap" line per skill in button order, blank lines between, then the skill sum
        // against the total cap.
        skillText.text = "[2fc63a]" + string.Format("{0:0.##}", chr.ch_w_skils.w_hand) + "/" + maxSkills + "\n\n" +
            string.Format("{0:0.##}", chr.ch_w_skils.w_light) + "/" + maxSkills + "\n\n" +
            string.Format("{0:0.##}", chr.ch_w_skils.w_automatic) + "/" + maxSkills + "\n\n" +
            string.Format("{0:0.##}", chr.ch_w_skils.w_sniper) + "/" + maxSkills + "\n\n" +
            string.Format("{0:0.##}", chr.ch_w_skils.w_throwing) + "/" + maxSkills + "\n\n" +
            string.Format("{0:0.##}", chr.ch_w_skils.w_heavy) + "/" + maxSkills + "\n\n" +
            string.Format("{0:0.##}", chr.ch_w_skils.w_shotgun) + "/" + maxSkills + "\n\n\n\n" +
            string.Format("{0:0.##}", sum2) + "/"+sum+"[-]";

    }

    private void OnUpdateNameEvent(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Allowed class count by level: 1 below 5, 2 for 5–9, 3 for 10–14, and 4 from 15. The tier
    /// comes from the parameter, but the class values come from chr. It counts classes above 1 and
    /// returns true only while that count is below the allowance. For example, level 12 with two
    /// such classes gives 2 &lt; 3, so true; with three it gives false.
    /// </summary>
    private bool IsLevelOk(int ch_level)
    {
        int[] arr = new int[] { };
        arr = new int[] { chr.ch_w_skils.class_hand, chr.ch_w_skils.class_light, chr.ch_w_skils.class_automatic, chr.ch_w_skils.class_sniper, chr.ch_w_skils.class_throwing, chr.ch_w_skils.class_heavy, chr.ch_w_skils.class_shotgun };
        int maxSkill_2 = 0;
        int sum = 0;
        if (ch_level < 5)
        {
            maxSkill_2 = 1;
        }
        else if (ch_level >= 5 && ch_level < 10)
        {
            maxSkill_2 = 2;
        }
        else if (ch_level >= 10 && ch_level < 15)
        {
            maxSkill_2 = 3;
        }
        else if (ch_level >= 15)
        {
            maxSkill_2 = 4;
        }

        for (int i = 0; i < arr.Length; i++)
        {
            if (arr[i] > 1)
            {
                sum++;
            }
        }

        if (sum >= maxSkill_2)
        {
            return false;
        }
        else
        {
            return true;
        }

    }

}
