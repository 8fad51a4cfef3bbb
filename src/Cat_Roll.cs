/*
 * Swaps the Background sprite on hover, like a plain roll button, but skips the category whose
 * indexe equals the static curent_set_cat so that it keeps its look.
 */
using UnityEngine;

public class Cat_Roll : MonoBehaviour
{
	private UISprite sprite;
	public int indexe;
	
	private void Start()
	{
		sprite = (UISprite)transform.FindChild("Background").GetComponent("UISprite");
	}
	

	
	private void OnHover(bool isOver)
	{
		if(sprite != null && indexe != pnl_Battle_Menu_Main_Button.curent_set_cat)
		{
			if(isOver)
			{
				sprite.spriteName = "bt_dp_set";
			}
			else
			{
				sprite.spriteName = "bt_dp_none";
			}
			
		}
	}
}
