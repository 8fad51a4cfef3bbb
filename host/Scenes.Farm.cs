// The farm's objects: the farm buy popup and farm button of the lobby's left menu; on "FarmMap" the building
// popup, the gate button, the two gates (their open and closed models) and the farm's information bar.
using System;
using UnityEngine;

public static partial class Scenes
{
	static partial void Farm(string scene, Func<string, GameObject> at)
	{
		if (scene == "game_menu")
		{
			at(IM + "Left_Menu/FarmBuyPopap").AddComponent<pnl_Farm_Buy_PopUp>();
			at(IM + "Left_Menu/Buttons/B_Farm").AddComponent<farm_button_work>();
		}
		if (scene != "FarmMap") return;
		at("UIRoot/FarmInterfase/BuyPopUp").AddComponent<pnl_Buy_Farm_Builds>();
		at("UIRoot/FarmInterfase/b_Gate").AddComponent<FarmGateButton>();
		at("UIRoot/InformationFarm").AddComponent<pnl_InformationFarm>();
		for (int id = 1; id <= 2; id++)
		{
			mdl_Farm_Gate gate = at("Farm/Gate_" + id).AddComponent<mdl_Farm_Gate>();
			gate.id = id;
			gate.open_gate = at("Farm/Gate_" + id + "/open");
			gate.close_gate = at("Farm/Gate_" + id + "/close");
			gate.gate_normal = (Texture)Resources.Load("Farm/gate_normal", typeof(Texture2D));
			gate.gate_premium = (Texture)Resources.Load("Farm/gate_premium", typeof(Texture2D));
		}
	}
}
