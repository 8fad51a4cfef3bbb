using UnityEngine;
using DRADELOR.Events;

/// <summary>
/// Turns NGUI click and activate messages into dispatched events for listeners.
/// </summary>
public class BasicControl : DRADELOR_EventDispatcher
{
	public const string BUTTON_CLICK = DRADELOR_Event.BUTTON_CLICK;

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}
	void OnClick()
	{
		dispatchEvent(new DRADELOR_Event("button_click"));
	}
	void OnActivate()
	{
		dispatchEvent(new DRADELOR_Event("activate"));
	}
}
