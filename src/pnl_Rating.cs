using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Models;

/// <summary>
/// Rating screen (menu status 6). Shows one page of ten rows of a rating type (an index into
/// SQLManagers.type_list) and the player's own place. A failed database query is logged, as
/// ServerInit logs its failures, and leaves the list empty.
/// </summary>
public class pnl_Rating : MonoBehaviour
{
	// One tab per entry of SQLManagers.type_list, in its order.
	static readonly string[] type_buttons = new string[] { "B_Best", "B_Team", "B_Alls", "B_Farm" };

	/// <summary>
	/// Filled by SQLManagers.GetRatingData. Positions count from 1 within the page.
	/// </summary>
	public static List<mdl_Raiting> rList = new List<mdl_Raiting>();

	private BasicControl[] b_types;
	private BasicControl b_next;
	private BasicControl b_prev;
	private UILabel l_page;
	private Transform t_my_place;
	private UIGrid g_grid;
	private GameObject go_row;
	private List<GameObject> rowGo = new List<GameObject>();

	private int cur_type = 0;
	private int cur_page = 0;
	private int page_count = 0;
	// While a page loads, clicks are ignored: two loads would fill the one static list together.
	private bool loading = false;

	void Awake()
	{
		b_types = new BasicControl[type_buttons.Length];
		for (int i = 0; i < type_buttons.Length; i++)
		{
			b_types[i] = (BasicControl)transform.FindChild(type_buttons[i]).GetComponent("BasicControl");
			b_types[i].addEventListener("button_click", ButtonClickHandler);
		}
		b_next = (BasicControl)transform.FindChild("B_Next").GetComponent("BasicControl");
		b_next.addEventListener("button_click", ButtonClickHandler);
		b_prev = (BasicControl)transform.FindChild("B_Prev").GetComponent("BasicControl");
		b_prev.addEventListener("button_click", ButtonClickHandler);

		l_page = (UILabel)transform.FindChild("PageText").GetComponent("UILabel");
		t_my_place = transform.FindChild("MyPlace");
		g_grid = (UIGrid)transform.FindChild("Panel").FindChild("Grid").GetComponent("UIGrid");
		go_row = (GameObject)Resources.Load("Pref/Panels/pnl_Rating_Row", typeof(GameObject));
	}

	void OnEnable()
	{
		SQLManagers.StatisticLoadEvent += OnStatisticLoad;
	}
	void OnDisable()
	{
		SQLManagers.StatisticLoadEvent -= OnStatisticLoad;
	}

	void ButtonClickHandler(object target, EventArgs args)
	{
		if (loading) return;

		int tp = Array.IndexOf(b_types, target as BasicControl);
		if (tp != -1)
		{
			cur_type = tp;
			ShowFirstPage();
		}
		else if (target == b_next && cur_page + 1 < page_count)
		{
			cur_page++;
			Load();
		}
		else if (target == b_prev && cur_page > 0)
		{
			cur_page--;
			Load();
		}
	}

	/// <summary>
	/// Called by InterfaseManager once the panel is on screen: reads the page count again and
	/// shows the first page of the current type.
	/// </summary>
	public void Show()
	{
		if (loading) return;

		try { page_count = SQLManagers.GetRatingCount(); }
		catch (Exception w) { Debug.Log(w); page_count = 0; }

		ShowFirstPage();
	}

	void ShowFirstPage()
	{
		cur_page = 0;
		if (page_count > 0) ShowMyPlace();
		Load();
	}

	void Load()
	{
		l_page.text = (page_count > 0 ? cur_page + 1 : 0) + "/" + page_count;
		ClearRows();
		if (page_count == 0) return;

		loading = true;
		StartCoroutine(LoadPage(cur_type, cur_page));
	}

	/// <summary>
	/// Steps SQLManagers.GetRatingData itself, so a database error ends the load here.
	/// </summary>
	IEnumerator LoadPage(int tp, int page)
	{
		IEnumerator query = SQLManagers.GetRatingData(tp, page);
		while (true)
		{
			try { if (!query.MoveNext()) break; }
			catch (Exception w) { Debug.Log(w); break; }
			yield return query.Current;
		}
		loading = false;
	}

	void OnStatisticLoad(object sender, EventArgs e)
	{
		ClearRows();
		foreach (mdl_Raiting r in rList)
		{
			GameObject row = (GameObject)Instantiate(go_row, new Vector3(0, 0, 0), transform.rotation);
			rowGo.Add(row);
			row.transform.parent = g_grid.transform;
			row.transform.localScale = new Vector3(1, 1, 1);
			SetRow(row.transform, (cur_page * 10 + r.position).ToString(), r.name, r.value.ToString());
		}
		StartCoroutine(Reposition());
	}

	void ShowMyPlace()
	{
		mdl_Raiting my = null;
		try { my = SQLManagers.GetMyRaiting(cur_type, ServerInit.photonServer.playerID); }
		catch (Exception w) { Debug.Log(w); }

		if (my != null) SetRow(t_my_place, my.position.ToString(), my.name, my.value.ToString());
		else SetRow(t_my_place, "-", string.Empty, "-");
	}

	static void SetRow(Transform row, string position, string name, string value)
	{
		((UILabel)row.FindChild("position").GetComponent("UILabel")).text = position;
		((UILabel)row.FindChild("name").GetComponent("UILabel")).text = name;
		((UILabel)row.FindChild("value").GetComponent("UILabel")).text = value;
	}

	void ClearRows()
	{
		for (int i = 0; i < rowGo.Count; i++)
		{
			Destroy(rowGo[i]);
		}
		rowGo = new List<GameObject>();
	}

	/// <summary>
	/// Waits for the end of the frame, so the destroyed rows are gone before the grid lays out.
	/// </summary>
	IEnumerator Reposition()
	{
		yield return new WaitForEndOfFrame();
		g_grid.repositionNow = true;
	}
}
