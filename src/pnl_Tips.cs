/*
 * Tips panel, shown at the origin with a random localized tip and hidden by moving it to x -50000.
 * Its two static flags are shared by every instance: Show sets both, Hide clears only isShow, and
 * the close button clears only isShowNow. Update shows tips automatically to players below level 4
 * whenever canWalk is false.
 */
using UnityEngine;

public class pnl_Tips : MonoBehaviour {

    UILabel t_text;
    BasicControl b_close;
    BasicControl b_next;

    public static bool isShow = false;
    public static bool isShowNow;
    // Use this for initialization
    void Start() {
        b_close = (BasicControl)transform.FindChild("b_close").GetComponent("BasicControl");
        b_close.addEventListener("button_click", ButtonClickHandler);

        b_next = (BasicControl)transform.FindChild("b_next").GetComponent("BasicControl");
        b_next.addEventListener("button_click", ButtonClickHandler);

        t_text = transform.FindChild("tips_txt").GetComponent<UILabel>();
        isShow = false;
        isShowNow = false;
        Hide();
    }

    void ButtonClickHandler(object target, System.EventArgs args) {
        if (target == b_close) {
            transform.localPosition = new Vector3(-50000, 0, -280);
            isShowNow = false;
        }
        else
            if (target == b_next) {
                // Integer Random.Range excludes its upper bound, so keys run from tips.tips_1 to
                // tips.tips_17, and the same tip can come up twice in a row.
                t_text.text = Utilit.Localizer.GetText("tips.tips_" + Random.Range(1, 18));
            }
    }

    public void Show() {
        transform.localPosition = new Vector3(0, 0, -280);
       
        t_text.text = Utilit.Localizer.GetText("tips.tips_" + Random.Range(1, 18));
        isShow = true; isShowNow = true;
    }

    public void Hide() {
        transform.localPosition = new Vector3(-50000, 0, -280);
        isShow = false;
    }

    void Update() {
        // Closing leaves isShow true, so Update does not reopen the panel until canWalk becomes
        // true (Hide clears isShow) and then false again. For levels 1 to 3 this shows a tip each
        // time walking stops.
        if (ControlManager.mapManager.canWalk && isShow) {

            Hide();
        }
        if (!ControlManager.mapManager.canWalk && !isShow && Manager.PlayerManager._PlayerData.level < 4)
        {
            Show();
        }
    }
}
