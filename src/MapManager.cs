/*
 * Sets up a battle scene from the last Photon server response. Start parses a JSON array of
 * players from response parameter 4, spawns a model for each at its team's tagged spawn points,
 * and stores this component as batleManagers on ServerInit.photonServer. The local player, found
 * by matching the server's playerID, is tagged "Player" and becomes the camera target; every other
 * player is tagged "Enemy". Outgoing actions are serialized as GameActivity JSON and sent through
 * the same server object. Incoming player data updates p_life on matching mapPlayers entries.
 */
#define API_VER_6
using UnityEngine;
using System.Collections.Generic;
using Models;
using ExitGames.Client.Photon;
using Utilit;

public class MapManager : MonoBehaviour
{
	/// <summary>
	/// Team strings expected in each player's team field; GenerateMap and GetSide compare against
	/// them.
	/// </summary>
	public const string SIDE_RED = "s_red";
	public const string SIDE_BLUE = "s_blue";
	
	// Статусы активностей!!
	public const int ACT_MOVE = 1; // Двигаться на указанную клетку
	public const int ACT_SHOOT = 2; // Стрелять в данного игрока
	
	public GameObject player; // Наш префаб игрока (Один и тотже для все игроков)
	
	public GameObject enemy;
	public GameObject friends;
	
	public OperationResponse response;
	
	public GameObject[] blueTeeamTrg; //Куда ставится новый игрок
	public GameObject[] redTeeamTrg; //Куда ставится новый игрок
	
	public List<MapPlayer> mapPlayers; //Игроки
	
	public Camera camera;
	
	public bool canWalk = false; //Можно/Нельзя ходить
	
	//========================================//
	// мои данные! //
	//========================================//
	public GameObject myPlayer;
	public playerMove myPlayerScr;
	public float turnTime = 0;
	public bool allEndWalk = true;

	void Start()
	{
		mapPlayers = new List<MapPlayer>();
		
		// A team's slot n indexes these arrays, so each team needs at least as many tagged spawn
		// objects as players, or GetSide throws IndexOutOfRangeException.
		blueTeeamTrg = GameObject.FindGameObjectsWithTag("bluetr");
		redTeeamTrg = GameObject.FindGameObjectsWithTag("redtr");
		
		response = ServerInit.photonServer.lastResponse;
		
		// Parameter 4 carries the players' JSON array. It replaces the empty list made above and
		// must be parsed before GenerateMap, which iterates mapPlayers.
		mapPlayers = ResponseParser (response.Parameters [4].ToString ());
		GenerateMap ();
		ServerInit.photonServer.batleManagers = this;
	}

	void Update()
	{
	}
	
	/* ========================================
     * 
     * Расстановка игроков на карте
     * 
     * ======================================== */
	public void GenerateMap()
	{
		// The spawn slot is the player's index within that player's own team.
		int redCount = 0;
		int blueCount = 0;
		foreach(MapPlayer player in mapPlayers) {
			// Example: players in the order red, blue, red get slots 0, 0 and 1. A player on
			// neither team gets slot 0, and GetSide gives a new empty GameObject, so that model
			// spawns at the world origin.
			int slot = player.team == SIDE_RED ? redCount++ : (player.team == SIDE_BLUE ? blueCount++ : 0);
			if(player.id == ServerInit.photonServer.playerID){
				GameObject watshFrom = GetSide(player.team, slot);
				// All players are made from the same prefab; only the tags and component settings
				// applied afterwards tell the local player apart from the others.
				player.modelObject = (GameObject) Instantiate(this.player, watshFrom.transform.position, watshFrom.transform.rotation);
				player.modelObject.tag = "Player";
				myPlayer = player.modelObject;
				player.playerReciver = player.modelObject.GetComponent<playerMove>();
				myPlayerScr = player.playerReciver;
				
				camera.GetComponent<cameraTouchMove>().SetTarget(player.modelObject);
			} else if (player.id != ServerInit.photonServer.playerID){
				GameObject watshFrom = GetSide(player.team, slot);
				player.modelObject = (GameObject) Instantiate(this.player, watshFrom.transform.position, watshFrom.transform.rotation);
				player.modelObject.tag = "Enemy";
				player.modelObject.transform.FindChild("Player").collider.enabled = true;
				player.modelObject.transform.FindChild("Player").tag = "Enemy";
				player.modelObject.GetComponent<PlayerView>().isEnemy = true;
				player.playerReciver = player.modelObject.GetComponent<playerMove>();
			}
		}
	}
	
	/* ========================================
	 * 
	 * Создаем список MapPlayer из строки полученной с сервера
	 * 
	 * ======================================== */
	
	private List<MapPlayer> ResponseParser(string responseText)
	{
		List<MapPlayer> mapPlayers = new List<MapPlayer>();
		DRADELOR.JSON.JSONArray jsonArr = (DRADELOR.JSON.JSONArray) new DRADELOR.JSON.JSONParser (responseText).getValue ();
		for(int i=0; i<jsonArr.getLength(); i++)
		{
			DRADELOR.JSON.JSONObject jsonOb = jsonArr.getObject(i);
			MapPlayer mPlayer = new MapPlayer(jsonOb);
			mapPlayers.Add(mPlayer);
		}
		return mapPlayers;
	}
	
	private GameObject GetSide(string side, int pos)
	{
		// Any side other than the two team constants creates and returns a new empty GameObject in
		// the scene instead of a spawn point.
		if(side == SIDE_RED)
			return redTeeamTrg[pos];
		else
		if(side == SIDE_BLUE)
			return blueTeeamTrg[pos];
		
		return new GameObject();
	}
	
	public void SendActivity(int type, int cell)
	{
		// Здесь отправляем на сервак данные о нашей активности
		// тип, и номер ячейки соответственно типу в случае 2 это выстрел или попадание по клетке
		GameActivity ga_gameactivity = new GameActivity(type, cell, ServerInit.photonServer.playerID);
        
		// The activity is sent as JSON text under the "activity" key, and the sender's own
		// playerID is embedded in it.
		string gameActivityJson = ga_gameactivity.toJSON().ToString();
		
		ServerInit.photonServer.SendActivity("activity", gameActivityJson);
	}
	
	public void ActivityParser(string data)
	{
		DRADELOR.JSON.JSONObject messageObj = (DRADELOR.JSON.JSONObject) new DRADELOR.JSON.JSONParser (data).getValue();
		GameActivity ga_Message = new GameActivity(messageObj);
		if(ga_Message.activ == ACT_MOVE)
		{
			foreach(MapPlayer mp in mapPlayers)
			{
			}
		}
		else
		if(ga_Message.activ == ACT_SHOOT)
		{
			GameObject target = null;
			foreach(MapPlayer mp in mapPlayers) {
				// For shoot messages the cell field is compared against player ids; if several
				// players match, the last one wins.
				if(mp.id == ga_Message.cell) {
					target = mp.modelObject;
				}
			}
			foreach(MapPlayer mp in mapPlayers) {
			}
		}
	}
	
	public void EndTurn()
	{

	}
	
	public void ResetMovesPoint()
	{
		foreach(MapPlayer mp in mapPlayers)
		{
		}
	}
	
	public void SetMover(int pl)
	{
		// Records when the turn started. canWalk is only set to true here, and only when the mover
		// is the local player.
		turnTime = Time.time;
		if(pl == ServerInit.photonServer.playerID)
		{
			canWalk = true;
			camera.GetComponent<cameraTouchMove>().SetTarget(myPlayer);
		}
		
		foreach(MapPlayer mp in mapPlayers)
		{
		}
	}
	
	public void SetAllEndWalk()
	{
		allEndWalk = true;
	}
	
  	// Применяем спаршенные данные персонажей к объектам
	public void ApplayParsePlayerDate(string playerData)
	{
		// Parses the same JSON array format as ResponseParser but copies only p_life onto existing
		// entries. An id missing from mapPlayers makes GetMPtoID return null, and the assignment
		// then throws NullReferenceException.
		List<MapPlayer> mapPlayer = new List<MapPlayer>();
		DRADELOR.JSON.JSONArray jsonArr = (DRADELOR.JSON.JSONArray)  new DRADELOR.JSON.JSONParser (playerData).getValue ();
		for(int i=0; i<jsonArr.getLength(); i++)
		{
			DRADELOR.JSON.JSONObject jsonOb = jsonArr.getObject(i);
			MapPlayer mPlayer = new MapPlayer(jsonOb);
			mapPlayer.Add(mPlayer);
		}
		
		foreach(MapPlayer tempMapPlayer in mapPlayer) {
			MapPlayer mp = GetMPtoID(tempMapPlayer.id);
			mp.p_life = tempMapPlayer.p_life;
      	}
    }
	
	MapPlayer GetMPtoID(int id)
	{
		// Linear search by id that returns the first match, or null when none is found.
		foreach(MapPlayer mp in mapPlayers)
		{
			if(mp.id == id)
				return mp;
		}
		return null;
	}
}
