/*
 * Loot container holding a list of inventory items; on touching a "mapCell" object it frees the
 * MapCell it was on, marks the new one busy and remembers its id in cellID.
 */
using System.Collections.Generic;
using TORDATEC;
using Models;
using UnityEngine;

public class drop_box : MonoBehaviour
{
    public List<mdl_Inventory_Item> itemsList;
    private Collision CellColider;
    public int id = -1;
    public int cellID = -1;
    void Awake()
    {
        itemsList = new List<mdl_Inventory_Item>();
    }
    public void Init(int ID, List<mdl_Inventory_Item> items)
    {
        transform.tag = "drop";
        id = ID;
        itemsList = items;
    }
    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "mapCell")
        {
            // On the first contact CellColider is the new cell, so SetFree runs on that cell
            // before SetBusy marks it busy again.
            if (CellColider == null)
            {
                CellColider = other;
            }
            // Touching the same cell again changes nothing.
            if (cellID != other.gameObject.GetComponent<MapCell>().id)
            {
                CellColider.gameObject.GetComponent<MapCell>().SetFree();
                cellID = other.gameObject.GetComponent<MapCell>().id;
                other.gameObject.GetComponent<MapCell>().SetBusy();
                CellColider = other;
            }
        }
    }
    // Update is called once per frame
    void Update () {
	
	}
}
