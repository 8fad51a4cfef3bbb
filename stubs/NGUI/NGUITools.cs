// Stand-in for NGUI's NGUITools (NGUI plug-in): the helpers the game calls. Sound plays nothing here.
using UnityEngine;

static public class NGUITools
{
	static public void PlaySound (AudioClip clip) { PlaySound(clip, 1f, 1f); }
	static public void PlaySound (AudioClip clip, float volume, float pitch) { }

	/// <summary>A random whole number from min to max, both included.</summary>
	static public int RandomRange (int min, int max)
	{
		if (min == max) return min;
		return Random.Range(min, max + 1);
	}

	/// <summary>The first camera that draws the given layer, or null.</summary>
	static public Camera FindCameraForLayer (int layer)
	{
		int mask = 1 << layer;
		foreach (Object o in Object.FindObjectsOfType(typeof(Camera)))
		{
			Camera cam = (Camera)o;
			if ((cam.cullingMask & mask) != 0) return cam;
		}
		return null;
	}

	/// <summary>A new empty child of parent, on its layer, at local zero.</summary>
	static public GameObject AddChild (GameObject parent)
	{
		GameObject go = new GameObject();
		Attach(parent, go);
		return go;
	}

	/// <summary>A copy of prefab as a child of parent, on its layer, at local zero with scale one.</summary>
	static public GameObject AddChild (GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		Attach(parent, go);
		return go;
	}

	static void Attach (GameObject parent, GameObject go)
	{
		if (parent == null) return;
		Transform t = go.transform;
		t.parent = parent.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		go.layer = parent.layer;
	}

	/// <summary>A new child of go holding a widget of type T, named after the type without "UI".</summary>
	static public T AddWidget<T> (GameObject go) where T : UIWidget
	{
		GameObject child = AddChild(go);
		child.name = typeof(T).Name.StartsWith("UI") ? typeof(T).Name.Substring(2) : typeof(T).Name;
		return child.AddComponent<T>();
	}
}
