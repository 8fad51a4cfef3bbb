using UnityEngine;

/// <summary>
/// Older name for the fighter under control; the control now lives in ControlManager.
/// </summary>
public class MouseControl {

	public static GameObject GetCurentPlayer(){
		return ControlManager.player;
	}
}
