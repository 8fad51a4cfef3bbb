/*
 * Fills a UIGrid with one Bank_Buy prefab per entry in BankParser.buy_list. Each row receives its
 * entry and the shared pop_up panel. ShowAllBuyItem can be called again to rebuild the list.
 */
using UnityEngine;
using System.Collections.Generic;

using Utilit;
using Manager;

using Models;

using Parsers;

public class pnl_Bank_Buy : MonoBehaviour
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
		
		go_item = (GameObject)Resources.Load("Pref/Panels/Bank_Buy", typeof(GameObject));
		
		ShowAllBuyItem();
	}
	
	public void ShowAllBuyItem()
	{
		// Destroying the old rows first keeps repeated calls from stacking duplicate rows.
		for (int i=0;(itemGo.Count > 0)&&(i < itemGo.Count);i++) Destroy(itemGo[i].gameObject);
		itemGo = new List<GameObject>();
		
		foreach (mdl_Buy buy_el in BankParser.buy_list.Values)
		{
			GameObject go_bank_buy = (GameObject)Instantiate(go_item, new Vector3(-5000,0,0), transform.rotation);

			itemGo.Add(go_bank_buy);
			go_bank_buy.transform.parent = g_item_grid.transform;
			go_bank_buy.transform.localScale = new Vector3(1,1,1);
			
			go_bank_buy.GetComponent<pnl_Bank_Buy_Button>().Init(buy_el, pop_up);
			
			// The loop stops right after the entry with ID 106 has been added, so entries
			// enumerated after it get no row.
			if (buy_el.ID == 106)break;
		}
		
		// Asks the grid to lay out the newly parented rows.
		g_item_grid.repositionNow = true;
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	
}
