/*
 * Holds the combined handler for one event name and invokes it with the owning dispatcher as
 * sender.
 */
using UnityEngine;

namespace DRADELOR.Events 
{
	public class DRADELOR_EventListener
	{
		DRADELOR_EventDispatcher dispatcher;
		
		public DRADELOR_EventListener(DRADELOR_EventDispatcher dispatcher)
		{
			this.dispatcher = dispatcher;
		}

		private event DRADELOR_EventHandler handler;
		
		public void addHandler(DRADELOR_EventHandler handler)
		{
			this.handler += handler;
		}
		
		public void removeHandler(DRADELOR_EventHandler handler)
		{
			this.handler -= handler;
		}

		public void callHandler(DRADELOR_Event evt)
		{
			// Skipped once every handler has been removed.
			if (handler != null) handler(dispatcher, evt);
		}

	}
}
