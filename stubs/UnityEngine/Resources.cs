// Stand-in for UnityEngine.Resources (Unity engine): the game's art and prefabs are not here, so Load gives
// a blank placeholder of the asked type named after the path (an empty GameObject outside the scene, an
// empty AudioClip/Texture2D/TextAsset), the same object for the same path, as Unity does.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load(path, typeof(GameObject)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type type)
		{
			string key = type.Name + ":" + path;
			Object o;
			if (loaded.TryGetValue(key, out o)) return o;
			string name = path.Substring(path.LastIndexOf('/') + 1);
			if (type == typeof(GameObject) || type == typeof(Object))
			{
				EngineLoop.makingAsset++;
				o = new GameObject(name);
				EngineLoop.makingAsset--;
			}
			else
			{
				o = (Object)Activator.CreateInstance(type);
				o.name = name;
			}
			loaded[key] = o;
			return o;
		}
	}
}
