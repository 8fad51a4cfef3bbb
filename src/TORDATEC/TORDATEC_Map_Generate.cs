/*
 * Builds a grid of cells, each backed by a scene object cloned from a prefab, and finds routes
 * over it with an open/closed-list search. init must run before CreateMap, which fills l_map row
 * by row so that a cell's ID equals its list index; every other method indexes l_map by ID on that
 * basis. GetPath resets the per-cell search fields, expands the lowest-scored open cell through
 * CheckedNeighbor and CheckedCell, then walks p_step links back from the last closed cell. The
 * neighbour helpers test the eight surrounding grid positions and also serve single-step and
 * random exploratory moves.
 */
using UnityEngine;
using System.Collections.Generic;

namespace TORDATEC {
public class TORDATEC_Map_Generate : MonoBehaviour {
    /***
     * Самостоятельный класс генерации карты (лабиринта)
     ***/

    public List<TORDATEC_Map_Cell> l_map = null; //список-карта
    
    /// <summary>
    /// Search state shared by GetPath, CheckedNeighbor, CheckedCell and GetMinPathID; GetPath
    /// replaces both lists on each call.
    /// </summary>
    List<TORDATEC_Map_Cell> open_list = null;
    List<TORDATEC_Map_Cell> close_list = null;

    List<int> patch = null;
    
    public GameObject go_mapCell = null; //префаб ячейки сетки

    private Transform parent = null;

    public void init ()
    {
        //инициализация начальных значений
        go_mapCell = (GameObject)Resources.Load("Pref/CellModel", typeof(GameObject));
        // New cells are parented under the scene object named "world"; Find returns null when
        // there is none, and the .transform access then throws.
        parent = GameObject.Find("world").transform;

        //инициализация карты
        l_map = new List<TORDATEC_Map_Cell>();
    }

    //создание сетки ячеек
    public void CreateMap(int w, int h) {
        float x = 0f; //координаты ячейки сетки
        float z = 0f;
        int counter = 0; //ID ячеек сетки

        //заполнение карты начальными значениями
        for (int i = 0; i < h; i++) {
            // Outer loop is rows i and inner loop columns j, so ID = i * w + j; with w = 30, i = 2
            // and j = 5 give ID 65, grid position (2, 5) and world position (2, 0, 5).
            for (int j = 0; j < w; j++) {
                TORDATEC_Map_Cell tordatec_map_cell = new TORDATEC_Map_Cell();
                tordatec_map_cell.ID = counter;
                tordatec_map_cell.insideGO = null;
                tordatec_map_cell.isEmpty = true;
                tordatec_map_cell.step = 0;
                tordatec_map_cell.position = new Vector2(i, j);
                tordatec_map_cell.GO = (GameObject)Instantiate(go_mapCell, new Vector3(i, 0, j), new Quaternion(0, 0, 0, 0));
                tordatec_map_cell.GO.transform.parent = parent;
                tordatec_map_cell.GO.name = "MapCell(" + tordatec_map_cell.ID + ")(" + tordatec_map_cell.position + ")";
                // Keeps the scene component's id equal to this cell's list index.
                tordatec_map_cell.GO.GetComponent<MapCell>().id = counter;
                
                l_map.Add(tordatec_map_cell);

                counter++;
            }
        }
    }

    public void NewMap()
    {
        //заполнение карты начальными значениями
        foreach (TORDATEC_Map_Cell mc in l_map)
        {
            mc.isEmpty = true;
            mc.GO.GetComponent<MapCell>().NewMap();
        }
    }

    public void ClearPatch()
    {
        foreach (TORDATEC_Map_Cell mc in l_map)
        {
            mc.GO.GetComponent<MapCell>().ClearPatch();
        }
    }

    public List<int> GetPath(int startID, int finishID)
    {
        float startTime = Time.time;

        open_list = new List<TORDATEC_Map_Cell>();
        close_list = new List<TORDATEC_Map_Cell>();
        
        // Clears the previous search: step and p_step become -1 and all scores 0, so no parent
        // link from an earlier call survives.
        foreach (TORDATEC_Map_Cell mc in l_map)
        {
            mc.step = -1;
            mc.p_step = -1;
            mc.c_G = 0;
            mc.c_H = 0;
            mc.c_F = 0;
        }

        // A p_step of 0 on the start is the stop value for the path walk below; step -100 tags the
        // finish so CheckedCell can recognise it.
        l_map[startID].p_step = 0;
        l_map[startID].c_F = 0;
        l_map[finishID].step = -100;

        open_list.Add(l_map[startID]);
        
        // Each pass closes the open cell with the lowest c_F; the loop ends when the open list
        // empties, which CheckedCell forces by clearing it when the finish is reached, or after
        // 100 expansions.
        for (int i = 0; open_list.Count > 0 && i < 100; i++)
        {
            int minPath = GetMinPathID();
            
            CheckedNeighbor(open_list[minPath].ID, startID, finishID);
        }
        
        List<int> lintpatch = new List<int>();
        // When the finish is reached it is the last entry of close_list, so the walk starts there;
        // otherwise it starts at the last cell expanded. Each parent is added until a p_step of 0
        // is met, so the list runs from the end back towards the start. close_list is not empty
        // here because the first pass always closes the start.
        int temppath = close_list[close_list.Count - 1].p_step;

        lintpatch.Add(close_list[close_list.Count - 1].ID);
        while (temppath != 0)
        {
            lintpatch.Add(l_map[temppath].ID);
            temppath = l_map[temppath].p_step;
        }
        return lintpatch;
    }

    private void CheckedNeighbor(int ID, int startID, int finishID)
    {
        // Moving the cell from open to closed before scanning its neighbours keeps CheckedCell
        // from considering it again.
        open_list.Remove(l_map[ID]);
        close_list.Add(l_map[ID]);
        
        CheckedCell(ID, startID, finishID);
    }

    private void CheckedCell (int ID, int startID, int finishID)
    {
        // Scans the whole map for the eight grid neighbours of ID that are passable and not yet
        // closed; each one is either new, the finish, or already open.
        foreach (TORDATEC_Map_Cell mc in l_map)
        {
            if (GetNeighborSide(mc, ID)
                && !close_list.Contains(mc)
                && mc.isEmpty)
            {
                if (!open_list.Contains(mc))
                {
                    // The finish is taken under the same step rule as ordinary cells below;
                    // clearing open_list ends the GetPath loop with the finish as the last closed
                    // cell.
                    if (mc.step == -100)
                    {
                        //Добавление финишной точки
                        if (Vector3.Distance(l_map[ID].position, l_map[mc.ID].position) < 1.2f){
                            open_list.Clear();
                            mc.p_step = ID;
                            close_list.Add(mc);
                            break;
                        }
                        else
                        {
                            List<int> neightborLast = GetNeighborList(ID);
                            List<int> neightborNew = GetNeighborList(mc.ID);
                            if (neightborLast.Count == 0)
                            {
                                open_list.Clear();
                                mc.p_step = ID;
                                close_list.Add(mc);
                                break;
                            }
                            else
                            {
                                bool is_true = true;
                                foreach (int i in neightborLast)
                                {
                                    if (neightborNew.Contains(i))
                                        is_true = false;
                                }
                                if (is_true)
                                {
                                    open_list.Clear();
                                    mc.p_step = ID;
                                    close_list.Add(mc);
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        mc.p_step = ID;
                        // c_G is the parent-chain length from the start and c_H the Manhattan
                        // distance to the finish, both times 10. Example: start (0,0), current
                        // cell reached by one diagonal step at (1,1), finish (4,2): c_G = 1 * 10
                        // (1.41 truncates to 1), c_H = (3 + 1) * 10 = 40, c_F = 50.
                        mc.c_G = GetBeckPatch(startID, mc.ID) * 10;
                        mc.c_H = GetFwdPatch(finishID, mc.ID) * 10;
                        mc.c_F = mc.c_G + mc.c_H;

                        // Straight steps have length 1 and pass the 1.2 test. Diagonals measure
                        // about 1.41 and are accepted only when the current cell has no blocked
                        // neighbour, or when none of its blocked neighbours is also a blocked
                        // neighbour of mc, so a route never cuts a corner past a wall.
                        if (Vector3.Distance(l_map[ID].position, l_map[mc.ID].position) < 1.2f){
                            open_list.Add(mc);
                        }
                        else
                        {
                            List<int> neightborLast = GetNeighborList(ID);
                            List<int> neightborNew = GetNeighborList(mc.ID);
                            if (neightborLast.Count == 0)
                            {
                                open_list.Add(mc);
                            }
                            else
                            {
                                bool is_true = true;
                                foreach (int i in neightborLast)
                                {
                                    if (neightborNew.Contains(i))
                                        is_true = false;
                                }
                                if (is_true)
                                {
                                    open_list.Add(mc);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // For a cell already open, newG is the truncated step length from the current
                    // cell plus the current cell's c_G; when the stored c_G is larger, only the
                    // parent link moves, while c_G and c_F keep their old values.
                    int oldG = mc.c_G;
                    int newG = GetBeckPatchOnePoint(ID, mc.ID) + l_map[ID].c_G;
                    if (oldG > newG) mc.p_step = ID;
                }
            }
        }
    }

    //Получения индекса в массиве open_list с минимальным F
    private int GetMinPathID()
    {
        // Because the comparison is <=, the last of several equal-scored cells wins. A cell
        // scoring above 1000000 is never chosen.
        TORDATEC_Map_Cell mc = new TORDATEC_Map_Cell();
        int last = 1000000;
        foreach (TORDATEC_Map_Cell dmc in open_list)
        {
            if (dmc.c_F <= last){
                mc = dmc;
                last = dmc.c_F;
            }
        }

        return open_list.IndexOf(mc);
    }

    //Passes to the finishing point
    private int GetFwdPatch(int finishID, int ID)
    {
        // Manhattan distance in grid steps: from (1,1) to (4,2) it is 3 + 1 = 4.
        Vector2 pos = l_map[finishID].position - l_map[ID].position;
        return (int)Mathf.Round(System.Math.Abs(pos.x) + System.Math.Abs(pos.y));
    }

    //Passes from the starting point to the next part
    private int GetBeckPatchOnePoint(int startID, int ID)
    {
        int lastPath = 0;
        // Measured between scene objects and truncated, so both a straight and a diagonal step
        // count as 1.
        lastPath = (int)Vector3.Distance(l_map[startID].GO.transform.position, l_map[ID].GO.transform.position);
        return lastPath;
    }

    //Passes from the initial point on the whole path
    private int GetBeckPatch(int startID, int ID)
    {
        int lastPath = 0;
        int tA = ID;

        // Sums truncated step lengths along p_step links from ID and ends only when the chain
        // reaches startID.
        while (tA != startID)
        {
            lastPath += (int)Vector3.Distance(l_map[tA].GO.transform.position, l_map[l_map[tA].p_step].GO.transform.position);
            tA = l_map[tA].p_step;
        }
        return lastPath;
    }
    
    //Проверка на соседство ячеек
    private bool GetNeighborSide(TORDATEC_Map_Cell mc, int ID)
    {
        // Matches the eight surrounding positions; a cell is never its own neighbour.
        if (mc.position == new Vector2(l_map[ID].position.x - 1f, l_map[ID].position.y)
                || mc.position == new Vector2(l_map[ID].position.x, l_map[ID].position.y - 1f)
                || mc.position == new Vector2(l_map[ID].position.x, l_map[ID].position.y + 1f)
                || mc.position == new Vector2(l_map[ID].position.x + 1f, l_map[ID].position.y)
                || mc.position == new Vector2(l_map[ID].position.x - 1f, l_map[ID].position.y - 1f)
                || mc.position == new Vector2(l_map[ID].position.x - 1f, l_map[ID].position.y + 1f)
                || mc.position == new Vector2(l_map[ID].position.x + 1f, l_map[ID].position.y - 1f)
                || mc.position == new Vector2(l_map[ID].position.x + 1f, l_map[ID].position.y + 1f))
        {
            return true;
        }
        return false;
    }

    private List<int> GetNeighborList(int ID)
    {
        //получение всех соседей ячейки ID
        List<int> intMC = new List<int>();
        foreach (TORDATEC_Map_Cell mc in l_map)
        {
            // Collects blocked neighbours; the corner rule in CheckedCell compares two of these
            // lists.
            if (GetNeighborSide(mc, ID) && !mc.isEmpty)
            {
                intMC.Add(mc.ID);
            }
        }
        return intMC;
    }

    //Получение соседней ячейки по ID
    public int GetNeighbor(int ID)
    {
        foreach (TORDATEC_Map_Cell mc in l_map)
        {
            // Returns the first passable neighbour in list order, which is the lowest ID; 0 when
            // there is none, which cannot be told apart from cell 0.
            if (GetNeighborSide(mc, ID) && mc.isEmpty)
            {
                return mc.ID;
            }
        }
        return 0;
    }

    //Получения случайной ячейки из соседий соседних ячеек
    public int GetNeighborExplo(int ID)
    {
        //получение всех соседийних ячеек ячейки ID
        List<int> intMC1 = new List<int>();
        foreach (TORDATEC_Map_Cell mc in l_map)
        {
            if (GetNeighborSide(mc, ID) && mc.isEmpty)
            {
                intMC1.Add(mc.ID);
            }
        }

        //получение всех соседийних ячеек ячеекй сосного круга
        List<int> intMC2 = new List<int>();
        foreach (int i in intMC1)
        {
            foreach (TORDATEC_Map_Cell mc in l_map)
            {
                // Gathers passable cells reached through a passable neighbour, so every candidate
                // lies within two steps; duplicates are skipped.
                if (GetNeighborSide(mc, i) && mc.isEmpty)
                {
                    if (!intMC2.Contains(mc.ID))
                        intMC2.Add(mc.ID);
                }
            }
        }

        //добавратьт саму ячейку для исключения попадания в тупиковые ячейки
        if (!intMC2.Contains(ID))
            intMC2.Add(ID);

        // The list always holds at least ID, and the integer Random.Range excludes its upper
        // bound, so the index is always valid.
        return intMC2[Random.Range(0, intMC2.Count)];
    }
}
}
