/*
 * Draws a life bar for the training target go over its screen position while its t_life is above 0
 * and isShow is set; otherwise the bar is parked off screen at x -5000. Outside the TrenningZone
 * level, the object destroys itself in Awake.
 */
using UnityEngine;

public class TargetIndicator : MonoBehaviour {
	public GameObject go;
	private Training_Target tt;
	private UISlider lifeSlide;
	private UILabel info;
	private Transform t_info;
	private bool isShow = true;
	
	
	void Awake () {
		if (Application.loadedLevelName != "TrenningZone"){
			Destroy(gameObject);
			return;
		}
		
		lifeSlide = (UISlider)transform.FindChild("Progress Bar").GetComponent("UISlider");
		info = (UILabel)transform.FindChild("info").FindChild("p_info").GetComponent("UILabel");
		t_info = transform.FindChild("info");
		t_info.localPosition = new Vector3(-5000,0,0);
		
		tt = go.GetComponent<Training_Target>();
	}
	
	public void Init(GameObject g, int t)
	{
	}
	
	void Update ()
	{
		
		if(tt.t_life>0 && isShow){
			Vector3 pos = Camera.mainCamera.WorldToScreenPoint(go.transform.position);
			float dist = Vector3.Distance(Camera.mainCamera.transform.position,go.transform.position);
			
			// The screen point is made relative to the screen centre, then moved up by 180 minus
			// three times the camera distance, so at distance 20 the offset is 120.
			pos.x-=(float)Screen.width*0.5f;
			pos.y-=(float)Screen.height*0.5f;
			
			pos.x -= 35;
			pos.y += 180 - dist* 3;
			pos.x+=pos.x*0.05f;
			pos.y+=pos.y*0.06f;
			transform.localPosition = pos;
			
			transform.localScale = new Vector3(1,1,1);
			
			
			// A t_life of 400 fills the bar, and 200 gives 0.5.
			lifeSlide.sliderValue = tt.t_life/(float)400;
		}else{
			transform.localPosition = new Vector3(-5000,0,0);
		}
	 
    }
	
	public void InfoHide(){
		t_info.localPosition = new Vector3(-5000,0,0);
	}
	
	public void IsShow(){
		isShow = true;
	}
	
	public void IsHide(){
		isShow = false;
	}
	
}
