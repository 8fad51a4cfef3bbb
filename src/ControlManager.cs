/*
 * Turns mouse clicks on a turn-based tactical map into actions for the character currently under
 * control, and sends each action to ServerInit.photonServer as an mdl_activity serialized to JSON.
 * Each frame, Update casts a ray from the main camera and tries the hit in a fixed order: first as
 * a move target, then as a shot target, then as one of the player's own characters to switch to,
 * and last as a drop box. In mark mode it sends a map mark instead. Moves and shots at enemies
 * take two clicks: the first click stores a pending destination in fendPoint or a selected enemy
 * in check_char_to_shoot, and a second click on the same thing, or the MOVE_TO or SHOOT_TO button,
 * sends the action. Most state is static and shared by the static button handlers and the instance
 * Update, so Init and SetPlayer must run before Update reads mapManager and player. After any
 * action is sent, mapManager.allEndWalk is set false, which closes Update's main input branch for
 * as long as it stays false.
 */
using UnityEngine;
using TORDATEC;
using System.Collections.Generic;

/// <summary>
/// Unity component that handles map input in Update. Its static entry points can be called without
/// a reference to the instance, and they share the static fields below with Update.
/// </summary>
public class ControlManager : MonoBehaviour
{
    /// <summary>
    /// Character whose input is being handled, set by SetPlayer. Nearly every path reads it, so it
    /// must be set before Update runs.
    /// </summary>
    public static GameObject player;
    /// <summary>
    /// GUI camera found by name in Awake. Update casts a second ray through it and ignores a map
    /// click whenever that ray hits any collider, so clicks on GUI colliders never reach the map.
    /// </summary>
    public GameObject GCamera;
    /// <summary>
    /// Prefab loaded in Init and placed on the targeted cell when the sniper "show" action is
    /// built.
    /// </summary>
    private static GameObject scope;
    /// <summary>
    /// Ground plane whose tint alpha follows the brightness setting in SaveSettingEvent.
    /// </summary>
    private static GameObject game_pane;
    /// <summary>
    /// The character's current cell, refreshed at the start of every frame that passes the main
    /// gate and used as the pathfinding start.
    /// </summary>
    private int fstartPoint = -1;
    /// <summary>
    /// Pending move destination from the first click on a cell; -1 means none. A second click on
    /// the same cell, or MOVE_TO, sends the move and resets it to -1.
    /// </summary>
    private static int fendPoint = -1;
    //варибельки для вертолёта
    private static bool rotatChoper = false;
    /// <summary>
    /// Cell the choper is aimed at, compared with the cell under the next click to decide between
    /// firing and re-aiming.
    /// </summary>
    private static int rotatID = -1;
    //-----------------------
    public static MapManager_v2 mapManager;
    public static MainInterfase mInterfase;
    /// <summary>
    /// Path from the last move click, already trimmed by SortPath. MOVE_TO sends a copy of it, so
    /// it has to match the current fendPoint.
    /// </summary>
    public static List<int> last_sorted_list;
    /// <summary>
    /// ID of the enemy selected by a first click; -1 means none. A later click on that same enemy,
    /// or SHOOT_TO, fires. HideCell clears it.
    /// </summary>
    public static int check_char_to_shoot = -1;
    /// <summary>
    /// Special sniper mode. It lets the shot branch accept a hit with any tag, including plain
    /// cells, and it turns gun shots with the listed weapons into a "show" action. Building a
    /// "show" clears it.
    /// </summary>
    public static bool isSpecial = false;
    /// <summary>
    /// Mark mode, toggled by Mark. While it is true, Update only sends map marks.
    /// </summary>
    public static bool isMark = false;
    /// <summary>
    /// Tracks whether the range radius is shown, so Radius knows which way to toggle.
    /// </summary>
    public static bool isRadius = false;
    /// <summary>
    /// Raycast hit saved when an enemy is first clicked. SHOOT_TO re-checks it and fires at it
    /// without needing a second map click.
    /// </summary>
    public static RaycastHit last_hit;
    /// <summary>
    /// Gate for the whole shot branch of Update. Init and SetPlayer set it true.
    /// </summary>
    public static bool canShoot = true;
    /// <summary>
    /// Screen position at mouse down. A move fires only when mouse up happens less than 5 pixels
    /// from it, so a drag that ends over a cell is not taken as a click.
    /// </summary>
    static Vector3 clic_pos = Vector3.zero;

    void OnEnable()
    {
        // Subscribes to the settings save event so a brightness change reaches the ground plane.
        // OnDisable removes the same handler; this works because delegates to the same static
        // method compare equal.
        Manager.SettingManager.setSaveEvent += new System.Action<int>(SaveSettingEvent);
    }
    void OnDisable()
    {
        Manager.SettingManager.setSaveEvent -= new System.Action<int>(SaveSettingEvent);
    }
    void Awake()
    {
        // Scene objects are looked up by name, so objects named "GUICamera", "Plane" and "FX" need
        // to exist when this component wakes.
        GCamera = GameObject.Find("GUICamera").gameObject;
        game_pane = GameObject.Find("Plane").gameObject;
        GameObject FX = GameObject.Find("FX").gameObject;

        // The "FX" object starts switched off.
        if (FX != null) { FX.SetActive(false); }
        // Starts empty so that MOVE_TO has a list to copy even before any move click.
        last_sorted_list = new List<int>();
    }

    //инициализация
    public static void Init(MapManager_v2 mMng)
    {
        // Resets every input mode, so a new map starts in plain move and shoot mode. It then
        // stores the map manager and loads the scope prefab from Resources. Update dereferences
        // mapManager every frame, so this call must come before the component's first Update.
        isRadius = false;
        isSpecial = false;
        canShoot = true;
        isMark = false;
        mapManager = mMng;
        scope = (GameObject)Resources.Load("Pref/showScope", typeof(GameObject));
    }
    public static void Interfase(MainInterfase ife)
    {
        // Stores the interface that Update uses to open the item list of a drop box in reach.
        mInterfase = ife;
    }
    public static void SetPlayer(GameObject pl)
    {
        // Switches input to the given character. If that character is already dead, the server
        // move is ended at once. Shooting is re-enabled for the newly set character.
        player = pl;

        //фикс застревания при смерти своего игрока
        if (pl.GetComponent<playerMove>().isDie)
        {
            ServerInit.photonServer.EndMove();
        }

        canShoot = true;
    }
    public static void PlayerMove(int startCell, int finishCell, GameObject movePlayer, List<int> sortPatch)
    {
        // Only the path argument is used; startCell and finishCell are not read, and the movement
        // itself is done by the character's MoveToPoint.
        movePlayer.GetComponent<playerMove>().MoveToPoint(sortPatch);
    }
    public static void SaveSettingEvent(int obj)
    {
        Color ccc;
        //LIGHT
        ccc = game_pane.renderer.material.GetColor("_TintColor");
        // Sets the plane's shared tint to a fixed green, with alpha taken from the current
        // brightness setting. The event argument and the color read into ccc are not used.
        game_pane.renderer.sharedMaterial.SetColor("_TintColor", new Color(0f, 0.5f, 0f, Manager.SettingManager.Curent_Brightness));
    }
    //на кнопу MOVE_TO
    public static void MOVE_TO()
    {
        // Button handler that confirms the pending move. It sends only when the character still
        // has move points and a first click left a destination in fendPoint. The destination sent
        // is the last cell of the stored, trimmed path, which can be nearer than the cell that was
        // clicked.
        List<int> c_list = new List<int>(last_sorted_list);
        if (player.GetComponent<playerMove>().newMoves>0 && fendPoint!=-1)
        {

            mdl_activity mac = new mdl_activity("move", c_list[c_list.Count - 1], player.GetComponent<playerMove>().ID, c_list);
            // In the training scene every action is tagged with target "t".
            if (Application.loadedLevelName == "TrenningZone") { mac.target = "t"; }
            ServerInit.photonServer.TryMakeMove(mac.toJSON().ToString());
            mapManager.allEndWalk = false;
            fendPoint = -1;
            // Status 0 resets the character's button_w. Update sets it to 1 while a move is
            // pending and to 2 after an enemy is selected.
            player.GetComponent<playerMove>().button_w.status = 0;
        }
    }
    //на кнопку SHOOT_TO
    public static void SHOOT_TO()
    {
        // Button handler that fires at the enemy selected earlier. It requires that last_hit is
        // still an enemy, that its ID still equals check_char_to_shoot, and that CanShoot passes,
        // which also fills currDistance with the floored distance.
        int currDistance = 0;
        if (last_hit.collider.tag == "EnemyMdl" && check_char_to_shoot == last_hit.collider.transform.parent.GetComponent<playerMove>().ID && CanShoot(last_hit.collider.transform.parent.gameObject, ref currDistance))
        {
            playerMove player_move = player.GetComponent<playerMove>();
            string hitTag = last_hit.collider.tag;
            string weaponType = Manager.PlayerManager.GetCurentWeaponType(player_move.chr.ch_ID);
            // Character panel button for this character ID, which holds its ammo data.
            ButtonWork2 prefab_bw2 = pnl_Char_Panel.btnDic[player_move.chr.ch_ID].GetComponent<ButtonWork2>();

            // A shot goes out only if the remaining points cover the weapon's turn cost; otherwise
            // floating text 3 appears over the player. Example: a cost of 2 with 1 point left
            // shows the text and sends nothing.
            if (player_move.newMoves >= Manager.PlayerManager.GetCurentTurnCount(player_move.chr.ch_ID))
            {
                Debug.Log(player_move.newMoves + " " + Manager.PlayerManager.GetCurentTurnCount(player_move.chr.ch_ID));
                // Gun types send "shoot" with the payload [ammo id, distance]; a target 3.7 units
                // away gives [ammoId1, 3].
                if (weaponType == "machine_gun" || weaponType == "hend" || weaponType == "shoot_gun")
                {
                    mdl_activity mac = new mdl_activity();
                    player_move.HidePatch();
                    List<int> lo = new List<int>();
                    lo.Add(prefab_bw2.ammoId1); lo.Add(currDistance);
                    mac = new mdl_activity("shoot", player_move.ID, last_hit.collider.transform.parent.GetComponent<playerMove>().ID, lo);
                    mac.sound = Manager.PlayerManager.GetCurentWeaponSound(player_move.chr.ch_ID);
                    ServerInit.photonServer.TryMakeShoot(mac.toJSON().ToString());
                    mapManager.allEndWalk = false;
                    // Any sent shot also cancels a choper aim and hides its cone.
                    rotatChoper = false;
                    player_move.transform.FindChild("choperview").renderer.enabled = false;

                }
                else if (weaponType == "explosion")
                {
                    player_move.HidePatch();
                    List<int> ls = new List<int>();
                    int exploCell = -1;
                    // hitTag always equals "EnemyMdl" here, because the check above required it.
                    if (hitTag == "EnemyMdl")
                    {
                        // Except with Hammer and Macheto, the blast is placed on the neighbour
                        // cell that GetNeighborExplo picks for the enemy, then moved by GetWall to
                        // the first blocker in the line. Hammer and Macheto always use the
                        // player's own cell.
                        if (player.GetComponent<PlayerView>().getCurentWp != "Hammer" && player.GetComponent<PlayerView>().getCurentWp != "Macheto")
                        {
                            exploCell = TORDATEC_Main.map_generator.GetNeighborExplo(last_hit.collider.transform.parent.GetComponent<playerMove>().cellID);
                            exploCell = GetWall(exploCell);
                        }
                        else
                        {
                            exploCell = player.GetComponent<playerMove>().cellID;
                        }
                        
                        // The result is a flat list of pairs [distance, id, distance, id, ...] for
                        // every living character inside the weapon's radius.
                        ls = GetCurDemage(exploCell, player.GetComponent<PlayerView>().getCurentWp);
                    }
                    // For an "explo" action, the second argument is the blast cell rather than a
                    // character ID.
                    mdl_activity mac = new mdl_activity("explo", player_move.ID, exploCell, ls);
                    mac.sound = Manager.PlayerManager.GetCurentWeaponSound(player_move.chr.ch_ID);
                    if (Application.loadedLevelName == "TrenningZone") { mac.target = "t"; }
                    ServerInit.photonServer.TryMakeShoot(mac.toJSON().ToString());
                    mapManager.allEndWalk = false;
                    rotatChoper = false;
                    player_move.transform.FindChild("choperview").renderer.enabled = false;
                }
                else if (weaponType == "choper")
                {
                    // From this button, the choper fires only if Update has already aimed it at
                    // this enemy's cell; otherwise nothing is sent.
                    int tmpID = -1;
                    if (hitTag == "EnemyMdl")
                    {
                        tmpID = last_hit.collider.transform.parent.GetComponent<playerMove>().cellID;
                    }
                    if (rotatChoper && rotatID == tmpID)
                    {
                        player_move.HidePatch();
                        List<int> lo = new List<int>();
                        // Outside the training scene, the hit list comes from the character's
                        // choper cone; in the training scene it stays empty here.
                        if (hitTag != "training_target" && Application.loadedLevelName != "TrenningZone")
                        {
                            lo = player_move.GetChoperTarget();
                        }
                        mdl_activity mac = new mdl_activity("choper", player_move.ID, tmpID, lo);
                        mac.sound = Manager.PlayerManager.GetCurentWeaponSound(player_move.chr.ch_ID);
                        ServerInit.photonServer.TryMakeShoot(mac.toJSON().ToString());
                        mapManager.allEndWalk = false;
                        rotatChoper = false;
                        player_move.transform.FindChild("choperview").renderer.enabled = false;
                    }
                }
            }
            //очки стрельбы
            else if (player_move.newMoves < Manager.PlayerManager.GetCurentTurnCount(player_move.chr.ch_ID))
            {
                // Shown whenever the points are short of the weapon's turn cost.
                PointUpController.ShowOtheText(player.transform.position, 3);
            }
        }
    }

    //обработки нажатия клавиатуры мышкой :)
    void Update()
    {
        #region вглубь
        // The main branch runs only outside mark mode, with no UI under the cursor, while canWalk
        // is set, while no sent action is pending (allEndWalk), and while the player is alive.
        if (!isMark && !UICameraCheck.isUI && mapManager.canWalk && mapManager.allEndWalk && !player.GetComponent<playerMove>().isDie)
        {
            // Two rays from the cursor: one through the GUI camera to detect GUI colliders, and
            // one through the main camera for the map.
            Ray GUIray = GCamera.camera.ScreenPointToRay(Input.mousePosition);
            Ray Mapray = Camera.main.ScreenPointToRay(Input.mousePosition);
            fstartPoint = player.GetComponent<playerMove>().cellID;
            RaycastHit hit;
            // Mask for every layer except 8, the layer that CanShoot and GetWall treat as
            // blocking, so map clicks pass through those blockers.
            int my_mask = 1 << 8;
            my_mask = ~my_mask;
            // Set once a branch claims the hit, so the later branches in the same frame do not act
            // on it.
            bool handled = false;

            if (Input.GetMouseButtonDown(0)) { clic_pos = Input.mousePosition; }

            //обработка перехода
            if (!isMark && !isSpecial && Physics.Raycast(Mapray, out hit, Mathf.Infinity, my_mask))
            {
                // Walkable targets are an enabled cell, or an enemy that is hidden (neither
                // isShowThis nor isShowNow). Clicking a hidden enemy therefore behaves like
                // clicking its cell, not like a shot.
                if ((hit.collider.tag == "mapCell" && hit.collider.GetComponent<MapCell>().isEnable) ||
                    (hit.collider.tag == "EnemyMdl" && !hit.collider.transform.parent.GetComponent<PlayerView>().isShowThis && !hit.collider.transform.parent.GetComponent<PlayerView>().isShowNow))
                {
                    // Only when the GUI ray hits nothing does the map get the click.
                    if (!Physics.Raycast(GUIray))
                    {
                        playerMove player_move = player.GetComponent<playerMove>();
                        // A move reacts to mouse up, not mouse down, and only while the character
                        // is not already moving.
                        if (Input.GetMouseButtonUp(0) && !player_move.IsMoved && Vector3.Distance(clic_pos,Input.mousePosition) < 5)
                        {
                            int tmpEndPoint = -1;
                            bool hitChar=false;
                            if (hit.collider.tag == "mapCell")
                            {
                                tmpEndPoint = hit.collider.GetComponent<MapCell>().id;
                            }
                            else if (hit.collider.tag == "EnemyMdl")
                            {
                                tmpEndPoint = hit.collider.transform.parent.GetComponent<playerMove>().cellID;
                                // The enemy's cell is marked empty only for the GetPath call, so a
                                // route to it can be found, and it is marked occupied again right
                                // after.
                                TORDATEC_Main.map_generator.l_map[tmpEndPoint].isEmpty = true;
                                hitChar = true;
                            }
                            List<int> path = TORDATEC_Main.map_generator.GetPath(fstartPoint, tmpEndPoint);
                            if (hitChar) { TORDATEC_Main.map_generator.l_map[tmpEndPoint].isEmpty = false; }
                            // The path is trimmed to what this turn's points allow, shown as a
                            // preview, and stored for MOVE_TO.
                            List<int> sortPatch = SortPath(path, player);
                            player_move.ViesPath(sortPatch);
                            last_sorted_list = sortPatch;
                            // With no move points left, only the preview is shown and nothing
                            // becomes pending.
                            if (player.GetComponent<playerMove>().newMoves > 0)
                            {
                                // A second click on the same cell sends the move with the last
                                // cell of the trimmed path. A click on a different cell becomes
                                // the new pending destination. Example: click cell 12 gives
                                // fendPoint 12 and status 1; clicking 12 again sends the move and
                                // sets fendPoint back to -1.
                                if (fendPoint == tmpEndPoint)
                                {
                                    mdl_activity mac = new mdl_activity("move", sortPatch[sortPatch.Count - 1], player.GetComponent<playerMove>().ID, sortPatch);
                                    if (Application.loadedLevelName == "TrenningZone") { mac.target = "t"; }
                                    ServerInit.photonServer.TryMakeMove(mac.toJSON().ToString());
                                    mapManager.allEndWalk = false;
                                    fendPoint = -1;
                                    player.GetComponent<playerMove>().button_w.status = 0;
                                }
                                else
                                {
                                    player.GetComponent<playerMove>().button_w.status = 1;
                                    fendPoint = tmpEndPoint;
                                    TORDATEC_Main.map_generator.ClearPatch();
                                }
                            }
                        }
                        //для показа кольца вертолёта
                        rotatChoper = false;
                        // This runs on every frame the cursor rests on a walkable target, with or
                        // without a click, so passing over such a cell cancels a choper aim.
                        player_move.transform.FindChild("choperview").renderer.enabled = false;
                        //-----------------------------
                        handled = true;
                    }
                }
            }

            //обработка выстрела
            if (!handled && canShoot && !isMark && Physics.Raycast(Mapray, out hit, Mathf.Infinity, my_mask))
            {
                // In special mode any tag passes, so a plain map cell can be the target of the
                // sniper "show" action.
                if (hit.collider.tag == "EnemyMdl" || hit.collider.tag == "training_target" || isSpecial)
                {
                    string tag = hit.collider.tag;
                    playerMove player_move = player.GetComponent<playerMove>();
                    // A shot reacts to mouse down and needs the character to be idle and
                    // isWaitPastShoot to be true.
                    if (Input.GetMouseButtonDown(0) && !player_move.IsMoved && player_move.isWaitPastShoot)
                    {
                        // For cells and training targets the parent lookup is skipped; for any
                        // other tag the target's playerMove must not be dead.
                        if (hit.collider.tag == "mapCell" || hit.collider.tag == "training_target" || !hit.collider.transform.parent.GetComponent<playerMove>().isDie)
                        {
                            int currDistance = 0;
                            // Cells and training targets pass on range and line of sight alone. An
                            // enemy passes only if it is already selected, so the first click on
                            // an enemy falls through to the else branch that selects it.
                            if ((hit.collider.tag == "mapCell" && CanShoot(hit.collider.GetComponent<MapCell>().id, ref currDistance)) ||
                                (hit.collider.tag == "training_target" && CanShootTr(hit.collider.transform.gameObject, ref currDistance)) ||
                                (hit.collider.tag == "EnemyMdl" && check_char_to_shoot == hit.collider.transform.parent.GetComponent<playerMove>().ID && CanShoot(hit.collider.transform.parent.gameObject, ref currDistance)))
                            {
                                ButtonWork2 prefab_bw2 = pnl_Char_Panel.btnDic[player_move.chr.ch_ID].GetComponent<ButtonWork2>();

                                // ammoArray[0] must hold at least the weapon's ammo per shot.
                                // Example: 2 rounds left with 3 needed skips the shot and, if the
                                // points suffice, shows text 4.
                                if (prefab_bw2.ammoArray[0] >= Manager.PlayerManager.GetCurentWeaponAmmoShoot(player_move.chr.ch_ID))
                                {
                                    // When the points cover the turn cost, the normal shot runs
                                    // even in special mode. With fewer points, special mode falls
                                    // to its own branch below, which asks only for 3 points.
                                    if (player_move.newMoves >= Manager.PlayerManager.GetCurentTurnCount(player_move.chr.ch_ID))
                                    {
                                        string weaponType = Manager.PlayerManager.GetCurentWeaponType(player_move.chr.ch_ID);
                                        if (weaponType == "machine_gun" || weaponType == "hend" || weaponType == "shoot_gun")
                                        {
                                            mdl_activity mac = new mdl_activity();
                                            player_move.HidePatch();
                                            List<int> lo = new List<int>();
                                            lo.Add(prefab_bw2.ammoId1); lo.Add(currDistance);
                                            if (tag != "training_target")
                                            {
                                                // Without special mode the target here is an enemy,
                                                // because the tag test above leaves no other case.
                                                // In special mode, only the listed weapon names
                                                // build a "show"; other weapons shoot the enemy
                                                // normally.
                                                if (!isSpecial)
                                                {
                                                    mac = new mdl_activity("shoot", player_move.ID, hit.collider.transform.parent.GetComponent<playerMove>().ID, lo);
                                                    mac.sound = Manager.PlayerManager.GetCurentWeaponSound(player_move.chr.ch_ID);
                                                }
                                                else if (player.GetComponent<playerMove>().pView.getCurentWp == "M24" || player.GetComponent<playerMove>().pView.getCurentWp == "Sniper Rifle" || 
                                                    player.GetComponent<playerMove>().pView.getCurentWp == "M16" || player.GetComponent<playerMove>().pView.getCurentWp == "hkmp5" ||
                                                    player.GetComponent<playerMove>().pView.getCurentWp == "Scar" || player.GetComponent<playerMove>().pView.getCurentWp == "Crossbow" ||
                                                    player.GetComponent<playerMove>().pView.getCurentWp == "SRNew" || player.GetComponent<playerMove>().pView.getCurentWp == "SnipShot")
                                                {
                                                    if (tag == "mapCell")
                                                    {
                                                        // "show" action: GetViewChar lists the enemies near
                                                        // the cell that the player's view can see, a scope
                                                        // marker is placed on the cell at height 0.4, and
                                                        // special mode ends.
                                                        List<int> lo2 = GetViewChar(hit.collider.GetComponent<MapCell>().id);
                                                        Vector3 scopepos = hit.collider.GetComponent<MapCell>().transform.position;
                                                        scopepos = new Vector3(scopepos.x, 0.4f, scopepos.z);
                                                        Instantiate(scope, scopepos, new Quaternion(0,0,0,0));
                                                        mac = new mdl_activity("show", player_move.ID, hit.collider.GetComponent<MapCell>().id, lo2);
                                                        mac.sound = Manager.PlayerManager.GetCurentWeaponSound(player_move.chr.ch_ID);
                                                        if (Application.loadedLevelName == "TrenningZone") { mac.target = "t"; }
                                                        isSpecial = false;
                                                    }
                                                    else if (tag == "EnemyMdl")
                                                    {
                                                        // For an enemy, the same "show" is built on the cell
                                                        // the enemy stands on.
                                                        int enemyCell = hit.collider.transform.parent.GetComponent<playerMove>().cellID;
                                                        List<int> lo2 = GetViewChar(enemyCell);
                                                        Vector3 scopepos = TORDATEC_Main.map_generator.l_map[enemyCell].GO.transform.position;
                                                        scopepos = new Vector3(scopepos.x, 0.4f, scopepos.z);
                                                        Instantiate(scope, scopepos, new Quaternion(0, 0, 0, 0));
                                                        mac = new mdl_activity("show", player_move.ID, enemyCell, lo2);
                                                        mac.sound = Manager.PlayerManager.GetCurentWeaponSound(player_move.chr.ch_ID);
                                                        if (Application.loadedLevelName == "TrenningZone") { mac.target = "t"; }
                                                        isSpecial = false;
                                                    }
                                                }
                                                else
                                                {
                                                    mac = new mdl_activity("shoot", player_move.ID, hit.collider.transform.parent.GetComponent<playerMove>().ID, lo);
                                                    mac.sound = Manager.PlayerManager.GetCurentWeaponSound(player_move.chr.ch_ID);
                                                }

                                            }
                                            else
                                            {
                                                // Shots at training targets use the target's t_id
                                                // and target "t".
                                                mac = new mdl_activity("shoot", player_move.ID, hit.collider.transform.GetComponent<Training_Target>().t_id, lo);
                                                mac.target = "t"; mac.sound = Manager.PlayerManager.GetCurentWeaponSound(player_move.chr.ch_ID);
                                            }
                                            ServerInit.photonServer.TryMakeShoot(mac.toJSON().ToString());
                                            mapManager.allEndWalk = false;
                                            rotatChoper = false;
                                            player_move.transform.FindChild("choperview").renderer.enabled = false;
                                        }
                                        else if (weaponType == "explosion")
                                        {
                                            player_move.HidePatch();
                                            List<int> ls = new List<int>();
                                            int exploCell = -1;
                                            // The blast cell depends on the target: for an enemy
                                            // it is a neighbour of the enemy's cell, for a clicked
                                            // cell it is that cell, and for a training target it
                                            // is a neighbour of the target's cell. Each is then
                                            // passed through GetWall. Hammer and Macheto use the
                                            // player's own cell in all three cases.
                                            if (tag == "EnemyMdl")
                                            {
                                                if(player.GetComponent<PlayerView>().getCurentWp != "Hammer" && player.GetComponent<PlayerView>().getCurentWp != "Macheto")
                                                {
                                                    exploCell = TORDATEC_Main.map_generator.GetNeighborExplo(hit.collider.transform.parent.GetComponent<playerMove>().cellID);
                                                    exploCell = GetWall(exploCell);
                                                }
                                                else
                                                {
                                                    exploCell = player.GetComponent<playerMove>().cellID;
                                                }
                                                ls = GetCurDemage(exploCell, player.GetComponent<PlayerView>().getCurentWp);
                                            }
                                            else if (tag == "mapCell")
                                            {
                                                if (player.GetComponent<PlayerView>().getCurentWp != "Hammer" && player.GetComponent<PlayerView>().getCurentWp != "Macheto")
                                                {
                                                    exploCell = hit.collider.GetComponent<MapCell>().id;
                                                    exploCell = GetWall(exploCell);
                                                }
                                                else
                                                {
                                                    exploCell = player.GetComponent<playerMove>().cellID;
                                                }
                                                // In the training scene the damage list comes from
                                                // the training targets; elsewhere it comes from the
                                                // characters.
                                                if (Application.loadedLevelName == "TrenningZone")
                                                {
                                                    ls = GetCurDemageTarget(exploCell, player.GetComponent<PlayerView>().getCurentWp);
                                                }
                                                else
                                                {
                                                    ls = GetCurDemage(exploCell, player.GetComponent<PlayerView>().getCurentWp);
                                                }
                                            }
                                            else if (tag == "training_target")
                                            {
                                                if (player.GetComponent<PlayerView>().getCurentWp != "Hammer" && player.GetComponent<PlayerView>().getCurentWp != "Macheto")
                                                {
                                                    exploCell = TORDATEC_Main.map_generator.GetNeighborExplo(hit.collider.transform.GetComponent<Training_Target>().cellID);
                                                    exploCell = GetWall(exploCell);
                                                }
                                                else
                                                {
                                                    exploCell = player.GetComponent<playerMove>().cellID;
                                                }
                                                ls = GetCurDemageTarget(exploCell, player.GetComponent<PlayerView>().getCurentWp);
                                            }
                                            // ls holds [distance, id] pairs, with ids of
                                            // characters or of training targets depending on the
                                            // list used.
                                            mdl_activity mac = new mdl_activity("explo", player_move.ID, exploCell, ls);
                                            mac.sound = Manager.PlayerManager.GetCurentWeaponSound(player_move.chr.ch_ID);
                                            if (Application.loadedLevelName == "TrenningZone") { mac.target = "t"; }
                                            ServerInit.photonServer.TryMakeShoot(mac.toJSON().ToString());
                                            mapManager.allEndWalk = false;
                                            rotatChoper = false;
                                            player_move.transform.FindChild("choperview").renderer.enabled = false;
                                        }
                                        else if (weaponType == "choper")
                                        {
                                            // Cell the choper points at, taken from whatever was
                                            // clicked; it is compared with rotatID to tell an aim
                                            // from a fire.
                                            int tmpID = -1;
                                            if (tag == "EnemyMdl")
                                            {
                                                tmpID = hit.collider.transform.parent.GetComponent<playerMove>().cellID;
                                            }
                                            else if(tag == "mapCell")
                                            {
                                                tmpID = hit.collider.GetComponent<MapCell>().id;
                                            }
                                            else if (tag == "training_target")
                                            {
                                                tmpID = hit.collider.transform.GetComponent<Training_Target>().cellID;
                                            }
                                            //-----------------------------
                                            if (!rotatChoper)
                                            {
                                                // The first click only aims: it clears the path and
                                                // the cone cell list, turns the character toward the
                                                // target, records the cell, and shows the choperview
                                                // cone.
                                                player_move.HidePatch();
                                                player_move.choperCell = new List<GameObject>();
                                                if (tag == "EnemyMdl")
                                                {
                                                    player_move.RotateToTarget(hit.collider.transform.parent.gameObject.transform.position);
                                                }
                                                else if (tag == "mapCell")
                                                {
                                                    player_move.RotateToTarget(hit.collider.transform.position);
                                                }
                                                else if (tag == "training_target")
                                                {
                                                    player_move.RotateToTarget(TORDATEC_Main.map_generator.l_map[hit.collider.GetComponent<Training_Target>().cellID].GO.transform.position);
                                                }
                                                rotatID = tmpID;
                                                rotatChoper = true;
                                                int[] tmpfr = Manager.PlayerManager.GetCurentFireRangeChar(player.GetComponent<playerMove>().chr.ch_ID);
                                                // The cone is sized from the maximum fire range: a
                                                // range of 3 gives a scale of 30 and a localScale of
                                                // (30, 15, 10).
                                                int scale = (tmpfr[1]) * 10;
                                                player_move.transform.FindChild("choperview").transform.localScale = new Vector3(scale, (scale) / 2f, 10);
                                                player_move.transform.FindChild("choperview").renderer.enabled = true;

                                            }
                                            else if (rotatChoper && rotatID == tmpID)
                                            {
                                                // A second click on the aimed cell fires with the
                                                // hit list from GetChoperTarget, or from its
                                                // training variant when the target is a training
                                                // target or the scene is the training zone.
                                                player_move.HidePatch();
                                                List<int> lo = new List<int>();
                                                if (tag != "training_target" && Application.loadedLevelName != "TrenningZone")
                                                {
                                                    lo = player_move.GetChoperTarget();
                                                }
                                                else  //для тренировочной зоны
                                                {
                                                    lo = player_move.GetChoperTargetTrenning();
                                                }
                                                mdl_activity mac = new mdl_activity("choper", player_move.ID, tmpID, lo);
                                                mac.sound = Manager.PlayerManager.GetCurentWeaponSound(player_move.chr.ch_ID);
                                                if (Application.loadedLevelName == "TrenningZone") { mac.target = "t"; }
                                                ServerInit.photonServer.TryMakeShoot(mac.toJSON().ToString());
                                                mapManager.allEndWalk = false;
                                                rotatChoper = false;
                                                player_move.transform.FindChild("choperview").renderer.enabled = false;
                                            }
                                            else if (rotatChoper && rotatID != tmpID)
                                            {
                                                // A click on a different cell re-aims at that cell
                                                // without firing, rebuilding the cone the same way
                                                // as the first aim.
                                                player_move.choperCell = new List<GameObject>();
                                                player_move.HidePatch();
                                                if (tag == "EnemyMdl")
                                                {
                                                    player_move.RotateToTarget(hit.collider.transform.parent.gameObject.transform.position);
                                                }
                                                else if (tag == "mapCell")
                                                {
                                                    player_move.RotateToTarget(hit.collider.transform.position);
                                                }
                                                else if (tag == "training_target")
                                                {
                                                    player_move.RotateToTarget(TORDATEC_Main.map_generator.l_map[hit.collider.GetComponent<Training_Target>().cellID].GO.transform.position);
                                                }
                                                rotatID = tmpID;
                                                rotatChoper = true;
                                                int[] tmpfr = Manager.PlayerManager.GetCurentFireRangeChar(player.GetComponent<playerMove>().chr.ch_ID);
                                                int scale = (tmpfr[1]) * 10;
                                                player_move.transform.FindChild("choperview").transform.localScale = new Vector3(scale, (scale) / 2f, 10);
                                                player_move.transform.FindChild("choperview").renderer.enabled = true;

                                            }
                                        }
                                    }
                                    //очки стрельбы
                                    else if (!isSpecial && player_move.newMoves < Manager.PlayerManager.GetCurentTurnCount(player_move.chr.ch_ID))
                                    {
                                        PointUpController.ShowOtheText(player.transform.position, 3);
                                    }
                                    //для специального выстрела снайпера
                                    else if (isSpecial && player_move.newMoves >= 3)
                                    {
                                        // Special branch, reached when the points are below the
                                        // weapon cost but at least 3. Only gun types act, and only
                                        // listed weapons build a "show". Example: cost 4 with 3
                                        // points lands here, while 2 points shows text 3.
                                        string weaponType = Manager.PlayerManager.GetCurentWeaponType(player_move.chr.ch_ID);
                                        if (weaponType == "machine_gun" || weaponType == "hend" || weaponType == "shoot_gun")
                                        {
                                            player_move.HidePatch();
                                            List<int> lo = new List<int>();
                                            lo.Add(prefab_bw2.ammoId1); lo.Add(currDistance);
                                            mdl_activity mac = new mdl_activity();
                                            if (tag != "training_target" && isSpecial)
                                            {
                                                if (player.GetComponent<playerMove>().pView.getCurentWp == "M24" || player.GetComponent<playerMove>().pView.getCurentWp == "Sniper Rifle" ||
                                                    player.GetComponent<playerMove>().pView.getCurentWp == "M16" || player.GetComponent<playerMove>().pView.getCurentWp == "hkmp5" ||
                                                    player.GetComponent<playerMove>().pView.getCurentWp == "Scar" || player.GetComponent<playerMove>().pView.getCurentWp == "Crossbow" ||
                                                    player.GetComponent<playerMove>().pView.getCurentWp == "SRNew" || player.GetComponent<playerMove>().pView.getCurentWp == "SnipShot")
                                                {
                                                    if (tag == "mapCell")
                                                    {
                                                        List<int> lo2 = GetViewChar(hit.collider.GetComponent<MapCell>().id);
                                                        Vector3 scopepos = hit.collider.GetComponent<MapCell>().transform.position;
                                                        scopepos = new Vector3(scopepos.x, 0.4f, scopepos.z);
                                                        Instantiate(scope, scopepos, new Quaternion(0, 0, 0, 0));
                                                        mac = new mdl_activity("show", player_move.ID, hit.collider.GetComponent<MapCell>().id, lo2);
                                                        mac.sound = Manager.PlayerManager.GetCurentWeaponSound(player_move.chr.ch_ID);
                                                        if (Application.loadedLevelName == "TrenningZone") { mac.target = "t"; }
                                                        isSpecial = false;
                                                    }
                                                    else if (tag == "EnemyMdl")
                                                    {
                                                        int enemyCell = hit.collider.transform.parent.GetComponent<playerMove>().cellID;
                                                        List<int> lo2 = GetViewChar(enemyCell);
                                                        Vector3 scopepos = TORDATEC_Main.map_generator.l_map[enemyCell].GO.transform.position;
                                                        scopepos = new Vector3(scopepos.x, 0.4f, scopepos.z);
                                                        Instantiate(scope, scopepos, new Quaternion(0, 0, 0, 0));
                                                        mac = new mdl_activity("show", player_move.ID, enemyCell, lo2);
                                                        mac.sound = Manager.PlayerManager.GetCurentWeaponSound(player_move.chr.ch_ID);
                                                        if (Application.loadedLevelName == "TrenningZone") { mac.target = "t"; }
                                                        isSpecial = false;
                                                    }
                                                }
                                            }
                                            ServerInit.photonServer.TryMakeShoot(mac.toJSON().ToString());
                                            mapManager.allEndWalk = false;
                                            rotatChoper = false;

                                            player_move.transform.FindChild("choperview").renderer.enabled = false;
                                        }
                                    }
                                    //епть нету очков
                                    else if (isSpecial && player_move.newMoves < 3)
                                    {
                                        PointUpController.ShowOtheText(player.transform.position, 3);
                                    }
                                }
                                else if (player_move.newMoves >= Manager.PlayerManager.GetCurentTurnCount(player_move.chr.ch_ID) && prefab_bw2.ammoArray[0] < Manager.PlayerManager.GetCurentWeaponAmmoShoot(player_move.chr.ch_ID))
                                {
                                    // Text 4 appears when the points suffice but the ammo does
                                    // not.
                                    PointUpController.ShowOtheText(player.transform.position, 4);
                                }
                                // After any attempt on a target that passed the range check, the
                                // button status returns to 0.
                                player.GetComponent<playerMove>().button_w.status = 0;
                            }
                            else
                            {
                                // First click on an enemy that is not yet selected: the hit is
                                // saved for SHOOT_TO and IndicatorController is refreshed. The
                                // enemy becomes the selection only if CanShoot passes; when it is
                                // out of range, CanShoot shows text 5. The status becomes 2 either
                                // way.
                                if (hit.collider.tag == "EnemyMdl" && check_char_to_shoot != hit.collider.transform.parent.GetComponent<playerMove>().ID)
                                {
                                    last_hit = hit;
                                    currDistance = 0;
                                    IndicatorController.GetInfo();
                                    if (CanShoot(hit.collider.transform.parent.gameObject, ref currDistance)) { check_char_to_shoot = hit.collider.transform.parent.GetComponent<playerMove>().ID; }
                                    player.GetComponent<playerMove>().button_w.status = 2;
                                }
                            }
                        }
                    }
                    // The shot branch claims the frame whenever the tag matched, whether or not a
                    // click happened.
                    handled = true;
                }
            }

            //перемещение камеры на нового игрока
            if (!handled && !isMark && Physics.Raycast(Mapray, out hit, Mathf.Infinity, my_mask) && hit.collider.tag == "PlayerMdl")
            {
                // Clicking one of the player's own living characters while idle clears the button
                // status, the path preview and the enemy selection, then asks the server to give
                // control to that character with SetChar.
                if (Input.GetMouseButtonDown(0) && !player.GetComponent<playerMove>().IsMoved && !hit.collider.transform.parent.GetComponent<playerMove>().isDie)
                {
                    player.GetComponent<playerMove>().button_w.status = 0;
                    player.GetComponent<playerMove>().HidePatch();
                    HideCell();
                    ServerInit.photonServer.SetChar(hit.collider.transform.parent.GetComponent<playerMove>().ID);
                }
                //для показа кольца вертолёта
                rotatChoper = false;
                // Resting the cursor on one of the player's own characters also cancels a choper
                // aim.
                player.transform.FindChild("choperview").renderer.enabled = false;
                //-----------------------------
            }

            //обработка пикания дропа
            else if (!handled && !isMark && Physics.Raycast(Mapray, out hit, Mathf.Infinity, my_mask) && hit.collider.tag == "drop")
            {
                // A drop box opens only within 1.5 world units of the character, and it lists its
                // items for this character ID.
                if (Input.GetMouseButtonDown(0) && !player.GetComponent<playerMove>().IsMoved && Vector3.Distance(player.transform.position, hit.collider.transform.position) < 1.5f)
                {
                    player.GetComponent<playerMove>().button_w.status = 0;
                    mInterfase.ShowAllItemForDrop(player.GetComponent<playerMove>().chr.ch_ID, hit.collider.GetComponent<drop_box>().itemsList, hit.collider.GetComponent<drop_box>().id);
                }
                //для показа кольца вертолёта
                rotatChoper = false;
                player.transform.FindChild("choperview").renderer.enabled = false;
                //-----------------------------
            }
            #endregion
        }
        else if (isMark)
        {
            // Mark mode skips the turn, UI-flag and pending-action checks of the main branch. GUI
            // colliders still block it, and only a mouse-down over a cell or a character is
            // handled.
            Ray GUIray = GCamera.camera.ScreenPointToRay(Input.mousePosition);
            Ray Mapray = Camera.main.ScreenPointToRay(Input.mousePosition);

            RaycastHit hit;
            int my_mask = 1 << 8;
            my_mask = ~my_mask;

            if (Input.GetMouseButtonDown(0))
            {
                Debug.Log("HIT");
                //обработка нажатия
                if (isMark && Physics.Raycast(Mapray, out hit, Mathf.Infinity, my_mask))
                {
                    if (hit.collider.tag == "mapCell" || hit.collider.tag == "EnemyMdl" || hit.collider.tag=="PlayerMdl")
                    {
                        if (!Physics.Raycast(GUIray))
                        {
                            int id_cell = -1;
                            if (hit.collider.tag == "mapCell")
                            {
                                id_cell = hit.collider.GetComponent<MapCell>().id;
                            }
                            else if (hit.collider.tag == "EnemyMdl" || hit.collider.tag=="PlayerMdl")
                            {
                                // Characters are marked by the cell they stand on.
                                id_cell = hit.collider.transform.parent.GetComponent<playerMove>().cellID;
                            }
                            // The mark is sent for the cell id found above.
                            ServerInit.photonServer.SetMarkToMap(id_cell);
                        }
                    }
                }
            }
        }
        // The turn label is refreshed on every frame, outside both branches: green "turn_you" text
        // while canWalk is set, red "turn_not_you" otherwise.
        if (mapManager.canWalk)
        {
            MainInterfase.l_turn_now.color = new Color(0,1,0,1);
            MainInterfase.l_turn_now.text = Utilit.Localizer.GetText("global.turn_you");
        }
        else
        {
            MainInterfase.l_turn_now.color = new Color(1, 0, 0, 1);
            MainInterfase.l_turn_now.text = Utilit.Localizer.GetText("global.turn_not_you");
        }
    }

    static List<int> SortPath(List<int> path, GameObject t_player)
    {
        // Walks path from its last entry to its first and keeps at most newMoves + 1 entries,
        // mapping each through l_map to its ID. Example: a 6-entry path with newMoves 3 gives the
        // IDs of path[5], path[4], path[3] and path[2]; with newMoves 0 only the first of these is
        // kept. An empty path gives an empty list. Update and MOVE_TO send the last kept entry as
        // the destination.
        int curentStep = 0;
        List<int> newPath = new List<int>();
        for (int i = path.Count - 1; i > -1; i--)
        {
            if (curentStep < (t_player.GetComponent<playerMove>().newMoves) + 1)
            {
                newPath.Add(TORDATEC_Main.map_generator.l_map[path[i]].ID);
                curentStep++;
            }  
        }
        return newPath;
    }

    //коректное определение растояния
    public static bool CanShoot(GameObject ps, ref int dist)
    {
        // Measures from the player's cell to the target's cell, with both points raised 2.5 units.
        // It accepts distances in [min, max + 1) of the current fire range; with a range of {1,
        // 3}, 3.9 passes with dist 3 while 4.0 fails. It then casts a ray of length dist against
        // layer 8 only, and any hit there blocks the shot.
        GameObject plCell = TORDATEC_Main.map_generator.l_map[player.GetComponent<playerMove>().cellID].GO;
        GameObject psCell = TORDATEC_Main.map_generator.l_map[ps.GetComponent<playerMove>().cellID].GO;
        Vector3 plPos = new Vector3(plCell.transform.position.x, plCell.transform.position.y + 2.5f, plCell.transform.position.z);
        Vector3 psPos = new Vector3(psCell.transform.position.x, psCell.transform.position.y + 2.5f, psCell.transform.position.z);
        float dsPlPs = Vector3.Distance(plPos, psPos);

        int[] tmpfr = Manager.PlayerManager.GetCurentFireRangeChar(player.GetComponent<playerMove>().chr.ch_ID);
        int end = tmpfr[1] + 1;
        int start = tmpfr[0];

        if (dsPlPs >= start && dsPlPs < end)
        {
            // dist is written only when the range test passes; a false result from the range test
            // leaves the caller's value unchanged.
            dist = (int)System.Math.Floor(dsPlPs);
            
            int layer_mask = 1 << 8;
           // Ray normalizes its direction, so the ray length dist is in world units.
           Ray ray = new Ray(plPos, psPos - plPos);
            if (!Physics.Raycast(ray, dist, layer_mask))
            {
                return true;
            }
            else{
                return false;
            }
        }
        else
        {
            // Only the out-of-range case shows floating text, here text 5 at the target; a blocked
            // line returns false with no text.
            PointUpController.ShowOtheText(ps.transform.position, 5);
            return false;
        }
    }

    public  bool CanShoot(int ps, ref int dist)
    {
        // Same range and line test as the GameObject overload, aimed at a map cell id and without
        // floating text. Update uses it for clicks on plain cells.
        GameObject plCell = TORDATEC_Main.map_generator.l_map[player.GetComponent<playerMove>().cellID].GO;
        GameObject psCell = TORDATEC_Main.map_generator.l_map[ps].GO;
        Vector3 plPos = new Vector3(plCell.transform.position.x, plCell.transform.position.y + 2.5f, plCell.transform.position.z);
        Vector3 psPos = new Vector3(psCell.transform.position.x, psCell.transform.position.y + 2.5f, psCell.transform.position.z);
        float dsPlPs = Vector3.Distance(plPos, psPos);

        int[] tmpfr = Manager.PlayerManager.GetCurentFireRangeChar(player.GetComponent<playerMove>().chr.ch_ID);
        int end = tmpfr[1] + 1;
        int start = tmpfr[0];

        if (dsPlPs >= start && dsPlPs < end)
        {
            dist = (int)System.Math.Floor(dsPlPs);
            
            int layer_mask = 1 << 8;
            Ray ray = new Ray(plPos, psPos - plPos);
            if (!Physics.Raycast(ray, dist, layer_mask))
            {
                return true;
            }
            else{
                return false;
            }
        }
        else
        {
            return false;
        }
    }

    public bool CanShootTr(GameObject ps, ref int dist)
    {
        // Same test aimed at the cell stored in a training target.
        GameObject plCell = TORDATEC_Main.map_generator.l_map[player.GetComponent<playerMove>().cellID].GO;
        GameObject psCell = TORDATEC_Main.map_generator.l_map[ps.GetComponent<Training_Target>().cellID].GO;
        Vector3 plPos = new Vector3(plCell.transform.position.x, plCell.transform.position.y + 2.5f, plCell.transform.position.z);
        Vector3 psPos = new Vector3(psCell.transform.position.x, psCell.transform.position.y + 2.5f, psCell.transform.position.z);
        float dsPlPs = Vector3.Distance(plPos, psPos);

        int[] tmpfr = Manager.PlayerManager.GetCurentFireRangeChar(player.GetComponent<playerMove>().chr.ch_ID);
        int end = tmpfr[1] + 1;
        int start = tmpfr[0];

        if (dsPlPs >= start && dsPlPs < end)
        {
            dist = (int)System.Math.Floor(dsPlPs);

            int layer_mask = 1 << 8;
            Ray ray = new Ray(plPos, psPos - plPos);
            if (!Physics.Raycast(ray, dist, layer_mask))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
    }

    public static void Radius()
    {
        // Toggles the range radius display on the player's view and keeps isRadius in step with
        // it.
        if (isRadius)
        {
            player.GetComponent<PlayerView>().HideRadius();
            isRadius = false;
        }
        else
        {
            player.GetComponent<PlayerView>().ShowRadius();
            isRadius = true;
        }
    }

    static List<int> GetCurDemage(int cellID, string w_name)
    {
        // Collects [distance, id] pairs for all living characters in MapManager_v2.objList within
        // the weapon's radius of the blast cell. Distances are truncated to int, so for an RPG
        // (radius 4) a character 4.9 units away counts as 4 and is included, while one at 5.0 is
        // not. With Hammer, or with Macheto as the current weapon, the player's own character is
        // skipped.
        Vector3 exPos = TORDATEC_Main.map_generator.l_map[cellID].GO.transform.position;
        List<int> l = new List<int>();
        foreach (var ob in MapManager_v2.objList.Values)
        {
            int dist = (int)Vector3.Distance(exPos, ob.transform.position);
            if (dist <= GetExploRadius(w_name) && !ob.GetComponent<playerMove>().isDie)
            {
                if ((w_name == "Hammer" || player.GetComponent<PlayerView>().getCurentWp == "Macheto") && 
                    ob.GetComponent<playerMove>().ID == player.GetComponent<playerMove>().ID)
                {
                    continue;
                }
                l.Add(dist);
                l.Add(ob.GetComponent<playerMove>().ID);
            }
        }
        return l;
    }

    List<int> GetCurDemageTarget(int cellID, string w_name)
    {
        // Training version over mapManager.TargetList. It includes targets with t_life above 0 and
        // does not skip the player.
        Vector3 exPos = TORDATEC_Main.map_generator.l_map[cellID].GO.transform.position;
        List<int> l = new List<int>();
        foreach (var ob in mapManager.TargetList)
        {
            int dist = (int)Vector3.Distance(exPos, ob.transform.position);
            if (dist <= GetExploRadius(w_name) && ob.GetComponent<Training_Target>().t_life > 0)
            {
                l.Add(dist);
                l.Add(ob.GetComponent<Training_Target>().t_id);
            }
        }
        return l;
    }

    List<int> GetCurDemageTargetMolot(int cellID)
    {
        // Fixed radius of 2 over living characters, always leaving out the player's own character,
        // with the same pair layout.
        Vector3 exPos = TORDATEC_Main.map_generator.l_map[cellID].GO.transform.position;
        List<int> l = new List<int>();
        foreach (var ob in MapManager_v2.objList.Values)
        {
            int dist = (int)Vector3.Distance(exPos, ob.transform.position);
            if (dist <= 2 && !ob.GetComponent<playerMove>().isDie && ob.GetComponent<playerMove>().ID != player.GetComponent<playerMove>().ID)
            {
                l.Add(dist);
                l.Add(ob.GetComponent<playerMove>().ID);
            }
        }
        return l;
    }

    List<int> GetViewChar(int clickCell)
    {
        // Returns an empty list unless the clicked cell is within the maximum fire range + 1 of
        // the player's cell (inclusive). Otherwise it lists the IDs of living characters on other
        // teams whose cell lies within 4 units of the clicked cell and whose position passes the
        // player's IsCheckView.
        List<int> l = new List<int>();
        Vector3 cellPos = TORDATEC_Main.map_generator.l_map[clickCell].GO.transform.position;
        Vector3 charPos = TORDATEC_Main.map_generator.l_map[player.GetComponent<playerMove>().cellID].GO.transform.position;
        float char2cell = Vector3.Distance(cellPos, charPos);
        if (char2cell <= (Manager.PlayerManager.GetCurentFireRangeChar(player.GetComponent<playerMove>().chr.ch_ID)[1]) + 1)
        {
            foreach (var ob in MapManager_v2.objList.Values)
            {
                if (ob.GetComponent<playerMove>().chr.playerTeam != player.GetComponent<playerMove>().chr.playerTeam && !ob.GetComponent<playerMove>().isDie)
                {
                    Vector3 obPos = TORDATEC_Main.map_generator.l_map[ob.GetComponent<playerMove>().cellID].GO.transform.position;
                    float ob2cell = Vector3.Distance(cellPos, obPos);
                    Debug.Log("distance - " + ob2cell);
                    if (ob2cell <= 4 && player.GetComponent<playerMove>().pView.IsCheckView(obPos))
                    {
                        l.Add(ob.GetComponent<playerMove>().ID);
                    }
                }
            }
        }
        return l;
    }

    public static void HideCell()
    {
        // Clears the enemy selection, so the next click on an enemy selects it again instead of
        // firing.
        check_char_to_shoot = -1;
    }

    public static void Mark()
    {
        // Toggles mark mode, which switches Update between the main input branch and the mark
        // branch.
        if (isMark) { isMark = false; }
        else {isMark = true; }
    }

    static int GetExploRadius(string w_name)
    {
        // Radius in world units, compared with truncated distances. Unknown names give 0, which
        // keeps only objects less than 1 unit from the blast cell. The Macheto case is tested on
        // the player's current weapon, not on w_name.
        if (w_name == "RPG" || w_name == "Grenade" || w_name == "M79") { return 4; }
        else if (w_name == "F1" || w_name == "MLR") { return 3; }
        else if(w_name == "Hammer" || player.GetComponent<PlayerView>().getCurentWp == "Macheto") { return 2; }
        return 0;
    }

    static int GetWall(int dmgCell)
    {
        // Pulls a blast target back to the first blocker between the player and dmgCell. A ray of
        // floored length on layer 8 looks for the blocker; if it finds one, a second ray cast
        // straight down from the hit point on layer 9 finds the cell under it, and that MapCell id
        // is returned. If either ray misses, dmgCell is returned unchanged.
        GameObject playerCell = TORDATEC_Main.map_generator.l_map[player.GetComponent<playerMove>().cellID].GO;
        GameObject dmgCelll = TORDATEC_Main.map_generator.l_map[dmgCell].GO;
        Vector3 plPos = new Vector3(playerCell.transform.position.x, playerCell.transform.position.y + 2.5f, playerCell.transform.position.z);
        Vector3 psPos = new Vector3(dmgCelll.transform.position.x, dmgCelll.transform.position.y + 2.5f, dmgCelll.transform.position.z);
        float dist = Vector3.Distance(plPos, psPos);

        dist= (int)System.Math.Floor(dist);

        RaycastHit tmp_hit;
        int layer_mask = 1 << 8;
        Ray ray = new Ray(plPos, psPos - plPos);
        if (Physics.Raycast(ray, out tmp_hit, dist, layer_mask))
        {
            Debug.Log("no line");
            int exploLayer = 1 << 9;
            // The downward ray reuses the same length dist, so the cell under the blocker must lie
            // within that distance of the hit point.
            Ray tmpray = new Ray(tmp_hit.point, -Vector3.up);
            if (Physics.Raycast(tmpray, out tmp_hit, dist, exploLayer))
            {
                Debug.Log("no line");
                return tmp_hit.collider.GetComponent<MapCell>().id;
            }
            else
            {
                Debug.Log("line");
                return dmgCell;
            }
        }
        else
        {
            Debug.Log("line");
            return dmgCell;}
    }
}
