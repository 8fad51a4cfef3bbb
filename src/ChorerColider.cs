/*
 * Keeps the parent's playerMove.choperCell list in step with the objects inside this trigger.
 * Colliders tagged as models are counted per parent object in mdlCount, so a model with several
 * colliders is added on its first entry and removed only when its last collider leaves. Training
 * targets are added and removed directly, without counting.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChorerColider : MonoBehaviour {
	
	private playerMove pm;
	private Dictionary<GameObject, int> mdlCount = new Dictionary<GameObject, int>();

	void Start () {
		pm = transform.parent.GetComponent<playerMove>();
	}
	
	//triger base
	void OnTriggerEnter(Collider other) {
		if(other.tag == "EnemyMdl" || other.tag == "FriendsMdl" || other.tag == "PlayerMdl" ){
			int entered;
			// TryGetValue leaves entered at 0 for a parent not yet seen, so the first collider
			// stores a count of 1.
			mdlCount.TryGetValue(other.transform.parent.gameObject, out entered);
			mdlCount[other.transform.parent.gameObject] = entered + 1;
			if(!pm.choperCell.Contains(other.transform.parent.gameObject)){
				pm.choperCell.Add(other.transform.parent.gameObject);
			}
		}else if(other.tag == "training_target"){
			if(!pm.choperCell.Contains(other.transform.gameObject)){
				pm.choperCell.Add(other.transform.gameObject);
			}
		}
	}

	void OnTriggerExit(Collider other) {
		if(other.tag == "EnemyMdl" || other.tag == "FriendsMdl" || other.tag == "PlayerMdl" ){
			int inside;
			mdlCount.TryGetValue(other.transform.parent.gameObject, out inside);
			// Example: a parent with two colliders inside has count 2; the first exit lowers it to
			// 1 and returns, so the parent stays in choperCell.
			if(inside > 1){
				mdlCount[other.transform.parent.gameObject] = inside - 1;
				return;
			}
			mdlCount.Remove(other.transform.parent.gameObject);
			if(pm.choperCell.Contains(other.transform.parent.gameObject)){
				pm.choperCell.Remove(other.transform.parent.gameObject);
			}
		}else if(other.tag == "training_target"){
			if(pm.choperCell.Contains(other.transform.gameObject)){
				pm.choperCell.Remove(other.transform.gameObject);
			}
		}
	}
	void Update () {
	
	}
	
}
