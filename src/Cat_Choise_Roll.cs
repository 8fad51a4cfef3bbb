/*
 * Swaps the Background sprite between a highlighted and a plain image on hover. Hover events are
 * ignored until Start has found the sprite.
 */
using UnityEngine;

public class Cat_Choise_Roll : MonoBehaviour
{
	private UISprite sprite;
	
	private void Start()
	{
		sprite = (UISprite)transform.FindChild("Background").GetComponent("UISprite");
	}
	
	
	private void OnHover(bool isOver)
	{
		if(sprite != null)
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
