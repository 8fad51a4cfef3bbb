/*
 * Toggles a button between two states, acting on the Background sprite and Label text found in
 * Awake. One state is fully visible and clickable, the other fully transparent with its collider
 * off.
 */
using UnityEngine;

public class Enable_Disable_Button_Start : MonoBehaviour
{
	private UISprite sprite;
	private UILabel text;
	
	// Use this for initialization
	void Awake()
	{
		sprite = (UISprite)transform.FindChild("Background").GetComponent("UISprite");
		text = (UILabel)transform.FindChild("Label").GetComponent("UILabel");
	}
	
	public void Enable()
	{
		collider.enabled = true;
		text.color = new Color(1f, 1f, 1f, 1f);
		sprite.color = new Color(1f, 1f, 1f, 1f);
	}
	
	public void Disable()
	{
		collider.enabled = false;
		text.color = new Color(1f, 1f, 1f, 0f);
		sprite.color = new Color(1f, 1f, 1f, 0f);
	}
}
