// Part of the UnityEngine stand-in: the engine's frame loop, which Unity runs and this host drives.
// Each Frame() advances game time by one fixed step and calls, in Unity's order: Start (before a script's
// first Update), the physics step's contact messages (Contacts), Update, due Invokes, resumed coroutines,
// LateUpdate, OnGUI (Event.current is the frame's KeyDown from Input, else Layout), end-of-frame coroutines,
// then the delayed Destroys and a pending LoadLevel. Lifecycle methods and messages are found by name, private
// ones too, as Unity does. An exception in a script is printed and the loop goes on, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineLoop
	{
		/// <summary>Game time a frame takes.</summary>
		public static float step = 0.05f;
		/// <summary>The host's scene list, by build index, for LoadLevel(int).</summary>
		public static string[] levels = new string[0];
		/// <summary>Builds the named scene's root objects; set by the host.</summary>
		public static Action<string> SceneBuilder;

		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static int makingAsset;
		internal static string pendingLevel;
		static readonly List<Behaviour> behaviours = new List<Behaviour>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

		class Invocation { public MonoBehaviour owner; public string method; public float time, rate; }

		internal static void Print(string line) { Console.WriteLine(line); }
		internal static void Report(Exception e, Object where)
		{
			if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			Print("[exception] " + (where == null ? "" : where.name + ": ") + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		public static IEnumerable<GameObject> SceneObjects()
		{
			List<GameObject> all = new List<GameObject>();
			foreach (GameObject r in roots.ToArray()) Collect(r, all);
			return all;
		}
		static void Collect(GameObject go, List<GameObject> all)
		{
			all.Add(go);
			foreach (Transform t in go.transform.children) Collect(t.gameObject, all);
		}

		public static string LevelName(int index) { return index >= 0 && index < levels.Length ? levels[index] : index.ToString(); }

		internal static Type FindType(string name)
		{
			Type t;
			if (types.TryGetValue(name, out t)) return t;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] all;
				try { all = a.GetTypes(); } catch (ReflectionTypeLoadException e) { all = e.Types; }
				foreach (Type c in all)
					if (c != null && c.Name == name && typeof(Component).IsAssignableFrom(c) && !c.IsAbstract) t = c;
			}
			types[name] = t;
			return t;
		}

		static MethodInfo[] Methods(Type type, string name)
		{
			string key = type.FullName + "." + name;
			MethodInfo[] found;
			if (methods.TryGetValue(key, out found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !list.Exists(o => o.GetBaseDefinition() == m.GetBaseDefinition())) list.Add(m);
			return methods[key] = list.ToArray();
		}

		/// <summary>Calls the method of that name with no argument or the given one; tells whether there was one.</summary>
		internal static object CallByName(Component c, string name, object arg, out bool found)
		{
			MethodInfo[] ms = Methods(c.GetType(), name);
			found = ms.Length > 0;
			if (!found) return null;
			MethodInfo m = Array.Find(ms, x => x.GetParameters().Length == (arg == null ? 0 : 1)) ?? ms[0];
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new object[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
			try { return m.Invoke(c, args); }
			catch (Exception e) { Report(e, c); return null; }
		}

		internal static bool CallMessage(Component c, string name, object arg)
		{
			bool found;
			object r = CallByName(c, name, arg, out found);
			if (r is IEnumerator e && c is MonoBehaviour mb) StartCoroutine(mb, e, name);
			return found;
		}

		internal static void CallLifecycle(Behaviour b, string name)
		{
			if (b is MonoBehaviour) CallMessage(b, name, null);
		}

		internal static void Register(Behaviour b) { if (!behaviours.Contains(b)) behaviours.Add(b); }
		internal static void Unregister(Behaviour b) { behaviours.Remove(b); }

		internal static void ScheduleDestroy(Object o, float at) { destroys.Add(new KeyValuePair<Object, float>(o, at)); }

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
		{
			Coroutine c = new Coroutine(owner, routine, method);
			c.Step();
			if (!c.done) routines.Add(c);
			return c;
		}
		internal static void StopCoroutines(Behaviour owner, string method)
		{
			foreach (Coroutine c in routines)
				if (c.owner == (object)owner && (method == null || c.method == method)) c.done = true;
			routines.RemoveAll(c => c.done);
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float rate)
		{
			invokes.Add(new Invocation { owner = owner, method = method, time = Time.time + delay, rate = rate });
		}
		internal static void CancelInvokes(Behaviour owner, string method)
		{
			invokes.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));
		}

		/// <summary>One frame of the game loop.</summary>
		public static void Frame()
		{
			Time.frameCount++;
			Time.deltaTime = step;
			Time.time += step;
			// Start runs before any Update, also for the scripts that a Start made (a scene's objects all
			// exist before its first frame in Unity; here lookups make them as the scripts start).
			for (bool any = true; any; )
			{
				any = false;
				foreach (Behaviour b in behaviours.ToArray())
					if (b.Runs && !b.started) { b.started = any = true; CallLifecycle(b, "Start"); }
			}
			Contacts.Step();
			Behaviour[] now = behaviours.ToArray();
			foreach (Behaviour b in now)
				if (b.Runs && b.started) CallLifecycle(b, "Update");
			foreach (Invocation i in invokes.ToArray())
			{
				if (i.time > Time.time || !invokes.Contains(i)) continue;
				if (i.owner.destroyed) { invokes.Remove(i); continue; }
				if (i.rate > 0f) i.time += i.rate; else invokes.Remove(i);
				bool found;
				CallByName(i.owner, i.method, null, out found);
			}
			StepRoutines(false);
			foreach (Behaviour b in now)
				if (b.Runs && b.started) CallLifecycle(b, "LateUpdate");
			foreach (Behaviour b in now)
				if (b.Runs && b.started) CallLifecycle(b, "OnGUI");
			StepRoutines(true);
			foreach (KeyValuePair<Object, float> d in destroys.ToArray())
				if (d.Value <= Time.time) { destroys.Remove(d); d.Key.DestroyNow(); }
			Input.EndFrame();
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				LoadLevelNow(level);
			}
		}

		static void StepRoutines(bool endOfFrame)
		{
			foreach (Coroutine c in routines.ToArray())
			{
				if (c.done) continue;
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
				if (c.Ready(endOfFrame)) c.Step();
			}
			routines.RemoveAll(c => c.done);
		}

		/// <summary>Runs the loop for this much game time.</summary>
		public static void Run(float seconds)
		{
			int frames = Math.Max(1, (int)Math.Round(seconds / step));
			for (int i = 0; i < frames && !Application.quitRequested; i++) Frame();
		}

		/// <summary>Ends the run: every object goes, kept ones too, and game time starts again at 0.</summary>
		public static void Reset()
		{
			foreach (GameObject go in roots.ToArray()) go.DestroyNow();
			behaviours.Clear(); routines.Clear(); invokes.Clear(); destroys.Clear();
			pendingLevel = null;
			Time.time = 0f; Time.frameCount = 0;
		}

		/// <summary>Swaps the scene now: every object not kept by DontDestroyOnLoad is destroyed and the host builds the new one.</summary>
		public static void LoadLevelNow(string name)
		{
			foreach (GameObject go in roots.ToArray())
				if (!go.keepOnLoad) go.DestroyNow();
			Application.loadedLevelName = name;
			Application.loadedLevel = Array.IndexOf(levels, name);
			Print("[engine] scene " + name);
			if (SceneBuilder != null) SceneBuilder(name);
		}
	}
}
