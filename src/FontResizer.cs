using UnityEngine;

/// <summary>
/// Keeps a label (or sprite) undistorted under the interface roots, which stretch themselves to
/// the screen with different x and y factors (InterfaseManager, MainInterfase, FarmInterfase:
/// x / coff_x, y / coff_y). The widget's own x scale is multiplied by the parents' y/x ratio, so
/// on a 1366x768 screen (parents 1.33 : 1) a 20x20 label becomes 15x20 locally and 20x20 on screen.
/// Labels are corrected at Start and whenever Resize() is called (the callers call it after
/// MakePixelPerfect, which resets the scale). Init(true) is for sprites, whose scale changes with
/// their sprite: they are re-checked every frame.
/// </summary>
public class FontResizer : MonoBehaviour
{
	private bool isSprite = false;
	// The scale the widget had before the correction, and the scale this component last set.
	private Vector3 baseScale;
	private Vector3 setScale;
	private bool isSet = false;

	public void Init(bool sprite)
	{
		isSprite = sprite;
		Resize();
	}

	void Start()
	{
		Resize();
	}

	void LateUpdate()
	{
		if (isSprite) Resize();
	}

	public void Resize()
	{
		Vector3 cur = transform.localScale;
		// A scale that differs from the one set here was set by someone else (MakePixelPerfect,
		// a new sprite): it becomes the new base. Otherwise the base is kept, so repeated calls
		// don't stack the correction.
		if (!isSet || cur != setScale)
		{
			baseScale = cur;
		}

		Vector3 ps = (transform.parent != null) ? transform.parent.lossyScale : Vector3.one;
		float px = ps.x, py = ps.y;
		if (px == 0f || py == 0f) return;

		setScale = new Vector3(baseScale.x * (py / px), baseScale.y, baseScale.z);
		isSet = true;
		if (cur != setScale) transform.localScale = setScale;
	}
}
