/*
 * One row of the premium list. Awake caches the labels and icon and registers the click handler.
 * Init shows the premium's cost, name, first four effects and sprite. A click opens the shared
 * popup as either a purchase confirmation or an insufficient-gold notice, depending on the
 * player's gold.
 */
using UnityEngine;

using Manager;
using Utilit;

using Models;

public class pnl_Bank_Premium_Button : MonoBehaviour
{
	private mdl_Premium m_premium;
	
	private UILabel l_get;
	
	private UILabel l_name;
	private UILabel l_up_1;
	private UILabel l_up_2;
	private UILabel l_up_3;
	private UILabel l_up_4;
	
	private UISprite s_icon;
	
	private UISprite right_img;
	
	private BasicControl b_buy;
	
	private Transform pop_up;
		
	void Awake()
	{
		// The string overload of GetComponent returns Component, so the "as" cast supplies the
		// BasicControl type.
		b_buy = GetComponent("BasicControl") as BasicControl;
		b_buy.addEventListener("button_click", ButtonClickHandler);
		
		l_get = transform.FindChild("l_get").GetComponent("UILabel") as UILabel;
		l_get.gameObject.AddComponent<FontResizer>();
		
		l_name = transform.FindChild("l_name").GetComponent("UILabel") as UILabel;
		l_name.gameObject.AddComponent<FontResizer>();
		
		l_up_1 = transform.FindChild("l_add_1").GetComponent("UILabel") as UILabel;
		l_up_2 = transform.FindChild("l_add_2").GetComponent("UILabel") as UILabel;
		l_up_3 = transform.FindChild("l_add_3").GetComponent("UILabel") as UILabel;
		l_up_4 = transform.FindChild("l_add_4").GetComponent("UILabel") as UILabel;
		
		right_img = transform.FindChild("icon").GetComponent<UISprite>() as UISprite;
		
		s_icon = transform.FindChild("m_icon").GetComponent("UISprite") as UISprite;
	}
	
	private void ButtonClickHandler(object target, System.EventArgs args)
	{
		if (target == b_buy)
		{
			// If gold covers the cost, the popup opens as type 3 with OK shown. Otherwise it opens
			// as type -1, which explains the premium but hides OK.
			if (PlayerManager._PlayerData.gold >= m_premium.cost)
			{
				pop_up.GetComponent<pnl_Bank_PopUp>().Show(3, m_premium.ID);
			}
			else
			{
				pop_up.GetComponent<pnl_Bank_PopUp>().Show(-1, m_premium.ID);
			}
		}
	}
	
	/// <summary>
	/// Only effect[0] through effect[3] are shown here, so effect needs at least four entries,
	/// while the popup's GetUpTxt reads a fifth.
	/// </summary>
	public void Init(mdl_Premium mp, Transform tr)
	{
		m_premium = mp;
		
		pop_up = tr;

		l_get.text = mp.cost.ToString();
		
		l_name.text = mp.name;
		
		l_up_1.text = mp.effect[0].ToString();
		l_up_2.text = mp.effect[1].ToString();
		l_up_3.text = mp.effect[2].ToString();
		l_up_4.text = mp.effect[3].ToString();
		
		s_icon.spriteName = mp.img;
	}
	
	void Update() {
	}
}
