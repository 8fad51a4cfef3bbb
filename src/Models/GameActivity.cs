/*
 * Holds three integers, activ, cell and client, and converts them to and from a JSONObject under
 * keys of the same names. Both constructors fill all three fields: one from its arguments, one
 * through fromJSON. toJSON writes the same keys back.
 */
using DRADELOR.JSON;

namespace Models
{
    public class GameActivity
    {

        public int activ;
        public int cell;
        public int client;
        

        /// <summary>
        /// Arguments map in order: act to activ, cl to cell, cli to client.
        /// </summary>
        public GameActivity(int act, int cl, int cli)
        {
            activ = act;
            cell = cl;
            client = cli;
        }

        public GameActivity(JSONObject data)
        {
            fromJSON(data);
        }

        public void fromJSON(JSONObject data)
        {
            activ = data.getInt("activ");
            cell = data.getInt("cell");
            client = data.getInt("client");
        }
        
        public JSONObject toJSON()
        {
            JSONObject result = new JSONObject();
            result.addValue("activ", new JSONValue(activ));
            result.addValue("cell", new JSONValue(cell));
            result.addValue("client", new JSONValue(client));
            return result;
        }
    }
}
