/*
 * Builds a right-click context menu on an NGUI UIPopupList. Open fills the popup with the input or
 * label options, places it at the mouse, opens it by sending OnClick and dims entries that do not
 * apply. The popup then reports the pick to OnMenuSelect, which turns the item's index into an
 * action on UIInputExtended.current or UILabelExtended.current. Awake stores the instance in a
 * static field, so Open needs Awake to have run.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Generic right-click menu functionality.
/// </summary>

[RequireComponent(typeof(UIPopupList))]
[AddComponentMenu("NJG/Ultimate Input/Right Click Menu")]
public class UITextMenu : MonoBehaviour
{
	public Camera uiCamera;
	public string[] inputOptions = new string[] { "Cut", "Copy", "Paste", "Select All" };
	public string[] labelOptions = new string[] { "Copy", "Select All" };
	public Vector2 offset = new Vector2(0f, 0f);

	/// <summary>
	/// Static, so every UITextMenu shares this open flag. Open sets it; OnSelect(false) and a
	/// finished action clear it.
	/// </summary>
	static bool mOpened = false;
	Transform mTrans;
	Vector3 mPos;
	Vector3 mSize;
	UIPopupList mMenu;

	bool mInitialized = false;
	bool mIsInput = true;

	/// <summary>
	/// Set in Awake. Open works through this field, so it uses whichever instance woke last.
	/// </summary>
	public static UITextMenu instance = null;
	
	/// <summary>
	/// Whether it is currently open.
	/// </summary>

	static public bool isOpen { get { return mOpened; } }

	/// <summary>
	/// Cache the transform.
	/// </summary>

	void Awake ()
	{
		instance = this;

		mTrans = transform;
		mPos = mTrans.localPosition;
		mSize = mTrans.localScale;
		mMenu = GetComponent<UIPopupList>();

		// The popup reports picks by sending OnMenuSelect to this GameObject. "None" is a
		// placeholder selection that OnMenuSelect ignores.
		mMenu.eventReceiver = gameObject;
		mMenu.functionName = "OnMenuSelect";
		mMenu.selection = "None";

		mMenu.items.Clear();
		mMenu.items.Add("None");
	}

	/// <summary>
	/// Cache the camera.
	/// </summary>

	void Start ()
	{
		if (uiCamera == null)
			uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
	}

	/// <summary>
	/// Unity's object-to-bool check makes this false for a null or destroyed object as well as an
	/// inactive one.
	/// </summary>
	public static bool GetActive (GameObject go)
	{
		return go && go.activeInHierarchy;
	}

	void OnMenuSelect (string option)
	{
		//if option is cancelled, ignore
		//if popup is not open, ignore all
		if(enabled && GetActive(gameObject))
		{
			// Until the menu is both initialized and open, a call only sets mInitialized, so the
			// first call never runs an action.
			if(mInitialized && mOpened)
			{
				if(option.StartsWith("None", System.StringComparison.OrdinalIgnoreCase))
					return;

				// SendMessage also reaches this component's own OnSelect, which clears mOpened and
				// the selection before the action runs.
				SendMessage("OnSelect", false, SendMessageOptions.DontRequireReceiver);

				if(mIsInput && UIInputExtended.current != null)
				{
					// The action follows the index of the first item that starts with the option
					// text, ignoring case. Example: "Paste" matches index 2 in the default
					// inputOptions. Reordering the option arrays therefore changes which action
					// runs.
					for(int i = 0, imax = mMenu.items.Count; i < imax; ++i)
					{
						string item = mMenu.items[i];
						if(item.StartsWith(option, System.StringComparison.OrdinalIgnoreCase))
						{
							if(i == 0) UIInputExtended.current.Cut();
							else if(i == 1) UIInputExtended.current.Copy();
							else if(i == 2) UIInputExtended.current.Paste();
							else if(i == 3) UIInputExtended.current.SelectAll();

							break;
						}
					}
				
					UIInputExtended.current.Select(true);
				}
				else if(!mIsInput && UILabelExtended.current != null)
				{
					for(int i = 0, imax = mMenu.items.Count; i < imax; ++i)
					{
						string item = mMenu.items[i];
						if(item.StartsWith(option, System.StringComparison.OrdinalIgnoreCase))
						{
							// In label mode index 0 runs Copy and index 1 runs Select All,
							// matching the default labelOptions.
							if(i == 0) UILabelExtended.current.Copy();
							else if(i == 1) UILabelExtended.current.SelectAll();
							break;
						}
					}
				
					UILabelExtended.current.Select(true);
				}

				mOpened = false;
				mMenu.selection = "None";
			}
			else mInitialized = true;
		}
	}
	
	/// <summary>
	/// Losing selection clears the open flag and resets the popup to the placeholder.
	/// </summary>
	void OnSelect(bool isSelected)
	{
		if (!isSelected)
		{
			mOpened = false;
			mMenu.selection = "None";
		}
	}

	void UpdatePosition ()
	{
		mPos = Input.mousePosition;

		if (uiCamera != null)
		{
			mPos.x = Mathf.Clamp01(mPos.x / Screen.width);
			mPos.y = Mathf.Clamp01(mPos.y / Screen.height);

			// hh is the camera's half-height in parent units, and hw turns that into a
			// pixel-to-unit ratio, so sz is the menu size as a fraction of the screen. Example: a
			// 200-unit-wide menu on a 1000-pixel screen with hw 1 gives sz.x 0.2.
			float hh = uiCamera.orthographicSize / mTrans.parent.lossyScale.y;
			float hw = Screen.height * 0.5f / hh;
			Vector2 sz = new Vector2(hw * mSize.x / Screen.width, hw * mSize.y / Screen.height);

			// Keeps the menu on screen. x is at most 1 - sz.x (0.8 in that example), and y is at
			// least sz.y because the menu extends downward from this point.
			mPos.x = Mathf.Min(mPos.x, 1f - sz.x);
			mPos.y = Mathf.Max(mPos.y, sz.y);

			mTrans.position = uiCamera.ViewportToWorldPoint(mPos);
			mPos = mTrans.localPosition;
			// After the offset is added, the local position is snapped to whole units and z is
			// fixed at -200.
			mPos.x = (int)(mPos.x + offset.x);
			mPos.y = (int)(mPos.y + offset.y);
			mPos.z = -200f;
			mTrans.localPosition = mPos;
		}
		else
		{
			if (mPos.x + mSize.x > Screen.width) mPos.x = Screen.width - mSize.x;
			if (mPos.y - mSize.y < 0f) mPos.y = mSize.y;

			mPos.x -= Screen.width * 0.5f;
			mPos.y -= Screen.height * 0.5f;
		}
	}

	/// <summary>
	/// mOpened is set before the OnClick message that opens the popup, so OnMenuSelect treats later
	/// picks as coming from an open menu.
	/// </summary>
	public static void Open(bool isTextSelected, bool isContentToPaste, bool isEmpty, bool isInput)
	{
		instance.mIsInput = isInput;

		if(isInput)
		{
			instance.mMenu.items.Clear();
			instance.mMenu.items.AddRange(instance.inputOptions);
		}
		else
		{
			instance.mMenu.items.Clear();
			instance.mMenu.items.AddRange(instance.labelOptions);
		}

		mOpened = true;
		instance.UpdatePosition();
		instance.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);

		// The item labels are read from a "Drop-down List" child of the parent. If that child is
		// missing, nothing is dimmed.
		Transform uitem = instance.mTrans.parent.Find("Drop-down List");
		if(uitem == null)
			return;
		for(int i = 0, imax = uitem.childCount; i < imax; ++i)
		{
			UILabel cLabel = uitem.GetChild(i).GetComponent<UILabel>();
			float alpha = 1f;
			// Children without a UILabel are skipped but still use up an index, so the dimming
			// assumes child order matches item order.
			if(cLabel != null)
			{
				if(isInput)
				{
					// Entries that do not apply drop to alpha 0.2. Cut and Copy need selected
					// text, Paste needs content to paste, and Select All follows isEmpty.
					if(i == 0) alpha = isTextSelected ? 1f : 0.2f;
					else if(i == 1) alpha = isTextSelected ? 1f : 0.2f;
					else if(i == 2) alpha = isContentToPaste ? 1f : 0.2f;
					else if(i == 3) alpha = isEmpty ? 1f : 0.2f;
				}
				else
				{
					if(i == 0) alpha = isTextSelected ? 1f : 0.2f;
					else if(i == 1) alpha = isEmpty ? 1f : 0.2f;
				}
				cLabel.alpha = alpha;
			}
		}
	}
}
