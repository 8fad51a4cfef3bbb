/*
 * Routes events by name to one listener object per name. A listener is created the first time a
 * handler is added for its name; dispatchEvent and removeEventListener do nothing for names never
 * registered.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DRADELOR.Events 
{
	public class DRADELOR_EventDispatcher : MonoBehaviour
	{
		private Dictionary<string, DRADELOR_EventListener> listeners;

		public DRADELOR_EventDispatcher()
		{
			listeners = new Dictionary<string, DRADELOR_EventListener>();
		}

		public void addEventListener(string eventName, DRADELOR_EventHandler handler)
		{
			DRADELOR_EventListener listener = null;
			// A missing name throws KeyNotFoundException, whose handler creates and stores the
			// listener; finally then adds the handler either way.
			try
			{
				listener = listeners[eventName];
			}
			catch (KeyNotFoundException) 
			{
				listener = new DRADELOR_EventListener(this);
				listeners[eventName] = listener;
			}
			finally
			{
				listener.addHandler(handler);
			}
		}
		
		public void removeEventListener(string eventName, DRADELOR_EventHandler handler)
		{
			DRADELOR_EventListener listener = null;
			try
			{
				listener = listeners[eventName];
			}
			catch (KeyNotFoundException) 
			{
				return;
			}
			listener.removeHandler(handler);
		}

		public void dispatchEvent(DRADELOR_Event evt)
		{
			DRADELOR_EventListener listener = null;
			try
			{
				listener = listeners[evt.name];
			}
			catch (KeyNotFoundException) 
			{
				return;
			}
			listener.callHandler(evt);
		}
	}
}
