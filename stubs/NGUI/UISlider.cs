// Stand-in for NGUI's UISlider and UIScrollBar (NGUI plug-in). UISlider keeps sliderValue (0..1) and on each
// change sends functionName (default "OnSliderChange") with the value to eventReceiver and calls
// onValueChange. isCheng, added in the game's copy of NGUI, is true while the slider is held down.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public delegate void OnValueChange (float val);

	public GameObject eventReceiver;
	public string functionName = "OnSliderChange";
	public OnValueChange onValueChange;
	public int numberOfSteps;
	public float rawValue = 1f;
	public bool isCheng;

	public float sliderValue
	{
		get { return numberOfSteps > 1 ? Mathf.Round(rawValue * (numberOfSteps - 1)) / (numberOfSteps - 1) : rawValue; }
		set { Set(value, false); }
	}

	void Start () { Set(rawValue, true); }

	void OnPress (bool pressed) { isCheng = pressed; }

	void Set (float input, bool force)
	{
		float val = Mathf.Clamp01(input);
		if (val < 0.001f) val = 0f;
		float prev = sliderValue;
		rawValue = val;
		float next = sliderValue;
		if (!force && prev == next) return;
		if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
			eventReceiver.SendMessage(functionName, next, SendMessageOptions.DontRequireReceiver);
		if (onValueChange != null) onValueChange(next);
	}
}

public class UIScrollBar : MonoBehaviour
{
	float mScroll;

	public float scrollValue { get { return mScroll; } set { mScroll = Mathf.Clamp01(value); } }
}
