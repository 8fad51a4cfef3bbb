/*
 * Minimap panel: Start loads the map image and size for the current level, and Update places one
 * battle_map_player marker per object in MapManager_v2.objList on the first frame that list is
 * non-empty.
 */
using Manager;
using UnityEngine;

public class battle_map : MonoBehaviour
{

    public bool isSet;
    public GameObject mapPly;
    public UITexture map;
    public int x_p = 40;
    public int y_p = 40;
    void Start()
    {
        map = transform.FindChild("Background").GetComponent<UITexture>();
        string s = Application.loadedLevelName;
        if(s != "TrenningZone")
        {
            // A level name such as "a_60_80" gives x_p 60 and y_p 80; a name with fewer parts or
            // non-numeric parts throws.
            string[] t = s.Split('_');
            x_p = int.Parse(t[1]);
            y_p = int.Parse(t[2]);
            Texture tt = ((Texture)Resources.Load("MiniMap/" + s, typeof(Texture))); 
            map.material.mainTexture = tt;
        }
	}
	void Update () {
	    if(!isSet && MapManager_v2.objList.Count > 0)
	    {
            foreach(GameObject go in MapManager_v2.objList.Values)
            {
	            GameObject tempGO = (GameObject)Instantiate(mapPly, transform.position, transform.rotation);
                tempGO.transform.parent = transform;
	            tempGO.transform.localPosition = new Vector3(0, 0, -41);
	            tempGO.transform.localScale = new Vector3(5f, 5f, 1);
                tempGO.GetComponent<battle_map_player>().Init(go, 0, x_p, y_p);
            }
	        // Objects added to objList after this point get no marker.
	        isSet = true;
	    }
	}
}
