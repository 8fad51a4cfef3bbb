using System;
using UnityEngine;

namespace DRADELOR.Events 
{
	/// <summary>
	/// name chooses which listener set in DRADELOR_EventDispatcher receives the event.
	/// </summary>
	public class DRADELOR_Event : EventArgs 
	{
		public const string BUTTON_CLICK = "button_click";
		public const string ACTIVATE = "activate";
		
		public string name;
		
		public DRADELOR_Event(string name)
		{
			this.name = name;
		}
	}
}
