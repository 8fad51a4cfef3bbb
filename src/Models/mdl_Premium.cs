/*
 * Plain data record for a premium item, with an effect array, level, time, cost and image name.
 */
using DRADELOR.JSON;

namespace Models
{
    public class mdl_Premium
    {
        public int ID;
        public string name;
        public string type;
        public float[] effect;
        public int lvl;
        public int time;
        public int cost;
        public string img;
    }

}
