/*
 * Drives one unit on a grid battle map. MoveToPoint stores a path of map cell ids and reverses it.
 * Update then calls Move every frame, which walks toward the last id and pops it on arrival. It
 * calls ServerInit.photonServer.EndMove when the path runs out, or StopMove if enemyDetected is
 * set on arrival. OnTriggerStay and Stop keep cellID and the occupied MapCell in sync. The shot
 * coroutines share one pattern: lock ControlManager.canShoot, turn toward the target, wait
 * weapon-specific times, apply effects, call EndMove, then unlock after two seconds. The animator
 * reads the IsMoved and isShoot flags, while path markers live in the shared
 * MapManager_v2.patchsideModel list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Models;
using ExitGames.Client.Photon;
using Manager;
using UnityEngine;
using System.Timers;
using Object = UnityEngine.Object;

public class playerMove : MonoBehaviour
{
    /// <summary>
    /// Remaining path as map cell ids, stored reversed, so the next cell is always the last
    /// element; Move and DeletePathPoint consume it from the end.
    /// </summary>
    private List<int> movePatch;
    private Animator animator;
    public int ID;
    /// <summary>
    /// While true, Update calls Move each frame; MoveToPoint sets it, and path completion or Stop
    /// clears it.
    /// </summary>
    public bool move = false;
    public bool startCord = false;
    public bool isDie = false;
    public LineRenderer lineRenderer;
    public Material lrMat;
    private GameObject animationPlayer;
    public bool isShoot = false;
    public mdl_Character chr;
    /// <summary>
    /// Drives the animator's is_move flag, which takes priority over is_shoot in Update; Move sets
    /// it on every stepping frame.
    /// </summary>
    public bool IsMoved;
    /// <summary>
    /// Id of the cell this unit occupies; OnTriggerStay and Stop update it together with
    /// CellColider.
    /// </summary>
    public int cellID;
    /// <summary>
    /// Collider of the occupied cell, used to free that MapCell when the unit leaves, stops
    /// elsewhere or dies.
    /// </summary>
    private Collider CellColider;
    /// <summary>
    /// False only while a path is in progress; the completion branch in Move requires false, so
    /// EndMove is sent once per path.
    /// </summary>
    public bool endPatch = true;
    /// <summary>
    /// Decremented once per cell reached while further cells remain on the path.
    /// </summary>
    public int newMoves = 12;
    public int shoot = 6;
    private Color color1 = Color.green;

    private GameObject exploFX;
    private GameObject shotFX;
    private GameObject ammoFx;
    public List<GameObject> choperCell;
    public GameObject choper;
    /// <summary>
    /// False for the duration of a rifle or helicopter shot sequence, and restored to true once its
    /// animation time has passed.
    /// </summary>
    public bool isWaitPastShoot = true;
    public GameObject patchGODir;
    public PlayerView pView;
    /// <summary>
    /// Checked each time a cell is reached; when true, Move calls StopMove instead of advancing.
    /// MoveToPoint and StopMove clear it.
    /// </summary>
    public bool enemyDetected = false;

    public Transform tr_spina;
    public Transform tr_ruka;

    public int weaponAnimationId = 0;

    public Transform glow;

    private GameObject bloodFx;
    private GameObject floorBlood;

    public TestIndicator ti;

    public ButtonWork2 button_w;

    private void OnEnable()
    {
        // Paired with the unsubscription in OnDisable, so only enabled units react to weapon
        // changes.
        BattleManager.ChangVeaponModel += SetWPAnimationEvent;
    }

    private void OnDisable()
    {
        BattleManager.ChangVeaponModel -= SetWPAnimationEvent;
    }

    /// <summary>
    /// Maps the currently held weapon name to the integer the animator uses to pick weapon poses.
    /// </summary>
    private void SetWPAnimationEvent(object sender, EventArgs e)
    {
        weaponAnimationId = AnimationConstant.GetWeaponAnimationId(pView.getCurentWp);
        animator.SetInteger("weapon_Id", weaponAnimationId);
    }

    // Use this for initialization
    private void Start()
    {
        // Start must run before any movement or shooting: the path lists, animator, view and
        // effect prefabs set up here are used by every other method.
        movePatch = new List<int>();
        choperCell = new List<GameObject>();
        animator = transform.FindChild("Man").GetComponent<Animator>();
        patchGODir = (GameObject)Resources.Load("Pref/patchDir", typeof(GameObject));
        exploFX = (GameObject)Resources.Load("Pref/Explosion07", typeof(GameObject));
        shotFX = (GameObject)Resources.Load("Pref/wp/WFXM_MF Spr RIFLE1", typeof(GameObject));
        ammoFx = (GameObject)Resources.Load("Pref/wp/traser", typeof(GameObject));
        choper = transform.FindChild("choperview").gameObject;

        animationPlayer = transform.FindChild("Man").gameObject;
        pView = GetComponent<PlayerView>();
        bloodFx = (GameObject)Resources.Load("Pref/wp/BloodFx", typeof(GameObject));
        floorBlood = (GameObject)Resources.Load("Pref/wp/FlorBlood", typeof(GameObject));
    }

    // Update is called once per frame
    private void Update()
    {
        if (move)
        {
            Move();
        }

        // Moving overrides shooting: when both flags are set, only is_move is raised.
        if (IsMoved)
        {
            animator.SetBool("is_move", true);
            animator.SetBool("is_shoot", false);
        }
        else if (isShoot)
        {
            animator.SetBool("is_move", false);
            animator.SetBool("is_shoot", true);
        }
        else
        {
            animator.SetBool("is_move", false);
            animator.SetBool("is_shoot", false);
        }
    }

    /// <summary>
    /// Keeps cell occupancy current. The first cell touched is only remembered. On entering a cell
    /// whose id differs from cellID, the previous cell is freed and the new one marked busy.
    /// Example: walking from cell 5 into cell 6 frees 5, marks 6 busy and sets cellID to 6.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if (other.tag == "mapCell")
        {
            if (CellColider == null)
            {
                CellColider = other;
            }

            if (cellID != other.GetComponent<MapCell>().id)
            {
                CellColider.GetComponent<MapCell>().SetFree();
                cellID = other.GetComponent<MapCell>().id;
                other.GetComponent<MapCell>().SetBusy();
                CellColider = other;
            }
        }
    }

    /// <summary>
    /// Advances one frame along movePatch; it does nothing while endPatch is true.
    /// </summary>
    private void Move()
    {
        // Path exhausted: stop animation and movement, tell the server, and set endPatch so this
        // branch cannot fire again next frame.
        if (movePatch.Count == 0 && endPatch == false)
        {
            IsMoved = false;
            move = false;
            ServerInit.photonServer.EndMove();
            endPatch = true;
            return;
        }

        if (startCord)
        {
            startCord = false;
        }

        if (endPatch == false)
        {
            // The next cell is the last element because MoveToPoint reversed the path.
            var targetPosition = TORDATEC.TORDATEC_Main.map_generator.l_map[movePatch[movePatch.Count - 1]].GO.transform;
            var dist = Vector3.Distance(targetPosition.position, transform.position);
            // Within 0.22 units the cell counts as reached. It is popped, and the unit still eases
            // toward the captured position. Because the Lerp factor is 3·deltaTime/dist, each step
            // covers about 3·deltaTime units, a speed near 3 units per second. Lerp clamps the
            // factor at 1, so at very small distances the unit snaps onto the cell.
            if (dist <= 0.22f)
            {
                // An enemy spotted on arrival halts the walk at this cell, before it is popped.
                if (enemyDetected)
                {
                    StopMove();

                    return;
                }

                DeletePathPoint();
              
                var rot = Quaternion.LookRotation(targetPosition.position - transform.position);
                transform.rotation = Quaternion.Lerp(transform.rotation, rot, Time.deltaTime * 8.0f);
                transform.position = Vector3.Lerp(transform.position, targetPosition.position, Time.deltaTime*3.0f/dist);
            }
            else
            {
                if (dist >= 0.2f)
                {
                    var rot = Quaternion.LookRotation(targetPosition.position - transform.position);
                    // Far from the cell: turn toward it at rate 8·deltaTime and move at the same
                    // constant speed. Example: dist 2 with deltaTime 0.02 gives a factor of 0.03,
                    // a 0.06-unit step.
                    transform.rotation = Quaternion.Lerp(transform.rotation, rot, Time.deltaTime * 8.0f);
                    transform.position = Vector3.Lerp(transform.position, targetPosition.position, Time.deltaTime*3.0f/dist);
                }
            }
            IsMoved = true;
        }
    }

    /// <summary>
    /// Reports the halt to the server with the index of the last remaining path element, this
    /// unit's ID and its current cell; it changes no local movement state.
    /// </summary>
    private void StopMove()
    {
        Debug.Log("isStop 1 ");
        enemyDetected = false;
        var endCell = movePatch.Count - 1;
        ServerInit.photonServer.StopMove(endCell, ID, cellID);
    }

    /// <summary>
    /// Ends movement and empties the path. If cID is another cell, the unit snaps to that cell's
    /// x/z and keeps its own height. It then frees the old cell, marks the new one busy and adopts
    /// its collider and id. If cID equals cellID, only the flags are reset.
    /// </summary>
    public void Stop(int cID)
    {
        Debug.Log("isStop 2 " + cID);
        IsMoved = false;
        move = false;
        endPatch = true;
        movePatch = new List<int>();
        if (cID != cellID)
        {
            var targetPosition = TORDATEC.TORDATEC_Main.map_generator.l_map[cID].GO.transform.position;
            transform.position = new Vector3(targetPosition.x, transform.position.y, targetPosition.z);
            if (CellColider != null)
            {
                CellColider.GetComponent<MapCell>().SetFree();
            }
            var newCell = TORDATEC.TORDATEC_Main.map_generator.l_map[cID].GO;
            newCell.GetComponent<MapCell>().SetBusy();
            CellColider = newCell.collider;
            cellID = cID;
        }
       
    }

    /// <summary>
    /// Pops the reached cell. newMoves drops only when cells remain afterwards. Example: a 3-cell
    /// path pops to 2, 1 and 0, so newMoves drops twice.
    /// </summary>
    void DeletePathPoint()
    {
        if (movePatch.Count > 0)
        {
            movePatch.Remove(movePatch[movePatch.Count - 1]);
        }
        if (movePatch.Count >= 1)
        {
            newMoves--;
        }
    }

    /// <summary>
    /// Aimed shot at another unit. Damage lands after the weapon's wind-up delay. Death is checked
    /// 0.2 s later, so hit effects and the log entry come first. The unit returns to idle after the
    /// weapon's shot animation time, and shooting unlocks two seconds after EndMove.
    /// </summary>
    public IEnumerator Shoot(GameObject target, int dmg, string sound)
    {
        ControlManager.canShoot = false;

        Quaternion angel = Quaternion.LookRotation(target.transform.position - transform.position);
        StartCoroutine(RotateToCell(angel));

        // Ammo display is refreshed only for characters belonging to the local player.
        if (chr._PlayerName == PlayerManager._PlayerData.name)
        {
            ButtonWork2 bw = pnl_Char_Panel.btnDic[chr.ch_ID].GetComponent<ButtonWork2>();
            bw.ReUpdateWeaponAmmo(chr.ch_ID, null);
        }

        isWaitPastShoot = false;
        isShoot = true;
        // Weapons carried on the back are moved to the hand for the shot and put back after the
        // animation time.
        if (AnimationConstant.IsSpina(pView.getCurentWp))
        {          
            pView.weapons[pView.getCurentWp].transform.parent = tr_ruka;
            StartCoroutine(MoveWeaponToHend(pView.weapons[pView.getCurentWp].transform));
        }
        yield return new WaitForSeconds(AnimationConstant.GetWaitingShoot(pView.getCurentWp));
        target.GetComponent<playerMove>().chr.curentLife -= dmg;

        //PointUp
        if (BattleManager.myTeam == target.GetComponent<playerMove>().chr.playerTeam)
        {
            // Damage numbers always show over own-team targets, and over enemies only while they
            // are visible.
            PointUpController.ShowPoint(target.transform.position, dmg, 1);
        }
        else
        {
            if (target.GetComponent<PlayerView>().isShowThis)
            {
                PointUpController.ShowPoint(target.transform.position, dmg, 1);
            }
        }

        string dmgText = string.Empty;
        // A zero or negative hit picks the no-damage message and spawns no blood.
        if (dmg <= 0)
        {
            dmgText = Utilit.Localizer.GetText("battle.set_no_dmg");
            
        }
        else
        {
            dmgText = Utilit.Localizer.GetText("battle.set_dmg");
            Vector3 blood = new Vector3(target.transform.position.x, 0.02f, target.transform.position.z);
            Instantiate(bloodFx, target.transform.position, target.transform.rotation);
            Instantiate(floorBlood, blood, new Quaternion(0, 1, 1, 0));
        }

        // The localized template carries %FROM%, %TO% and %DMG% placeholders, filled with the
        // shooter name, target name and damage.
        dmgText = dmgText.Replace("%FROM%", chr.ch_name);
        dmgText = dmgText.Replace("%TO%", target.GetComponent<playerMove>().chr.ch_name);
        dmgText = dmgText.Replace("%DMG%", dmg.ToString());

 		mdl_Battle_Chat mbc = new mdl_Battle_Chat(EN_Log_Type.EN_LOG_TYPE_BATTLE, dmgText, "b_log");		
		pnl_Battle_Chat.SetChat(mbc);
		
        SoundManager.PlaySound(sound);
        // The weapon named "hend" gets no muzzle flashes.
        if (pView.getCurentWp != "hend")
        {
            int shootCount = PlayerManager.GetCurentWeaponShootCount(ID);
            StartCoroutine(SetShootFX(shootCount, pView.weapons[pView.getCurentWp], target.transform.FindChild("Player").transform.position, dmg));
        }

        yield return new WaitForSeconds(0.2f);

        if (target.GetComponent<playerMove>().chr.curentLife <= 0)
        {
            SetDie(target);
        }

        yield return new WaitForSeconds(AnimationConstant.GetAnimationShotTime(pView.getCurentWp));
        if (AnimationConstant.IsSpina(pView.getCurentWp))
        {
            pView.weapons[pView.getCurentWp].transform.parent = tr_spina;
            StartCoroutine(MoveWeaponToSpina(pView.weapons[pView.getCurentWp].transform));
        }
        
        isShoot = false;
        isWaitPastShoot = true;

        ServerInit.photonServer.EndMove();

        yield return new WaitForSeconds(2f);
        ControlManager.canShoot = true;
    }

    /// <summary>
    /// Marks target dead and disables its collider and animator. Shadow and glow are scaled to
    /// zero, and the target's occupied cell is freed through its CellColider, which must be set.
    /// </summary>
    public void SetDie(GameObject target)
    {
        target.GetComponent<playerMove>().isDie = true;
        target.transform.FindChild("Player").collider.enabled = false;
        target.transform.FindChild("Man").GetComponent<Animator>().enabled = false;
        target.transform.FindChild("shadowPlane").gameObject.transform.localScale = new Vector3(0, 0, 0);
        target.transform.FindChild("glow").gameObject.transform.localScale = new Vector3(0, 0, 0);
        if (pView.hl_control != null)
        {
            pView.hl_control.status = 0;
        }
        target.GetComponent<playerMove>().CellColider.GetComponent<MapCell>().SetFree();
    }

    /// <summary>
    /// The caller's list becomes movePatch without a copy, so List.Reverse reorders the caller's
    /// list in place. Move begins on the next Update.
    /// </summary>
    public void MoveToPoint(List<int> patch)
    {
        HidePatch();
        ControlManager.HideCell();
        movePatch = patch;
        movePatch.Reverse();
        endPatch = false;
        startCord = true;
        move = true;
        enemyDetected = false;
    }

    /// <summary>
    /// After MoveToPoint's reversal, index 0 is the final destination, so this faces the end of the
    /// path; it needs a non-empty path.
    /// </summary>
    public void RotateToPath()
    {
        var targetPosition = TORDATEC.TORDATEC_Main.map_generator.l_map[movePatch[0]].GO.transform;
        Quaternion rot = Quaternion.LookRotation(targetPosition.position - transform.position);
        transform.rotation = rot;
    }

    /// <summary>
    /// Rebuilds the path preview. Every marker except the last is pointed at the following cell.
    /// The last one is set from the previous marker's rotation and the list count, if any markers
    /// exist. The marker for the first cell is destroyed afterwards, so patch must be non-empty.
    /// </summary>
    public void ViesPath(List<int> patch)
    {
        HidePatch();
        ControlManager.HideCell();       
        for (int i = 0; i < patch.Count; i++)
        {
            var tg = TORDATEC.TORDATEC_Main.map_generator.l_map[patch[i]].GO.transform;
            var lp = new Vector3(tg.position.x, tg.position.y + 0.1f, tg.position.z);
            var dir = (GameObject)Instantiate(patchGODir, tg.position, tg.rotation);
            dir.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);         
            if (i < patch.Count - 1)
            {               
                dir.GetComponent<PatchDirection>().Init(TORDATEC.TORDATEC_Main.map_generator.l_map[patch[i + 1]].GO.transform.position);
            }
            else if (MapManager_v2.patchsideModel.Count > 0)
            {
                dir.GetComponent<PatchDirection>().SInit(MapManager_v2.patchsideModel[MapManager_v2.patchsideModel.Count - 1].gameObject.transform.rotation, MapManager_v2.patchsideModel.Count);
            }
            MapManager_v2.patchsideModel.Add(dir);
        }         
        Destroy(MapManager_v2.patchsideModel[0].gameObject);
    }

    /// <summary>
    /// Destroys every preview marker and starts a fresh shared list.
    /// </summary>
    public void HidePatch()
    {
        foreach (var x in MapManager_v2.patchsideModel)
        {
            Destroy(x.gameObject);
        }
        MapManager_v2.patchsideModel = new List<GameObject>();
    }

    /// <summary>
    /// Area-weapon attack: plays the launch sound and explosion but applies no damage or death
    /// itself. Grenades are swapped to "hend" after the throw. EndMove waits an extra 0.5 s beyond
    /// the animation time.
    /// </summary>
    public IEnumerator ExplosionShoot(GameObject target, string sound)
    {
        ControlManager.canShoot = false;


        Quaternion angel = Quaternion.LookRotation(target.transform.position - transform.position);
        StartCoroutine(RotateToCell(angel));

        ButtonWork2 bw = new ButtonWork2();
        if (chr._PlayerName == PlayerManager._PlayerData.name)
        {
            bw = pnl_Char_Panel.btnDic[chr.ch_ID].GetComponent<ButtonWork2>();
        }

        isShoot = true;
        if (AnimationConstant.IsSpina(pView.getCurentWp))
        {            
            pView.weapons[pView.getCurentWp].transform.parent = tr_ruka;
            StartCoroutine(MoveWeaponToHend(pView.weapons[pView.getCurentWp].transform));
        }

        // The launch sound runs in parallel with its own per-weapon delay, set in SetStartSound.
        StartCoroutine(SetStartSound(pView.getCurentWp));
        yield return new WaitForSeconds(AnimationConstant.GetWaitingShoot(pView.getCurentWp));
       
        if (chr._PlayerName == PlayerManager._PlayerData.name)
        {
            bw.ReUpdateWeaponAmmo(chr.ch_ID, null);
        }
        
        // Hammer and Macheto produce no explosion effect.
        if (pView.getCurentWp != "Hammer" && pView.GetComponent<PlayerView>().getCurentWp != "Macheto")
        {
            Instantiate(exploFX, target.transform.localPosition, target.transform.localRotation);
        }
        SoundManager.PlaySound(sound);        
        isShoot = false;

        yield return new WaitForSeconds(AnimationConstant.GetAnimationShotTime(pView.getCurentWp));
        if (AnimationConstant.IsSpina(pView.getCurentWp))
        {
            pView.weapons[pView.getCurentWp].transform.parent = tr_spina;
            StartCoroutine(MoveWeaponToSpina(pView.weapons[pView.getCurentWp].transform));
        }
        if (pView.getCurentWp == "Grenade" || pView.getCurentWp == "F1")
        {
            BattleManager.SetWeaponGrnd("hend", ID);
        }
        yield return new WaitForSeconds(0.5f);
        ServerInit.photonServer.EndMove();
        yield return new WaitForSeconds(2f);
        ControlManager.canShoot = true;
    }

    /// <summary>
    /// Applies a hit to this unit rather than to a target. The chat entry appears at once. Blood,
    /// life loss, damage numbers and the death check follow after wait_time seconds.
    /// </summary>
    public IEnumerator MinusExplosion(int dmg, playerMove fr, float wait_time)
    {
        string dmgText = string.Empty;

		if (dmg <= 0)
        {
            dmgText = Utilit.Localizer.GetText("battle.set_no_dmg");            
        }
        else
        {
            dmgText = Utilit.Localizer.GetText("battle.set_dmg");
        }

		dmgText = dmgText.Replace("%FROM%", fr.chr.ch_name);
		dmgText = dmgText.Replace("%TO%", chr.ch_name);
		dmgText = dmgText.Replace("%DMG%", dmg.ToString());
        mdl_Battle_Chat mbc = new mdl_Battle_Chat(EN_Log_Type.EN_LOG_TYPE_BATTLE, dmgText, "b_log");
		pnl_Battle_Chat.SetChat(mbc);

		yield return new WaitForSeconds(wait_time);
        if (dmg > 0)
        {
            Vector3 blood = new Vector3(transform.position.x, 0.02f, transform.position.z);
            Instantiate(bloodFx, transform.position, transform.rotation);
            Instantiate(floorBlood, blood, new Quaternion(0, 1, 1, 0));
        }        
        chr.curentLife -= dmg;

        // PointUp

        if (BattleManager.myTeam == chr.playerTeam)
        {
            PointUpController.ShowPoint(transform.position, dmg, 1);
        }
        else
        {
            if (pView.isShowThis)
            {
                PointUpController.ShowPoint(transform.position, dmg, 1);
            }
        }

        if (chr.curentLife <= 0)
        {
            SetDie(gameObject);
        }            
    }

    /// <summary>
    /// Helicopter attack: shot effects and sound only, no damage, with muzzle flashes capped at 8.
    /// </summary>
    public IEnumerator ChoperShoot(GameObject target, string sound)
    {
        ControlManager.canShoot = false;   
        Quaternion angel = Quaternion.LookRotation(target.transform.position - transform.position);
        StartCoroutine(RotateToCell(angel));        

        isWaitPastShoot = false;
        isShoot = true;
        yield return new WaitForSeconds(AnimationConstant.GetWaitingShoot(pView.getCurentWp));

        SoundManager.PlaySound(sound);
        if (pView.getCurentWp != "hend")
        {
            int shootCount = PlayerManager.GetCurentWeaponShootCount(ID);
            if (shootCount > 8) { shootCount = 8;}
            StartCoroutine(SetShootFX(shootCount, pView.weapons[pView.getCurentWp], target.transform.position, 10));
        }

        yield return new WaitForSeconds(AnimationConstant.GetAnimationShotTime(pView.getCurentWp));

        isShoot = false;
        isWaitPastShoot = true;
        ServerInit.photonServer.EndMove();

        yield return new WaitForSeconds(2f);
        ControlManager.canShoot = true;
    }

    /// <summary>
    /// Spawns one muzzle flash per shot, 0.1 s apart, at the weapon's "splesh" child; weapons
    /// without that child get none. Example: shootCount 5 spans about half a second.
    /// </summary>
    public IEnumerator SetShootFX(int shootCount, GameObject weapon, Vector3 to, int dmg)
    {
        if (weapon.transform.FindChild("splesh"))
        {
            var dul = weapon.transform.FindChild("splesh").gameObject;

            for (int i = 0; i < shootCount; i++)
            {
                GameObject splesh = (GameObject)Instantiate(shotFX, dul.transform.position, dul.transform.rotation);
                splesh.transform.parent = dul.transform;
                splesh.transform.localScale = new Vector3(1f, 1f, 1f);
                splesh.transform.eulerAngles = new Vector3(0, 0, 0);
                yield return new WaitForSeconds(0.1f);
            }
        }
    }

    public void RotateToTarget(Vector3 target)
    {
        var rot = Quaternion.LookRotation(target - transform.position);
        transform.rotation = rot;
    }

    /// <summary>
    /// Returns a flat list of pairs, distance then ID, for each living unit in choperCell with a
    /// clear line to this unit. Distances are truncated: 3.8 becomes 3.
    /// </summary>
    public List<int> GetChoperTarget()
    {
        List<int> patch = new List<int>();
        Debug.Log("choper Cell Count - " + choperCell.Count);
        foreach (var c in choperCell)
        {        
            if (!c.GetComponent<playerMove>().isDie && IsCanShootChoper(cellID, c.GetComponent<playerMove>().cellID))
            {
                int dist = (int)Vector3.Distance(transform.position, c.transform.position);
                patch.Add(dist);
                patch.Add(c.GetComponent<playerMove>().ID);
                Debug.Log(dist + "   --    " + c.GetComponent<playerMove>().ID);
            }
        }
        return patch;
    }

    /// <summary>
    /// Casts a ray between points 2.5 units above both cells, against layer 8 only. Its length is
    /// the floored distance, so 7.9 casts 7 units. Returns true when nothing on that layer is hit.
    /// </summary>
    bool IsCanShootChoper(int p_iD, int e_iD)
    {
        GameObject player_cell = TORDATEC.TORDATEC_Main.map_generator.l_map[p_iD].GO;
        GameObject enemy_cell = TORDATEC.TORDATEC_Main.map_generator.l_map[e_iD].GO;
        
        Vector3 cell_p = new Vector3(player_cell.transform.position.x, player_cell.transform.position.y + 2.5f, player_cell.transform.position.z);
        Vector3 cell_e = new Vector3(enemy_cell.transform.position.x, enemy_cell.transform.position.y + 2.5f, enemy_cell.transform.position.z);
        float distance = Vector3.Distance(cell_p, cell_e);
        int danse = (int)Math.Floor(distance);
        int mask = 1<<8;

        Ray ray = new Ray(cell_p, cell_e - cell_p);
        if (!Physics.Raycast(ray, danse, mask))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Training variant: same distance/id pairs for targets with life left, with no line-of-sight
    /// test.
    /// </summary>
    public List<int> GetChoperTargetTrenning()
    {
        List<int> patch = new List<int>();

        foreach (var c in choperCell)
        {
            if (c.GetComponent<Training_Target>().t_life > 0)
            {
                int dist = (int)Vector3.Distance(transform.position, c.transform.position);
                patch.Add(dist);
                patch.Add(c.GetComponent<Training_Target>().t_id);
            }
        }
        return patch;
    }

    /// <summary>
    /// Eases the rotation over exactly 100 frames at rate 5·deltaTime, about 1.7 s at 60 fps,
    /// regardless of whether the angle has been reached.
    /// </summary>
    private IEnumerator RotateToCell(Quaternion angel)
    {
        for (int i = 0; i < 100; i++)
        {
            transform.rotation = Quaternion.Lerp(transform.rotation, angel, Time.deltaTime * 5f);
            yield return null;
        }
    }

    /// <summary>
    /// Applies the hand-held local pose for the four named weapons; any other weapon keeps its
    /// current local transform.
    /// </summary>
    private IEnumerator MoveWeaponToHend(Transform wp)
    {
        int i = 0;
        if (pView.getCurentWp == "M24")
        {
            wp.localPosition = AnimationConstant.M24_ruka_pos;
            wp.localRotation = Quaternion.Euler(AnimationConstant.M24_ruka_rot);
            yield return null;
        }
        else if (pView.getCurentWp == "Sniper Rifle")
        {
            wp.localPosition = AnimationConstant.SR_ruka_pos;
            wp.localRotation = Quaternion.Euler(AnimationConstant.SR_ruka_rot);
            yield return null;
        }
        else if (pView.getCurentWp == "RPG")
        {
            wp.localPosition = AnimationConstant.RPG_ruka_pos;
            wp.localRotation = Quaternion.Euler(AnimationConstant.RPG_ruka_rot);
            Debug.Log(pView.getCurentWp);
            yield return null;
        }
        else if (pView.getCurentWp == "SRNew")
        {
            wp.localPosition = AnimationConstant.SRNew_ruka_pos;
            wp.localRotation = Quaternion.Euler(AnimationConstant.SRNew_ruka_rot);
            Debug.Log(pView.getCurentWp);
            yield return null;
        }
    }

    /// <summary>
    /// Mirror of MoveWeaponToHend, applying the back-carried pose for the same four weapons.
    /// </summary>
    private IEnumerator MoveWeaponToSpina(Transform wp)
    {
        int i = 0;
        if (pView.getCurentWp == "M24")
        {
            wp.localPosition = AnimationConstant.M24_spina_pos;
            wp.localRotation = Quaternion.Euler(AnimationConstant.M24_spina_rot);
            yield return null;
        }
        else if (pView.getCurentWp == "Sniper Rifle")
        {
            wp.localPosition = AnimationConstant.SR_spina_pos;
            wp.localRotation = Quaternion.Euler(AnimationConstant.SR_spina_rot);
            yield return null;
        }
        else if (pView.getCurentWp == "RPG")
        {
            wp.localPosition = AnimationConstant.RPG_spina_pos;
            wp.localRotation = Quaternion.Euler(AnimationConstant.RPG_spina_rot);
            Debug.Log(pView.getCurentWp);
            yield return null;
        }
        else if (pView.getCurentWp == "SRNew")
        {
            wp.localPosition = AnimationConstant.SRNew_spina_pos;
            wp.localRotation = Quaternion.Euler(AnimationConstant.SRNew_spina_rot);
            Debug.Log(pView.getCurentWp);
            yield return null;
        }
    }

    /// <summary>
    /// Shot at a training target, aimed at the target's cell position. Damage numbers always show,
    /// and a target reduced to zero life is destroyed before the training end check runs.
    /// </summary>
    public IEnumerator ShootTraning(GameObject target, int dmg, string sound)
    {
        ControlManager.canShoot = false;

        Quaternion angel = Quaternion.LookRotation(TORDATEC.TORDATEC_Main.map_generator.l_map[target.GetComponent<Training_Target>().cellID].GO.transform.position - transform.position);

        StartCoroutine(RotateToCell(angel));

        if (chr._PlayerName == PlayerManager._PlayerData.name)
        {
            ButtonWork2 bw = pnl_Char_Panel.btnDic[chr.ch_ID].GetComponent<ButtonWork2>();
            bw.ReUpdateWeaponAmmo(chr.ch_ID, null);
        }

        isShoot = true;
        isWaitPastShoot = false;
        if (AnimationConstant.IsSpina(pView.getCurentWp))
        {            
            pView.weapons[pView.getCurentWp].transform.parent = tr_ruka;            
            StartCoroutine(MoveWeaponToHend(pView.weapons[pView.getCurentWp].transform));
        }
        yield return new WaitForSeconds(AnimationConstant.GetWaitingShoot(pView.getCurentWp));
        target.GetComponent<Training_Target>().t_life -= dmg;
        target.GetComponent<Training_Target>().SetForce();
        //PointUp
        PointUpController.ShowPoint(target.transform.position, dmg, 1);
        string dmgText = string.Empty;
        if (dmg <= 0)
        {
            dmgText = Utilit.Localizer.GetText("battle.set_no_dmg");            
        }
        else
        {
            dmgText = Utilit.Localizer.GetText("battle.set_dmg");
        }
        
        dmgText = dmgText.Replace("%FROM%", chr.ch_name);
        dmgText = dmgText.Replace("%TO%", target.name);
        dmgText = dmgText.Replace("%DMG%", dmg.ToString());

		mdl_Battle_Chat mbc = new mdl_Battle_Chat(EN_Log_Type.EN_LOG_TYPE_BATTLE, dmgText, "b_log");
		pnl_Battle_Chat.SetChat(mbc);

		SoundManager.PlaySound(sound);
        if (pView.getCurentWp != "hend")
        {
            int shootCount = PlayerManager.GetCurentWeaponShootCount(ID);
            StartCoroutine(SetShootFX(shootCount, pView.weapons[pView.getCurentWp], target.transform.position, dmg));
        }

        yield return new WaitForSeconds(0.2f);

        if (target.GetComponent<Training_Target>().t_life <= 0)
        {
            target.GetComponent<Training_Target>().DestroyTarget();
            BattleManager.CheckEndTrening();
        }

        yield return new WaitForSeconds(AnimationConstant.GetAnimationShotTime(pView.getCurentWp));
        isShoot = false;
        isWaitPastShoot = true;
        if (AnimationConstant.IsSpina(pView.getCurentWp))
        {
            pView.weapons[pView.getCurentWp].transform.parent = tr_spina;
            StartCoroutine(MoveWeaponToSpina(pView.weapons[pView.getCurentWp].transform));
        }

        ServerInit.photonServer.EndMove();

        yield return new WaitForSeconds(2f);
        ControlManager.canShoot = true;
    }

    /// <summary>
    /// Training counterpart of ExplosionShoot with the same timings, effects and grenade swap.
    /// </summary>
    public IEnumerator ExplosionShootTrening(GameObject target, string sound)
    {
        ControlManager.canShoot = false;
        Quaternion angel = Quaternion.LookRotation(target.transform.position - transform.position);
        StartCoroutine(RotateToCell(angel));

        ButtonWork2 bw = new ButtonWork2();
        if (chr._PlayerName == PlayerManager._PlayerData.name)
        {
            bw = pnl_Char_Panel.btnDic[chr.ch_ID].GetComponent<ButtonWork2>();
        }

        isShoot = true;
        if (AnimationConstant.IsSpina(pView.getCurentWp))
        {           
            pView.weapons[pView.getCurentWp].transform.parent = tr_ruka;
            StartCoroutine(MoveWeaponToHend(pView.weapons[pView.getCurentWp].transform));
        }

        StartCoroutine(SetStartSound(pView.getCurentWp));
        yield return new WaitForSeconds(AnimationConstant.GetWaitingShoot(pView.getCurentWp));

        if (chr._PlayerName == PlayerManager._PlayerData.name)
        {
            bw.ReUpdateWeaponAmmo(chr.ch_ID, null);
        }
        SoundManager.PlaySound(sound);
        if (pView.getCurentWp != "Hammer" && pView.GetComponent<PlayerView>().getCurentWp != "Macheto")
        {
            Instantiate(exploFX, target.transform.localPosition, target.transform.localRotation);
        }

        isShoot = false;

        yield return new WaitForSeconds(AnimationConstant.GetAnimationShotTime(pView.getCurentWp));
        if (AnimationConstant.IsSpina(pView.getCurentWp))
        {
            pView.weapons[pView.getCurentWp].transform.parent = tr_spina;
            StartCoroutine(MoveWeaponToSpina(pView.weapons[pView.getCurentWp].transform));
        }
        if (pView.getCurentWp == "Grenade" || pView.getCurentWp == "F1")
        {
            BattleManager.SetWeaponGrnd("hend", ID);
        }
        yield return new WaitForSeconds(0.5f);
        ServerInit.photonServer.EndMove();
        yield return new WaitForSeconds(2f);
        ControlManager.canShoot = true;
    }

    /// <summary>
    /// Waits a launcher-specific delay before the launch sound; other weapon names wait zero and
    /// play nothing.
    /// </summary>
    private IEnumerator SetStartSound(string name)
    {
        float wTime = 0f;
        string start_sound = string.Empty;
        if (name == "Grenade" || name == "F1")
        {
            wTime = 0.3f;
            start_sound = "GrenadeAll";
        }
        else if (name == "RPG")
        {
            wTime = 1.4f;
            start_sound = "Rocket_Launcher";
        }
        else if (name == "MLR" || name == "M79")
        {
            wTime = 0.8f;
            start_sound = "Subgrenade_Launcher";
        }
        yield return new WaitForSeconds(wTime);
        if (start_sound != string.Empty)
        {
            SoundManager.PlaySoundAll(start_sound);
        }
    }

    /// <summary>
    /// Training counterpart of ChoperShoot, likewise capping flashes at 8 and applying no damage.
    /// </summary>
    public IEnumerator ChoperShootTrening(GameObject target, string sound)
    {
        ControlManager.canShoot = false;
        Quaternion angel = Quaternion.LookRotation(target.transform.position - transform.position);
        StartCoroutine(RotateToCell(angel));
        isShoot = true;
        isWaitPastShoot = false;
        yield return new WaitForSeconds(AnimationConstant.GetWaitingShoot(pView.getCurentWp));

        SoundManager.PlaySound(sound);
        if (pView.getCurentWp != "hend")
        {
            int shootCount = PlayerManager.GetCurentWeaponShootCount(ID);
            if (shootCount > 8) { shootCount = 8; }
            StartCoroutine(SetShootFX(shootCount, pView.weapons[pView.getCurentWp], target.transform.position, 10));
        }

        yield return new WaitForSeconds(AnimationConstant.GetAnimationShotTime(pView.getCurentWp));

        isShoot = false;
        isWaitPastShoot = true;
        ServerInit.photonServer.EndMove();

        yield return new WaitForSeconds(2f);
        ControlManager.canShoot = true;
    }

    /// <summary>
    /// Load level from carried capacity against base capacity plus the skill bonus at the bought
    /// level. Returns 4 above 90 %, 3 above 70 %, 2 above 60 %, otherwise 0. Example: limit 100
    /// with load 75 gives 3, but load 60 gives 0 because the comparisons are strict.
    /// </summary>
    public int GetoOverload()
    {
        int cur_cap = PlayerManager.GetCurentCharCapacity(chr.ch_ID);

        int c_cap = chr.ch_sk_capacity + Utilit.SkillsConfigParser._skillsList["capacity"][chr.ch_skill_buy.skill_capacity_lvl].add;

        int pers = 0;
        if ((c_cap * 0.9f) < cur_cap)
        {
            return 4;
        }
        else if ((c_cap * 0.7f) < cur_cap)
        {
            return 3;
        }
        else if ((c_cap * 0.6f) < cur_cap)
        {            
                return 2;                        
        }
        return 0;        
    }
}
