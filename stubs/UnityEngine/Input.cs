// Stand-in for UnityEngine.Input, KeyCode, Event and EventType (Unity engine): keys and mouse as the host
// sets them. Host-facing:
//   Input.SetKeyForFrame(key)  the key goes down this frame (GetKeyDown; Event.current is its KeyDown event
//                              for OnGUI) and comes up the next (GetKeyUp).
//   Input.PressMouse(button)   mouse button 0/1/2 goes down this frame (GetMouseButtonDown).
//   Input.ReleaseMouse(button) it comes up this frame (GetMouseButtonUp).
//   Input.mousePosition        pointer position in screen pixels, (0,0) bottom left; stays until set again.
//   Input.touchCount           fingers on the screen; stays until set again.
//   Input.EndFrame()           the engine loop calls it after each frame: clears the one-frame state.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static readonly bool[] pressed = new bool[3], released = new bool[3];
		public static Vector3 mousePosition;
		public static int touchCount;

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return pressed[button]; }
		public static bool GetMouseButtonUp(int button) { return released[button]; }

		public static void SetKeyForFrame(KeyCode key)
		{
			down.Add(key);
			Event.current = new Event { type = EventType.KeyDown, keyCode = key };
		}
		public static void PressMouse(int button) { pressed[button] = true; }
		public static void ReleaseMouse(int button) { released[button] = true; }
		public static void EndFrame()
		{
			up.Clear();
			up.UnionWith(down);
			down.Clear();
			System.Array.Clear(pressed, 0, 3);
			System.Array.Clear(released, 0, 3);
			Event.current = new Event();
		}
	}

	public class Event
	{
		public static Event current = new Event();
		public EventType type = EventType.Layout;
		public KeyCode keyCode;
	}

	public enum EventType { KeyDown = 4, Layout = 8 }

	// Unity's codes for the keys the game and the host use.
	public enum KeyCode
	{
		None = 0, Tab = 9, Return = 13, Escape = 27,
		E = 101, I = 105, P = 112, R = 114, S = 115, W = 119,
		Mouse1 = 324
	}
}
