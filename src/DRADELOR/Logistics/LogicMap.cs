/*
 * Base grid for PathFinder, which calls Prepare at the start of each search and OutOfBounds and
 * GetCell for each neighbour; these base versions report nothing out of bounds and no cells.
 */
using UnityEngine;

namespace DRADELOR.Logistics
{
    public class LogicMap
    {
        public int mapWidth;
        public int mapHeight;

        public LogicMap()
        {

        }

        public virtual void Prepare()
        {

        }

        public virtual bool OutOfBounds(float i, float j)
        {
            return false;
        }

        public virtual LogicCell GetCell(int i, int j)
        {
            return null;
        }
    }

}
