/*
 * Applies server battle messages to the local battle: room setup, turns, player activities, item
 * drops, healing, weapon changes, awards, chat and the room clock. Every member is static, so the
 * room data, map reference, award table, timer and flags are shared by all callers. A battle
 * starts with BattleDataParse, which resets the awards and run flag and raises CharsGameListLoad,
 * and StartTimer, which starts a one-second countdown of MainInterfase.roomTime. Turn, activity
 * and drop handlers forward to the MapManager_v2 instance in mm2, so mm2 must hold the map before
 * they run. EndBattle detaches and stops the timer.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DRADELOR.JSON;
using Models;
using Utilit;
namespace Manager
{
public class BattleManager
{
    public static int myTeam = -1;

    /// <summary>
    /// Replaced with an empty instance by Init and with a parsed one by BattleDataParse.
    /// </summary>
    public static Models.mdl_Game_Room_Data _GameRoomData;
    /// <summary>
    /// Dereferenced by every turn, activity, drop and training-check handler, so it must reference
    /// the map before battle messages arrive.
    /// </summary>
    public static MapManager_v2 mm2;
    /// <summary>
    /// Created anew in BattleDataParse; ParseAwards writes into it, so awards can only be stored
    /// after a battle has been parsed.
    /// </summary>
    public static Dictionary<int, mdl_Battle_Award> battleAwards;

    /// <summary>
    /// Created by StartTimer and detached and stopped in EndBattle, so EndBattle needs StartTimer
    /// to have run first.
    /// </summary>
    public static System.Timers.Timer tmr;
    /// <summary>
    /// Cleared at battle start and set by EndBattle only when the end type is "run".
    /// </summary>
    public static bool isRun;
    #region Handler's

    /// <summary>
    /// Raised with null sender and args once new room data has been parsed.
    /// </summary>
    public static event EventHandler CharsGameListLoad;

    public static event EventHandler EndTurnEvent;

    /// <summary>
    /// Raised with the boxed character id as sender, so handlers read the id from the sender
    /// argument.
    /// </summary>
    public static event EventHandler ChangVeaponModel;

    #endregion

    #region StartFunc's
    public static void Init()
    {
        _GameRoomData = new Models.mdl_Game_Room_Data();
    }
    /// <summary>
    /// Each call builds a new timer; with AutoReset true and a 1000 ms interval, SetRoomTime lowers
    /// roomTime by one every second, so 60 reaches 0 after about 60 ticks.
    /// </summary>
    public static void StartTimer(int roomTime)
    {
        MainInterfase.roomTime = roomTime;
        tmr = new System.Timers.Timer();
        tmr.Elapsed += new System.Timers.ElapsedEventHandler(SetRoomTime);
        tmr.AutoReset = true;
        tmr.Interval = 1000;
        // Elapsed of System.Timers.Timer fires on a thread-pool thread, not on Unity's main
        // thread.
        tmr.Start();
    }

    #endregion

    #region DataParsers

    /// <summary>
    /// Resets the award table and run flag before raising CharsGameListLoad, so listeners see a
    /// clean battle state.
    /// </summary>
    public static void BattleDataParse(string data)
    {
        JSONObject parseObj = (JSONObject)new JSONParser(data).getValue();
        _GameRoomData = new Models.mdl_Game_Room_Data(parseObj);
        battleAwards = new Dictionary<int, mdl_Battle_Award>();
        isRun = false;
        if (CharsGameListLoad != null)
        {
            CharsGameListLoad(null, null);
        }
    }

    public static void TryTurnPlayer(int chrID, int move)
    {
        mm2.SetNowTurn(chrID, move);
    }
    public static void TrySetPlayer(int chrID, int move)
    {
        IndicatorController.HideInfo();
        mm2.SetTurn(chrID, move);
    }

    /// <summary>
    /// произодит парсинг данных о действиях игроков и отправляет их в дальнейшую обработку
    /// </summary>
    /// <param name="move">сколько ходов перед действием</param>
    /// <param name="data">че за действие и все остальное</param>
    public static void TryParseActivityData(int move, string data)
    {
        // The "target" field picks the branch: "p" goes to the regular map handlers and any other
        // value goes to the training variants for shoot, explo and choper, while move and show
        // share one handler in both branches. An unknown activ value does nothing.
        JSONObject parseObj = (JSONObject)new JSONParser(data).getValue();
        mdl_activity activ = new mdl_activity(parseObj);
        if (activ.target == "p")
        {
            if (activ.activ == "move")
            {
                mm2.Move(activ);
            }
            else if (activ.activ == "shoot")
            {
                mm2.Shoot(activ);
            }
            else if (activ.activ == "explo")
            {
                mm2.Explo(activ);
            }
            else if (activ.activ == "choper")
            {
                mm2.Choper(activ);
            }
            else if (activ.activ == "show")
            {
                mm2.Show(activ);
            }
        }
        else
        {
            if (activ.activ == "shoot")
            {
                mm2.ShootTraning(activ);
            }
            else if (activ.activ == "move")
            {
                mm2.Move(activ);
            }
            else if (activ.activ == "explo")
            {
                mm2.ExploTraning(activ);
            }
            else if (activ.activ == "choper")
            {
                mm2.ChoperTraning(activ);
            }
            else if (activ.activ == "show")
            {
                mm2.Show(activ);
            }
        }
        // Runs after every activity, matched or not, so the special-action mode is always cleared.
        ControlManager.isSpecial = false;
    }

    public static void AllEndTurn(int id, int moves)
    {
        // Only records the remaining moves on that character's playerMove; no map state changes.
        MapManager_v2.objList[id].GetComponent<playerMove>().newMoves = moves;
    }

    /// <summary>
    /// вход у меня ход = да/нет
    /// </summary>
    /// <param name="turn">нет/да</param>
    /// <param name="moves">сколько ходов осталось</param>
    public static void SetNextTurn(int turn, int moves)
    {
        // The view is recalculated first for any turn value; values other than 1 and 2 do nothing
        // else.
        MapManager_v2.RecalculateViev();
        if (turn == 1)
        {
            mm2.allEndWalk = true;
            ControlManager.player.GetComponent<playerMove>().newMoves = moves;
        }
        else if (turn == 2)
        {
            // Turn 2 also hides the path and selected cell, blocks walking and raises
            // EndTurnEvent, while turn 1 only sets allEndWalk and the moves.
            ControlManager.player.GetComponent<playerMove>().newMoves = moves;
            ControlManager.player.GetComponent<playerMove>().HidePatch();
            ControlManager.HideCell();
            mm2.allEndWalk = true;
            mm2.canWalk = false;

            if (EndTurnEvent != null)
            {
                EndTurnEvent(null, null);
            }

        }
    }
    #endregion

    #region DroperMethods's	

    /// <summary>
    /// The three overloads send the same key layout through SendDrop: key 1 is the character id,
    /// keys 2 and 3 are JSON item lists, and key 4 is a mode of 0, 1 or 2. Mode 1 adds key 5 with
    /// the drop id, and mode 2 sends only key 3.
    /// </summary>
    public static void SendDropItems(List<mdl_Inventory_Item> outItem, List<mdl_Inventory_Item> inv, int charId)
    {
        string jsonOut = PlayerManager.InvevtoryOtheToJSON(outItem);
        string jsonIn = PlayerManager.InvevtoryOtheToJSON(inv);

        Dictionary<byte, object> sendData = new Dictionary<byte, object>();
        sendData.Add(1, (int)charId);
        sendData.Add(2, (string)jsonOut);
        sendData.Add(3, (string)jsonIn);
        sendData.Add(4, (int)0); // Обмен и выброс для игроков

        ServerInit.photonServer.SendDrop(sendData);
    }

    public static void SendDropItems(List<mdl_Inventory_Item> outItem, List<mdl_Inventory_Item> inItem, int charId, int dropId)
    {
        string jsonOut = PlayerManager.InvevtoryOtheToJSON(outItem);
        string jsonIn = PlayerManager.InvevtoryOtheToJSON(inItem);

        Dictionary<byte, object> sendData = new Dictionary<byte, object>();
        sendData.Add(1, (int)charId);
        sendData.Add(2, (string)jsonOut);
        sendData.Add(3, (string)jsonIn);
        sendData.Add(4, 1);
        sendData.Add(5, dropId);

        ServerInit.photonServer.SendDrop(sendData);
    }

    public static void SendDropItems(List<mdl_Inventory_Item> allPlayerItems, int charId)
    {
        string json = PlayerManager.InvevtoryOtheToJSON(allPlayerItems);

        Dictionary<byte, object> sendData = new Dictionary<byte, object>();
        sendData.Add(1, charId);
        sendData.Add(3, json);
        sendData.Add(4, 2);

        ServerInit.photonServer.SendDrop(sendData);
    }

    public static void TrySetDrop(int moves, int charId, string data, int dropID)
    {
        mm2.Drop(charId, data, dropID);
    }

    public static void TrySetDropOut(int moves, int charId, string data, int dropID)
    {
        mm2.DropTo(charId, data, dropID);
    }

    #endregion

    #region Awards
    /// <summary>
    /// Upserts by award ID, so a later award with the same ID replaces the earlier one.
    /// </summary>
    public static void ParseAwards(string data)
    {
        mdl_Battle_Award award = new mdl_Battle_Award(data);
        if (!battleAwards.ContainsKey(award.ID))
        {
            battleAwards.Add(award.ID, award);
        }
        else
        {
            battleAwards[award.ID] = award;
        }
    }

    #endregion
    /// <summary>
    /// Конец битвы
    /// </summary>
    /// <param name="tp"></param>
    public static void EndBattle(string tp)
    {
        // Any value other than "run" leaves isRun as it was, false after BattleDataParse.
        if (tp == "run")
        {
            isRun = true;
        }
        pnl_Battle_Chat.text.text = string.Empty;
        MainInterfase.exit_battle = true;
        ControlManager.mInterfase.ShowAward();
        // Detaching before stopping means a tick that is already queued cannot lower roomTime
        // through this handler again.
        tmr.Elapsed -= new System.Timers.ElapsedEventHandler(SetRoomTime);
        tmr.Stop();
        Debug.Log("EndBattle");
    }
    /// <summary>
    /// Аптечка
    /// </summary>
    /// <param name="moves"></param>
    /// <param name="life"></param>
    /// <param name="charId"></param>
    /// <param name="item"></param>
    public static void TryMedic(int moves, int life, int charId, int item)
    {
        playerMove pm = MapManager_v2.objList[charId].GetComponent<playerMove>();
        // Healing is capped at ch_sk_life plus the skill bonus for the character's life level.
        // Example: curentLife 80, life 30, ch_sk_life 100 and bonus 0 gives 110 > 100, so life
        // becomes 100, yet the popup still shows the raw 30.
        if (pm.chr.curentLife + life > pm.chr.ch_sk_life + SkillsConfigParser._skillsList["life"][pm.chr.ch_skill_buy.skill_life_lvl].add)
        {
            pm.chr.curentLife = pm.chr.ch_sk_life + SkillsConfigParser._skillsList["life"][pm.chr.ch_skill_buy.skill_life_lvl].add;
            if (MapManager_v2.objList[charId].GetComponent<PlayerView>().isShowThis)
            {
                PointUpController.ShowPoint(MapManager_v2.objList[charId].transform.position, life, 2);
            }
        }
        else
        {
            pm.chr.curentLife += life;
            if (MapManager_v2.objList[charId].GetComponent<PlayerView>().isShowThis)
            {
                PointUpController.ShowPoint(MapManager_v2.objList[charId].transform.position, life, 2);
            }
        }
        // Moves are only updated when the healed character's name matches the local player's name.
        if (pm.chr._PlayerName == PlayerManager._PlayerData.name)
        {
            pm.newMoves = moves;
        }
    }

    /// <summary>
    /// Смена оружия
    /// </summary>
    /// <param name="wpName"></param>
    /// <param name="charId"></param>
    /// <param name="armor"></param>
    public static void SetWeapon(string wpName, int charId, string armor,bool isShoot)
    {
        // During a shot, a current weapon of "F1" or "Grenade" blocks the whole change, armor
        // included.
        if (isShoot && (MapManager_v2.objList[charId].GetComponent<PlayerView>().getCurentWp == "F1" || MapManager_v2.objList[charId].GetComponent<PlayerView>().getCurentWp == "Grenade"))
        {
            return;
        }
        MapManager_v2.objList[charId].GetComponent<PlayerView>().getCurentWp = wpName;
        MapManager_v2.objList[charId].GetComponent<PlayerView>().getCurrentArmor = armor;
        if (ChangVeaponModel != null)
        {
            ChangVeaponModel(charId, null);
        }
    }

    /// <summary>
    /// Смена гранаты на поле
    /// </summary>
    /// <param name="wpName"></param>
    /// <param name="charId"></param>
    public static void SetWeaponGrnd(string wpName, int charId)
    {
        // Changes only the weapon; armor and the shot guard of SetWeapon are not applied.
        MapManager_v2.objList[charId].GetComponent<PlayerView>().getCurentWp  = wpName;
        if (ChangVeaponModel != null)
        {
            ChangVeaponModel(charId, null);
        }
    }

    public static void SetRoomTime(System.Object source, System.Timers.ElapsedEventArgs e)
    {
        MainInterfase.roomTime -= 1;
    }

    public static void UpdateRoomTime(int roomTime)
    {
        MainInterfase.roomTime = roomTime;
    }

    public static void UpdateRoomTurnTime(int roomTime)
    {
        MainInterfase.turnTime = roomTime;
        // The redraw is called directly with null arguments after the new turn time is stored.
        MainInterfase.ReUpdatePTime(null, null);
    }

    public static void CheckEndTrening()
    {
        // Any target with t_life above 0 keeps isWin false; an empty target_list leaves it true,
        // so EndTrening is sent.
        bool isWin = true;
        foreach (GameObject g in mm2.target_list)
        {
            if (g.GetComponent<Training_Target>().t_life > 0)
            {
                isWin = false;
            }
        }
        if (isWin)
        {
            ServerInit.photonServer.EndTrening();
        }

    }

	public static void SetBattleChatMsg(int t, string n, string m)
	{
		mdl_Battle_Chat bChat = new mdl_Battle_Chat(t ,m, n);
		pnl_Battle_Chat.SetChat(bChat);
	}

	public static void StopMove(int p_id,int move, int c_id)
	{
		// Moves are set before Stop is called, so Stop sees the updated count.
		MapManager_v2.objList[p_id].GetComponent<playerMove>().newMoves = move;
		MapManager_v2.objList[p_id].GetComponent<playerMove>().Stop(c_id);
	}
}
}
