/*
 * Holds seven integer-to-integer count tables (six battle rooms and one farm table) and converts
 * them to and from a compact text form. Each table is written as comma-separated "key:value"
 * pairs, and the seven tables are joined with '|' in a fixed order. GetByteTxt compresses that
 * text, and the byte[] constructor decompresses it before parsing. diapal_list gives access to the
 * battle rooms by number.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Models
{
    public class mdl_Server_Room_Statistic
    {
        public Dictionary<int, int>
            battle_room_1,
            battle_room_2, 
            battle_room_3, 
            battle_room_4, 
            battle_room_5, 
            battle_room_6,
            farm_room_stat;
        /// <summary>
        /// Index 1 to 6 refers to battle_room_1 to battle_room_6 and index 0 is null. It must be
        /// rebuilt whenever those fields are replaced.
        /// </summary>
        public List<Dictionary<int, int>> diapal_list;

        public mdl_Server_Room_Statistic()
        {
            Init();
        }

        public mdl_Server_Room_Statistic(string data)
        {
            Init();

            fromStr(data);
        }

        public mdl_Server_Room_Statistic(byte[] data)
        {
            Init();

            fromStr(Utils.StringCompressor.DecompressString(data));
        }

        /// <summary>
        /// Needs at least seven '|' segments, or an index exception is thrown; any extra segments
        /// are ignored.
        /// </summary>
        void fromStr(string data)
        {
            var tmp = data.Split('|');

            battle_room_1 = GetDict(tmp[0]);
            battle_room_2 = GetDict(tmp[1]);
            battle_room_3 = GetDict(tmp[2]);
            battle_room_4 = GetDict(tmp[3]);
            battle_room_5 = GetDict(tmp[4]);
            battle_room_6 = GetDict(tmp[5]);

            farm_room_stat = GetDict(tmp[6]);

            // Rebuilt because GetDict returned new dictionaries, and the list made in Init would
            // still point at the old empty ones.
            diapal_list = new List<Dictionary<int, int>>() {
                null,
                battle_room_1,
                battle_room_2,
                battle_room_3,
                battle_room_4,
                battle_room_5,
                battle_room_6 };
        }

        void Init()
        {
            battle_room_1 = new Dictionary<int, int>();
            battle_room_2 = new Dictionary<int, int>();
            battle_room_3 = new Dictionary<int, int>();
            battle_room_4 = new Dictionary<int, int>();
            battle_room_5 = new Dictionary<int, int>();
            battle_room_6 = new Dictionary<int, int>();

            farm_room_stat = new Dictionary<int, int>();

            diapal_list = new List<Dictionary<int, int>>() {
                null,
                battle_room_1,
                battle_room_2,
                battle_room_3,
                battle_room_4,
                battle_room_5,
                battle_room_6 };
        }

        public byte[] GetByteTxt()
        {
            return Utils.StringCompressor.CompressString(toStr());
        }

        string toStr()
        {
            var line1 = GetLine(battle_room_1);
            var line2 = GetLine(battle_room_2);
            var line3 = GetLine(battle_room_3);
            var line4 = GetLine(battle_room_4);
            var line5 = GetLine(battle_room_5);
            var line6 = GetLine(battle_room_6);

            var line7 = GetLine(farm_room_stat);

            string res = String.Format("{0}|{1}|{2}|{3}|{4}|{5}|{6}",
                                       line1, line2, line3, line4, line5, line6, line7);
            return res;
        }

        public string GetLine(Dictionary<int, int> d)
        {
            var sb = new StringBuilder();
            foreach (var item in d)
            {
                sb.Append(item.Key).Append(':').Append(item.Value).Append(',');
            }

            string res = sb.ToString();
            // For example, {3:5, 7:2} builds "3:5,7:2," and trimming leaves "3:5,7:2". An empty
            // dictionary gives "".
            res = res.TrimEnd(',');

            return res;
        }

        public Dictionary<int, int> GetDict(string line)
        {
            var d = new Dictionary<int, int>();
            var l = line;

            // Splitting on both separators yields alternating key and value tokens, so "3:5,7:2"
            // becomes 3, 5, 7, 2. An empty line yields an empty dictionary, while an odd token
            // count or a non-numeric token throws.
            var tmp = l.Split(new char[] { ':', ',' }
                            , StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < tmp.Length; i += 2)
            {
                var ff = int.Parse(tmp[i]);
                var stats = int.Parse(tmp[i+1]);
                var ss = stats;
                // Duplicate keys are summed rather than rejected, so "3:5,3:2" gives {3:7}.
                if (d.ContainsKey(ff))
                {
                    d[ff] += ss;
                }
                else
                {
                    d.Add(ff, ss);
                }
            }

            return d;
        }
    }
}
