/*
 * Switches a button among four looks by setting its Background sprite, its Label text and any
 * direct children named "ico" (UISprite) or "plus" (UILabel). Enable is full alpha on the checked
 * background and clickable. Enable_Not_Fool_Alpha is clickable with text and icons at 0.8 on the
 * plain background. Disable fades everything to 0.1 and blocks clicks, and DisableNoColl fades
 * everything to 0.3 without touching the collider.
 */
using UnityEngine;

public class EnableDisableControl : MonoBehaviour
{
	UISprite sprite;
	UILabel text;
	
	void Awake()
	{
		sprite = (UISprite)transform.FindChild("Background").GetComponent("UISprite");
		text = (UILabel)transform.FindChild("Label").GetComponent("UILabel");
	}
	
	public void Enable()
	{
		collider.enabled = true;
		sprite.spriteName = "bt_db_check";
		sprite.color = new Color(1f, 1f, 1f, 1f);
		text.color = new Color(1f, 1f, 1f, 1f);
		
		// Only direct children are scanned, matched by exact name. A child named "ico" with no
		// UISprite, or "plus" with no UILabel, makes GetComponent return null and the colour
		// assignment throw.
		for(int i = 0, ix = transform.GetChildCount(); i < ix; i++)
		{
			if(transform.GetChild(i).name == "ico")
			{
				transform.GetChild(i).GetComponent<UISprite>().color = new Color(1f, 1f, 1f, 1f);
			}
			else if(transform.GetChild(i).name == "plus")
			{
				transform.GetChild(i).GetComponent<UILabel>().color = new Color(1f, 1f, 1f, 1f);
			}
		}
	}	

    public void Enable_Not_Fool_Alpha()
    {
        collider.enabled = true;
        sprite.spriteName = "bt_dp_none";
        text.color = new Color(1f, 1f, 1f, 0.8f);
        sprite.color = new Color(1f, 1f, 1f, 1f);


        for (int i = 0, ix = transform.GetChildCount(); i < ix; i++)
        {
            if (transform.GetChild(i).name == "ico")
            {
                transform.GetChild(i).GetComponent<UISprite>().color = new Color(1f, 1f, 1f, 0.8f);
            }
            else if (transform.GetChild(i).name == "plus")
            {
                transform.GetChild(i).GetComponent<UILabel>().color = new Color(1f, 1f, 1f, 0.8f);
            }
        }
    }
	
	public void Disable()
	{
		collider.enabled = false;
		sprite.spriteName = "bt_dp_none";
		sprite.color = new Color(1f, 1f, 1f, 0.1f);

		text.color = new Color(1f, 1f, 1f, 0.1f);
		
		for(int i = 0, ix = transform.GetChildCount(); i < ix; i++)
		{
			if(transform.GetChild(i).name == "ico")
			{
				transform.GetChild(i).GetComponent<UISprite>().color = new Color(1f, 1f, 1f, 0.1f);
			}
			else if(transform.GetChild(i).name == "plus")
			{
				transform.GetChild(i).GetComponent<UILabel>().color = new Color(1f, 1f, 1f, 0.1f);
			}
		}
	}

    /// <summary>
    /// Leaves the collider as it was, so a button that was clickable stays clickable while it looks
    /// dimmed.
    /// </summary>
    public void DisableNoColl()
    {
        sprite.spriteName = "bt_dp_none";
        sprite.color = new Color(1f, 1f, 1f, 0.3f);

        text.color = new Color(1f, 1f, 1f, 0.3f);

        for (int i = 0, ix = transform.GetChildCount(); i < ix; i++)
        {
            if (transform.GetChild(i).name == "ico")
            {
                transform.GetChild(i).GetComponent<UISprite>().color = new Color(1f, 1f, 1f, 0.3f);
            }
            else if (transform.GetChild(i).name == "plus")
            {
                transform.GetChild(i).GetComponent<UILabel>().color = new Color(1f, 1f, 1f, 0.3f);
            }
        }
    }
}
