/*
 * On Start, records the bone names of h_1's skinned mesh in BonesFixed.scene_bone_model, under
 * this object's name.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkinedMeshUtil : MonoBehaviour {
	
	public GameObject h_1,b_1,l_1;
	
	private List<string> boneNames;
	private List<Transform> bonesT;

	void Start () {
		boneNames = new List<string>();
		bonesT = new List<Transform>();
		
		int count = 0;
		SkinnedMeshRenderer mr = h_1.GetComponent<SkinnedMeshRenderer>();
		foreach (Transform bone in mr.bones)
		{
			boneNames.Add(bone.name);
			count++;
		}
		// Dictionary.Add throws if an object with the same name has already registered, and the
		// registry must already exist from BonesFixed.Awake.
		BonesFixed.scene_bone_model.Add(transform.name,boneNames);
		
		
		
	}
	
	
	void Update () {
	}
}
