// Stand-in for UnityEngine.Physics, Ray, RaycastHit, LayerMask, Collider, BoxCollider and Collision (Unity
// engine). There is no physics world: a ray can hit one collider only, the one the host points at.
// Host-facing:
//   Physics.pointed        the Collider under the pointer (null: nothing). The host sets it for tap/drag.
// A ray made by Camera.ScreenPointToRay hits `pointed` when it comes from Camera.main; any other ray hits it
// when it passes through it (within half its largest world scale of its position, in front of the origin).
// Both need the collider enabled, its object active, its layer in the mask, and it within the distance.
using System;

namespace UnityEngine
{
	public static class Physics
	{
		public static Collider pointed;
		const int DefaultRaycastLayers = ~(1 << 2);

		public static bool Raycast(Ray ray) { RaycastHit h; return Raycast(ray, out h, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, float distance) { RaycastHit h; return Raycast(ray, out h, distance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, float distance, int layerMask) { RaycastHit h; return Raycast(ray, out h, distance, layerMask); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { return Raycast(ray, out hitInfo, distance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			Collider c = pointed;
			if (c == null || !c.enabled || !c.gameObject.activeInHierarchy || (layerMask & 1 << c.gameObject.layer) == 0) return false;
			Vector3 p = c.transform.position;
			float t = Vector3.Dot(p - ray.origin, ray.direction);
			Vector3 at = ray.origin + ray.direction * t;
			if (ray.camera != null)
			{
				if (ray.camera != Camera.main) return false;
				at = p;
				t = Vector3.Distance(ray.origin, p);
			}
			else
			{
				Vector3 s = c.transform.lossyScale;
				if (t < 0f || Vector3.Distance(at, p) > 0.5f * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)))) return false;
			}
			if (t > distance) return false;
			hitInfo.collider = c;
			hitInfo.point = at;
			return true;
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		internal Camera camera;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; camera = null; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public struct LayerMask
	{
		public int value;

		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public class Collision
	{
		public GameObject gameObject;
	}
}
