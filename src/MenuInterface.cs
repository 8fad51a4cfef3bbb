/*
 * Holds one static message string that starts empty.
 */
using UnityEngine;

public class MenuInterface : MonoBehaviour {

	public MenuInterface () {}
	
	public static string MSG = string.Empty;
	
}
