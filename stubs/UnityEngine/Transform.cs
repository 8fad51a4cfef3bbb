// Stand-in for UnityEngine.Transform (Unity engine): the object hierarchy. World position is the parent's
// world position plus the local one (scale and rotation of parents are not applied to positions);
// world rotation is the parent's rotation times the local one. FindChild makes a missing child, standing
// in for the scene's contents.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentField;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		/// <summary>
		/// Unity's parent setter also changes localScale to keep the world scale; this stub keeps
		/// only world position and rotation and leaves localScale as it was.
		/// </summary>
		public Transform parent
		{
			get { return parentField; }
			set
			{
				Vector3 world = position;
				Quaternion rot = rotation;
				bool was = gameObject.activeInHierarchy;
				SetParentRaw(value);
				position = world;
				rotation = rot;
				if (was != gameObject.activeInHierarchy) gameObject.ActivationChanged(!was);
			}
		}

		internal void SetParentRaw(Transform p)
		{
			if (parentField != null) parentField.children.Remove(this);
			parentField = p;
			if (p != null) p.children.Add(this);
			EngineLoop.roots.Remove(gameObject);
			if (p == null && gameObject.inScene && !gameObject.destroyed) EngineLoop.roots.Add(gameObject);
		}

		internal void CopyFrom(Transform t)
		{
			localPosition = t.localPosition; localScale = t.localScale; localRotation = t.localRotation;
		}

		public Vector3 position
		{
			get { return parentField == null ? localPosition : parentField.position + localPosition; }
			set { localPosition = parentField == null ? value : value - parentField.position; }
		}
		public Quaternion rotation
		{
			get { return parentField == null ? localRotation : parentField.rotation * localRotation; }
			set { localRotation = parentField == null ? value : Quaternion.Inverse(parentField.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 lossyScale { get { return parentField == null ? localScale : Vector3.Scale(parentField.lossyScale, localScale); } }

		public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
		public void Rotate(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }
		public void Translate(Vector3 translation) { position += rotation * translation; }
		public void LookAt(Transform target) { LookAt(target.position); }
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 dir = worldPosition - position;
			if (dir != Vector3.zero) rotation = Quaternion.LookRotation(dir);
		}

		public Transform root { get { return parentField == null ? this : parentField.root; } }
		public int childCount { get { return children.Count; } }
		public int GetChildCount() { return children.Count; }
		public Transform GetChild(int index) { return children[index]; }
		public bool IsChildOf(Transform p) { for (Transform t = this; t != null; t = t.parentField) if (t == p) return true; return false; }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		/// <summary>The child at this name or path ("a/b"); made, empty, when the scene would hold it and it is not there yet.</summary>
		public Transform FindChild(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = t.children.Find(c => c.name == part);
				if (next == null)
				{
					EngineLoop.makingAsset += gameObject.inScene ? 0 : 1;
					GameObject go = new GameObject(part);
					EngineLoop.makingAsset -= gameObject.inScene ? 0 : 1;
					go.layer = t.gameObject.layer;
					go.transform.SetParentRaw(t);
					next = go.transform;
				}
				t = next;
			}
			return t;
		}
		/// <summary>
		/// Unity's Transform.Find returns null for a missing child; here it makes the child, as
		/// FindChild does.
		/// </summary>
		public Transform Find(string name) { return FindChild(name); }
	}
}
