/*
 * Shows a marker whose child axe turns toward the main camera through SmoothLookAt, carries a name
 * label, and spins its Mark model slowly each frame.
 */
using UnityEngine;

public class Mark : MonoBehaviour {

	private SmoothLookAt smla;
	private Transform model;
	private UILabel label;
	
	void Awake () {
		smla = transform.FindChild("axe").GetComponent<SmoothLookAt>();
		smla.target =Camera.main.transform;
		label = transform.FindChild("axe").FindChild("Label").GetComponent<UILabel>();
		model = transform.FindChild("Mark").transform;
	}
	
	public void Init(string name, Color clr){
		label.text = name; 
		// The model is drawn at half alpha, while the label keeps the full colour passed in.
		Color clr_new = new Color(clr.r,clr.g,clr.b,0.5f);
		model.renderer.material.color = clr_new;
		label.color = clr;
	}
	
	void Update () {
		model.transform.Rotate(0,0,0.1f);
	}
}
