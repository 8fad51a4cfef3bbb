using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Visual and click state of a button (BasicControl with a collider and child widgets).
/// Show: drawn and clickable. Hide: not drawn, not clickable. Fade: drawn dimmed, not clickable.
/// HideUpgrade: labels blanked and the rest dimmed, but still clickable, so the upgrade panel can
/// still answer a click with "nothing selected". Press/Normal: the selected look of a toggle
/// (pressed sprite of its UIImageButton kept as the normal one, as button_color_checker does).
/// Each call is idempotent, so panels may call it every frame.
/// </summary>
public class Show_Hide_Button : MonoBehaviour
{
	private const int SHOWN = 0, HIDDEN = 1, FADED = 2, UP_HIDDEN = 3;

	private int state = SHOWN;
	// Alpha of each widget while shown; the other states are computed from it.
	private Dictionary<UIWidget, float> alphas;

	private UIImageButton img;
	private string normalSprite, hoverSprite;
	private bool isPressed;

	public void Show() { SetState(SHOWN); }
	public void Hide() { SetState(HIDDEN); }
	public void Fade() { SetState(FADED); }
	public void ShowUpgrade() { SetState(SHOWN); }
	public void HideUpgrade() { SetState(UP_HIDDEN); }

	public void Press()
	{
		if (isPressed || !FindImageButton()) return;
		isPressed = true;
		normalSprite = img.normalSprite;
		hoverSprite = img.hoverSprite;
		img.normalSprite = img.pressedSprite;
		img.hoverSprite = img.pressedSprite;
		img.Reupdate();
	}

	public void Normal()
	{
		if (!isPressed || !FindImageButton()) return;
		isPressed = false;
		img.normalSprite = normalSprite;
		img.hoverSprite = hoverSprite;
		img.Reupdate();
	}

	private bool FindImageButton()
	{
		if (img == null) img = GetComponent<UIImageButton>();
		return img != null && !string.IsNullOrEmpty(img.pressedSprite);
	}

	private void SetState(int s)
	{
		if (s == state && alphas != null) return;

		if (alphas == null || state == SHOWN)
		{
			// Widgets added since the last time it was shown are picked up here.
			alphas = new Dictionary<UIWidget, float>();
			foreach (UIWidget w in GetComponentsInChildren<UIWidget>())
			{
				alphas[w] = w.color.a;
			}
		}
		state = s;

		foreach (KeyValuePair<UIWidget, float> e in alphas)
		{
			if (e.Key == null) continue;
			float a = e.Value;
			if (s == HIDDEN) a = 0f;
			else if (s == FADED) a *= 0.5f;
			else if (s == UP_HIDDEN) a = (e.Key is UILabel) ? 0f : a * 0.5f;

			Color c = e.Key.color;
			c.a = a;
			e.Key.color = c;
		}

		if (collider != null)
		{
			collider.enabled = (s == SHOWN || s == UP_HIDDEN);
		}
	}
}
