/*
 * Builds a grid of server buttons, one per default server, a short delay after start, but only
 * when the validator flag is set. Each button is handed its server model and runs its own
 * reachability check, while the close button quits the application.
 */
using DRADELOR.Events;
using Manager;
using Models;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class pnl_Server_List : MonoBehaviour
{
	GameObject server_go;
	UIGrid server_grid;

	List<GameObject> server_go_list;

	BasicControl b_close;

	// Use this for initialization
	void Start()
	{
		b_close = (BasicControl)transform.FindChild("Button").GetComponent("BasicControl");
		b_close.addEventListener("button_click", ButtonClickHandler);

		server_go_list = new List<GameObject>();
		server_grid = (UIGrid)transform.FindChild("Grid").GetComponent("UIGrid");
		server_go = (GameObject)Resources.Load("Pref/Panels/srv_01", typeof(GameObject));

		StartCoroutine(BuildServerList ());
	}


	IEnumerator BuildServerList()
	{
		// The flag is read once, after 0.3 seconds; if it is still false then, no buttons are
		// built.
		yield return new WaitForSeconds(0.3f);

		if (pnl_No_Validator.isValidate)
		{	
			// Повертаємо елемент на старє місце.(Для того щоб його повнстю було не видно)
			server_grid.transform.localPosition = new Vector3(5000, 0, 0);

			// Clear server list
			int i = 0;
			while (server_go_list.Count > 0 && i < server_go_list.Count)
			{
				Destroy(server_go_list[i].gameObject);
				i++;
			}
			server_go_list = new List<GameObject>();
			server_grid.repositionNow = true;

			// Create server GO
			foreach(mdl_Server ms in ServerManager.default_server_list)
			{				
				// Each entry is spawned at x = -5000, then parented to the grid and given unit
				// local scale, so the grid's scale does not resize it.
				GameObject istObj = (GameObject)Instantiate(this.server_go, new Vector3(-5000, 0, 0), transform.rotation);
				server_go_list.Add(istObj);
				istObj.transform.parent = server_grid.transform;
				istObj.transform.localScale = new Vector3(1, 1, 1);

				istObj.GetComponent<pnl_Server_Status_Button>().Init(ms);
			}

			// Repositionate grid
			yield return new WaitForEndOfFrame();
			server_grid.repositionNow = true;
			server_grid.transform.localPosition = new Vector3(0, 240, 0);
		}
    }

	private void ButtonClickHandler(object target, System.EventArgs args)
	{
		if (target == b_close)
		{
			Application.Quit();
		}
	}

	void Update()
	{
	}
}
