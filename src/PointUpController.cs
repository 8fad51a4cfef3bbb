using UnityEngine;

/// <summary>
/// Puts up the floating numbers and notes (moveUp) over a fighter or a target; moveUp floats them
/// up, fades and removes them.
/// </summary>
public class PointUpController {

	private static GameObject pointPref;

	/// <summary>
	/// Number pnt over pos: type 1 damage (red, "-pnt"), type 2 healing (green, "+pnt").
	/// </summary>
	public static void ShowPoint(Vector3 pos, int pnt, int type){
		Create(pos).Set(pnt, type);
	}

	/// <summary>
	/// Note over pos: 3 no action points, 4 no ammo, 5 too far, 7 life already full.
	/// </summary>
	public static void ShowOtheText(Vector3 pos, int type){
		Create(pos).SetText(type);
	}

	/// <summary>
	/// The note starts 2 units above the pivot, at head height, and faces the camera.
	/// </summary>
	static moveUp Create(Vector3 pos){
		if(pointPref == null) pointPref = (GameObject)Resources.Load("Pref/PointUp", typeof(GameObject));
		Quaternion rot = Quaternion.identity;
		if(Camera.main != null) rot = Camera.main.transform.rotation;
		GameObject go = (GameObject)Object.Instantiate(pointPref, new Vector3(pos.x, pos.y + 2f, pos.z), rot);
		return go.GetComponent<moveUp>();
	}
}
