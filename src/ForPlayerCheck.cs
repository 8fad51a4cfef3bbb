/*
 * Clears fog once, two seconds after Start, for the map cells that can be seen from the cell at
 * index 1045 of TORDATEC_Main.map_generator.l_map. CreateVisiplePoint first records, in go_point,
 * a child marker for each cell within view_distance, keyed by cell ID. It then casts a ray to each
 * marker and sets the FogPlanGenerator.shadow_cels sprite that has the same ID.
 */
using System.Collections;
using System.Collections.Generic;
using TORDATEC;
using UnityEngine;

public class ForPlayerCheck : MonoBehaviour
{
    /// <summary>
    /// Keyed by cell ID; Dictionary.Add throws if two cells share an ID.
    /// </summary>
    private Dictionary<int, GameObject> go_point;
    public int view_distance = 5;
    void Start()
    {
        go_point = new Dictionary<int, GameObject>();

        StartCoroutine(CheckFog());
    }
    void Update()
    {
     
    }
    void CreateVisiplePoint()
    {
        foreach (TORDATEC_Map_Cell i in TORDATEC_Main.map_generator.l_map)
        {
            GameObject _one = TORDATEC_Main.map_generator.l_map[1045].GO;
            GameObject _two = i.GO;
            // Both points are lifted to y 1.5, so the distance is horizontal only; cells at (0,0)
            // and (3,4) are 5 apart, which fails dist < 5 with the default view_distance.
            Vector3 n_one = new Vector3(_one.transform.position.x, 1.5f, _one.transform.position.z);
            Vector3 n_two = new Vector3(_two.transform.position.x, 1.5f, _two.transform.position.z);
            var dist = Vector3.Distance(n_one, n_two);
            if (dist < view_distance)
            {
                GameObject tempGO = (GameObject)Instantiate(new GameObject("point"), transform.position, transform.rotation);
                tempGO.transform.parent = transform;
                tempGO.transform.position = n_two;
                tempGO.transform.localScale = new Vector3(1f, 1f, 1f);
                go_point.Add(i.ID, tempGO);
            }
        }
        foreach (KeyValuePair<int, GameObject> _i in go_point)
        {
            GameObject _one = TORDATEC_Main.map_generator.l_map[1045].GO;
            GameObject _two = _i.Value;
            Vector3 n_one = new Vector3(_one.transform.position.x, 1.5f, _one.transform.position.z);
            Vector3 n_two = new Vector3(_two.transform.position.x, 1.5f, _two.transform.position.z);
            var dist = Vector3.Distance(n_one, n_two);
            int math_dist = (int)System.Math.Floor(dist);
            int mask = 256;
            // The raycast is limited to dist, so a collider beyond the target cell does not shade
            // it.
            Ray r = new Ray(n_one, n_two - n_one);
            // If nothing on layer 8 is hit before reaching the cell, the cell sprite becomes fully
            // transparent. Otherwise its alpha is 0.3.
            if (!Physics.Raycast(r, dist, mask))
            {
                FogPlanGenerator.shadow_cels[_i.Key].GetComponent<UISprite>().color = new Color(0, 0, 0, 0);
            }
            else
            {
                FogPlanGenerator.shadow_cels[_i.Key].GetComponent<UISprite>().color = new Color(0, 0, 0, 0.3f);
            }
        }
    }
    IEnumerator CheckFog()
    {
        yield return new WaitForSeconds(2);
        CreateVisiplePoint();
    }
}
