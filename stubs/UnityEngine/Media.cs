// Stand-in for UnityEngine.AudioClip, Animator, Rigidbody, Terrain and TextAsset
// (Unity engine): data holders that play, animate and simulate nothing. Animator keeps the parameters set on it.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public bool freezeRotation;
	}

	// A flat terrain: SampleHeight returns 0 for every point.
	public class Terrain : Behaviour
	{
		public static Terrain activeTerrain { get { return Object.FindObjectOfType<Terrain>(); } }
		public float SampleHeight(Vector3 worldPosition) { return 0f; }
	}

	public class TextAsset : Object
	{
		public string text = "";
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

		public void SetBool(string name, bool value) { parameters[name] = value; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
	}
}
