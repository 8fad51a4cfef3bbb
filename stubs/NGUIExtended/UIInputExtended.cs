// Stand-in for the "extended NGUI inputs" plug-in (UIInputExtended, UILabelExtended): an input and a label
// whose text can be selected whole and copied, cut and pasted through one shared clipboard. The last one to
// get focus is `current`.
using UnityEngine;

public class UIInputExtended : UIInput
{
	static public UIInputExtended current;

	bool mAll;

	protected override void OnSelect (bool isSelected)
	{
		base.OnSelect(isSelected);
		if (isSelected) current = this;
		else mAll = false;
	}

	public void Select (bool value) { selected = value; }
	public void SelectAll () { mAll = true; }
	public void Copy () { if (mAll) UILabelExtended.clipboard = text; }
	public void Cut () { if (mAll) { UILabelExtended.clipboard = text; text = ""; mAll = false; } }

	/// <summary>The clipboard replaces the text when all of it is selected, else goes on its end.</summary>
	public void Paste ()
	{
		text = (mAll ? "" : text) + UILabelExtended.clipboard;
		mAll = false;
	}
}
