// Stand-in for NGUI's UICamera (NGUI plug-in): the event system. It keeps the hovered and selected objects and
// sends NGUI's messages (OnHover, OnPress, OnSelect, OnClick, OnDrag, OnDrop) by SendMessage. There is no
// pointer here: the host calls Click / Press / DragTo / Release / Type for what the player does.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	static public GameObject hoveredObject;
	static GameObject mSel;

	/// <summary>The object with focus; a change sends OnSelect(false) to the old one and OnSelect(true) to the new.</summary>
	static public GameObject selectedObject
	{
		get { return mSel; }
		set
		{
			if (mSel == value) return;
			GameObject old = mSel;
			mSel = value;
			Notify(old, "OnSelect", false);
			Notify(mSel, "OnSelect", true);
		}
	}

	static public void Notify (GameObject go, string funcName, object obj)
	{
		if (go != null && go.activeInHierarchy) go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>The pointer moves onto go: OnHover(false) to the old object, OnHover(true) to go.</summary>
	static public void Hover (GameObject go)
	{
		if (hoveredObject == go) return;
		GameObject old = hoveredObject;
		hoveredObject = go;
		Notify(old, "OnHover", false);
		Notify(go, "OnHover", true);
	}

	/// <summary>Pointer down on go: it is hovered, gets OnPress(true) and becomes the selected object.</summary>
	static public void Press (GameObject go)
	{
		Hover(go);
		Notify(go, "OnPress", true);
		selectedObject = go;
	}

	/// <summary>While pressed on go the pointer moves onto target: go gets OnDrag with the move (world units).</summary>
	static public void DragTo (GameObject go, GameObject target)
	{
		Vector3 d = target.transform.position - go.transform.position;
		Notify(go, "OnDrag", new Vector2(d.x, d.y));
		hoveredObject = target;
	}

	/// <summary>Pointer up over the object "over": go gets OnPress(false), then OnClick when released on
	/// itself, otherwise "over" gets OnDrop(go).</summary>
	static public void Release (GameObject go, GameObject over)
	{
		Notify(go, "OnPress", false);
		if (over == go) Notify(go, "OnClick", null);
		else Notify(over, "OnDrop", go);
		Hover(over);
	}

	/// <summary>A click, as NGUI gives it: OnHover(true), OnPress(true), OnSelect(true), OnPress(false), OnClick.
	/// NGUI's ray does not hit a switched-off collider, so such an object gets nothing.</summary>
	static public void Click (GameObject go)
	{
		foreach (Collider c in go.GetComponents<Collider>()) if (!c.enabled) return;
		Press(go);
		Release(go, go);
	}

	/// <summary>Typing into the UIInput on go: it takes focus and its text becomes the given one.</summary>
	static public void Type (GameObject go, string text)
	{
		UIInput input = go.GetComponent<UIInput>();
		selectedObject = go;
		input.text = text;
	}
}
