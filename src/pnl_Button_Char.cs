/*
 * Character-select button in the barracks list that shows the character's name and level and
 * highlights itself when its ID is the current barracks selection. Awake wires up the click and
 * styles the label. Init stores the ID, name and level. Update restyles the button whenever
 * pnl_Barracks.curentCheck moves to or away from this ID, and shows the icon while the player's
 * selectedChars contains it.
 */
using UnityEngine;
using System;

public class pnl_Button_Char : Pnl_Basic {
    private BasicControl b_set;
    private UILabel		l_name;
    private int ID;
    private string name;
    private int lvl;
	private UISprite sprite;
    private UISprite icon;

    void Awake ()
    {
        b_set = (BasicControl)transform.GetComponent ("BasicControl");
        b_set.addEventListener ("button_click", ButtonClickHandler);
        l_name = (UILabel)transform.FindChild ("Label").GetComponent ("UILabel");
        sprite = (UISprite)transform.FindChild ("Background").GetComponent ("UISprite");
        sprite.spriteName = "none_char";
        icon = (UISprite)transform.FindChild("ico").GetComponent("UISprite");

        QStart();

    }

    private void QStart()
    {
        l_name.font = pnl_LeftMenu.helios_18;
        l_name.MakePixelPerfect();
        if ((bool)l_name.GetComponent<FontResizer>())
            l_name.GetComponent<FontResizer>().Resize();
    }
    
    public void Init(int ID, string name, int lvl)
    {
        this.ID = ID;
        this.name = name;
        this.lvl = lvl;

        // Update's restyles look for the resizer added here and call Resize on it after changing
        // font and text.
        l_name.gameObject.AddComponent<FontResizer>();
        l_name.text = "[48ae2e]" + name + "\n(" + this.lvl + ")[-]";
    }

    private void ButtonClickHandler ( object target, EventArgs args )
    {
        if (target == b_set)
        {
            // Clicking the button that is already selected does nothing.
            if (pnl_Barracks.curentCheck != ID)
            {
                InterfaseManager.ChangCharIdStatus(ID);
            }
        }
    }

    void Update()
    {
      // The sprite name doubles as the stored state, so each branch runs once per change rather
      // than every frame. For example, a selected button that already shows checked_char skips
      // both branches.
      if( pnl_Barracks.curentCheck == ID && sprite.spriteName != "checked_char")
        {
         sprite.spriteName = "checked_char";
         l_name.text = "[bef8ae]" + name + "\n(" + lvl + ")[-]";
         l_name.font = pnl_LeftMenu.helios_18b;
         l_name.MakePixelPerfect();
         if ((bool)l_name.GetComponent<FontResizer>())
         l_name.GetComponent<FontResizer>().Resize();
        }
        else if (pnl_Barracks.curentCheck != ID && sprite.spriteName != "none_char")
        {
            sprite.spriteName = "none_char";
            l_name.text = "[48ae2e]" + name + "\n(" + lvl + ")[-]";
            l_name.font = pnl_LeftMenu.helios_18;
            l_name.MakePixelPerfect();
            if ((bool)l_name.GetComponent<FontResizer>())
                l_name.GetComponent<FontResizer>().Resize();
        }
        if (Manager.PlayerManager._PlayerData.selectedChars.Contains(ID))
        {
            // Only the alpha differs: 255 shows the orange icon for a character in selectedChars,
            // and 0 hides it.
            icon.color = new Color32(255, 164, 0, 255);
        }
        else
        {
            icon.color = new Color32(255, 164, 0, 0);
        }
    }
}
