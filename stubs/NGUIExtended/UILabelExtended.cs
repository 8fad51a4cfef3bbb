// Stand-in for the "extended NGUI inputs" plug-in's UILabelExtended: a label whose text can be selected whole
// and copied to the clipboard shared with UIInputExtended. The last one to get focus is `current`.
using UnityEngine;

public class UILabelExtended : UILabel
{
	static public UILabelExtended current;
	static public string clipboard = "";

	bool mAll;

	public bool selected
	{
		get { return UICamera.selectedObject == gameObject; }
		set
		{
			if (value) UICamera.selectedObject = gameObject;
			else if (selected) UICamera.selectedObject = null;
		}
	}

	void OnSelect (bool isSelected)
	{
		if (isSelected) current = this;
		else mAll = false;
	}

	public void Select (bool value) { selected = value; }
	public void SelectAll () { mAll = true; }
	public void Copy () { if (mAll) clipboard = text; }
}
