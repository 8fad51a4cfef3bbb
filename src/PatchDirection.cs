/*
 * Switches a UI marker between two looks: Init shows an arrow turned toward a world point, and
 * SInit shows a round badge numbered with patch and set to a given rotation.
 */
using UnityEngine;

public class PatchDirection : MonoBehaviour {

	public void Init(Vector3 dir){
		transform.FindChild("Img").GetComponent<UISprite>().spriteName = "arrow";
		transform.FindChild("Lb").GetComponent<UILabel>().text = "";
		transform.LookAt(dir);
	}
	
	public void SInit(Quaternion rot,int patch){
		transform.FindChild("Img").GetComponent<UISprite>().spriteName = "round";
		transform.FindChild("Lb").GetComponent<UILabel>().text = patch.ToString();
		transform.rotation = rot;
	}
}
