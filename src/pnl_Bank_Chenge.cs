/*
 * Fills a UIGrid with one Bank_Chenge prefab per entry in BankParser.change_list. Each row
 * receives its entry and the shared pop_up panel. ShowAllBuyItem destroys the previous rows before
 * rebuilding.
 */
using UnityEngine;
using System.Collections.Generic;

using Utilit;
using Manager;

using Models;

using Parsers;


public class pnl_Bank_Chenge : MonoBehaviour
{
	public Transform pop_up;
	
	private UIGrid g_item_grid;
	private List<GameObject> itemGo;
	
	private GameObject go_item;
	
	// Use this for initialization
	void Start ()
	{		
		itemGo = new List<GameObject>();
		
		g_item_grid = transform.FindChild("Grid").GetComponent<UIGrid>() as UIGrid;
		
		go_item = (GameObject)Resources.Load("Pref/Panels/Bank_Chenge", typeof(GameObject));
		
		ShowAllBuyItem();
	}
	
	public void ShowAllBuyItem()
	{
		// Clearing the old rows prevents duplicates when the list is rebuilt.
		for (int i=0;(itemGo.Count > 0)&&(i < itemGo.Count);i++) Destroy(itemGo[i].gameObject);
		itemGo = new List<GameObject>();
		
		foreach (mdl_Change chenge_el in BankParser.change_list.Values)
		{
			GameObject go_bank_chenge = (GameObject)Instantiate(go_item, new Vector3(-5000,0,0), transform.rotation);
			
			itemGo.Add(go_bank_chenge);
			go_bank_chenge.transform.parent = g_item_grid.transform;
			go_bank_chenge.transform.localScale = new Vector3(1,1,1);
			
			// Init works straight after Instantiate because the button's Awake, which caches its
			// labels, runs during Instantiate.
			go_bank_chenge.GetComponent<pnl_Bank_Chenge_Button>().Init(chenge_el, pop_up);
		}
		g_item_grid.repositionNow = true;
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	
}
