/*
 * Marks the active menu button by giving it the pressed sprite while InterfaseManager.MenuStatus
 * equals button_id, and the normal and hover sprites otherwise.
 */
using UnityEngine;

public class button_color_checker : MonoBehaviour
{
    UIImageButton b_img;
    UILabel text;
    public int button_id = -1;
    public int last_id = -1;

    void Awake()
    {
        b_img = (UIImageButton)GetComponent("UIImageButton");
        text = this.transform.FindChild("Label").GetComponent<UILabel>();

        b_img.normalSprite = "button_t1_n2";
        b_img.hoverSprite = "button_t1_c2";
        b_img.pressedSprite = "button_t1_p";
        last_id = InterfaseManager.MenuStatus;
    }

    void Update()
    {
        if (button_id == InterfaseManager.MenuStatus)
        {
            b_img.normalSprite = "button_t1_p";
            b_img.hoverSprite = "button_t1_p";
        }
        else
        {
            b_img.normalSprite = "button_t1_n2";
            b_img.hoverSprite = "button_t1_c2";
        }

        // Reupdate runs only when the status has changed, not every frame. Setting last_id
        // afterwards keeps it from running again until the next change.
        if (last_id != InterfaseManager.MenuStatus)
        {
            b_img.Reupdate();
            last_id = InterfaseManager.MenuStatus;
        }
    }
}
