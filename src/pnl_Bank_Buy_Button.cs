/*
 * Shows one bank purchase offer as a button: Awake caches the child labels and icon and listens
 * for clicks, Init fills the labels from the offer, and a click starts an in-app purchase by the
 * offer's Android id.
 */
using System;
using UnityEngine;

public class pnl_Bank_Buy_Button : MonoBehaviour {

	private Models.mdl_Buy m_buy;

	private UILabel l_get;
	private UILabel l_set;
	private UILabel l_coff;
	private UISprite centr_img;
	private BasicControl b_buy;
	private Transform pop_up;
	
	void Awake ()
	{
		// Инит кнопки
		b_buy = GetComponent("BasicControl") as BasicControl;
		b_buy.addEventListener("button_click", ButtonClickHandler);

		l_get = transform.FindChild("l_get").GetComponent("UILabel") as UILabel;
		l_get.gameObject.AddComponent<FontResizer>();

		l_set = transform.FindChild("l_set").GetComponent("UILabel") as UILabel;
		l_set.gameObject.AddComponent<FontResizer>();

		l_coff = transform.FindChild("l_coff").GetComponent("UILabel") as UILabel;
		l_coff.gameObject.AddComponent<FontResizer>();
		l_coff.text = string.Empty;

		centr_img = transform.FindChild("icon").GetComponent<UISprite>();
		centr_img.gameObject.AddComponent<FontResizer>();
	}
	
	private void ButtonClickHandler(System.Object target, EventArgs args)
	{
		if(target == b_buy)
		{
			// Init must run before any click, or m_buy is still null here.
			IABManagers.IAB.PurchaseProduct(m_buy.android_id);
			Debug.Log(m_buy.android_id);
		}
	}

	public void Init(Models.mdl_Buy mb, Transform tr)
	{
		m_buy = mb;
		pop_up = tr;

		l_get.text = mb.cost + " Rub";
		l_set.text = mb.count.ToString();

		// The bonus is shown only above 1; with count 100 and GOLD_COFF 2, l_set becomes
		// "100[ff0000] x2[-]", the tags colouring "x2" red.
		if(ServerInit.photonServer.GOLD_COFF > 1)
		{
			l_set.text += "[ff0000] x" + ServerInit.photonServer.GOLD_COFF + "[-]";
		}
	}

	void Update () {
	
	}
}
