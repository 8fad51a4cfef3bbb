/*
 * Popup panel that either buys a new character or removes the one selected in the barracks,
 * depending on the mode passed to Init. Init stores the mode, looks up costs by current character
 * count, fills the text, shows only the confirm buttons the player can afford and moves the panel
 * on screen. Clicks from all three buttons arrive at one handler, which tells them apart by
 * sender, sends the matching server request and moves the panel off screen. Awake must run before
 * Init, because Init uses the child components Awake finds.
 */
using System;
using Manager;
using UnityEngine;
using DRADELOR.Events;
using Utilit;

public class pnl_Add_Char : MonoBehaviour
{
	private BasicControl b_close;
	private BasicControl b_ok_g;
	private BasicControl b_ok_r;

	private UISprite red;
	private UISprite blue;

	private UILabel l_text;
	
	private string type = string.Empty;

    /// <summary>
    /// Price of the next character is read at the index equal to the number of characters already
    /// owned; with 15 entries that count must stay below 15 or the lookup throws.
    /// </summary>
    public static int[] g_cost_list = new int[] { 10000, 10000, 10000, 10000, 10000, 10000, 10000, 10000, 10000, 10000, 10000, 10000, 10000, 10000, 10000 };
    public static int[] r_cost_list = new int[] { 7, 7, 7, 7, 7, 7, 7, 7, 7, 7, 7, 7, 7, 7, 7 };

	private int current_g, current_r;

	// Use this for initialization
	void Awake ()
	{
		b_close = ((GameObject)transform.FindChild("B_Close").gameObject).GetComponent("BasicControl") as BasicControl;
		b_close.addEventListener("button_click",new DRADELOR_EventHandler(ButtonClickHandler));
		
		b_ok_g = ((GameObject)transform.FindChild("B_Ok_Game").gameObject).GetComponent("BasicControl") as BasicControl;
		b_ok_g.addEventListener("button_click",new DRADELOR_EventHandler(ButtonClickHandler));
		
		b_ok_r = ((GameObject)transform.FindChild("B_Ok_Real").gameObject).GetComponent("BasicControl") as BasicControl;
		b_ok_r.addEventListener("button_click",new DRADELOR_EventHandler(ButtonClickHandler));
	
	
		l_text = ((GameObject)transform.FindChild("CharName").gameObject).GetComponent("UILabel") as UILabel;
		red = ((GameObject)transform.FindChild("ico_red").gameObject).GetComponent("UISprite") as UISprite;
		blue = ((GameObject)transform.FindChild("ico_blue").gameObject).GetComponent("UISprite") as UISprite;

	}

	
	/// <summary>
	/// Hiding here means moving the panel to x = -5000, not deactivating it.
	/// </summary>
	private void ButtonClickHandler (object target,EventArgs args )
	{
		if(target == b_close)
			transform.localPosition = new Vector3(-5000,0,-280);

        if (target == b_ok_g)
		{
			// Credits are checked again at click time, although Init already hides this button
			// when the player cannot afford it.
			if(type == "add" && PlayerManager._PlayerData.credits >= current_g)

			{
                ServerInit.photonServer.AddChar("g", current_g);
				transform.localPosition = new Vector3(-5000,0,-280);
			}
			else if(type == "kik" )
			{
				// Removes the character selected in the barracks, then resets that selection to 0.
				ServerInit.photonServer.KikChar(pnl_Barracks.curentCheck);

				pnl_Barracks.curentCheck = 0;
				transform.localPosition = new Vector3(-5000,0,-280);
				
				
			}
			transform.localPosition = new Vector3(-5000,0,-280);
		}
		
		if(target == b_ok_r)
		{
			if(type == "add" && PlayerManager._PlayerData.gold >= current_r)
			{
                ServerInit.photonServer.AddChar("r", current_r);
				transform.localPosition = new Vector3(-5000,0,-280);
			}
			else if(type == "kik")
			{
				ServerInit.photonServer.KikChar(pnl_Barracks.curentCheck);
				pnl_Barracks.curentCheck = 0;
				transform.localPosition = new Vector3(-5000,0,-280);
			}
			
		}
		
		
	}
	
	public void GetCurrentCost()
	{
		// Example: a player with 3 characters gets g_cost_list[3] = 10000 credits and
		// r_cost_list[3] = 7 gold.
		current_g = g_cost_list[PlayerManager._PlayerData.characters.Count];
		current_r = r_cost_list[PlayerManager._PlayerData.characters.Count];
	}


	public void Init(string t)
	{
		type = t;
		if(t == "add")
		{
			GetCurrentCost();
			string temp = Localizer.GetText("global.popup_add_char");
			// %BLUE% receives the gold price and %RED% the credits price.
			temp = temp.Replace("%BLUE%", current_r.ToString());
			temp = temp.Replace("%RED%", current_g.ToString());
			l_text.text = temp;
			
			if (current_g <= PlayerManager._PlayerData.credits)
			{
				b_ok_g.GetComponent<Show_Hide_Button>().Show();
				b_ok_g.transform.FindChild("Label").GetComponent<UILabel>().text = Localizer.GetText("global.l_add_char");
				red.color = new Color(1,1,1,0);
			}
			else
			{
				b_ok_g.GetComponent<Show_Hide_Button>().Hide();
				red.color = new Color(1,1,1,0);
			}


			if (current_r <= PlayerManager._PlayerData.gold)
			{
				b_ok_r.GetComponent<Show_Hide_Button>().Show();
				blue.color = new Color(1,1,1,0);
			}
			else
			{
				b_ok_r.GetComponent<Show_Hide_Button>().Hide();
				blue.color = new Color(1,1,1,0);
			}

		}
		else if(t == "kik")
		{
			l_text.text = Localizer.GetText("global.popup_kik_char");
				// In kik mode only b_ok_g stays visible, relabelled as the removal confirm.
				b_ok_g.GetComponent<Show_Hide_Button>().Show();
			b_ok_g.transform.FindChild("Label").GetComponent<UILabel>().text = Localizer.GetText("global.l_kik_char");
			
			
			b_ok_r.GetComponent<Show_Hide_Button>().Hide();
			
			blue.color = new Color(1,1,1,0);
			red.color = new Color(1,1,1,0);
		}
		
		// Moving the panel back to x = 0 is what makes it visible.
		transform.localPosition = new Vector3(0,0,-350);
	}
	

}
