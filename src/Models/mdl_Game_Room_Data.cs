/*
 * Holds a game room's characters and converts them to and from a JSON object whose "game_chars"
 * array has one object per character, each converted by mdl_Character.
 */
using System.Collections.Generic;
using DRADELOR.JSON;

namespace Models
{
    public class mdl_Game_Room_Data
    {
        public List<mdl_Character> game_chars;

        public mdl_Game_Room_Data()
        {
            game_chars = new List<mdl_Character>();
        }

        public mdl_Game_Room_Data(List<mdl_Character> chList)
        {
            game_chars = new List<mdl_Character>();
            // The list created on the line above is discarded. The room now shares the caller's
            // list, so changes on either side show in both; a null argument leaves game_chars
            // null.
            game_chars = chList;
        }

        public mdl_Game_Room_Data(JSONObject data)
        {
            game_chars = new List<mdl_Character>();
            fromJSON(data);
        }

        #region JSON

        public void fromJSON(JSONObject data)
        {
            JSONArray arr = data.getArray("game_chars");
            // A missing array adds nothing. Entries are appended, so calling fromJSON on a filled
            // room keeps the old characters as well.
            for (int i = 0; ((arr != null) && (i < arr.getLength())); i++)
            {
                game_chars.Add(new mdl_Character(arr.getObject(i)));
            }
        }

        public JSONObject toJSON()
        {
            JSONObject obj = new JSONObject();
            JSONArray game_chars_array = new JSONArray();
            for (int i = 0; i < game_chars.Count; i++) {
                game_chars_array.addObject(game_chars[i].toJSON());
            }
            obj.addArray("game_chars", game_chars_array);

            return obj;
        }

        #endregion
    }
}
