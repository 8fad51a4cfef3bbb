using UnityEngine;

/// <summary>
/// The Start and Update bodies are empty.
/// </summary>
public class TreningTargetManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
