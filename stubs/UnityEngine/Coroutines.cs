// Stand-ins for UnityEngine.YieldInstruction, Coroutine, WaitForSeconds and WaitForEndOfFrame (Unity engine).
// EngineLoop steps the coroutines on game time.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly string method;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done, endOfFrame;
		internal float until;
		internal int readyFrame;
		internal Coroutine waitFor;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string method)
		{
			this.owner = owner;
			this.method = method;
			stack.Push(routine);
		}

		/// <summary>Runs the routine to its next yield and notes what it waits for.</summary>
		internal void Step()
		{
			endOfFrame = false; waitFor = null; until = 0f; readyFrame = 0;
			while (!done)
			{
				IEnumerator top = stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (System.Exception e) { EngineLoop.Report(e, owner); done = true; return; }
				if (!moved)
				{
					stack.Pop();
					if (stack.Count == 0) done = true;
					continue;
				}
				object current = top.Current;
				if (current is IEnumerator nested) { stack.Push(nested); continue; }
				// Any other yielded value, null included, waits one frame here. Unity waits on
				// other yield instructions, such as an AsyncOperation, until they finish.
				if (current is WaitForSeconds w) until = Time.time + w.seconds;
				else if (current is WaitForEndOfFrame) endOfFrame = true;
				else if (current is Coroutine c) { if (c.done) continue; waitFor = c; }
				else readyFrame = Time.frameCount + 1;
				return;
			}
		}

		internal bool Ready(bool atEndOfFrame)
		{
			if (atEndOfFrame) return endOfFrame;
			if (endOfFrame) return false;
			if (waitFor != null) return waitFor.done;
			if (readyFrame > 0) return Time.frameCount >= readyFrame;
			return Time.time >= until;
		}
	}
}
