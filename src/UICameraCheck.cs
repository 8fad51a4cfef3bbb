using UnityEngine;

/// <summary>
/// Tells the map input whether the pointer is over the interface: NGUI's UICamera reports the
/// widget under the pointer as hoveredObject, and null when there is none.
/// </summary>
public class UICameraCheck {

	public static bool isUI {
		get {
			return UICamera.hoveredObject != null;
		}
	}
}
