/*
 * Floating text that rises and fades, then destroys itself once nearly transparent.
 */
using UnityEngine;
using Utilit;

public class moveUp : MonoBehaviour {

	UILabel sprite;

	void Awake(){
		sprite = (UILabel)transform.FindChild("score").GetComponent("UILabel");
	}
	void Update () {
		transform.Translate(Vector3.up*Time.deltaTime);
		// Lerping by deltaTime*0.7 fades exponentially; at 60 fps alpha drops from 1 below 0.1 in
		// roughly 3.3 seconds.
		sprite.color = Color.Lerp(sprite.color,new Color(1,1,1,0),Time.deltaTime*0.7f);

		if(sprite.color.a < 0.1f){
			Destroy(gameObject);
		}

	}

	public void Set(int pnt, int type)
	{
		if(type == 1){
			if(pnt < 1){
				sprite.text = Localizer.GetText ("global.btl_zero");
			}else{
				sprite.text = "-" + pnt;
			}
			sprite.color = Color.red;
		}else if(type == 2){
			sprite.color = Color.green;
			sprite.text = "+" + pnt;
		}
	}

	public void SetText(int type)
	{
		if (type == 3) {
		sprite.text = Localizer.GetText ("global.btl_no_od");
		} else if (type == 4) {
		sprite.text = Localizer.GetText ("global.btl_no_ammo");
		} else if (type == 5) {
		sprite.text = Localizer.GetText ("global.btl_to_far");
		} else if (type == 7) {
		sprite.text = Localizer.GetText ("global.max_life");
		}
		// Always red; types other than 3, 4, 5 and 7 keep the previous text.
		sprite.color = Color.red;
	}
}
