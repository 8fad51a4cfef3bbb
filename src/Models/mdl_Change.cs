/*
 * Plain data record of an exchange entry with give and get amounts.
 */
using DRADELOR.JSON;


namespace Models
{
    public class mdl_Change
    {
        public int ID;
        public string name;
        public string type;
        public int give;
        public int get;
    }

}
