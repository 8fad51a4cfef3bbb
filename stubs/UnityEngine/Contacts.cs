// Part of the UnityEngine stand-in: the contact messages of Unity's physics step. Each frame, before
// Update, every enabled collider of a Rigidbody (on its object or a child) is tested against every other
// enabled collider of the scene (not those of the same Rigidbody). Two colliders touch when the centre of
// one lies inside the other's box (a BoxCollider's center and size, else a unit box, scaled by the
// object's world scale and turned by its rotation). As in Unity, when either collider is a trigger both
// objects get OnTriggerEnter, OnTriggerStay each frame and OnTriggerExit (the other's Collider); else,
// when the Rigidbody is not kinematic, OnCollisionEnter/Stay/Exit (a Collision naming the other object).
using System.Collections.Generic;

namespace UnityEngine
{
	static class Contacts
	{
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static bool Live(Collider c) { return c != null && !c.destroyed && c.enabled && c.gameObject.activeInHierarchy; }

		internal static void Step()
		{
			List<Collider> all = new List<Collider>();
			foreach (GameObject go in EngineLoop.SceneObjects())
				if (go.activeInHierarchy && go.Find(typeof(Collider)) is Collider c && c.enabled) all.Add(c);
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			foreach (Collider a in all)
			{
				Rigidbody body = null;
				for (Transform t = a.transform; t != null && body == null; t = t.parent) body = t.gameObject.Find(typeof(Rigidbody)) as Rigidbody;
				if (body == null) continue;
				foreach (Collider b in all)
					if (!b.transform.IsChildOf(body.transform) && !now.Contains((b, a)) && (Inside(a, b) || Inside(b, a)))
						if (a.isTrigger || b.isTrigger || !body.isKinematic) now.Add((a, b));
			}
			foreach ((Collider a, Collider b) in now) Send(a, b, touching.Contains((a, b)) ? "Stay" : "Enter");
			foreach ((Collider a, Collider b) in touching)
				if (!now.Contains((a, b)) && Live(a) && Live(b)) Send(a, b, "Exit");
			touching = now;
		}

		static void Send(Collider a, Collider b, string phase)
		{
			bool trigger = a.isTrigger || b.isTrigger;
			a.gameObject.SendMessage((trigger ? "OnTrigger" : "OnCollision") + phase, trigger ? (object)b : new Collision { gameObject = b.gameObject }, SendMessageOptions.DontRequireReceiver);
			b.gameObject.SendMessage((trigger ? "OnTrigger" : "OnCollision") + phase, trigger ? (object)a : new Collision { gameObject = a.gameObject }, SendMessageOptions.DontRequireReceiver);
		}

		/// <summary>Whether the centre of p lies inside box's box.</summary>
		static bool Inside(Collider box, Collider p)
		{
			BoxCollider bc = box as BoxCollider;
			Vector3 scale = box.transform.lossyScale;
			Vector3 size = Vector3.Scale(scale, bc != null ? bc.size : Vector3.one);
			Vector3 centre = box.transform.position + box.transform.rotation * Vector3.Scale(scale, bc != null ? bc.center : Vector3.zero);
			Vector3 d = Quaternion.Inverse(box.transform.rotation) * (Centre(p) - centre);
			return System.Math.Abs(d.x) < System.Math.Abs(size.x) / 2 && System.Math.Abs(d.y) < System.Math.Abs(size.y) / 2 && System.Math.Abs(d.z) < System.Math.Abs(size.z) / 2;
		}

		static Vector3 Centre(Collider c)
		{
			BoxCollider bc = c as BoxCollider;
			return bc == null ? c.transform.position : c.transform.position + c.transform.rotation * Vector3.Scale(c.transform.lossyScale, bc.center);
		}
	}
}
