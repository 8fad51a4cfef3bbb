/*
 * Searches a LogicMap grid for a route between two cells. FindPath resets the map and lists and,
 * if the target is blocked, moves it to a passable cell on the straight line back toward the
 * origin. It then repeatedly expands the last chosen cell: passable neighbours go into an AVL tree
 * keyed by squared distance to the target plus the cell's own cost, and the smallest key is moved
 * to pathList. Each cell's backStep links to the cell it was reached from, and the result is that
 * chain read from target to origin.
 */
using System.Collections;
using DRADELOR.Structs;
using DRADELOR.Logistics;
using UnityEngine;

namespace DRADELOR.Algorithm
{
	public class PathFinder 
	{
		/// <summary>
		/// When true, the four diagonal neighbours are also tried, at step cost 14 against 10 for
		/// straight moves.
		/// </summary>
		private bool mDiagonals;
		private int mMaxDepth;
		
		/// <summary>
		/// Cells already chosen for expansion, in order; being in this list keeps a cell from being
		/// queued again.
		/// </summary>
		private ArrayList pathList;
		/// <summary>
		/// Candidate cells ordered by rating plus cost; Min gives the next cell to expand.
		/// </summary>
		private AVLTree testList;
		
		private LogicMap mMap;
		private LogicCell origin;
		private LogicCell target;
		/// <summary>
		/// Cell chosen in the last step and expanded by the next UpdateFinding; null once the tree
		/// has run empty.
		/// </summary>
		private LogicCell bestItem;
		
		public PathFinder(LogicMap map, bool diagonals)
		{
			mMap = map;
			mDiagonals = diagonals;
		}
		
		public ArrayList FindPath(LogicCell from, LogicCell to, int max_depth)
		{
			if (mMap.OutOfBounds(from.i, from.j) || mMap.OutOfBounds(to.i, to.j))
			{
				UnityEngine.Debug.Log("Path not found cause out of bound of map.");
				return new ArrayList();
			}
			Prepare();
			// origin is set before the target is resolved because GetCorrectTarget walks the line
			// from origin, and target must exist before GetRating is called below.
			origin = from;
			target = GetCorrectTarget(to);
			// This happens only when GetCorrectTarget fell back to the origin and the origin
			// itself has cost zero.
			if (target.cost == 0f)
			{
				UnityEngine.Debug.Log("Path not found cause target cost is 0.");
				return new ArrayList();
			}
			
			pathList.Add(origin);
			bestItem = origin;
			bestItem.rating = GetRating(bestItem);
			int depth = 0;
			int lastIndex = pathList.Count - 1;
			// Each pass expands one cell; a false return means the tree ran out before the target
			// was chosen.
			while (!IsDestinationPoint(pathList[lastIndex] as LogicCell) && depth < max_depth)
			{
				if (!UpdateFinding())
				{
					UnityEngine.Debug.Log( "Path not found cause no more cells." );
					return new ArrayList();
				}
				depth++;
				lastIndex = pathList.Count - 1;
			}
			if (depth == max_depth)
			{
				UnityEngine.Debug.Log("Path not found cause limit of depth: " + depth);
				return new ArrayList();
			}
			
			ArrayList lastData = new ArrayList();
			// Follows backStep links from the target until a cell has none, so the list runs from
			// target to origin.
			for (LogicCell data = pathList[lastIndex] as LogicCell; data != null; data = (data.backStep as LogicCell))
			{
				data.OnPlacedToPath();
				lastData.Add(data);
			}
			return lastData;
		}

		private bool IsDestinationPoint(LogicCell cell)
		{
			return cell.i == target.i && cell.j == target.j;
		}

		private void Prepare()
		{
			mMap.Prepare();
			pathList = new ArrayList();
			testList = new AVLTree();
		}

		private bool UpdateFinding()
		{
			if (bestItem == null) return false;
			FindTestItems(bestItem as LogicCell);
			bestItem = FindBestItem();
			return true;
		}

		private void FindTestItems(LogicCell parent)
		{
			LogicCell item;
			
			// Straight neighbours: each passable one is offered with step cost 10.
			if (CellAcceptable(parent.i, parent.j - 1))
			{
				item = mMap.GetCell(parent.i, parent.j - 1) as LogicCell;
				AddItemToTestList(item, parent, 10f);
			}
			
			if (CellAcceptable(parent.i, parent.j + 1)) 
			{
				item = mMap.GetCell(parent.i, parent.j + 1) as LogicCell;
				AddItemToTestList(item, parent, 10f);
			}
			
			if (CellAcceptable(parent.i + 1, parent.j)) 
			{
				item = mMap.GetCell(parent.i + 1, parent.j) as LogicCell;
				AddItemToTestList(item, parent, 10f);
			}
			
			if (CellAcceptable(parent.i - 1, parent.j)) 
			{
				item = mMap.GetCell(parent.i - 1, parent.j) as LogicCell;
				AddItemToTestList(item, parent, 10f);
			}
			
			if (!mDiagonals) return;
			
			// A diagonal is offered only when both orthogonal cells beside it are passable, so the
			// path never cuts a blocked corner.
			if (CellAcceptable(parent.i + 1, parent.j + 1) && mMap.GetCell(parent.i + 1, parent.j).cost > 0 && mMap.GetCell(parent.i, parent.j + 1).cost > 0) 
			{
				item = mMap.GetCell(parent.i + 1, parent.j + 1) as LogicCell;
				AddItemToTestList(item, parent, 14f);
			}
			
			if (CellAcceptable(parent.i - 1, parent.j - 1) && mMap.GetCell(parent.i - 1, parent.j).cost > 0 && mMap.GetCell(parent.i, parent.j - 1).cost > 0) 
			{
				item = mMap.GetCell(parent.i - 1, parent.j - 1) as LogicCell;
				AddItemToTestList(item, parent, 14f);
			}
			
			if (CellAcceptable(parent.i + 1, parent.j - 1) && mMap.GetCell(parent.i + 1, parent.j).cost > 0 && mMap.GetCell(parent.i, parent.j - 1).cost > 0) 
			{
				item = mMap.GetCell(parent.i + 1, parent.j - 1) as LogicCell;
				AddItemToTestList(item, parent, 14f);
			}
			
			if (CellAcceptable(parent.i - 1, parent.j + 1) && mMap.GetCell(parent.i - 1, parent.j).cost > 0 && mMap.GetCell(parent.i, parent.j + 1).cost > 0) 
			{
				item = mMap.GetCell(parent.i - 1, parent.j + 1) as LogicCell;
				AddItemToTestList(item, parent, 14f);
			}
		}

		/// <summary>
		/// A cell is passable when it lies inside the map and its cost is above zero.
		/// </summary>
		private bool CellAcceptable(float ci, float cj)
		{
			return !mMap.OutOfBounds((int)ci, (int)cj) && mMap.GetCell((int)ci, (int)cj).cost > 0f;
		}

		private LogicCell FindBestItem()
		{
			// Removing the minimum from the tree as it joins pathList keeps it from being chosen
			// twice.
			AVLNode minElement = testList.Min();
			if (minElement != null)
			{
				LogicCell result = (LogicCell)minElement.Data;
				result.OnPlacedToPathList();
				pathList.Add(result);
				testList.RemoveNode(minElement);
				return result;
			}
			return null;
		}

		private void AddItemToTestList(LogicCell item, LogicCell parent, float pass)
		{
			if (item == null || pathList.Contains(item)) return;
			float rating = GetRating(item);
			// Cost of reaching item through parent: the parent's running total, the parent's own
			// cost and the step cost.
			float passed = parent.passed + parent.cost + pass;
			
			// A null backStep marks a cell first reached in this search, which is queued under
			// rating plus cost; a cell already queued only takes a cheaper parent, and its tree
			// key stays unchanged.
			if (item.backStep == null)
			{
				item.OnPlacedToSearchList();
				item.backStep = parent;
				testList.Add(item, (rating + item.cost));
				item.passed = passed;
				item.rating = rating;
			}
			else if(passed < item.passed)
			{
				item.backStep = parent;
				item.passed = passed;
				item.rating = rating;
			}
		}

		private float GetRating(LogicCell cell)
		{
			// Squared distance to the target; cells 3 and 4 apart give 25, which orders the same
			// as the true distance.
			float result1 = target.i - cell.i;
			float result2 = target.j - cell.j;
			return result1 * result1 + result2 * result2;
		}

		private LogicCell GetCorrectTarget(LogicCell to)
		{
			// Otherwise the point steps back along the line to origin one unit per pass, rounded
			// to the grid: origin (0,0) and to (3,4) give d = 5, 4, … and cells (3,4), (2,3),
			// (2,2), …
			if (to.cost != 0) return to;
			
			float v1 = to.i - origin.i;
			float v2 = to.j - origin.j;
			float sqrt = Mathf.Sqrt(v1 * v1 + v2 * v2);
			float d = sqrt;
			
			LogicCell target;
			do 
			{
				float delta = d / sqrt;
				float di = Mathf.Round(origin.i + (to.i - origin.i) * delta);
				float dj = Mathf.Round(origin.j + (to.j - origin.j) * delta);
				target = mMap.GetCell((int)di, (int)dj);
				d = Mathf.Max(d - 1f, 0f);
			}
			while (d > 0f && target.cost == 0f);
			
			// When the walk has used up the whole distance, the origin becomes the target.
			if (d == 0f) return origin;
			
			return target;
		}
	}

}
