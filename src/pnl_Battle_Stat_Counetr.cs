/*
 * Shows, on this object's UILabel, the count for game_type in the currently selected level range.
 * It refreshes whenever ServerStatusManager reports room status or the battle menu changes range,
 * with handlers attached in OnEnable and removed in OnDisable.
 */
using UnityEngine;
using System;

public class pnl_Battle_Stat_Counetr : MonoBehaviour {

	private UILabel label;
	public int game_type;

    void OnEnable()
    {
        Manager.ServerStatusManager.ServerRoomStatusEvent += StatUpdate;
        pnl_Battle_Menu_Main_Button.NewDiapazonSetEvent += StatUpdate;
    }

    void OnDisable()
    {
        Manager.ServerStatusManager.ServerRoomStatusEvent -= StatUpdate;
        pnl_Battle_Menu_Main_Button.NewDiapazonSetEvent -= StatUpdate;
    }

	void Start () {
	   label = transform.GetComponent<UILabel>();
	   
	}
	
	void StatUpdate(object sender, EventArgs e) {
        // curent_set is 0-based, so + 1 selects the room's entry; a game type absent from that
        // entry shows 0.
        if (Manager.ServerStatusManager.msrs.diapal_list[pnl_Battle_Menu_Main_Button.curent_set + 1].ContainsKey(game_type))
        {
            label.text = Manager.ServerStatusManager.msrs.diapal_list[pnl_Battle_Menu_Main_Button.curent_set + 1][game_type].ToString();
        }
        else
        {
            label.text = "0";
        }
    }
}
