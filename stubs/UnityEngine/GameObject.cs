// Stand-in for UnityEngine.GameObject (Unity engine). Scenes are not written: Find and GetComponent return
// what is there and make it on first lookup when it is not (a child with that name, a component of that
// concrete type), standing in for the scene's contents. Objects made by Resources.Load are assets: they
// are outside the scene, get no lifecycle calls, and Instantiate copies them into the scene.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keepOnLoad;
		internal bool inScene;
		bool activeSelfField = true;
		/// <summary>
		/// Any string can be stored as a tag here, and FindGameObjectsWithTag or FindWithTag with
		/// an undefined tag simply finds nothing and gives an empty array or null, whereas Unity
		/// throws when a tag that is not defined in the project is set or searched for.
		/// </summary>
		public string tag = "Untagged";
		public int layer;
		public readonly Transform transform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, EngineLoop.makingAsset == 0) { }
		GameObject(string name, bool scene)
		{
			this.name = name;
			inScene = scene;
			transform = new Transform();
			transform.Attach(this);
			components.Add(transform);
			if (scene) EngineLoop.roots.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfField; } }
		public bool activeInHierarchy { get { return activeSelfField && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (activeSelfField == value) return;
			bool was = activeInHierarchy;
			activeSelfField = value;
			if (was != activeInHierarchy) ActivationChanged(!was);
		}

		internal void ActivationChanged(bool nowActive)
		{
			if (!inScene) return;
			foreach (Component c in components.ToArray())
				if (c is Behaviour b) { if (nowActive) b.Activate(); else b.Deactivate(); }
			foreach (Transform child in transform.children.ToArray())
				if (child.gameObject.activeSelfField) child.gameObject.ActivationChanged(nowActive);
		}

		public Component AddComponent(Type type)
		{
			if (type == typeof(Transform)) return transform;
			Component c = (Component)Activator.CreateInstance(type);
			Serialized(c);
			AttachComponent(c);
			return c;
		}

		/// <summary>As Unity's serializer does for a script's public fields: a string, array or list that the
		/// scene does not set is empty, never null.</summary>
		static void Serialized(Component c)
		{
			for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component) && t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.GetValue(c) != null) continue;
					Type ft = f.FieldType;
					if (ft == typeof(string)) f.SetValue(c, "");
					else if (ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(ft));
				}
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(string className)
		{
			Type t = EngineLoop.FindType(className);
			return t == null ? null : AddComponent(t);
		}

		internal void AttachComponent(Component c)
		{
			c.Attach(this);
			components.Add(c);
			if (c is Behaviour b && inScene && activeInHierarchy) b.Activate();
		}

		internal Component Find(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public Component GetComponent(Type type)
		{
			Component c = Find(type);
			if (c == null && !type.IsAbstract && typeof(Component).IsAssignableFrom(type)) c = AddComponent(type);
			return c;
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(string type)
		{
			foreach (Component c in components) if (c.GetType().Name == type) return c;
			Type t = EngineLoop.FindType(type);
			return t == null ? null : GetComponent(t);
		}
		public Component[] GetComponents(Type type) { return components.FindAll(c => type.IsInstanceOfType(c)).ToArray(); }
		public T[] GetComponents<T>() where T : Component { return Array.ConvertAll(GetComponents(typeof(T)), c => (T)c); }

		public T GetComponentInChildren<T>() where T : Component
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}
		public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			List<T> found = new List<T>();
			Collect(found, includeInactive);
			return found.ToArray();
		}
		void Collect<T>(List<T> found, bool includeInactive) where T : Component
		{
			if (!includeInactive && !activeInHierarchy) return;
			foreach (Component c in components) if (c is T t) found.Add(t);
			foreach (Transform child in transform.children) child.gameObject.Collect(found, includeInactive);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			if (activeInHierarchy)
				foreach (Component c in components.ToArray())
					if (c is MonoBehaviour && EngineLoop.CallMessage(c, methodName, value)) received = true;
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver! (" + name + ")");
		}

		/// <summary>By name or by path from a scene root ("a/b"); makes the object when the scene has none.</summary>
		public static GameObject Find(string name)
		{
			string path = name.TrimStart('/');
			int slash = path.IndexOf('/');
			if (slash >= 0)
			{
				string rootName = path.Substring(0, slash);
				GameObject root = EngineLoop.roots.Find(g => g.name == rootName && g.activeSelf) ?? new GameObject(rootName);
				return root.transform.FindChild(path.Substring(slash + 1)).gameObject;
			}
			foreach (GameObject go in EngineLoop.SceneObjects())
				if (go.name == path && go.activeInHierarchy) return go;
			return new GameObject(path);
		}
		public static GameObject FindWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in EngineLoop.SceneObjects()) if (go.tag == tag && go.activeInHierarchy) found.Add(go);
			return found.ToArray();
		}

		internal override void DestroyNow()
		{
			if (destroyed) return;
			foreach (Transform child in transform.children.ToArray()) child.gameObject.DestroyNow();
			bool wasActive = activeInHierarchy;
			foreach (Component c in components.ToArray())
			{
				if (c is Behaviour b && inScene) b.Remove(wasActive);
				c.destroyed = true;
			}
			transform.SetParentRaw(null);
			EngineLoop.roots.Remove(this);
			destroyed = true;
		}

		/// <summary>Instantiate: copies this object, its components (fields copied, references inside the copy
		/// pointed at the copy, as Unity does) and its children into the scene.</summary>
		internal GameObject Clone(Transform parent)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(parent, map, true);
			foreach (Object o in map.Values)
				if (o is Component c && !(c is Transform)) Remap(c, map);
			if (copy.activeInHierarchy) copy.ActivationChanged(true);
			return copy;
		}
		GameObject CloneTree(Transform parent, Dictionary<Object, Object> map, bool top)
		{
			GameObject copy = new GameObject(top ? name + "(Clone)" : name, true);
			copy.tag = tag; copy.layer = layer; copy.activeSelfField = activeSelfField;
			if (parent != null) copy.transform.SetParentRaw(parent);
			copy.transform.CopyFrom(transform);
			map[this] = copy; map[transform] = copy.transform;
			foreach (Component c in components)
			{
				if (c is Transform) continue;
				Component cc = c.CloneFor(copy);
				copy.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in transform.children.ToArray()) child.gameObject.CloneTree(copy.transform, map, false);
			return copy;
		}
		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (typeof(Object).IsAssignableFrom(f.FieldType) && f.GetValue(c) is Object v && map.TryGetValue(v, out Object n))
						f.SetValue(c, n);
		}
	}
}
