// Stand-in for NGUI's widgets (UIWidget, UILabel, UISprite, UITexture) and the assets and panel they name
// (UIAtlas, UIFont, UIPanel): they keep what is set on them and draw nothing.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	Color mColor = Color.white;
	public int depth;
	public Pivot pivot = Pivot.Center;

	public Color color { get { return mColor; } set { mColor = value; } }
	public float alpha { get { return mColor.a; } set { mColor.a = value; } }

	/// <summary>Sizes the widget to its pixels; there are no pixels here, so it keeps its size.</summary>
	public virtual void MakePixelPerfect () { }
}

public class UILabel : UIWidget
{
	string mText = "";
	public UIFont font;
	public bool password;

	public string text { get { return mText; } set { mText = value ?? ""; } }
}

public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName = "";
}

public class UITexture : UIWidget
{
	Material mMat;

	public Material material { get { return mMat ?? (mMat = new Material(Shader.Find("Unlit/Transparent Colored"))); } set { mMat = value; } }
}

public class UIPanel : MonoBehaviour { }
public class UIAtlas : MonoBehaviour { }
public class UIFont : MonoBehaviour { }
