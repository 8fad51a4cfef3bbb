/*
 * Plain data record for a purchasable offer, with separate Android and iOS product id strings.
 */
using DRADELOR.JSON;

namespace Models
{
    public class mdl_Buy
    {
        public int ID;
        public string name;
        public string type;
        public int count;
        public int cost;
        public string android_id;
        public string ios_id;
    }
}
