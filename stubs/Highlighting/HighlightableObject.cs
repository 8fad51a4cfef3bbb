// Stand-in for the highlighting plug-in (HighlightableObject, HighlightingController). Nothing is drawn:
// the calls the game makes do nothing.
using UnityEngine;

public class HighlightableObject : MonoBehaviour
{
	public void On(Color color)
	{
	}

	public void ConstantOnImmediate(Color color)
	{
	}

	public void OccluderOn()
	{
	}

	// The plug-in rereads the renderers' materials after they change; there are none to read here.
	public void ReinitMaterials()
	{
	}
}

/// <summary>Base of the plug-in's example controllers: adds the HighlightableObject, calls AfterUpdate each frame.</summary>
public class HighlightingController : MonoBehaviour
{
	protected HighlightableObject ho;

	protected void Awake()
	{
		ho = gameObject.AddComponent<HighlightableObject>();
	}

	protected void Update()
	{
		AfterUpdate();
	}

	protected virtual void AfterUpdate()
	{
	}
}
