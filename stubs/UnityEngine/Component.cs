// Stand-in for UnityEngine.Component (Unity engine): a part of a GameObject; lookups hand on to it.
namespace UnityEngine
{
	public class Component : Object
	{
		GameObject owner;

		internal void Attach(GameObject go) { owner = go; }
		internal virtual Component CloneFor(GameObject go)
		{
			// This is a shallow copy, so arrays and lists held in fields stay shared with the
			// original. Unity's Instantiate gives the copy its own serialized arrays and lists.
			Component c = (Component)MemberwiseClone();
			c.owner = go;
			return c;
		}

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner == null ? null : owner.transform; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public override string name { get { return owner == null ? base.name : owner.name; } set { if (owner == null) base.name = value; else owner.name = value; } }

		public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }
		public Component GetComponent(string type) { return owner.GetComponent(type); }
		public T GetComponentInChildren<T>() where T : Component { return owner.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return owner.GetComponentsInChildren<T>(); }

		public Renderer renderer { get { return owner.renderer; } }
		public Collider collider { get { return owner.collider; } }
		public Rigidbody rigidbody { get { return owner.rigidbody; } }

		public void SendMessage(string methodName, object value, SendMessageOptions options) { owner.SendMessage(methodName, value, options); }
		public void SendMessage(string methodName, SendMessageOptions options) { owner.SendMessage(methodName, options); }

		internal override void DestroyNow()
		{
			// A Transform is skipped silently here; Unity also keeps it, but it logs an error.
			if (destroyed || this is Transform) return;
			if (this is Behaviour b && owner.inScene) b.Remove(owner.activeInHierarchy);
			owner.components.Remove(this);
			destroyed = true;
		}
	}

	/// <summary>A component that can be switched on and off; the engine calls its lifecycle methods by name.</summary>
	public class Behaviour : Component
	{
		bool enabledField = true;
		internal bool awoken, started, onEnabled;

		public bool enabled
		{
			get { return enabledField; }
			set
			{
				if (enabledField == value) return;
				enabledField = value;
				if (!awoken || gameObject == null || !gameObject.inScene || !gameObject.activeInHierarchy) return;
				if (value) Enable(); else Disable();
			}
		}

		internal override Component CloneFor(GameObject go)
		{
			Behaviour b = (Behaviour)base.CloneFor(go);
			b.awoken = b.started = b.onEnabled = false;
			return b;
		}

		internal void Activate()
		{
			if (!awoken)
			{
				awoken = true;
				EngineLoop.Register(this);
				EngineLoop.CallLifecycle(this, "Awake");
			}
			if (enabledField && !destroyed) Enable();
		}
		void Enable()
		{
			if (onEnabled) return;
			onEnabled = true;
			EngineLoop.CallLifecycle(this, "OnEnable");
		}
		void Disable()
		{
			if (!onEnabled) return;
			onEnabled = false;
			EngineLoop.CallLifecycle(this, "OnDisable");
		}
		internal void Deactivate()
		{
			Disable();
			EngineLoop.StopCoroutines(this, null);
		}
		internal void Remove(bool wasActive)
		{
			if (wasActive) Deactivate();
			if (awoken) EngineLoop.CallLifecycle(this, "OnDestroy");
			EngineLoop.Unregister(this);
			EngineLoop.StopCoroutines(this, null);
			EngineLoop.CancelInvokes(this, null);
		}
		internal bool Runs { get { return awoken && enabledField && !destroyed && gameObject.activeInHierarchy; } }
	}
}
