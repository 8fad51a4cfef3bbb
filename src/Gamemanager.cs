using UnityEngine;



public class Gamemanager : MonoBehaviour
{
    /// <summary>
    /// Static, so one value is shared by every instance and kept across scene loads.
    /// </summary>
    public static bool gameStart = false;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
