/*
 * Drives one character button in the farm battle picker. Init and Update both style it by whether
 * the character's id is in PlayerManager._PlayerData.selectedChars: a light name at full opacity
 * when selected, a green name at 0.2 alpha otherwise. A click only sends an add or remove request
 * through ServerInit.photonServer. Because Update restyles every frame, the look set in the click
 * handler lasts only if selectedChars changes to match.
 */
using System;
using Models;
using UnityEngine;
using Manager;
using Utilit;

public class pnl_Char_FarmBattle : MonoBehaviour
{
    private mdl_Character character;

    private BasicControl b_select;
    private UILabel l_name;

    private UISprite sprite;

    void Awake()
    {
        b_select = (BasicControl)transform.GetComponent("BasicControl");
        b_select.addEventListener("button_click", ButtonClickHandler);
        l_name = (UILabel)transform.FindChild("Label").GetComponent("UILabel");
        l_name.gameObject.AddComponent<FontResizer>();
        sprite = (UISprite)transform.FindChild("Background").GetComponent("UISprite");
    }

    void ButtonClickHandler(object target, EventArgs args)
    {

        // Clicks are ignored unless the character's level lies within InterfaseManager.diapazon[0]
        // to diapazon[1], both ends included.
        if (target == b_select && character.ch_level >= InterfaseManager.diapazon[0] && character.ch_level <= InterfaseManager.diapazon[1])
        {
            // A selected character is removed. Any other is added only at full life: curentLife
            // must equal ch_sk_life plus the life-skill bonus at ch_skill_buy.skill_life_lvl, so
            // base 100 with a bonus of 30 needs exactly 130.
            if (PlayerManager._PlayerData.selectedChars.Contains(character.ch_ID))
            {
                ServerInit.photonServer.RemoveToCheckList(character.ch_ID);
                l_name.text = "[48ae2e]" + character.ch_name + " (" + character.ch_level + ")[-]";
                sprite.color = new Color(1, 1, 1, 0.2f);
            }
            else if (character.curentLife == character.ch_sk_life + Utilit.SkillsConfigParser._skillsList["life"][character.ch_skill_buy.skill_life_lvl].add)
            {
                ServerInit.photonServer.AddToCheckList(character.ch_ID);
                l_name.text = "[bef8ae]" + character.ch_name + " (" + character.ch_level + ")[-]";
                sprite.color = new Color(1, 1, 1, 1f);
            }
            else
            {
                InterfaseManager.ShowServerMsg(Localizer.GetText("global.char_no_life"));
            }
        }
    }

    public void Init(mdl_Character chr)
    {
        character = chr;

        if (PlayerManager._PlayerData.selectedChars.Contains(chr.ch_ID))
        {
            l_name.text = "[bef8ae]" + chr.ch_name + " (" + chr.ch_level + ")[-]";
            sprite.color = new Color(1, 1, 1, 1f);
        }
        else
        {
            l_name.text = "[48ae2e]" + chr.ch_name + " (" + chr.ch_level + ")[-]";
            sprite.color = new Color(1, 1, 1, 0.2f);
        }
    }

    /// <summary>
    /// Expects Init to have set character first, since it is read on every frame.
    /// </summary>
    void Update()
    {
        // Checked every frame, so changes to selectedChars made elsewhere appear without calling
        // Init again.
        if (PlayerManager._PlayerData.selectedChars.Contains(character.ch_ID))
        {
            l_name.text = "[bef8ae]" + character.ch_name + " (" + character.ch_level + ")[-]";
            sprite.color = new Color(1, 1, 1, 1f);
        }
        else
        {
            l_name.text = "[48ae2e]" + character.ch_name + " (" + character.ch_level + ")[-]";
            sprite.color = new Color(1, 1, 1, 0.2f);
        }
    }
}
