// Stand-in for NGUI's UIDragObject and UIImageButton (NGUI plug-in). UIDragObject moves its target (itself
// when none is set) by each drag while pressed; the game's copy made mPressed public. UIImageButton shows
// normalSprite, hoverSprite or pressedSprite on its target sprite; Reupdate (the game's addition) shows the
// sprite for the present state again after the names change.
using UnityEngine;

public class UIDragObject : MonoBehaviour
{
	public Transform target;
	public Vector3 scale = Vector3.one;
	public bool mPressed;

	void OnPress (bool pressed)
	{
		if (!enabled || !gameObject.activeInHierarchy) return;
		if (target == null) target = transform;
		mPressed = pressed;
	}

	void OnDrag (Vector2 delta)
	{
		if (!enabled || !mPressed || target == null) return;
		target.position += Vector3.Scale(new Vector3(delta.x, delta.y, 0f), scale);
	}
}

public class UIImageButton : MonoBehaviour
{
	public UISprite target;
	public string normalSprite;
	public string hoverSprite;
	public string pressedSprite;

	void Awake () { if (target == null) target = GetComponentInChildren<UISprite>(); }
	void OnHover (bool isOver) { Show(isOver ? hoverSprite : normalSprite); }
	void OnPress (bool pressed) { if (pressed) Show(pressedSprite); else Reupdate(); }

	public void Reupdate () { Show(UICamera.hoveredObject == gameObject ? hoverSprite : normalSprite); }

	void Show (string sprite)
	{
		if (!enabled || target == null) return;
		target.spriteName = sprite;
		target.MakePixelPerfect();
	}
}
