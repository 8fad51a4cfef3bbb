/*
 * Gives a button three looks through its Background and ico sprites. Enable is opaque and
 * clickable, Disable is half-transparent with clicks blocked, and Hide is invisible with clicks
 * blocked.
 */
using UnityEngine;

public class DisableFarmButton : MonoBehaviour
{
	UISprite sprite, ico;
	
	void Awake()
	{
		sprite = (UISprite)transform.FindChild("Background").GetComponent("UISprite");
		ico = (UISprite)transform.FindChild("ico").GetComponent("UISprite");
	}
	
	public void Enable()
	{
		sprite.color = new Color(1f, 1f, 1f, 1f);
		ico.color = new Color(1f, 1f, 1f, 1f);
		
		collider.enabled = true;
	}
	
	public void Disable()
	{
		sprite.color = new Color(1f, 1f, 1f, 0.5f);
		ico.color = new Color(1f, 1f, 1f, 0.5f);
		
		collider.enabled = false;
	}
	
	public void Hide()
	{
		sprite.color = new Color(1f, 1f, 1f, 0f);
		ico.color = new Color(1f, 1f, 1f, 0f);
		
		collider.enabled = false;
	}
}
