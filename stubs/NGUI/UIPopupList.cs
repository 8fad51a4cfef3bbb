// Stand-in for NGUI's UIPopupList (NGUI plug-in): a list of items and the chosen one. Changing the selection
// shows it on textLabel and sends functionName (default "OnSelectionChange") with the item to eventReceiver.
// A click opens the list as NGUI does: a "Drop-down List" object beside the popup (under its parent) with one
// label per item, in order, named after the item; clicking a label selects its item; losing focus closes it.
using System.Collections.Generic;
using UnityEngine;

public class UIPopupList : MonoBehaviour
{
	public UILabel textLabel;
	public List<string> items = new List<string>();
	public GameObject eventReceiver;
	public string functionName = "OnSelectionChange";

	string mSelectedItem;
	GameObject mChild;

	public string selection
	{
		get { return mSelectedItem; }
		set
		{
			if (mSelectedItem == value) return;
			mSelectedItem = value;
			if (textLabel != null) textLabel.text = value;
			if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
				eventReceiver.SendMessage(functionName, mSelectedItem, SendMessageOptions.DontRequireReceiver);
		}
	}

	void Start ()
	{
		// Without a chosen item the first one is chosen; a chosen one is sent out once more.
		if (string.IsNullOrEmpty(mSelectedItem)) { if (items.Count > 0) selection = items[0]; }
		else { string s = mSelectedItem; mSelectedItem = null; selection = s; }
	}

	void OnClick ()
	{
		if (!enabled || !gameObject.activeInHierarchy || mChild != null || items.Count == 0) return;
		mChild = new GameObject("Drop-down List");
		mChild.layer = gameObject.layer;
		mChild.transform.parent = transform.parent;
		mChild.transform.localPosition = transform.localPosition;
		for (int i = 0; i < items.Count; ++i)
		{
			UILabel lbl = NGUITools.AddWidget<UILabel>(mChild);
			lbl.name = items[i];
			lbl.text = items[i];
			lbl.transform.localPosition = new Vector3(0f, -20f * i, 0f);
			UIEventListener.Get(lbl.gameObject).onClick = OnItemClick;
		}
	}

	void OnItemClick (GameObject go)
	{
		selection = go.GetComponent<UILabel>().text;
		Close();
	}

	void OnSelect (bool isSelected) { if (!isSelected) Close(); }

	void Close ()
	{
		if (mChild == null) return;
		Destroy(mChild);
		mChild = null;
	}
}

/// <summary>Stand-in for NGUI's UIEventListener: hands the object's click to a delegate.</summary>
public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate (GameObject go);

	public VoidDelegate onClick;

	void OnClick () { if (onClick != null) onClick(gameObject); }

	static public UIEventListener Get (GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null) listener = go.AddComponent<UIEventListener>();
		return listener;
	}
}
