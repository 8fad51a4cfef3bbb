/*
 * A scene component that updates one farm gate's textures and its open or closed model each time
 * PlayerManager raises FarmDataLoadEvent. It uses the loaded farm's farm_b_Gate and isDoorOpen
 * values. It subscribes while enabled and unsubscribes on disable. The id field, 1 or 2, selects
 * which gate this instance represents.
 */
using UnityEngine;
using Manager;

public class mdl_Farm_Gate : MonoBehaviour {
	
	public Texture gate_normal;
	public Texture gate_premium;
	public GameObject open_gate;
	public GameObject close_gate;
	public int id = 0;
	public bool isShow = false;
	
	void OnEnable(){
		PlayerManager.FarmDataLoadEvent += new System.EventHandler(this.FarmLoadEvent);
	}
	
	void OnDisable(){
		// Removing a new delegate works because delegates for the same target and method compare
		// equal.
		PlayerManager.FarmDataLoadEvent -= new System.EventHandler(this.FarmLoadEvent);
	}
	
	void FarmLoadEvent(object sender, System.EventArgs e) {
		Debug.Log("Load Farm");
		// Gate value 0 hides both ids, and 1 shows only id 1, leaving id 2 as it was. Value 2
		// shows both with the normal texture, 3 gives id 1 the premium texture and id 2 the normal
		// one, and 4 gives both the premium texture. Other values or ids change nothing.
		if(PlayerManager._PlayerFarm.farm_b_Gate == 0){
			if(id == 1){
				isShow = false;
				open_gate.transform.renderer.material.mainTexture = gate_normal;
				close_gate.transform.renderer.material.mainTexture = gate_normal;
			}else if(id == 2){
				isShow = false;
				open_gate.transform.renderer.material.mainTexture = gate_normal;
				close_gate.transform.renderer.material.mainTexture = gate_normal;
			}		
		}else if(PlayerManager._PlayerFarm.farm_b_Gate == 1){
			if(id == 1){
				isShow = true;
				open_gate.transform.renderer.material.mainTexture = gate_normal;
				close_gate.transform.renderer.material.mainTexture = gate_normal;
			}			
		}else if(PlayerManager._PlayerFarm.farm_b_Gate == 2){
			if(id == 1){
				isShow = true;
				open_gate.transform.renderer.material.mainTexture = gate_normal;
				close_gate.transform.renderer.material.mainTexture = gate_normal;
			}else if(id == 2){
				isShow = true;
				open_gate.transform.renderer.material.mainTexture = gate_normal;
				close_gate.transform.renderer.material.mainTexture = gate_normal;
			}
		}else if(PlayerManager._PlayerFarm.farm_b_Gate == 3){
			if(id == 1){
				isShow = true;
				open_gate.transform.renderer.material.mainTexture = gate_premium;
				close_gate.transform.renderer.material.mainTexture = gate_premium;
			}else if(id == 2){
				isShow = true;
				open_gate.transform.renderer.material.mainTexture = gate_normal;
				close_gate.transform.renderer.material.mainTexture = gate_normal;
			}
		}else if(PlayerManager._PlayerFarm.farm_b_Gate == 4){
			if(id == 1){
				isShow = true;
				open_gate.transform.renderer.material.mainTexture = gate_premium;
				close_gate.transform.renderer.material.mainTexture = gate_premium;
			}else if(id == 2){
				isShow = true;
				open_gate.transform.renderer.material.mainTexture = gate_premium;
				close_gate.transform.renderer.material.mainTexture = gate_premium;
			}
		}

		// Visibility only changes while isShow is true; a hidden gate keeps whatever renderer
		// state it had.
		if(PlayerManager._PlayerFarm.isDoorOpen == 0 && isShow == true){
			open_gate.renderer.enabled = false;
			close_gate.renderer.enabled = true;
		}else if(PlayerManager._PlayerFarm.isDoorOpen == 1 && isShow == true){
			open_gate.renderer.enabled = true;
			close_gate.renderer.enabled = false;
		}
	}
}
