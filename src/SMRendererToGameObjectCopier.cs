using UnityEngine;
using System;

/// <summary>
/// Dresses a skinned model in parts taken from other skinned models: each part's
/// SkinnedMeshRenderer is copied onto a new child of the model and bound to the model's own bones,
/// found by name. Raises CopySMRenderersToGameObjectComplitEvent with the model's id as sender when
/// all parts are on.
/// </summary>
public class SMRendererToGameObjectCopier {

	public static event EventHandler CopySMRenderersToGameObjectComplitEvent;

	/// <summary>
	/// Puts sources[i] on target as a child named names[i]; a null source makes no part.
	/// Returns the new parts (null where no source).
	/// </summary>
	public static GameObject[] CopySMRenderersToGameObject(GameObject target, GameObject[] sources, string[] names, int id){
		GameObject[] parts = new GameObject[sources.Length];
		for(int i = 0; i < sources.Length; i++){
			if(sources[i] == null) continue;
			SkinnedMeshRenderer from = sources[i].GetComponent<SkinnedMeshRenderer>();
			GameObject part = new GameObject(names[i]);
			part.transform.parent = target.transform;
			part.transform.localPosition = Vector3.zero;
			part.transform.localRotation = Quaternion.identity;
			part.transform.localScale = new Vector3(1, 1, 1);
			part.layer = target.layer;
			SkinnedMeshRenderer to = part.AddComponent<SkinnedMeshRenderer>();
			to.sharedMesh = from.sharedMesh;
			to.sharedMaterial = from.sharedMaterial;
			if(from.bones != null){
				Transform[] bones = new Transform[from.bones.Length];
				for(int b = 0; b < bones.Length; b++){
					Transform own = from.bones[b] == null ? null : FindBone(target.transform, from.bones[b].name);
					bones[b] = own != null ? own : target.transform;
				}
				to.bones = bones;
			}
			parts[i] = part;
		}
		if(CopySMRenderersToGameObjectComplitEvent != null){
			CopySMRenderersToGameObjectComplitEvent(id, null);
		}
		return parts;
	}

	static Transform FindBone(Transform root, string name){
		for(int i = 0; i < root.childCount; i++){
			Transform c = root.GetChild(i);
			if(c.name == name) return c;
			Transform deep = FindBone(c, name);
			if(deep != null) return deep;
		}
		return null;
	}
}
