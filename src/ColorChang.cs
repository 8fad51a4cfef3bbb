/*
 * Tints the child Background sprite fully green or fully red, using the sprite found once in
 * Awake.
 */
using UnityEngine;

public class ColorChang : MonoBehaviour
{
	UISprite sprite;
	// Use this for initialization
	void Awake ()
	{
		sprite = (UISprite)transform.FindChild("Background").GetComponent("UISprite");
	}
	
	public void Green()
	{
		sprite.color = Color.green;
	}
	
	public void Red()
	{
		sprite.color = Color.red;
	}
}
