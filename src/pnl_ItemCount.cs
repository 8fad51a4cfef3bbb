/*
 * Lets the player choose how many units of one inventory item to send, then passes that count to
 * the server along with the item's id, target location and inventory index. Start finds the child
 * controls by name, wires every button to one shared click handler and hides the panel. Show loads
 * an item into the panel and makes it visible. The click handler reads state that Show sets (item,
 * count, step size, target and location), so Show must run before any plus, minus or confirm
 * click.
 */
using System;
using System.Collections.Generic;
using DRADELOR.Events;
using UnityEngine;

/// <summary>
/// Panel for input count of player item
/// </summary>
public class pnl_ItemCount : MonoBehaviour
{
    /// <summary>
    /// Item
    /// </summary>
    private Models.mdl_Inventory_Item inv_item;
    /// <summary>
    /// Get count item
    /// </summary>
    private int count;
    /// <summary>
    /// Location
    /// </summary>
    private int to;
    /// <summary>
    /// Type location
    /// </summary>
    private string locate;
    /// <summary>
    /// Increase item
    /// </summary>
    private BasicControl b_plus;
    /// <summary>
    /// Decrease item
    /// </summary>
    private BasicControl b_minus;
    /// <summary>
    /// Confirm count
    /// </summary>
    private BasicControl b_add;
    /// <summary>
    /// Close
    /// </summary>
    private BasicControl b_close;
    /// <summary>
    /// Turn 
    /// </summary>
    private int turn = 1;
    /// <summary>
    /// Step buttons
    /// </summary>
    private BasicControl b_add1;
    /// <summary>
    /// Each step button sets the amount that plus and minus change the count by, and is drawn as
    /// pressed while selected.
    /// </summary>
    private BasicControl b_add10;
    private BasicControl b_add100;
    private BasicControl b_add1000;

    /// <summary>
    /// Label for count
    /// </summary>
    private UILabel l_count;
    /// <summary>
    /// Label for name
    /// </summary>
    private UILabel l_name;
    /// <summary>
    /// Sprite of the Item
    /// </summary>
    private UISprite s_item;
	
    void Start ()
	{
	    turn = 1;
		count = 0;
        // Controls are found by child object name, so these names must match the children under
        // this panel.
        b_plus = (BasicControl)this.transform.FindChild("B_Pluse_h1").GetComponent("BasicControl");
        b_plus.addEventListener("button_click", ButtonClickHandler);
        b_minus = (BasicControl)this.transform.FindChild("B_Minus_h1").GetComponent("BasicControl");
        b_minus.addEventListener("button_click", ButtonClickHandler);
        b_add = (BasicControl)this.transform.FindChild("B_Add").GetComponent("BasicControl");
        b_add.addEventListener("button_click", ButtonClickHandler);
        b_close = (BasicControl)this.transform.FindChild("B_Close").GetComponent("BasicControl");
        b_close.addEventListener("button_click", ButtonClickHandler);
        // Turn
        b_add1 = (BasicControl)this.transform.FindChild("B_Add1").GetComponent("BasicControl");
	    b_add1.addEventListener("button_click", ButtonClickHandler);
        b_add10 = (BasicControl)this.transform.FindChild("B_Add10").GetComponent("BasicControl");
	    b_add10.addEventListener("button_click", ButtonClickHandler);
        b_add100 = (BasicControl)this.transform.FindChild("B_Add100").GetComponent("BasicControl");
	    b_add100.addEventListener("button_click", ButtonClickHandler);
        b_add1000 = (BasicControl)this.transform.FindChild("B_Add1000").GetComponent("BasicControl");
	    b_add1000.addEventListener("button_click", ButtonClickHandler);
        l_count = (UILabel)this.transform.FindChild("Count").GetComponent("UILabel");
        l_name = (UILabel)this.transform.FindChild("Name").GetComponent("UILabel");
        s_item = this.transform.FindChild("icon").GetComponent<UISprite>();
		// The panel starts hidden and only appears once Show is called.
		IsHide();
	}

    /// <summary>
    /// One handler serves every button and tells them apart by comparing the sender with each
    /// stored control.
    /// </summary>
    private void ButtonClickHandler(object target, EventArgs args)
    {
        if (target == b_plus)
        {
			// The guard skips clicks already at the maximum, and the clamp stops overshoot: with
			// amount 25, count 20 and step 10, the count becomes 30 and is cut to 25.
			if (count < inv_item.amount)
			{
				count+= turn;
				if (count > inv_item.amount)
				{
					count = inv_item.amount;
				}
                ReUpdate();
			}
        }
        else if (target == b_minus)
        {
			if (count > 0)
			{
				// The count is clamped at zero: count 5 with step 10 gives -5, which becomes 0.
				count-= turn;
				if (count < 0)
				{
					count = 0;
				}
                ReUpdate();
			}
        }
        else if (target == b_add)
        {
            // The request is keyed by byte codes 1 to 5, as noted on each line. It is sent
            // whatever the count is, including zero.
            Dictionary<byte, object> data = new Dictionary<byte, object>();
            data.Add((byte)1, inv_item.id); //id item on server
            data.Add((byte)2, count); // count
            data.Add((byte)3, to); // location item at inventar
            data.Add((byte)4, Manager.PlayerManager._PlayerData.allPlayerItems.IndexOf(inv_item)); // position in Invetar
            data.Add((byte)5, locate);  // typ location (inventa, pocket)
            ServerInit.photonServer.SetPlayerInventarCount(data);
            // The panel hides right after the request is handed off, without waiting for any
            // reply.
            IsHide();
        }
        else if (target == b_close)
        {
            IsHide();
        }
        else if (target == b_add1)
        {
            // Changing the step leaves the current count unchanged and only moves the pressed
            // highlight.
            turn = 1;
            SetButtonCollor(1);
        }
        else if (target == b_add10)
        {
            turn = 10;
            SetButtonCollor(10);
        }
        else if (target == b_add100)
        {
            turn = 100;
            SetButtonCollor(100);
        }
        else if (target == b_add1000)
        {
            turn = 1000;
            SetButtonCollor(1000);
        }
    }

    /// <summary>
    /// Show
    /// </summary>
    public void Show(Models.mdl_Inventory_Item msi, int to, string locate)
    {
        // Count and step are reset on every Show, so values from an earlier item do not carry
        // over.
        count = 0;
        turn = 1;
        SetButtonCollor(1);
        this.to = to;
        this.locate = locate;
		inv_item = msi;
        l_name.text = Manager.ItemManager.GetItem(inv_item.id).show_name; // Name
        s_item.spriteName = Manager.ItemManager.GetItem(inv_item.id).img; // Img
        // Ammo items start with a step of 10, which overrides the step of 1 selected just above.
        if (Manager.ItemManager.GetItem(inv_item.id).type == "ammo")
        {
            SetButtonCollor(10);
            turn = 10;
        }
        // The panel is made visible first, then the label is filled, so it reads 0/amount on
        // opening.
        IsShow();
        ReUpdate(); 
    }

    /// <summary>
    /// Update information
    /// </summary>
    private void ReUpdate()
    {
        // For example, a count of 20 out of 25 in stock shows as "20/25".
        l_count.text = count + "/" + inv_item.amount; 
    }

    private void IsShow()
    {
        // Showing and hiding keep the same depth of -400 and only move x between 0 and -5000,
        // which places the panel off to the side when hidden.
        this.transform.localPosition = new Vector3(0.0f, 0.0f, -400.0f);
        this.transform.GetComponent<UIPanel>().enabled = true;
    }

    private void IsHide()
    {
		this.transform.localPosition = new Vector3(-5000.0f, 0.0f, -400.0f);
		this.transform.GetComponent<UIPanel>().enabled = false;
    }

    /// <summary>
    /// Exactly one of the four step buttons is drawn as pressed. Any value other than 1, 10, 100 or
    /// 1000 leaves all four as they were.
    /// </summary>
    private void SetButtonCollor(int b)
    {
        if (b == 1)
        {
            b_add1.GetComponent<Show_Hide_Button>().Press();
            b_add10.GetComponent<Show_Hide_Button>().Normal();
            b_add100.GetComponent<Show_Hide_Button>().Normal();
            b_add1000.GetComponent<Show_Hide_Button>().Normal();
        }
        else if (b == 10)
        {
            b_add1.GetComponent<Show_Hide_Button>().Normal();
            b_add10.GetComponent<Show_Hide_Button>().Press();
            b_add100.GetComponent<Show_Hide_Button>().Normal();
            b_add1000.GetComponent<Show_Hide_Button>().Normal();

        }
        else if (b == 100)
        {
            b_add1.GetComponent<Show_Hide_Button>().Normal();
            b_add10.GetComponent<Show_Hide_Button>().Normal();
            b_add100.GetComponent<Show_Hide_Button>().Press();
            b_add1000.GetComponent<Show_Hide_Button>().Normal();

        }
        else if (b == 1000)
        {
            b_add1.GetComponent<Show_Hide_Button>().Normal();
            b_add10.GetComponent<Show_Hide_Button>().Normal();
            b_add100.GetComponent<Show_Hide_Button>().Normal();
            b_add1000.GetComponent<Show_Hide_Button>().Press();

        }
    }
}
