/*
 * Minimap marker that follows one GameObject: Init stores the target, its PlayerView and the map
 * size, and Update maps the target's local x and z into the 150-unit minimap and colors it,
 * enemies red and shown only while PlayerView.isShowThis is true, everyone else green.
 */
using UnityEngine;

public class battle_map_player : MonoBehaviour
{
    public bool isSet;
    public GameObject pl;
    private UISprite img;
    private PlayerView pv;
    private Vector2 pos;

    void Awake()
    {
        img = (UISprite) transform.GetComponent("UISprite"); 
    }
	public void Init (GameObject go, int id, int x_p, int y_p)
	{
        pl = go;
	    isSet = true;
        pv = pl.GetComponent<PlayerView>();
	    pos = new Vector2(x_p, y_p);
	}
	
	// Update is called once per frame
	void Update () {
	    if(isSet)
	    {
           
	        Vector3 p_pos = pl.transform.localPosition;
	        // With a 40-unit map, a target at x 20 lands at 150/40*20 = 75.
	        float x = (150/pos.x)*p_pos.x;
	        float z = (150/pos.y)*p_pos.z;
	        transform.localPosition = new Vector3(x, z, transform.localPosition.z);
	        if(pl.tag == "Enemy")
	        {
	            if (pv.isShowThis)
	            {
                    img.color = new Color(1, 0, 0, 1);
	            }
	            else
	            {
	                img.color = new Color(1, 0, 0, 0);
	            }

	        }
	        else
	        {
	            img.color = new Color(0, 1, 0, 1);
	        }
	    }

	}
}
