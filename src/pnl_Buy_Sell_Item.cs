/*
 * Renders one basket row for a pending buy or sell and deletes it on demand. Init fills the labels
 * and stores the row's type and list index. Clicking B_Delete removes that index from
 * pnl_Shop.buyList or pnl_Shop.cellList, then asks the pnl_Shop_Basket two parents up to redraw.
 */
using UnityEngine;
using DRADELOR.Events;

public class pnl_Buy_Sell_Item : MonoBehaviour {

	BasicControl b_delete;
	UILabel l_info;
	UILabel l_cost;
	UISprite s_cost_t;

	string type;
	int id;

	void Awake()
	{
		b_delete = transform.FindChild("B_Delete").GetComponent<BasicControl>();
		b_delete.addEventListener("button_click", ButtonClickHandler);
		l_info = transform.FindChild("Info").GetComponent<UILabel>();
		l_cost = transform.FindChild("Cost").GetComponent<UILabel>();

		
		s_cost_t = transform.FindChild("icon").GetComponent<UISprite>();
	}

	public void Init(string name, string cost, string tp, int id,string c_type)
	{
		l_info.text = name;

		if(tp == "buy")
		{
			if(c_type == "game")
			{
				s_cost_t.spriteName = "r24";
			}
			else
			{
				s_cost_t.spriteName = "b24";
			}
			
			l_cost.text = cost.ToString();


		}
		else
		{
			
			s_cost_t.spriteName = "b24";
			
			if(c_type == "game")
			{
				l_cost.text = (int.Parse(cost)).ToString();
			}
			else
			{
				// Sell rows in a non-game currency multiply the parsed cost by 600, so "5" shows
				// as "3000". int.Parse throws on text that is not an integer.
				l_cost.text = (int.Parse(cost)*600).ToString();
			}
		}
		this.id = id;
		type = tp;
	}

	void ButtonClickHandler(object target, System.EventArgs args)
	{
		if(target == b_delete)
		{
			if(type == "buy")
			{
				pnl_Shop.buyList.RemoveAt(id);
				transform.parent.parent.GetComponent<pnl_Shop_Basket>().Show();
			}
			else
			{
				pnl_Shop.cellList.RemoveAt(id);		
				transform.parent.parent.GetComponent<pnl_Shop_Basket>().Show();
			}
		}
	}
}
