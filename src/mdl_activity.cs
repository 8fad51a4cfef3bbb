/*
 * Describes one action sent to a viewer client: a target kind, a cell number, a sound name and a
 * path of cell numbers. It converts to and from a flat JSON object that uses the field names as
 * keys.
 */
using System.Collections.Generic;
using DRADELOR.JSON;

public class mdl_activity
{
    public string target = "p"; //p-персонаж, b-бутылка
    public int cell; //если p, то cell - это номер выполненной команды, b - номер ячейки-цели
    public int client; //кому из зрителй отправляется действие
    public string sound = "kikHend"; //проигрываемый звук
    public List<int> patch; //путь от стартовой до конечной ячейки
    public string activ;

    public mdl_activity() { }

    /// <summary>
    /// cl is stored as cell and cli as client. The list created here is replaced by pt, so the
    /// activity shares the caller's list.
    /// </summary>
    public mdl_activity(string act, int cl, int cli, List<int> pt)
    {
        activ = act;
        cell = cl;
        client = cli;
        patch = new List<int>();
        patch = pt;
    }

    public mdl_activity(JSONObject data)
    {
        fromJSON(data);
    }

    public void fromJSON(JSONObject data)
    {
        activ = data.getString("activ");
        cell = data.getInt("cell");
        client = data.getInt("client");
        sound = data.getString("sound");
        target = data.getString("target");
        // patch is rebuilt on every call, so repeated fromJSON calls do not accumulate entries,
        // and a missing "patch" array leaves it empty.
        patch = new List<int>();

        JSONArray arr = data.getArray("patch"); 
        for (int i = 0; ((arr != null) && (i < arr.getLength())); i++)
        {
            patch.Add(arr.getInt(i));
        }

    }

    /// <summary>
    /// patch must be non-null here. The parameterless constructor leaves it null until fromJSON
    /// runs or it is assigned.
    /// </summary>
    public JSONObject toJSON()
    {
        JSONObject obj = new JSONObject();

        obj.addValue("activ", new JSONValue(activ));
        obj.addValue("cell", new JSONValue(cell));
        obj.addValue("client", new JSONValue(client));
        obj.addValue("sound", new JSONValue(sound));
        obj.addValue("target", new JSONValue(target));

        JSONArray player_patch = new JSONArray();
        for (int i = 0; i < patch.Count; i++)
        {
            player_patch.addValue(new JSONValue(patch[i]));
        }
        obj.addArray("patch", player_patch);

        return obj;
    }

}
