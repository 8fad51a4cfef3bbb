/*
 * Keeps a static registry of bone-name lists, reset in Awake and filled by SkinedMeshUtil per
 * model; Start destroys the assigned destroyCombine object.
 */
using UnityEngine;
using System.Collections.Generic;

public class BonesFixed : MonoBehaviour {
	public static Dictionary<string,List<string>> scene_bone_model;
	public GameObject [] combineMdl;
	public GameObject destroyCombine;
	public GameObject target;
	
	void Awake(){
		scene_bone_model = new Dictionary<string, List<string>>();
	}
	
	void Start () {
		
		Destroy(destroyCombine);
	}
	
	void Update () {
	}
}
