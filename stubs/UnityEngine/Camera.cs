// Stand-in for UnityEngine.Camera (Unity engine): draws nothing, but projects as a camera at its transform
// looking along its forward axis (perspective with fieldOfView, or orthographic with orthographicSize) onto a
// Screen.width x Screen.height screen. Camera.main is the camera of the active object tagged "MainCamera".
// Rays from ScreenPointToRay remember their camera (see Physics).
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public int cullingMask = -1;
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 1f; // as NGUI sets its UI camera

		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindWithTag("MainCamera");
				return go != null ? go.GetComponent<Camera>() : null;
			}
		}
		public static Camera mainCamera { get { return main; } }

		// Half the view's height at the given distance in front of the camera.
		float HalfHeight(float depth) { return orthographic ? orthographicSize : depth * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); }
		static float Aspect { get { return Screen.width / (float)Screen.height; } }

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = HalfHeight(l.z);
			return new Vector3((l.x / (h * Aspect) + 1f) * 0.5f * Screen.width, (l.y / h + 1f) * 0.5f * Screen.height, l.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float h = HalfHeight(position.z);
			return transform.position + transform.rotation * new Vector3((2f * position.x - 1f) * h * Aspect, (2f * position.y - 1f) * h, position.z);
		}
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 v = new Vector3(position.x / Screen.width, position.y / Screen.height, 0f);
			Vector3 o = ViewportToWorldPoint(v);
			v.z = 1f;
			Ray r = new Ray(o, ViewportToWorldPoint(v) - o);
			r.camera = this;
			return r;
		}
	}
}
