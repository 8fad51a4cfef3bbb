/*
 * One row of the exchange list. Awake caches the row's labels and sprites and registers the click
 * handler. Init stores the mdl_Change entry and the popup. A click opens the popup either as a
 * confirmation or as an insufficient-gold notice.
 */
using UnityEngine;

using Manager;
using Utilit;

using Models;

public class pnl_Bank_Chenge_Button : MonoBehaviour
{
	private mdl_Change m_chenge;
	
	private UILabel l_get;
	private UILabel l_set;
	private UISprite centr_img;
	private UISprite right_img;
	
	private BasicControl b_buy;
	
	private Transform pop_up;
		
	void Awake()
	{
		b_buy = GetComponent("BasicControl") as BasicControl;
		b_buy.addEventListener("button_click", ButtonClickHandler);
		
		l_get = transform.FindChild("l_get").GetComponent("UILabel") as UILabel;
		l_get.gameObject.AddComponent<FontResizer>();
		
		l_set = transform.FindChild("l_set").GetComponent("UILabel") as UILabel;
		l_set.gameObject.AddComponent<FontResizer>();
		
		centr_img = transform.FindChild("icon").GetComponent<UISprite>() as UISprite;
		centr_img.gameObject.AddComponent<FontResizer>();
		
		right_img = transform.FindChild("icon2").GetComponent<UISprite>() as UISprite;
		right_img.gameObject.AddComponent<FontResizer>();
	}
	
	private void ButtonClickHandler(object target, System.EventArgs args)
	{
		if (target == b_buy)
		{
			// With enough gold the popup opens as type 2, the exchange confirmation. Otherwise it
			// opens as type -2, which shows only the no-money message.
			if (PlayerManager._PlayerData.gold >= m_chenge.give)
			{
				pop_up.GetComponent<pnl_Bank_PopUp>().Show(2, m_chenge.ID);
			}
			else
			{
				pop_up.GetComponent<pnl_Bank_PopUp>().Show(-2, m_chenge.ID);
			}
		}
	}
	
	public void Init(mdl_Change mc, Transform tr)
	{
		m_chenge = mc;
		
		pop_up = tr;

		// l_get shows the amount given, and l_set shows the amount received.
		l_get.text = mc.give.ToString();
		
		l_set.text = mc.get.ToString();
		
		
	}
	
	void Update() {
	}
}
