// Stand-in for NGUI's UIGrid and UIDraggablePanel (NGUI plug-in). UIGrid lays its active children out in
// cells of cellWidth x cellHeight, in child order or by name when sorted, maxPerLine to a line (0: one line),
// keeping each child's z; repositionNow asks for that on the next Update.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool repositionNow;
	public bool sorted;
	public bool hideInactive = true;

	bool mStarted;

	void Start ()
	{
		mStarted = true;
		Reposition();
	}

	void Update ()
	{
		if (!repositionNow) return;
		repositionNow = false;
		Reposition();
	}

	public void Reposition ()
	{
		// Before Start the layout waits for the first Update.
		if (!mStarted) { repositionNow = true; return; }
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform t = transform.GetChild(i);
			if (t && (!hideInactive || t.gameObject.activeInHierarchy)) list.Add(t);
		}
		if (sorted) list.Sort(delegate (Transform a, Transform b) { return string.Compare(a.name, b.name); });
		int x = 0, y = 0;
		foreach (Transform t in list)
		{
			float depth = t.localPosition.z;
			t.localPosition = (arrangement == Arrangement.Horizontal) ?
				new Vector3(cellWidth * x, -cellHeight * y, depth) :
				new Vector3(cellWidth * y, -cellHeight * x, depth);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
		}
	}
}

public class UIDraggablePanel : MonoBehaviour
{
	public UIScrollBar horizontalScrollBar;
	public UIScrollBar verticalScrollBar;

	Vector3 mStart;

	void Awake () { mStart = transform.localPosition; }

	/// <summary>Scrolls back to the start: the panel returns to where it began and its scroll bars to 0.</summary>
	public void ResetPosition ()
	{
		transform.localPosition = mStart;
		if (horizontalScrollBar != null) horizontalScrollBar.scrollValue = 0f;
		if (verticalScrollBar != null) verticalScrollBar.scrollValue = 0f;
	}
}
