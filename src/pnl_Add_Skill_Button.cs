/*
 * Fills a skill-purchase button with its level, name, cost and message labels, and tints its
 * background when a message is present. Start must run before Init, because Init writes to the
 * labels that Start looks up.
 */
using UnityEngine;

public class pnl_Add_Skill_Button : MonoBehaviour
{
    private UILabel l_level_text;
    private UILabel l_name_text;
    private UILabel l_cost_text;
    private UILabel l_msg;

    void Start()
    {
        // Child objects are found by name, so renaming count, name, Label or error in the prefab
        // makes these lookups fail.
        l_level_text = (UILabel)transform.FindChild("count").GetComponent("UILabel");
        l_name_text = (UILabel)transform.FindChild("name").GetComponent("UILabel");
        l_cost_text = (UILabel)transform.FindChild("Label").GetComponent("UILabel");
        l_msg = (UILabel)transform.FindChild("error").GetComponent("UILabel");

        UIImageButton imageButton = transform.GetComponent<UIImageButton>();
        imageButton.normalSprite = "farm_batle_l_button_normal";
        imageButton.hoverSprite = "farm_batle_l_button_check";
        imageButton.pressedSprite = "farm_batle_l_button_press";
	}
    public void Init(string name, string level, string cost, int t,string tr)
    {
        l_level_text.text = level;
        l_name_text.text = "[109500]" + name + "[-]";
        l_name_text.color = new UnityEngine.Color (1f,1f,1f,0f);
		l_cost_text.text = cost;
		l_msg.text = tr;
        // The cost is centred when t is 1 and left-aligned for any other value.
        if (t == 1)
           l_cost_text.pivot = UIWidget.Pivot.Center;
        else
           l_cost_text.pivot = UIWidget.Pivot.Left;

        // An empty message gives an opaque white background. Any other text gives a reddish,
        // slightly transparent tint of (1, 0.6, 0.6, 0.8).
        if (tr == string.Empty)
        {
            transform.FindChild("Background").GetComponent<UISprite>().color = new UnityEngine.Color(1f, 1f, 1f, 1f);
        }
        else
        {
            transform.FindChild("Background").GetComponent<UISprite>().color = new UnityEngine.Color(1f, 0.6f, 0.6f, 0.8f);
        }
	}
}
