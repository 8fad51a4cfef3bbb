using UnityEngine;

public class FarmGateButton : MonoBehaviour {
	UISprite icon;
	// Use this for initialization


	void Start () {
		icon = transform.FindChild("ico").GetComponent<UISprite>();
	}
	
	// Update is called once per frame
	void Update () {
		// Gate level 2 and above shows the gold icon; this is checked every frame.
		if(Manager.PlayerManager._PlayerFarm.farm_b_Gate < 2)
		{
			icon.spriteName = "a_gate";
		}
		else
		{
			icon.spriteName = "a_gate_gold";
		}
	}
}
