using UnityEngine;
using System.Collections.Generic;
using TORDATEC;

/// <summary>
/// Lays a fog sprite (Resources "Pref/FogCell", an NGUI sprite) flat over every map cell, as
/// children of this object, keyed by cell ID in shadow_cels. The fog starts dimmed (black, alpha
/// 0.3); ForPlayerCheck clears the cells a fighter sees.
/// </summary>
public class FogPlanGenerator : MonoBehaviour {

	public static Dictionary<int, GameObject> shadow_cels;

	/// <summary>
	/// Runs after TORDATEC_Main.Awake has built the map.
	/// </summary>
	void Start () {
		shadow_cels = new Dictionary<int, GameObject>();
		GameObject fogPref = (GameObject)Resources.Load("Pref/FogCell", typeof(GameObject));
		foreach(TORDATEC_Map_Cell cell in TORDATEC_Main.map_generator.l_map){
			Vector3 p = cell.GO.transform.position;
			GameObject fog = (GameObject)Instantiate(fogPref, new Vector3(p.x, p.y + 0.05f, p.z), Quaternion.Euler(90f, 0f, 0f));
			fog.transform.parent = transform;
			fog.name = "fog(" + cell.ID + ")";
			fog.GetComponent<UISprite>().color = new Color(0, 0, 0, 0.3f);
			shadow_cels.Add(cell.ID, fog);
		}
	}
}
