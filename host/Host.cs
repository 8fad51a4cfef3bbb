// The host's commands: what a player and the game's server do, typed. Each input command is followed by one
// frame of the game loop, so that what it starts (a click's handler, a scene load) takes effect.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using ExitGames.Client.Photon;
using UnityEngine;

public static class Host
{
	public static bool Quit;

	/// <summary>Clears what a run left and starts at scene 0.</summary>
	public static void Start()
	{
		Quit = false;
		EngineLoop.Reset();
		PlayerPrefs.DeleteAll();
		PhotonPeer.Reset();
		Scenes.Install();
		EngineLoop.LoadLevelNow(EngineLoop.levels[0]);
	}

	public static void Execute(string line)
	{
		string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		string rest = line.Trim().Substring(w[0].Length).Trim();
		switch (w[0])
		{
		case "wait": EngineLoop.Run(float.Parse(w[1], CultureInfo.InvariantCulture)); break;
		case "click": UICamera.Click(Find(rest)); EngineLoop.Frame(); break;
		case "type": UICamera.Type(Find(w[1]), line.Substring(line.IndexOf(w[1]) + w[1].Length).Trim()); EngineLoop.Frame(); break;
		case "key": Input.SetKeyForFrame((KeyCode)Enum.Parse(typeof(KeyCode), w[1])); EngineLoop.Frame(); break;
		case "tap": Tap(Find(rest)); break;
		case "drag": Drag(Find(w[1]), Find(w[2])); break;
		case "reply": PhotonPeer.QueueResponse(new OperationResponse { OperationCode = Code("ClientServerOprCode", w[1]), Parameters = Parameters(w) }); EngineLoop.Frame(); break;
		case "event": PhotonPeer.QueueEvent(new EventData { Code = Code("ClientEvenOprCode", w[1]), Parameters = Parameters(w) }); EngineLoop.Frame(); break;
		case "show": Show(Find(rest).transform, ""); break;
		case "quit": Quit = true; break;
		default: throw new ArgumentException("unknown command " + w[0]);
		}
		if (Application.quitRequested) Quit = true;
	}

	/// <summary>The object at PATH: a scene root's name, then children's names, "/" between; NAME#N is the N-th
	/// object of that name (from 1), as the clones of one prefab are; NAME* is one whose name starts with NAME.</summary>
	public static GameObject Find(string path)
	{
		Transform t = null;
		foreach (string p in path.Split('/'))
		{
			string part = p;
			int h = part.LastIndexOf('#'), n = 1;
			if (h >= 0 && int.TryParse(part.Substring(h + 1), out n)) part = part.Substring(0, h); else h = -1;
			bool prefix = part.EndsWith("*");
			if (t != null && h < 0 && !prefix) { t = t.FindChild(part); continue; }
			Transform c = null;
			foreach (Transform x in t != null ? t.Cast<Transform>() : EngineLoop.SceneObjects().Where(g => g.transform.parent == null).Select(g => g.transform))
				if ((prefix ? x.name.StartsWith(part.TrimEnd('*')) : x.name == part) && --n == 0) { c = x; break; }
			t = c ?? throw new ArgumentException("no " + p + (t != null ? " under " + t.name : " scene root"));
		}
		return t.gameObject;
	}

	static void Tap(GameObject go)
	{
		UICamera.Hover(null);
		Physics.pointed = go.GetComponent<Collider>();
		Input.PressMouse(0);
		EngineLoop.Frame();
		Input.ReleaseMouse(0);
		EngineLoop.Frame();
		Physics.pointed = null;
	}

	static void Drag(GameObject from, GameObject to)
	{
		Physics.pointed = to.GetComponent<Collider>();
		UICamera.Press(from);
		EngineLoop.Frame();
		UICamera.DragTo(from, to);
		EngineLoop.Frame();
		UICamera.Release(from, to);
		EngineLoop.Frame();
		Physics.pointed = null;
	}

	/// <summary>An operation or event code: a number, or a member name of the game's code enums.</summary>
	static byte Code(string enumName, string code)
	{
		byte b;
		if (byte.TryParse(code, out b)) return b;
		foreach (string name in new[] { enumName, "ClientServerOprCode", "ClientEvenOprCode" })
		{
			Type t = Type.GetType(name + ", Game");
			if (t != null && Enum.IsDefined(t, code)) return Convert.ToByte(Enum.Parse(t, code));
		}
		throw new ArgumentException("unknown code " + code);
	}

	/// <summary>K=V pairs after the code; V typed as i:5, s:text, f:1.5, b:true, z:text (compressed). An s: or z:
	/// value runs to the next K= pair, so it may hold spaces; s:@FILE and z:@FILE take the text of a file.</summary>
	static Dictionary<byte, object> Parameters(string[] w)
	{
		Dictionary<byte, object> p = new Dictionary<byte, object>();
		for (int i = 2; i < w.Length; i++)
		{
			int eq = w[i].IndexOf('=');
			byte key = byte.Parse(w[i].Substring(0, eq));
			string v = w[i].Substring(eq + 1);
			while (i + 1 < w.Length && !IsPair(w[i + 1]) && (v.StartsWith("s:") || v.StartsWith("z:"))) v += " " + w[++i];
			p[key] = Value(v);
		}
		return p;
	}
	static bool IsPair(string s) { int eq = s.IndexOf('='); byte b; return eq > 0 && byte.TryParse(s.Substring(0, eq), out b); }

	static object Value(string v)
	{
		string body = v.Length > 2 ? v.Substring(2) : "";
		if (body.StartsWith("@")) body = System.IO.File.ReadAllText(body.Substring(1));
		switch (v.Substring(0, 2))
		{
		case "i:": return int.Parse(body, CultureInfo.InvariantCulture);
		case "f:": return float.Parse(body, CultureInfo.InvariantCulture);
		case "b:": return bool.Parse(body);
		case "s:": return body;
		case "z:": return Utils.StringCompressor.CompressString(body);
		default: throw new ArgumentException("untyped value " + v);
		}
	}

	static void Show(Transform t, string indent)
	{
		GameObject go = t.gameObject;
		StringBuilder s = new StringBuilder(indent + go.name + " " + Fmt(t.localPosition) + (go.activeSelf ? "" : " inactive"));
		foreach (Component c in go.GetComponents<Component>())
		{
			if (c is Transform) continue;
			s.Append(" [" + c.GetType().Name + ((c is Behaviour b && !b.enabled) ? " disabled" : ""));
			if (c is UILabel l) s.Append(" text=\"" + l.text + "\"");
			if (c is UIInput inp) s.Append(" input=\"" + inp.text + "\"");
			if (c is UISprite sp) s.Append(" sprite=" + sp.spriteName);
			if (c is UICheckbox cb) s.Append(" checked=" + cb.isChecked);
			if (c is UISlider sl) s.Append(" value=" + sl.sliderValue);
			if (c is UIPopupList pl) s.Append(" selection=" + pl.selection);
			s.Append("]");
		}
		Console.WriteLine(s);
		foreach (Transform child in t) Show(child, indent + "  ");
	}
	static string Fmt(Vector3 v) { return string.Format(CultureInfo.InvariantCulture, "({0:0.##},{1:0.##},{2:0.##})", v.x, v.y, v.z); }
}
