// Stand-in for NGUI's UIInput (NGUI plug-in): the text typed into an input field, shown on its label. With no
// text and no focus the label shows the default text (the label's text when the input starts). The game's
// copy of NGUI opened mDefaultText and added Reinit (take the label's current text as the default again).
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public UILabel label;
	public int maxChars;
	public string caratChar = "|";
	public bool isPassword;
	public Color activeColor = Color.white;

	string mText = "";
	string mDefault = "";
	Color mDefaultColor = Color.white;
	bool mDoInit = true;

	/// <summary>The text shown while the input is empty and has no focus.</summary>
	public string mDefaultText { get { if (mDoInit) Init(); return mDefault; } }

	public string text
	{
		get { if (mDoInit) Init(); return mText; }
		set
		{
			if (mDoInit) Init();
			mText = value ?? "";
			if (maxChars > 0 && mText.Length > maxChars) mText = mText.Substring(0, maxChars);
			if (label == null) return;
			string shown = mText.Length == 0 ? mDefault : mText;
			label.text = selected ? shown + caratChar : shown;
			label.color = (selected || shown != mDefault) ? activeColor : mDefaultColor;
		}
	}

	/// <summary>Focus: the input is UICamera's selected object.</summary>
	public bool selected
	{
		get { return UICamera.selectedObject == gameObject; }
		set
		{
			if (!value && UICamera.selectedObject == gameObject) UICamera.selectedObject = null;
			else if (value) UICamera.selectedObject = gameObject;
		}
	}

	protected void Init ()
	{
		mDoInit = false;
		// The input's label is its child "Label" (made on lookup when the scene has none).
		if (label == null) label = GetComponentInChildren<UILabel>() ?? transform.FindChild("Label").GetComponent<UILabel>();
		mDefault = label.text;
		mDefaultColor = label.color;
		label.password = isPassword;
	}

	/// <summary>Takes the label's present text and colour as the default again.</summary>
	public void Reinit () { Init(); }

	void Start () { if (mDoInit) Init(); }

	protected virtual void OnSelect (bool isSelected)
	{
		if (mDoInit) Init();
		if (!enabled || !gameObject.activeInHierarchy) return;
		if (isSelected)
		{
			mText = (label.text == mDefault) ? "" : label.text;
			label.color = activeColor;
			if (isPassword) label.password = true;
			label.text = mText + caratChar;
		}
		else if (mText.Length == 0)
		{
			label.text = mDefault;
			label.color = mDefaultColor;
			if (isPassword) label.password = false;
		}
		else label.text = mText;
	}
}
