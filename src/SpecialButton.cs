using UnityEngine;

/// <summary>
/// The battle HUD's special-shot button ("b_special_move"). MainInterfase shows it only for weapons
/// that have a special shot and hides it otherwise (Show/Hide of Show_Hide_Button); its click
/// toggles ControlManager.isSpecial, and the button stays drawn pressed while that mode is on.
/// </summary>
public class SpecialButton : Show_Hide_Button
{
	void Update()
	{
		if (ControlManager.isSpecial)
		{
			Press();
		}
		else
		{
			Normal();
		}
	}
}
