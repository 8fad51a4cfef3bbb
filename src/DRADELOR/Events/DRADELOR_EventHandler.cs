using System;

namespace DRADELOR.Events 
{
	/// <summary>
	/// Handler for events from DRADELOR_EventDispatcher: sender is the dispatcher, e the DRADELOR_Event.
	/// </summary>
	public delegate void DRADELOR_EventHandler(object sender, EventArgs e);
}
