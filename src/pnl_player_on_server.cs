using UnityEngine;
using System;
using Models;

/// <summary>
/// One player card of the online list (pnl_Players in card view, prefab "pl_on_server"). It shows
/// "[status] name - level" like the list's text view, red for an ignored player and green for a
/// friend (re-checked every frame, so it follows list changes); a click opens that player's data
/// in the friends panel.
/// </summary>
public class pnl_player_on_server : MonoBehaviour
{
	private BasicControl b_check;
	private UILabel l_name;
	private mdl_Player_On_server player;

	void Awake()
	{
		b_check = (BasicControl)GetComponent("BasicControl");
		b_check.addEventListener("button_click", ButtonClickHandler);

		l_name = (UILabel)transform.FindChild("Label").GetComponent("UILabel");
	}

	public void Init(mdl_Player_On_server pos)
	{
		player = pos;
		l_name.text = "[" + pos.player_status + "] " + pos.name + " - " + pos.level;
		SetColor();
	}

	private void ButtonClickHandler(object target, EventArgs args)
	{
		if (target == b_check && player != null)
		{
			InterfaseManager.ShowPlayers();
			pnl_Friends.ShowPlayerDate(player.name);
		}
	}

	void Update()
	{
		if (player != null) SetColor();
	}

	private void SetColor()
	{
		if (Manager.PlayerManager.IsIgnoreCompare(player.name))
			l_name.color = new Color32(255, 0, 0, 255);
		else if (Manager.PlayerManager.IsFriendsCompare(player.name))
			l_name.color = new Color32(0, 255, 0, 255);
		else
			l_name.color = new Color32(255, 255, 255, 255);
	}
}
