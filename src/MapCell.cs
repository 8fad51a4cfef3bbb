/*
 * Unity component for one map grid cell that colours its material from its own flags and from the
 * shared occupancy entry TORDATEC_Main.map_generator.l_map[id]. Collisions and SetBusy/SetFree
 * update that entry, and MixUpdate then repaints; the mouse flag setters only store flags until
 * the next repaint.
 */
using UnityEngine;

public class MapCell : MonoBehaviour 
{
	// private
	private Color 	startColor;
	private Color	thisColor;
	
	// public
	public int		id 			=	-1;
	public bool 	isEnable 	=	true;
	public float	y_scale;
	
	public bool 	isPatch;
	public bool		isBrought;
	public bool		isBuild;
	
	void Start ()
	{
		isPatch 	= false;
		isBrought 	= false;
		isEnable 	= true;
		thisColor 	= transform.renderer.material.color;
		startColor 	= thisColor;
	}
	
	
	void MixUpdate()
	{
		if(isBrought)
		{
			if(transform.renderer.material.color != Color.red)
			{
				transform.renderer.material.color = Color.red;
			}
		}
		else 
		if(!isBrought)
		{
			if(transform.renderer.material.color != startColor)
			{
				transform.renderer.material.color = startColor;
			}
		}
		
		
		// When both flags are set, blue replaces the brought red.
		if(isPatch)
		{
			if(transform.renderer.material.color != Color.blue)
			{
				transform.renderer.material.color = Color.blue;
			}
		}
		
		
		// Checked last and skipped while the colour is red, so a brought cell stays red. Example:
		// a training target leaves y_scale unchanged (0 by default), so an occupied cell turns
		// yellow even if patched, while a building 3 tall turns it red.
		if(!TORDATEC.TORDATEC_Main.map_generator.l_map[id].isEmpty)
		{
			if(transform.renderer.material.color != Color.red)
			{
				if(y_scale <= 2.3f)
				{
					transform.renderer.material.color = Color.yellow;
				}
				else 
				{
					transform.renderer.material.color = Color.red;	
				}
			}
		}
	}
	
	
	void OnCollisionEnter(Collision collision)
	{
		// Any tagged object marks the cell occupied, but only the two tags below set isBuild and
		// repaint.
		if(collision.gameObject.tag != "Untagged")
		{
			TORDATEC.TORDATEC_Main.map_generator.l_map[id].isEmpty = false;
			
			if(collision.gameObject.tag == "training_target")
			{
				isEnable = false;
				isBuild = true;
				collision.gameObject.GetComponent<Training_Target>().cellID = id;
				MixUpdate();
			}
			else
			if(collision.gameObject.tag == "buld")
			{
				isEnable = false;
				isBuild = true;
				y_scale = collision.gameObject.transform.localScale.y;
				MixUpdate();
			}
		}
	}
	
	
	//	PUBLIC FUNCTIONS
	public void isBroughtMouse()
	{
		isBrought = true;
	}
	
	public void isPatchMouse()
	{
		isPatch = true;
	}
	
	public void SetBusy()
	{
		// A cell holding a building or target keeps its occupied entry.
		if(!isBuild)
		{
			TORDATEC.TORDATEC_Main.map_generator.l_map[id].isEmpty = false;
		}
		MixUpdate();
	}
	
	public void SetFree()
	{
		if(!isBuild)
		{
			TORDATEC.TORDATEC_Main.map_generator.l_map[id].isEmpty = true;
		}
		MixUpdate();
	}
	
	
	void LateUpdate()
	{
	}
	
	
	/// <summary>
	/// isBuild and isEnable are left unchanged.
	/// </summary>
	public void NewMap()
	{
		isBrought 			= false;
		isPatch	 			= false;
		transform.renderer.material.color = startColor;
	}
	
	
	public void ClearPatch()
	{
		isPatch	 			= false;
		transform.renderer.material.color = startColor;
	}
}
