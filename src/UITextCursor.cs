using UnityEngine;

/// <summary>
/// Custom cursor for Unity's "input" UI system. Works for both mouse and touch input.
/// </summary>

[AddComponentMenu("NJG/Ultimate Input/Text Cursor")]
[RequireComponent(typeof(UISprite))]
public class UITextCursor : MonoBehaviour
{
	/// <summary>
	/// Live instance of the cursor.
	/// </summary>

	static UITextCursor mInst;

    public Camera uiCamera;

    // Cached transform
	Transform mTrans;
	UISprite mSprite;
	UIAtlas mAtlas;
	string mSpriteName;
	GameObject mLastHover;

	/// <summary>
	/// Awake runs before Start, so Hide sees mSprite still null and returns; the sprite stays
	/// hidden only because Start sets its alpha to 0.
	/// </summary>
	void Awake () { mInst = this; Hide(); }
	void OnDestroy () { mInst = null; }

	/// <summary>
	/// Reparents the cursor under the UI camera at its origin so viewport-to-world placement in
	/// Update lands in that camera's space.
	/// </summary>
	void Start ()
	{
		mTrans = transform;
		mSprite = GetComponentInChildren<UISprite>();
		mSprite.alpha = 0f;
		mAtlas = mSprite.atlas;
		mSpriteName = mSprite.spriteName;
		mSprite.depth = 100;

		if (uiCamera == null)
			uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);

		mTrans.parent = uiCamera.transform;
		mTrans.localPosition = Vector3.zero;
		mTrans.localEulerAngles = Vector3.zero;
		enabled = true;
	}

	void Update ()
	{
        if (enabled && mSprite.atlas != null)
        {
            Vector3 pos = Input.mousePosition;

            if (uiCamera != null)
            {
                // Show only runs when the hovered object changes, so hovering the same widget
                // again does not re-show a cursor hidden meanwhile.
                if (UICamera.hoveredObject != null && mLastHover != UICamera.hoveredObject)
                {
                    mLastHover = UICamera.hoveredObject;
                    Show();
                }

                // Mouse pixels are turned into 0..1 viewport coordinates; on a 1920 wide screen, x
                // = 960 gives 0.5, and positions off screen clamp to the edge.
                pos.x = Mathf.Clamp01(pos.x / Screen.width);
                pos.y = Mathf.Clamp01(pos.y / Screen.height);
                // A depth of -1 places the cursor one unit behind the camera plane in viewport
                // space.
                pos.z = -1f;

                mTrans.position = uiCamera.ViewportToWorldPoint(pos);
            }
            else
            {
                pos.x -= Screen.width * 0.5f;
                pos.y -= Screen.height * 0.5f;
            }
        }
	}

    /// <summary>
    /// Creates a bare cursor object when none exists; it has no UISprite, so Show and Hide return
    /// early for it.
    /// </summary>
    static void Spawn()
    {
        GameObject go = new GameObject("_UITextCursor");
        mInst = go.AddComponent<UITextCursor>();
    }

	/// <summary>
	/// Show the custom cursor.
	/// </summary>

	static public void Show ()
	{
        if (mInst == null)
        {
            Spawn();
        }

        if (mInst.mSprite == null)
            return;
		if (!mInst.enabled || mInst.mSprite.alpha < 1f)
		{
			mInst.enabled = true;
			mInst.mSprite.alpha = 1f;
			Screen.showCursor = false;
		}
	}

	/// <summary>
	/// Hide the custom cursor.
	/// </summary>

	static public void Hide ()
	{
        if (mInst == null)
        {
            Spawn();
        }

        if (mInst.mSprite == null)
            return;
        if (mInst.enabled)
		{
			mInst.enabled = false;
			mInst.mSprite.alpha = 0f;
			Screen.showCursor = true;
		}
	}

	/// <summary>
	/// Clear out the current cursor.
	/// </summary>

	static public void Clear ()
	{
        if (mInst == null)
        {
            Spawn();
        }
        // Restores the atlas and sprite cached in Start, so this only has an effect after Start
        // has run.
        Set(mInst.mAtlas, mInst.mSpriteName);
	}

	/// <summary>
	/// Set the cursor to the specified texture.
	/// </summary>

	static public void Set (UIAtlas atlas, string sprite)
	{
        if (mInst == null)
        {
            Spawn();
        }

        // Spawn always assigns mInst; the sprite is only cached once Start has run.
        if (mInst != null && mInst.mSprite != null)
		{
			mInst.mSprite.atlas = atlas;
			mInst.mSprite.spriteName = sprite;
			mInst.mSprite.MakePixelPerfect();
			mInst.Update();
		}
	}
}
