using UnityEngine;

namespace TORDATEC {
public class TORDATEC_Map_Cell{
    public int ID; //ID ячейки сетки
    public GameObject GO; //ссылка на ячейку сетки на сцене
    public bool isEmpty; //проходная или нет
    public GameObject insideGO; //объект внутри ячейки
    public Vector2 position; //координаты ячейки
    /// <summary>
    /// step is -1 after a path reset and -100 on the finish cell; p_step holds the parent cell ID.
    /// </summary>
    public int step;
    public int p_step;
    public int c_G;
    public int c_H;
    public int c_F;
}
}
