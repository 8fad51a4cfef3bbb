/*
 * Runs a quantity picker panel that moves a stackable item between the player's inventory and the
 * drop list during battle. Show loads an item, resets the chosen count to zero and picks a step
 * size. The plus and minus buttons move the count by that step within 0 and the item's amount, and
 * the step buttons switch the step among 1, 10, 100 and 1000 while highlighting the active one.
 * The add button transfers the chosen count in the direction given to Show, hides the panel and
 * refreshes the character's item view. Start must run before Show, since Show uses the labels and
 * buttons that Start looks up.
 */
using System;
using UnityEngine;
using Models;
using DRADELOR.Events;
using Manager;

public class pnl_Item_Count_In_Btl : MonoBehaviour
{
    /// <summary>
    /// Item being split, set by Show; the plus, minus and add buttons read it, so they rely on Show
    /// having run first.
    /// </summary>
    Models.mdl_Inventory_Item inv_item;
    int count = 0;
    /// <summary>
    /// Transfer direction from Show: -1 moves from the inventory to the drop list and 1 moves back;
    /// any other value makes the add button do nothing.
    /// </summary>
    int to;
    /// <summary>
    /// Reset to 1 by Start and by Show, except that ammo starts at 10.
    /// </summary>
    int turn = 1; //необходимо для того чтобы знать на сколько прибавлятся.
    string locate;

    BasicControl b_plus;
    BasicControl b_minus;
    BasicControl b_add;
    BasicControl b_close;
    BasicControl b_add1;
    BasicControl b_add10;
    BasicControl b_add100;
    BasicControl b_add1000;
    UILabel l_count;
    UILabel l_name;
    UISprite s_item;

    /// <summary>
    /// Looks up child controls by name, routes every button to ButtonClickHandler, then hides the
    /// panel so it waits offscreen until Show is called.
    /// </summary>
    void Start()
    {
        turn = 1;
        count = 0;

        b_plus = (BasicControl)transform.FindChild("B_Pluse_h1").GetComponent("BasicControl");
        b_plus.addEventListener("button_click", new DRADELOR_EventHandler(ButtonClickHandler));

        b_minus = (BasicControl)transform.FindChild("B_Minus_h1").GetComponent("BasicControl");
        b_minus.addEventListener("button_click", new DRADELOR_EventHandler(ButtonClickHandler));

        b_add = (BasicControl)transform.FindChild("B_Add").GetComponent("BasicControl");
        b_add.addEventListener("button_click", new DRADELOR_EventHandler(ButtonClickHandler));

        b_close = (BasicControl)transform.FindChild("B_Close").GetComponent("BasicControl");
        b_close.addEventListener("button_click", new DRADELOR_EventHandler(ButtonClickHandler));

        b_add1 = (BasicControl)transform.FindChild("B_Add1").GetComponent("BasicControl");
        b_add1.addEventListener("button_click", new DRADELOR_EventHandler(ButtonClickHandler));

        b_add10 = (BasicControl)transform.FindChild("B_Add10").GetComponent("BasicControl");
        b_add10.addEventListener("button_click", new DRADELOR_EventHandler(ButtonClickHandler));

        b_add100 = (BasicControl)transform.FindChild("B_Add100").GetComponent("BasicControl");
        b_add100.addEventListener("button_click", new DRADELOR_EventHandler(ButtonClickHandler));

        b_add1000 = (BasicControl)transform.FindChild("B_Add1000").GetComponent("BasicControl");
        b_add1000.addEventListener("button_click", new DRADELOR_EventHandler(ButtonClickHandler));

        l_count = (UILabel)transform.FindChild("Count").GetComponent("UILabel");
        l_name = (UILabel)transform.FindChild("Name").GetComponent("UILabel");

        s_item = transform.FindChild("icon").GetComponent<UISprite>();

        IsHide();
    }

    //нажатие на кнопки.
    private void ButtonClickHandler(System.Object target, System.EventArgs args)
    {
        if (target == b_plus)//плюс.
        {
            if (count < inv_item.amount)//если меншье чем есть. 
            {
                // Step, then clamp: with amount 25 and step 10 the count goes 0, 10, 20, 25 and
                // never passes the amount.
                count += turn;
                if (count > inv_item.amount)
                    count = inv_item.amount;
                ReUpdate();
            }
        }
        else if (target == b_minus)//минус.
        {
            if (count > 0)//если больше 0
            {
                // Clamped at zero: from 25 with step 10 the count goes 15, 5, 0.
                count -= turn;
                if (count < 0)
                    count = 0;
                ReUpdate();
            }
        }
        else if (target == b_add)//добавить.
        {
            // Both directions add to the target list first and then remove from the source, using
            // the same chosen count and the current player character's id; the panel hides before
            // the item view refreshes.
            if (to == -1)//выкинуть из инвентаря.
            {
                //добавляем.
                PlayerManager.AddFoInventar(inv_item.id, ControlManager.player.GetComponent<playerMove>().chr.ch_ID, count, MainInterfase.outItem);
                //убираем.
                PlayerManager.RemoveFromInventar(inv_item.id, ControlManager.player.GetComponent<playerMove>().chr.ch_ID, count, PlayerManager._PlayerData.allPlayerItems);
                //закрываем панель.
                IsHide();

                //обновляем.
                ControlManager.mInterfase.ShowAllItem(ControlManager.player.GetComponent<playerMove>().chr.ch_ID);
            }
            else if (to == 1)//вернуть в инвентарь.
            {
                //убираем.
                PlayerManager.RemoveFromDrop(inv_item.id, ControlManager.player.GetComponent<playerMove>().chr.ch_ID, count, MainInterfase.outItem);
                //добавляем.
                PlayerManager.AddFoInventar(inv_item.id, ControlManager.player.GetComponent<playerMove>().chr.ch_ID, count, PlayerManager._PlayerData.allPlayerItems);
                //закрываем панель.
                IsHide();

                //обновляем.
                ControlManager.mInterfase.ShowAllItem(ControlManager.player.GetComponent<playerMove>().chr.ch_ID);
            }
        }
        else if (target == b_close) //закрыть панель.
        {
            IsHide();
        }
        else if (target == b_add1)//set 1.
        {
            // Step buttons only change the increment and the highlight; the chosen count keeps its
            // value.
            turn = 1;
            SetButtonCollor(1);
        }
        else if (target == b_add10)//set 10.
        {
            turn = 10;
            SetButtonCollor(10);
        }
        else if (target == b_add100)//set 100.
        {
            turn = 100;
            SetButtonCollor(100);
        }
        else if (target == b_add1000)//set 1000.
        {
            turn = 1000;
            SetButtonCollor(1000);
        }
    }

    /// <summary>
    /// Показать панель.
    /// </summary>
    /// <param name="msi">Предмет из инвентаря.</param>
    /// <param name="to">-1 - выкинуть, 1 - в инвентарь.</param>
    public void Show(Models.mdl_Inventory_Item msi, int to, string locate)
    {
        //подготовка.
        count = 0;
        // The step resets to 1 here and is raised below for ammo, so a previous item's step never
        // carries over.
        turn = 1;
        //set 1.
        SetButtonCollor(1);

        this.to = to;
        this.locate = locate;
        inv_item = msi;

        //грузим имя.
        l_name.text = ItemManager.GetItem(inv_item.id).name;
        //иконка.
        s_item.spriteName = ItemManager.GetItem(inv_item.id).img;

        //если патроны тогда уже сразу ставим шаг 10.
        if (ItemManager.GetItem(inv_item.id).type == "ammo")
        {
            // Highlight and step are set together so the pressed button always matches the
            // increment.
            SetButtonCollor(10);
            turn = 10;
        }

        IsShow();
        ReUpdate();
    }

    //обновить.
    private void ReUpdate()
    {
        // Shows chosen over available, for example 10/25.
        l_count.text = count + "/" + inv_item.amount;
    }

    //функции закрытия и открытия панели.
    private void IsShow()
    {
        // Showing and hiding move the panel between the origin and far offscreen at x = -5000,
        // keep the depth at -100, and toggle its UIPanel.
        this.transform.localPosition = new Vector3(0, 0, -100);
        this.transform.GetComponent<UIPanel>().enabled = true;
    }

    private void IsHide()
    {
        this.transform.localPosition = new Vector3(-5000, 0, -100);
        this.transform.GetComponent<UIPanel>().enabled = false;

    }

    /// <summary>
    /// Presses the button matching the step and sets the other three to normal; a value other than
    /// 1, 10, 100 or 1000 changes nothing.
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
