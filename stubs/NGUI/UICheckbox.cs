// Stand-in for NGUI's UICheckbox (NGUI plug-in): a click toggles isChecked; each change after Start sends
// functionName (default "OnActivate") with the new state to eventReceiver, which is the checkbox itself when
// none is set.
using UnityEngine;

public class UICheckbox : MonoBehaviour
{
	public UISprite checkSprite;
	public bool startsChecked = true;
	public GameObject eventReceiver;
	public string functionName = "OnActivate";

	bool mChecked = true;
	bool mStarted;

	public bool isChecked { get { return mChecked; } set { Set(value); } }

	void Start ()
	{
		if (eventReceiver == null) eventReceiver = gameObject;
		mChecked = !startsChecked;
		mStarted = true;
		Set(startsChecked);
	}

	void OnClick () { if (enabled) isChecked = !isChecked; }

	void Set (bool state)
	{
		if (!mStarted)
		{
			// Before Start the value only becomes the starting state.
			mChecked = state;
			startsChecked = state;
			if (checkSprite != null) checkSprite.alpha = state ? 1f : 0f;
		}
		else if (mChecked != state)
		{
			mChecked = state;
			if (checkSprite != null) checkSprite.alpha = state ? 1f : 0f;
			if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
				eventReceiver.SendMessage(functionName, mChecked, SendMessageOptions.DontRequireReceiver);
		}
	}
}
