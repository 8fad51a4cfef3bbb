using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A simple grid for rows made at run time (the farm battle popup's character list). Setting
/// isReposition lays the children out one frame later, after the rows destroyed in the same frame
/// are gone: in child order, maxPerLine to a line (0 = one line), each line centred on the grid's
/// origin, lines going down by cellHeight.
/// </summary>
public class pnl_MyGrid : MonoBehaviour
{
	public float cellWidth = 100f;
	public float cellHeight = 100f;
	public int maxPerLine = 0;

	public bool isReposition = false;

	void Update()
	{
		if (isReposition)
		{
			isReposition = false;
			StartCoroutine(Reposition());
		}
	}

	IEnumerator Reposition()
	{
		yield return null;

		List<Transform> items = new List<Transform>();
		for (int i = 0; i < transform.childCount; i++)
		{
			items.Add(transform.GetChild(i));
		}

		int perLine = (maxPerLine > 0) ? maxPerLine : Mathf.Max(items.Count, 1);
		for (int i = 0; i < items.Count; i++)
		{
			int line = i / perLine;
			int inLine = Mathf.Min(perLine, items.Count - line * perLine);
			float x = (i % perLine - (inLine - 1) * 0.5f) * cellWidth;
			float z = items[i].localPosition.z;
			items[i].localPosition = new Vector3(x, -line * cellHeight, z);
		}
	}
}
