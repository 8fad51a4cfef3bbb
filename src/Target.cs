/*
 * Colours a target marker by whether any Player-tagged object can see it or the current player can
 * shoot it. Each frame Update sets state 0 for hidden, 1 for seen within viewD along a clear line,
 * or 2 for the current player within their shoot distance along a clear line, then applies IsHide,
 * IsShow or IsShoot. While its trigger overlaps map cells, it marks them busy.
 */
using UnityEngine;

public class Target : MonoBehaviour {
	
	
	/// <summary>
	/// Gathered once in Start, so Player-tagged objects that appear later are not included.
	/// </summary>
	private GameObject[] enemyList;
	private float viewD = 8;
	/// <summary>
	/// Replaced every frame in Update by the current player's shoot distance, which CanShoot then
	/// also uses.
	/// </summary>
	private float shootD = 6;
	private int state = 0;
	
	private GameObject child;
	
	
	void Start () {
		enemyList = GameObject.FindGameObjectsWithTag("Player");
		child = transform.FindChild("pl").gameObject;
	}
	
	
	void OnTriggerStay(Collider other) {
		if(other.tag=="mapCell"){
			other.GetComponent<MapCell>().SetBusy();
		}
	}
	
	public void IsShow(){
		child.renderer.material.SetColor("_Color",Color.green);
		child.renderer.material.SetColor("_OutlineColor",new Color(0.3f,1,0.3f,0.4f));
		child.renderer.castShadows = true;
	}
	
	public void IsShoot(){
		child.renderer.material.SetColor("_Color",Color.red);
		child.renderer.material.SetColor("_OutlineColor",new Color(0.3f,1,0.3f,0.4f));
		child.renderer.castShadows = true;
	}
	
	public void IsHide(){
		child.renderer.material.SetColor("_Color",new Color(1,1,1,0));
		child.renderer.material.SetColor("_OutlineColor",new Color(0.3f,1,0.3f,0f));
		child.renderer.castShadows = false;
	}
	
	public bool CanShoot(Transform ps){
		// Only this end is raised by 2 units; ps.position is used as given.
		Vector3 meP = new Vector3	(transform.position.x,transform.position.y+2,transform.position.z);
		float d = Vector3.Distance(meP,ps.position);
		if(d<shootD){
			return true;	
		}else{
			return false;	
		}
	}
	
	void Update(){
		state = 0;
		Vector3 meP = new Vector3	(transform.position.x,transform.position.y+2,transform.position.z);
		Vector3 enemyP; 
		enemyP = new Vector3();
		
		// With no Player-tagged objects, state stays 0 and the current player check is skipped as
		// well.
		if(enemyList.Length>0){
			for (var i = 0; i < enemyList.Length; i++){
				enemyP = new Vector3(enemyList[i].transform.position.x,enemyList[i].transform.position.y+2,enemyList[i].transform.position.z);
				
				Debug.DrawRay(meP,enemyP-meP,Color.red);
				// The distance uses the player's unraised position, while the ray runs between the
				// two raised points.
				float d = Vector3.Distance(meP,enemyList[i].transform.position);
				
				Ray r = new Ray(meP,enemyP-meP);
				int curent_state = 0;
				RaycastHit hit;
				// Seen only within viewD (8) and when no collider other than the player lies between them.
				if(d<=viewD && (!Physics.Raycast(r,out hit,Vector3.Distance(meP,enemyP)) || hit.transform.IsChildOf(enemyList[i].transform))){
					curent_state = 1;
				}else{
					curent_state = 0;
				}
				// state keeps the highest result over all players, so one player who sees the
				// target is enough for 1.
				if(curent_state>state){
					state = curent_state;	
				}
			}
			
			GameObject g = MouseControl.GetCurentPlayer();
			enemyP = new Vector3(g.transform.position.x,g.transform.position.y+2,g.transform.position.z);
			float d2 = Vector3.Distance(meP,g.transform.position);
			
			Ray r2 = new Ray(meP,enemyP-meP);
			shootD = g.GetComponent<PlayerShoot>().GetCurentShootDist();
			RaycastHit hit2;
			// A hit on a child of the current player counts as a clear line. Example: with shootD
			// 6 and the player 5 units away and unobstructed, state becomes 2 whatever the loop
			// found.
			if(d2<=shootD && (!Physics.Raycast(r2,out hit2,Vector3.Distance(meP,enemyP)) || hit2.transform.IsChildOf(g.transform))){
				state = 2;
			}
		}
		
		if(state==0){
			IsHide();
		}else if(state==1){
			IsShow();
		}else if(state==2){
			IsShoot();	
		}
		
		
    }


}
