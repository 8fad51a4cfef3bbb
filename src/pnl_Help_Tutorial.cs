/*
 * Sizes a full-screen overlay from the screen size and InterfaseManager scale factors, and shows
 * its texture only while MainInterfase.ShowBattleHelp equals 1 by switching its alpha.
 */
using UnityEngine;

public class pnl_Help_Tutorial : MonoBehaviour {

    void Start () {
        transform.localScale = new Vector3(Screen.width * InterfaseManager.coff_x + 2f, Screen.height * InterfaseManager.coff_y + 2f, 1);
	}
	
	void Update () {
        if (MainInterfase.ShowBattleHelp == 1) {
            transform.GetComponent<UITexture>().color = new Color(1f, 1f, 1f, 1f);
        } else {
            transform.GetComponent<UITexture>().color = new Color(1f, 1f, 1f, 0f);
        }
	}
}
