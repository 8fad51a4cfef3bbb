/*
 * Fills a UIGrid with one Bank_Premium prefab per entry in BankParser.premium_list. Each row
 * receives its entry and the shared pop_up panel. ShowAllBuyItem destroys the old rows before
 * rebuilding.
 */
using UnityEngine;
using System.Collections.Generic;

using Utilit;
using Manager;

using Models;

using Parsers;

public class pnl_Bank_Premium : MonoBehaviour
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
		
		go_item = (GameObject)Resources.Load("Pref/Panels/Bank_Premium", typeof(GameObject));
		
		ShowAllBuyItem();
	}
	
	public void ShowAllBuyItem()
	{
		// Old rows are removed first so a second call does not leave duplicates.
		for (int i=0;(itemGo.Count > 0)&&(i < itemGo.Count);i++) Destroy(itemGo[i].gameObject);
		itemGo = new List<GameObject>();
		
		foreach (mdl_Premium premium_el in BankParser.premium_list.Values)
		{
			GameObject go_bank_premium = (GameObject)Instantiate(go_item, new Vector3(-5000,0,0), transform.rotation);
			
			itemGo.Add(go_bank_premium);
			go_bank_premium.transform.parent = g_item_grid.transform;
			go_bank_premium.transform.localScale = new Vector3(1,1,1);
			
			// The row's Awake has already run during Instantiate, so Init can fill its labels at
			// once.
			go_bank_premium.GetComponent<pnl_Bank_Premium_Button>().Init(premium_el, pop_up);
		}
		g_item_grid.repositionNow = true;
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	
}
