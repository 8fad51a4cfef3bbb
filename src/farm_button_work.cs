/*
 * Lays out a farm button each frame. While nextInsideTime is positive, the label shifts up and a
 * time label below it shows GenNextInsideTime's text. Otherwise the label recenters and the time
 * label goes transparent.
 */
using UnityEngine;
using Manager;

public class farm_button_work : MonoBehaviour 
{
    UILabel text;
    UILabel time;

	void Start () 
    {
        text = this.transform.FindChild("Label").GetComponent<UILabel>();
        time = this.transform.FindChild("time").GetComponent<UILabel>();
	}
	
	void Update () 
    {
        if (PlayerManager._PlayerData != null && PlayerManager._PlayerFarm != null)
        {
            if (PlayerManager._PlayerFarm.nextInsideTime > 0)
            {
                text.transform.localPosition = new Vector3(-27.5f, 10f, -330f);
                time.transform.localPosition = new Vector3(-27.5f, -10f, -330f);
                time.color = new Color(text.color.r, text.color.g, text.color.b, 1f);
                time.text = PlayerManager.GenNextInsideTime();
            }
            else
            {
                text.transform.localPosition = new Vector3(-27.5f, 0f, -330f);
                // Only alpha is set to zero here, so the time label keeps its old text and
                // position but cannot be seen.
                time.color = new Color(text.color.r, text.color.g, text.color.b, 0f);
            }
        }
	}
}
