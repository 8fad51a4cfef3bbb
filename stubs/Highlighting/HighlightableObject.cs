// Stand-in for the highlighting plug-in (HighlightableObject, HighlightingController). Nothing is drawn:
// each call keeps the highlight state it asks for, so it can be read back.
using UnityEngine;

public class HighlightableObject : MonoBehaviour
{
	// On(color): the plug-in shows it for the frame it is called in; here it holds the last call.
	public bool isOn;
	public Color onColor;
	public bool isConstant;
	public Color constantColor;
	public bool isOccluder;
	public int materialsReinitCount;

	public void On(Color color)
	{
		isOn = true;
		onColor = color;
	}

	public void ConstantOnImmediate(Color color)
	{
		isConstant = true;
		constantColor = color;
	}

	public void OccluderOn()
	{
		isOccluder = true;
	}

	// The plug-in rereads the renderers' materials after they change; there are none to read here.
	public void ReinitMaterials()
	{
		materialsReinitCount++;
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
