using DRADELOR.Structs;
using UnityEngine;

namespace DRADELOR.Logistics
{
	/// <summary>
	/// PathFinder stores its per-search state on the cells themselves.
	/// </summary>
	public class LogicCell : INodeData 
	{
		/* Previous cell on the path. */
		public LogicCell backStep;
		/* Additional parameters for a search algorithm. */
		public float rating;
		/// <summary>
		/// Accumulated route cost from the origin, including the cost of each cell stepped through.
		/// </summary>
		public float passed;
		
		/* Coordinates and weight on the map. */
		public float cost;
		/// <summary>
		/// For PathFinder, cost 0 means impassable.
		/// </summary>
		public int i;
		public int j;
		
		public int id;
		
		public LogicCell()
		{
			
		}

		/// <summary>
		/// Empty hooks. PathFinder calls them when a cell enters the open set, is expanded, or
		/// lands on the returned path.
		/// </summary>
		public virtual void OnPlacedToSearchList()
		{
			
		}

		public virtual void OnPlacedToPathList()
		{
			
		}

		public virtual void OnPlacedToPath()
		{
			
		}

		public Vector2 ToVector2()
		{
			return new Vector2(i, j);
		}

		public override string ToString()
		{
			return "LogicCell[" + i + "," + j + "]";
		}
	}
}
