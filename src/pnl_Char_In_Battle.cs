/*
 * Shows one character as a selectable row when building a battle group: name and level, fire
 * range, armour, moves left after load, a life bar and weapon sprites. Init fills every widget
 * from the character and PlayerManager data, and it may drop a wounded character from the
 * selection. The select button then toggles membership through the server. That is allowed only
 * inside the InterfaseManager.diapazon level range and, for adding, only at full life. While
 * enabled, PlayerManager.CharLifeUpdateEvent refreshes the life bar, and Recheck removes the
 * character once its level is outside the range.
 */
using UnityEngine;
using Models;
using Manager;
using Utilit;
using System;


public class pnl_Char_In_Battle : MonoBehaviour
{
    /// <summary>
    /// Set only by Init; the click handler, Recheck and the life update all read it, so Init must
    /// run first.
    /// </summary>
    Models.mdl_Character character;
    BasicControl b_select;
    UILabel l_name;
    UILabel l_shoot;
    UILabel l_view;
    UILabel l_move;

    UISprite sprite;
    UISprite lhend, rhend;
    UISprite ico_1, ico_2, ico_3;

    UISlider slider;

    void OnEnable()
    {
        PlayerManager.CharLifeUpdateEvent += LifeUpdateEvent;
    }

    void OnDisable()
    {
        PlayerManager.CharLifeUpdateEvent -= LifeUpdateEvent;
    }

    void Awake()
    {
        // Widgets are found by child name. Each label and sprite gets a FontResizer, and the
        // sprites' resizers also get Init(true).
        b_select = transform.FindChild("Select").GetComponent<BasicControl>();
        b_select.addEventListener("button_click", new DRADELOR.Events.DRADELOR_EventHandler(ButtonClickHandler));
        l_name = b_select.transform.FindChild("Label").GetComponent<UILabel>();
        l_name.gameObject.AddComponent<FontResizer>();
        l_shoot = transform.FindChild("shot").GetComponent<UILabel>();
        l_shoot.gameObject.AddComponent<FontResizer>();
        l_view = transform.FindChild("view").GetComponent<UILabel>();
        l_view.gameObject.AddComponent<FontResizer>();
        l_move = transform.FindChild("move").GetComponent<UILabel>();
        l_move.gameObject.AddComponent<FontResizer>();
        sprite = transform.FindChild("Select").FindChild("Background").GetComponent<UISprite>();

        lhend = transform.FindChild("w_l").GetComponent<UISprite>();
        FontResizer f = lhend.gameObject.AddComponent<FontResizer>();
        f.Init(true);
        rhend = transform.FindChild("w_r").GetComponent<UISprite>();
        f = rhend.gameObject.AddComponent<FontResizer>();
        f.Init(true);

        ico_1 = transform.FindChild("icon1").GetComponent<UISprite>();
        f = ico_1.gameObject.AddComponent<FontResizer>();
        f.Init(true);

        ico_2 = transform.FindChild("icon2").GetComponent<UISprite>();
        f = ico_2.gameObject.AddComponent<FontResizer>();
        f.Init(true);

        ico_3 = transform.FindChild("icon3").GetComponent<UISprite>();
        f = ico_3.gameObject.AddComponent<FontResizer>();
        f.Init(true);

        slider = transform.FindChild("ProgressLife").GetComponent<UISlider>();
    }

    void ButtonClickHandler(object target, EventArgs args)
    {
        if (target == b_select)
        {
            // The level must lie within diapazon[0]..diapazon[1], both ends included; outside that
            // range the click does nothing.
            if (character.ch_level >= InterfaseManager.diapazon[0] && character.ch_level <= InterfaseManager.diapazon[1])
            {
                // Membership in selectedChars decides the direction. A selected character is sent
                // to RemoveToCheckList and its row is dimmed to alpha 0.2 under the first colour
                // tag.
                if (PlayerManager._PlayerData.selectedChars.Contains(character.ch_ID))
                {
                    ServerInit.photonServer.RemoveToCheckList(character.ch_ID);
                    l_name.text = "[48ae2e]" + character.ch_name + " (" + character.ch_level + ")[-]";
                    sprite.color = new Color(1f, 1f, 1f, 0.2f);
                }
                else
                {
                    // Full life means curentLife equals base life plus the add of the bought life
                    // skill level. For example, base 40 plus add 10 needs curentLife 50. Otherwise
                    // a message is shown and nothing is sent.
                    if (character.curentLife == character.ch_sk_life + SkillsConfigParser._skillsList["life"][character.ch_skill_buy.skill_life_lvl].add)
                    {
                        ServerInit.photonServer.AddToCheckList(character.ch_ID);
                        l_name.text = "[bef8ae]" + character.ch_name + " (" + character.ch_level + ")[-]";
                        sprite.color = new Color(1f, 1f, 1f, 1f);
                    }
                    else
                    {
                        InterfaseManager.ShowServerMsg(Localizer.GetText("global.char_no_life"));
                    }
                }
            }
        }
    }

    public void Init(mdl_Character chr)
    {
        character = chr;
        // Index 1 of the fire range array is shown, and the view label receives the armour value.
        l_shoot.text = PlayerManager.GetCurentFireRangeChar(chr.ch_ID)[1].ToString();
        l_view.text = PlayerManager.GetCurentArrmor(chr.ch_ID).ToString();
        // Moves read "left/max": max is base moves plus the moves skill add, and left also
        // subtracts the load penalty. For example, base 10, add 2 and penalty 3 give "9/12".
        l_move.text = (chr.ch_sk_moves + SkillsConfigParser._skillsList["moves"][chr.ch_skill_buy.skill_moves_lvl].add - GetoOverload(chr)).ToString() + "/" + (chr.ch_sk_moves + SkillsConfigParser._skillsList["moves"][chr.ch_skill_buy.skill_moves_lvl].add).ToString();

        // The life fraction is current life over max life: with max 50 and current 40 the slider
        // gets 0.8. The 1.0 keeps the division in floating point.
        slider.sliderValue = ((float)(1.0 / (character.ch_sk_life + SkillsConfigParser._skillsList["life"][character.ch_skill_buy.skill_life_lvl].add)) * character.curentLife);

        int lvl;
        // The weapon level out values are discarded; only the sprite names are used.
        rhend.spriteName = PlayerManager.GetCurentWeaponImg(chr.ch_ID, out lvl);
        lhend.spriteName = PlayerManager.GetOtheWeaponImg(chr.ch_ID, out lvl);

        // A character below full life that is still selected is removed from the server check list
        // here.
        if (character.curentLife < character.ch_sk_life + SkillsConfigParser._skillsList["life"][character.ch_skill_buy.skill_life_lvl].add)
        {
            if (PlayerManager._PlayerData.selectedChars.Contains(character.ch_ID))
            {
                ServerInit.photonServer.RemoveToCheckList(character.ch_ID);
                l_name.text = "[48ae2e]" + character.ch_name + " (" + character.ch_level + ")[-]";
                sprite.color = new Color(1f, 1f, 1f, 0.2f);
            }
        }

        // The row ends up styled from selectedChars membership as it reads at this point: the
        // bright tag and full alpha when selected, otherwise the first tag and alpha 0.2.
        if (PlayerManager._PlayerData.selectedChars.Contains(chr.ch_ID))
        {
            l_name.text = "[bef8ae]" + character.ch_name + " (" + character.ch_level + ")[-]";
            sprite.color = new Color(1f, 1f, 1f, 1f);
        }
        else
        {
            l_name.text = "[48ae2e]" + character.ch_name + " (" + character.ch_level + ")[-]";
            sprite.color = new Color(1f, 1f, 1f, 0.2f);
        }
    }

    /// <summary>
    /// Does nothing while the level is in range. Otherwise it removes a selected character from the
    /// check list and dims its row.
    /// </summary>
    public void Recheck()
    {
        if (character.ch_level >= InterfaseManager.diapazon[0] && character.ch_level <= InterfaseManager.diapazon[1])
        {  }
        else
        {
            if (PlayerManager._PlayerData.selectedChars.Contains(character.ch_ID))
            {
                ServerInit.photonServer.RemoveToCheckList(character.ch_ID);
                l_name.text = "[48ae2e]" + character.ch_name + " (" + character.ch_level + ")[-]";
                sprite.color = new Color(1f, 1f, 1f, 0.2f);
            }
        }
    }

    public void LifeUpdateEvent(object sender, EventArgs e)
    {
        Debug.Log("Life Update");
        // Recomputes only the slider, with the same max-life formula as Init.
        slider.sliderValue = ((float)(1.0 / (character.ch_sk_life + SkillsConfigParser._skillsList["life"][character.ch_skill_buy.skill_life_lvl].add)) * character.curentLife);
    }

    /// <summary>
    /// Penalty from load against capacity plus the capacity skill add: over 90% gives 9, over 70%
    /// gives 6, over 60% gives 3, else 0. With capacity 100 and load 75, the 70% test is the first
    /// to pass, so the result is 6.
    /// </summary>
    int GetoOverload(mdl_Character chr)
    {
        int curInvent = PlayerManager.GetCurentCharCapacity(chr.ch_ID);
        int totalInvet = chr.ch_sk_capacity + SkillsConfigParser._skillsList["capacity"][chr.ch_skill_buy.skill_capacity_lvl].add;
        if (totalInvet * 0.9f < curInvent)
        { return 9; }
        else if (totalInvet * 0.7f < curInvent)
        { return 6; }
        else if (totalInvet * 0.6f < curInvent)
        { return 3; }
        else
        { return 0; }
    }

    /// <summary>
    /// Warns when the current weapon id is -1. Otherwise it takes the ammo id from machine-gun
    /// items (shooting weapons and "choper") or explosion items, and warns when the inventory holds
    /// zero or less of that ammo. Other types leave ammoId at -1, which is still looked up.
    /// </summary>
    void GetEnableWeapon()
    {
        int itemId = PlayerManager.GetCurentWeaponID(character.ch_ID);
        if (itemId == -1)
        {
            InterfaseManager.ShowServerMsg2("global.no_weapon_go_battle");
        }
        else
        {
            int ammoId = -1;
            if (ItemManager.IsShootWeapon(ItemManager.GameItemList[itemId].type) || ItemManager.GameItemList[itemId].type == "choper")
            {
                mdl_Item_Machine_Gun i = (mdl_Item_Machine_Gun)ItemManager.GameItemList[itemId];
                ammoId = (int)i.ammo_id;
            }
            else if (ItemManager.GameItemList[itemId].type == "explosion")
            {
                mdl_Item_Explosion i = (mdl_Item_Explosion)ItemManager.GameItemList[itemId];
                ammoId = (int)i.ammo_id;
            }

            if (PlayerManager.GetWeaponAmmoInvetntar(character.ch_ID, ammoId) <= 0)
            {
                InterfaseManager.ShowServerMsg2("global.no_ammo_go_battle");
            }
        }
    }

}
