using UnityEngine;

namespace TORDATEC {
public class TORDATEC_Main : MonoBehaviour {
    public static TORDATEC_Map_Generate map_generator;
    /// <summary>
    /// Width then height in cells; CreateMap builds Map[0] * Map[1] cells.
    /// </summary>
    public int[] Map = new int[2] { 30, 30};
    
	// Use this for initialization
	void Awake () {
        map_generator = new TORDATEC_Map_Generate();
        map_generator.init();
        map_generator.CreateMap(Map[0], Map[1]);
	}
        
	// Update is called once per frame
	void Update () {
	
	}
}
}
