/*
 * A shared confirmation popup for the bank lists. Show stores a type code and an entry id, fills
 * the text from localized templates and BankParser data, and either shows or hides the OK button.
 * OK hides the panel and sends the stored type and id to photonServer.Bank, while Cancel only
 * hides it. The static GetUpTxt and GetDoItPremium build the bonus lines and the warning prefix.
 */
using UnityEngine;

using Manager;
using Utilit;

using Models;
using Parsers;

public class pnl_Bank_PopUp : MonoBehaviour
{
	private BasicControl b_Buy;
	private BasicControl b_Cancel;
	private UILabel l_text;
	
	/// <summary>
	/// Codes used by the buttons: 2 confirms an exchange and 3 confirms a premium, while -2 and -1
	/// are the insufficient-gold cases for each.
	/// </summary>
	private int type = 0;
	private int id = 0;
	
	void Start ()
	{
		b_Buy = transform.FindChild("B_Ok").GetComponent<BasicControl>() as BasicControl;
		b_Buy.addEventListener("button_click", ButtonClickHandler);

		b_Cancel = transform.FindChild("B_Cancel").GetComponent<BasicControl>() as BasicControl;
		b_Cancel.addEventListener("button_click", ButtonClickHandler);
		
		l_text = transform.FindChild("Label").GetComponent<UILabel>() as UILabel;
	}
	
	private void ButtonClickHandler(object target, System.EventArgs args)
	{
		if (target == b_Buy)
		{
			transform.localPosition = new Vector3(-20000,0,0);
			
			ServerInit.photonServer.Bank(type, id);
		}

		if (target == b_Cancel)
		{
			transform.localPosition = new Vector3(-20000,0,0);
		}
	}
	
	public void Show(int t, int i)
	{
		type = t;
		id = i;
		
		transform.localPosition = new Vector3(0,0,-250);
		
		// For -1 the text shows the no-money line plus the premium details. Cancel is centred at x
		// 0 and OK is hidden, so nothing can be sent.
		if (type == -1)
		{
			l_text.text = "[ff0000]" + Localizer.GetText("bank.bank_no_money") + "[-]\n";
			string tmp = Localizer.GetText("bank.bank_premium_nm");
			
			mdl_Premium premium_ = BankParser.premium_list[id];
			
			tmp = tmp.Replace("%NAME%", premium_.name);
			tmp = tmp.Replace("%UP%", GetUpTxt(premium_.effect));
			l_text.text +=  GetDoItPremium(id) + tmp;
			
			b_Cancel.transform.localPosition = new Vector3(0,b_Cancel.transform.localPosition.y, b_Cancel.transform.localPosition.z);
			
			b_Buy.GetComponent<Show_Hide_Button>().Hide();
		}
		else if (type == -2)
		{
			l_text.text = "[ff0000]" + Localizer.GetText("bank.bank_no_money") + "[-]\n";
			
			b_Cancel.transform.localPosition = new Vector3(0,b_Cancel.transform.localPosition.y, b_Cancel.transform.localPosition.z);
			
			b_Buy.GetComponent<Show_Hide_Button>().Hide();
		}
		else if (type == 2)
		{
			string tmp = Localizer.GetText("bank.bank_chenge");
			
			mdl_Change chenge_ = BankParser.change_list[id];
			
			tmp = tmp.Replace("%BLUE%",chenge_.give.ToString());
			tmp = tmp.Replace("%RED%",chenge_.get.ToString());
			
			l_text.text = tmp;
			
			// When OK is visible, Cancel moves to x -100 to sit beside it.
			b_Cancel.transform.localPosition = new Vector3(-100,b_Cancel.transform.localPosition.y, b_Cancel.transform.localPosition.z);
			
			b_Buy.GetComponent<Show_Hide_Button>().Show();
		}
		else if (type == 3)
		{
			mdl_Premium premium_ = BankParser.premium_list[id];
			
			// "up" premiums use the bank_premium_min template with the raw time. Other types
			// multiply time by 24, so a time of 3 becomes "72".
			if (premium_.type != "up")
			{		
				string tmp = Localizer.GetText("bank.bank_premium");
				
				tmp = tmp.Replace("%NAME%", premium_.name);
				tmp = tmp.Replace("%UP%", GetUpTxt(premium_.effect));
				tmp = tmp.Replace("%TIME%", (premium_.time*24).ToString());
				
				l_text.text = GetDoItPremium(id) + tmp;
				
				b_Cancel.transform.localPosition = new Vector3(-100,b_Cancel.transform.localPosition.y, b_Cancel.transform.localPosition.z);
			
				b_Buy.GetComponent<Show_Hide_Button>().Show();
			}
			else
			{
				string tmp = Localizer.GetText("bank.bank_premium_min");
				
				tmp = tmp.Replace("%NAME%", premium_.name);
				tmp = tmp.Replace("%UP%", GetUpTxt(premium_.effect));
				tmp = tmp.Replace("%TIME%", premium_.time.ToString());
				
				l_text.text = GetDoItPremium(id) + tmp;
				
				b_Cancel.transform.localPosition = new Vector3(-100,b_Cancel.transform.localPosition.y, b_Cancel.transform.localPosition.z);
			
				b_Buy.GetComponent<Show_Hide_Button>().Show();
			}
		}
	}
	
	/// <summary>
	/// Reads effect[0] through effect[4], so the array needs at least five entries. Zero or
	/// negative values are skipped. Example: {10,0,5,0,0} gives "\n+10" plus the exp text, then
	/// "+5" plus the master text, each ending in a newline.
	/// </summary>
	public static string GetUpTxt(float[] effect)
	{
		string tmp = "\n";
		
		if (effect[0] > 0) tmp += "+" + effect[0] + Localizer.GetText("bank.bank_up_txt_exp") + "\n";
		if (effect[1] > 0) tmp += "+" + effect[1] + Localizer.GetText("bank.bank_up_txt_gold") + "\n";
		if (effect[2] > 0) tmp += "+" + effect[2] + Localizer.GetText("bank.bank_up_txt_master") + "\n";
		if (effect[3] > 0) tmp += "+" + effect[3] + Localizer.GetText("bank.bank_up_txt_up") + "\n";
		if (effect[4] > 0) tmp += "+" + effect[4] + Localizer.GetText("bank.bank_up_txt_rank") + "\n";
		
		return tmp;
	}
	
	/// <summary>
	/// Returns the warning text when the player's curent_ value for this premium's type is above
	/// -1. Any other type, or a value of -1 or below, gives an empty prefix.
	/// </summary>
	public string GetDoItPremium(int id)
	{
		mdl_Premium premium_ = BankParser.premium_list[id];
		
		if (premium_.type == "basic")
		{
			if(PlayerManager._PlayerData.curent_basic > -1)return Localizer.GetText("bank.bank_waring_msg");
		}
		else if (premium_.type == "up")
		{
			if(PlayerManager._PlayerData.curent_up > -1)return Localizer.GetText("bank.bank_waring_msg");
		}
		else if (premium_.type == "master")
		{
			if(PlayerManager._PlayerData.curent_master > -1)return Localizer.GetText("bank.bank_waring_msg");
		}
		
		return string.Empty;
	}
}
