using Manager;
using Models;

/// <summary>
/// Farm rules on top of the farm config (FarmParserManager.Init fills the level tables) and the
/// player's farm (PlayerManager._PlayerFarm).
/// </summary>
public class FarmManager
{
	/// <summary>
	/// Credits (rm) and gold (bm) earned per hour, at farm level - 1.
	/// </summary>
	public static int[] farm_rm_add;
	public static int[] farm_bm_add;
	/// <summary>
	/// At level - 1: the price of reaching that level and the building codes it needs.
	/// </summary>
	public static int[] farm_lvl_cost;
	public static int[][] farm_lvl_build;
	/// <summary>
	/// Seconds the farm stays open to raids after a cash-out.
	/// </summary>
	public static int inside_time;
	
	/// <summary>
	/// A farm battle is fought by a squad of this many characters (pnl_Farm_Battle_Popup accepts
	/// with exactly three selected).
	/// </summary>
	private const int FARM_SQUAD = 3;
	
	/// <summary>
	/// Credits the farm can hold: warehouse_g of every building, once per built level.
	/// </summary>
	public static int GetStorageRM()
	{
		int result = 0;
		foreach(int id in FarmParserManager.farm_build_list.Keys)
			result += FarmParserManager.farm_build_list[id].warehouse_g * GetBuildCount(id);
		return result;
	}
	
	public static int GetStorageBM()
	{
		int result = 0;
		foreach(int id in FarmParserManager.farm_build_list.Keys)
			result += FarmParserManager.farm_build_list[id].warehouse_r * GetBuildCount(id);
		return result;
	}
	
	/// <summary>
	/// True while the countdown the server sends (farm_open_time) runs: the farm is open to
	/// raids and cannot be cashed out again.
	/// </summary>
	public static bool IsInsideEnable()
	{
		return PlayerManager._PlayerFarm.nextInsideTime > 0;
	}
	
	/// <summary>
	/// Starts the open-farm countdown on the client after a cash-out; the server's next
	/// farm_open_time replaces it.
	/// </summary>
	public static void SetNextInsideTime()
	{
		PlayerManager._PlayerFarm.nextInsideTime = inside_time;
	}
	
	public static string GenNextInsideTime()
	{
		return PlayerManager.GenNextInsideTime();
	}
	
	/// <summary>
	/// Cash-out opens the farm to raiders of its level band, so the player needs a squad of
	/// characters in the band numbered as the farm level.
	/// </summary>
	public static bool GetPlayerLvlForCashOutFarm()
	{
		return PlayerManager.GetSpecialDiapazoneChar(PlayerManager._PlayerFarm.farm_lvl).Count >= FARM_SQUAD;
	}
	
	/// <summary>
	/// As for cash-out, in the band of the next farm level.
	/// </summary>
	public static bool GetPlayerLvlForUpgardeFarm()
	{
		return PlayerManager.GetSpecialDiapazoneChar(PlayerManager._PlayerFarm.farm_lvl + 1).Count >= FARM_SQUAD;
	}
	
	/// <summary>
	/// Price of going from lvl to lvl + 1 (credits below level 4, gold from 4, as the callers
	/// check); 0 when the config has no next level.
	/// </summary>
	public static int GetFarmLevelCost(int lvl)
	{
		if(lvl < 1 || lvl >= farm_lvl_cost.Length) return 0;
		return farm_lvl_cost[lvl];
	}
	
	/// <summary>
	/// True when every building the config lists for level lvl is built; a level the config lacks
	/// cannot be reached.
	/// </summary>
	public static bool GetAllBuildingBuild(int lvl)
	{
		if(lvl < 1 || lvl > farm_lvl_build.Length) return false;
		foreach(int id in farm_lvl_build[lvl - 1])
			if(GetBuildCount(id) < 1) return false;
		return true;
	}
	
	/// <summary>
	/// The farm level whose soldier range holds chrLvl, the ranges of PlayerManager.SedDiapazonFromFarmLvl
	/// (1-5, 6-10, 11-15, 16-25, 26-40, 41-50); 0 above 50.
	/// </summary>
	public static int GetChrDiapazon(int chrLvl)
	{
		int[] top = { 5, 10, 15, 25, 40, 50 };
		for(int i = 0; i < top.Length; i++)
			if(chrLvl <= top[i]) return i + 1;
		return 0;
	}
	
	/// <summary>
	/// Built levels of a building code. The gate's first two levels are bought as code 6 and the
	/// next two as code 7 (pnl_Buy_Farm_Builds), so a gate of level 3 counts 2 of 6 and 1 of 7.
	/// </summary>
	private static int GetBuildCount(int id)
	{
		mdl_Farm f = PlayerManager._PlayerFarm;
		switch(id)
		{
		case 0: return f.farm_b_main;
		case 1: return f.farm_b_Out_1;
		case 11: return f.farm_b_Out_2;
		case 2: return f.farm_b_Out_Gate_1;
		case 22: return f.farm_b_Out_Gate_2;
		case 3: return f.farm_b_Angar;
		case 4: return f.farm_b_Tower;
		case 5: return f.farm_b_Wall;
		case 6: return (f.farm_b_Gate < 2) ? f.farm_b_Gate : 2;
		case 7: return (f.farm_b_Gate > 2) ? f.farm_b_Gate - 2 : 0;
		}
		return 0;
	}
}
