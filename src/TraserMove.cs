/*
 * Moves a projectile tracer each frame and, on a trigger hit, spawns blood or wall effect prefabs
 * and destroys itself. Init starts the motion and also destroys the tracer after one second if
 * nothing is hit.
 */
using UnityEngine;

public class TraserMove : MonoBehaviour
{
    public Vector3 target;//цель
    public int dmg = -1;
    public bool isStart; //старт

    GameObject bloodFx;//кровь от попадания в игрока
    GameObject wallFx;//попадания в стенку
    GameObject floorBlood;//кровительца под игройком

    void Awake()
    {
        // The effect prefabs are loaded once per tracer from Resources paths.
        bloodFx = (GameObject)Resources.Load("Pref/wp/BloodFx", typeof(GameObject));
        wallFx = (GameObject)Resources.Load("Pref/wp/WallFx", typeof(GameObject));
        floorBlood = (GameObject)Resources.Load("Pref/wp/FlorBlood", typeof(GameObject));
    }

    /// <summary>
    /// Инициализация
    /// </summary>
    /// <param name="t">T.</param>
    /// <param name="d">D.</param>
    public void Init(Vector3 t, int d)
    {
        target = t;
        dmg = d;
        // Motion starts only here; until then Update leaves the tracer still.
        isStart = true;

        //удаление трассера по таймауту
        Destroy(gameObject, 1f);
    }

    void OnTriggerEnter(Collider other)
    {
        // Player hits need positive damage, so the default of -1 lets tracers pass through
        // players; the floor decal is placed just above ground under the player.
        if (other.name == "Player" && dmg > 0)
        {
            Vector3 flr = new Vector3(other.transform.position.x, 0.02f, other.transform.position.z);
            Instantiate(bloodFx, transform.position, transform.rotation);
            Instantiate(floorBlood, flr, new Quaternion(0, 1, 1, 0));
            Destroy(gameObject);
        }
        else if (other.name == "buld" || other.name == "mapCell")
        {
            Instantiate(wallFx, transform.position, transform.rotation);
            Destroy(gameObject);
        }
    }

    //движение трассера
    void Update()
    {
        if (isStart)
        {
            // Moves one unit along the local backward axis each frame, not scaled by frame time.
            transform.Translate(-Vector3.forward);
        } 
    }
}
