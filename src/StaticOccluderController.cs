/*
 * Adds a HighlightableObject on Awake and switches it to occluder mode.
 */
using UnityEngine;

public class StaticOccluderController : MonoBehaviour 
{
    void Awake()
    {
        HighlightableObject zmo = this.gameObject.AddComponent<HighlightableObject>();
        zmo.OccluderOn();
    }
}
