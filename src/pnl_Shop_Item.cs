/*
 * One clickable shop entry. Init fills in the name, the cost, the currency icon and the item's
 * image from ItemManager, and a click passes the id, cost and count to pnl_Shop. On each frame
 * when the entry is not hovered, the background and name color show whether this id is the shop's
 * currently selected item. Hovering switches to a highlight sprite.
 */
using DRADELOR.Events;
using Manager;
using Models;
using UnityEngine;
using Utilit;

public class pnl_Shop_Item : Pnl_Basic {

	BasicControl  b_set;
	UILabel l_name;
	UILabel l_cost;
	UISprite s_img;
    UISprite s_img2;
	UISprite s_bg;

	int id;
	string name;
	int count;
	int cost;
    string tp;

    bool isHover;

	private void Awake()
	{
		b_set = (BasicControl)transform.GetComponent("BasicControl");
		b_set.addEventListener("button_click", ButtonClickHandler);

		l_name = (UILabel)transform.FindChild("Label").GetComponent("UILabel");
		l_cost = (UILabel)transform.FindChild("L_Coast").GetComponent("UILabel");
		s_img = (UISprite)transform.FindChild("spr").GetComponent("UISprite");
        s_img2 = (UISprite)transform.FindChild("spr2").GetComponent("UISprite");
		s_bg = (UISprite)transform.FindChild("Background").GetComponent("UISprite");

		// Only the item image's resizer is initialised with true; the others are added with
		// defaults.
		FontResizer f1 = s_img.gameObject.AddComponent<FontResizer>();
		f1.Init(true);
		l_cost.gameObject.AddComponent<FontResizer>();
		l_name.gameObject.AddComponent<FontResizer>();
        s_img2.gameObject.AddComponent<FontResizer>();

      
	}

    void Start()
    {

    }

	public void Init(string name, int count, int cost, int id, string type)
	{
		this.name = name;
		this.count = count;
		this.cost = cost;
		this.id = id;
        

		l_name.text = name;
        // Only "game" gets the game-currency icon; every other type, null included, gets the other
        // sprite.
        if (type == "game")
        {
            s_img2.spriteName = "r24";
           
        }
        else
        {
            s_img2.spriteName = "b24";
        }
		l_cost.text = cost.ToString();		
			
		s_img.spriteName = Manager.ItemManager.GetItem(id).img;
	}

	private void ButtonClickHandler(object target, System.EventArgs args)
	{
		if (target == b_set)
		{
			pnl_Shop.ReUpdateItemInformation(id, cost, count, tp);	
            
		}
	}
	
	void OnHover(bool isOver) 
	{
		isHover = isOver;
		if (s_bg != null)
		{
			s_bg.spriteName = isOver ? "shop_item_r" : "shop_item";	
		}		
	}

	void Update()
	{
		// While the entry is hovered, Update leaves the background to OnHover; once the pointer
		// leaves, the next frame restores the selected or plain look.
		if (!isHover)
		{
			if (id == pnl_Shop.curentShopItemCheck)
			{
				s_bg.spriteName = "shop_item_p";
				l_name.color = new Color32(190, 226, 45, 255);
			}
			else
			{
				s_bg.spriteName = "shop_item";
				l_name.color = new Color32(109, 185, 41, 255);
			
			}
		}
	}
}
