/*
 * Loads seven game configuration strings, reusing copies cached in PlayerPrefs when their stored
 * version matches the server's. SetVersion splits the comma-separated version list and starts a
 * chain that runs item, shop, local, skill, upgrade, farm, then premium. Each Get method either
 * takes the cached string and calls the next step, or asks the server for that config and stops.
 * The chain then resumes from SetConfig or SetCharData, which store the text and version and call
 * the next step. The last step loads the "menu" scene.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Utilit;
using Models;

namespace Manager
{
public class ConfigManager
{
    /// <summary>
    /// Indexes 0 to 6 hold the server versions of item, shop, local, skill, upgrade, farm and
    /// premium; every step reads it, so SetVersion must come first.
    /// </summary>
    private static string[] configs_version_data;
    private static char[] chr_conf;

    /// <summary>
    /// Working copies of the configs, filled from the PlayerPrefs cache or from server data.
    /// </summary>
    public static string conf_Item = string.Empty;
    public static string conf_Shop = string.Empty;
    public static string conf_Local = string.Empty;
    public static string conf_Skill = string.Empty;
    public static string conf_Upgrade = string.Empty;
    public static string conf_Farm = string.Empty;
    public static string conf_Premium = string.Empty;

    #region Config's p
    /// <summary>
    /// PlayerPrefs.GetInt returns 0 for a missing key, so on first run any nonzero server version
    /// forces a download.
    /// </summary>
    public static int Curent_Item_Version
    {
        get { return PlayerPrefs.GetInt("Curent_Item_Version"); }
        set { PlayerPrefs.SetInt("Curent_Item_Version", value); }
    }
    public static string Curent_Item
    {
        get { return PlayerPrefs.GetString("Curent_Item"); }
        set { PlayerPrefs.SetString("Curent_Item", value); }
    }

    public static int Curent_Shop_Version
    {
        get { return PlayerPrefs.GetInt("Curent_Shop_Version"); }
        set { PlayerPrefs.SetInt("Curent_Shop_Version", value); }
    }
    public static string Curent_Shop
    {
        get { return PlayerPrefs.GetString("Curent_Shop"); }
        set { PlayerPrefs.SetString("Curent_Shop", value); }
    }

    public static int Curent_Local_Version
    {
        get { return PlayerPrefs.GetInt("Curent_Local_Version"); }
        set { PlayerPrefs.SetInt("Curent_Local_Version", value); }
    }
    public static string Curent_Local
    {
        get { return PlayerPrefs.GetString("Curent_Local"); }
        set { PlayerPrefs.SetString("Curent_Local", value); }
    }

    public static int Curent_Skill_Version
    {
        get { return PlayerPrefs.GetInt("Curent_Skill_Version"); }
        set { PlayerPrefs.SetInt("Curent_Skill_Version", value); }
    }
    public static string Curent_Skill
    {
        get { return PlayerPrefs.GetString("Curent_Skill"); }
        set { PlayerPrefs.SetString("Curent_Skill", value); }
    }

    public static int Curent_Upgrade_Version
    {
        get { return PlayerPrefs.GetInt("Curent_Upgrade_Version"); }
        set { PlayerPrefs.SetInt("Curent_Upgrade_Version", value); }
    }
    public static string Curent_Upgrade
    {
        get { return PlayerPrefs.GetString("Curent_Upgrade"); }
        set { PlayerPrefs.SetString("Curent_Upgrade", value); }
    }

    public static int Curent_Farm_Version
    {
        get { return PlayerPrefs.GetInt("Curent_Farm_Version"); }
        set { PlayerPrefs.SetInt("Curent_Farm_Version", value); }
    }
    public static string Curent_Farm
    {
        get { return PlayerPrefs.GetString("Curent_Farm"); }
        set { PlayerPrefs.SetString("Curent_Farm", value); }
    }

    public static int Curent_Premium_Version
    {
        get { return PlayerPrefs.GetInt("Curent_Premium_Version"); }
        set { PlayerPrefs.SetInt("Curent_Premium_Version", value); }
    }
    public static string Curent_Premium
    {
        get { return PlayerPrefs.GetString("Curent_Premium"); }
        set { PlayerPrefs.SetString("Curent_Premium", value); }
    }
	#endregion

	// запись процесса зарузки
	private static string conf_temp_data;



    public static void GetGameConfigFromServer() {
        ServerInit.photonServer.GetGameConfig();
    }

    /// <summary>
    /// Залипуха
    /// </summary>
    /// <param name="data"></param>
    public static void SetVersion(string data)
    {
        // Fewer than seven entries makes a later step throw IndexOutOfRangeException, and a
        // non-numeric entry makes int.Parse throw.
        configs_version_data = data.Split(new char[] { ',' });
        GetItemConfig();
    }
    public static void GetItemConfig()
    {
        // Example: stored version 4 and list "5,..." differ, so config 1 is requested and the
        // chain pauses until the reply.
        if (Curent_Item_Version != int.Parse(configs_version_data[0]))
        {
            Dictionary<byte, object> opParam = new Dictionary<byte, object>();
            // Key 1 carries the config number, 1 to 7 in chain order, which replies echo back as
            // config or confId.
            opParam.Add(1, 1);
            ServerInit.photonServer.GetConfig(opParam);
            // The new version is stored in SetConfig or SetCharData once the data arrives.
        }
        else
        {
            conf_Item = Curent_Item;
            GetShopConfig();
        }
    }
    public static void GetShopConfig()
    {
        if (Curent_Shop_Version != int.Parse(configs_version_data[1]))
        {
            Dictionary<byte, object> opParam = new Dictionary<byte, object>();
            opParam.Add(1, 2);
            ServerInit.photonServer.GetConfig(opParam);
        }
        else
        {
            conf_Shop = Curent_Shop;
            GetLocalConfig();
        }
    }
    public static void GetLocalConfig()
    {
        if (Curent_Local_Version != int.Parse(configs_version_data[2]))
        {
            Dictionary<byte, object> opParam = new Dictionary<byte, object>();
            opParam.Add(1, 3);
            ServerInit.photonServer.GetConfig(opParam);
        }
        else
        {
            conf_Local = Curent_Local;
            GetSkillConfig();
        }
    }
    public static void GetSkillConfig()
    {
        if (Curent_Skill_Version != int.Parse(configs_version_data[3]))
        {
            Dictionary<byte, object> opParam = new Dictionary<byte, object>();
            opParam.Add(1, 4);
            ServerInit.photonServer.GetConfig(opParam);
        }
        else
        {
            conf_Skill = Curent_Skill;
            GetUpgradeConfig();
        }
    }
    public static void GetUpgradeConfig()
    {
        if (Curent_Upgrade_Version != int.Parse(configs_version_data[4]))
        {
            Dictionary<byte, object> opParam = new Dictionary<byte, object>();
            opParam.Add(1, 5);
            ServerInit.photonServer.GetConfig(opParam);
        }
        else
        {
            conf_Upgrade = Curent_Upgrade;
            GetFarmConfig();
        }
    }
    public static void GetFarmConfig()
    {
        if (Curent_Farm_Version != int.Parse(configs_version_data[5]))
        {
            Dictionary<byte, object> opParam = new Dictionary<byte, object>();
            opParam.Add(1, 6);
            ServerInit.photonServer.GetConfig(opParam);
        }
        else
        {
            conf_Farm = Curent_Farm;
            GetPremiumConfig();
        }
    }
    public static void GetPremiumConfig()
    {
        if (Curent_Premium_Version != int.Parse(configs_version_data[6]))
        {
            Dictionary<byte, object> opParam = new Dictionary<byte, object>();
            opParam.Add(1, 7);
            ServerInit.photonServer.GetConfig(opParam);
        }
        else
        {
            conf_Premium = Curent_Premium;
            Application.LoadLevel("menu");
        }
    }

    /// <summary>
    /// Handles a config sent in one piece; numbers outside 1 to 7 are ignored and the chain stops.
    /// </summary>
    public static void SetConfig(int config, string configData)
    {
        Debug.Log(config +"  --  "+configData);
        if (config == 1)
        {
            conf_Item = configData;
            Curent_Item = configData;
            // The version is written only after the data, so the cache never carries the new
            // version with old text.
            Curent_Item_Version = int.Parse(configs_version_data[0]);
            GetShopConfig();
        }
        else if (config == 2)
        {
            conf_Shop = configData;
            Curent_Shop = configData;
            Curent_Shop_Version = int.Parse(configs_version_data[1]);
            GetLocalConfig();
        }
        else if (config == 3)
        {
            conf_Local = configData;
            Curent_Local = configData;
            Curent_Local_Version = int.Parse(configs_version_data[2]);
            GetSkillConfig();
        }
        else if (config == 4)
        {
            conf_Skill = configData;
            Curent_Skill = configData;
            Curent_Skill_Version = int.Parse(configs_version_data[3]);
            GetUpgradeConfig();
        }
        else if (config == 5)
        {
            conf_Upgrade = configData;
            Curent_Upgrade = configData;
            Curent_Upgrade_Version = int.Parse(configs_version_data[4]);
            GetFarmConfig();
        }
        else if (config == 6)
        {
            conf_Farm = configData;
            Curent_Farm = configData;
            Curent_Farm_Version = int.Parse(configs_version_data[5]);
            GetPremiumConfig();
        }
        else if (config == 7)
        {
            conf_Premium = configData;
            Curent_Premium = configData;
            Curent_Premium_Version = int.Parse(configs_version_data[6]);
            Application.LoadLevel("menu");
        }
    }

	/// <summary>
	/// Загрузка конфигов
	/// </summary>
    private static void EndLoadConfig()
    {
        // Loads the menu only when the item, shop, local, skill, upgrade and farm strings are all
        // non-empty.
        if (conf_Item != string.Empty && conf_Shop != string.Empty && conf_Local != string.Empty && conf_Skill != string.Empty && conf_Upgrade != string.Empty && conf_Farm != string.Empty)
        {
            Application.LoadLevel("menu");
        }
    }
    /// <summary>
    /// Разделение сообщения
    /// </summary>
    /// <param name="confId">ID конфига</param>
    /// <param name="chr_data">Данные</param>
    /// <param name="index"></param>
    ///	<param name="count"></param>
    public static void SetCharData(int confId, string chr_data, int index, int count)
    {
        // Chunk 0 clears the buffer, so a new transfer never joins a previous one.
        if (index == 0)
        {
            conf_temp_data = string.Empty;
        }
        // Chunks are appended in arrival order; with count 3, indexes 0, 1 and 2 are joined and
        // the config is stored at index 2. With count 1, index 0 both resets and completes.
        conf_temp_data += chr_data;
        if (index == count - 1)
        {
            if (confId == 1)
            {
                conf_Item = conf_temp_data;
                Curent_Item = conf_temp_data;
                Curent_Item_Version = int.Parse(configs_version_data[0]);
                GetShopConfig();
            }
            else if (confId == 2)
            {
                conf_Shop = conf_temp_data;
                Curent_Shop = conf_temp_data;
                Curent_Shop_Version = int.Parse(configs_version_data[1]);
                GetLocalConfig();
            }
            else if (confId == 3)
            {
                conf_Local = conf_temp_data;
                Curent_Local = conf_temp_data;
                Curent_Local_Version = int.Parse(configs_version_data[2]);
                GetSkillConfig();
            }
            else if (confId == 4)
            {
                conf_Skill = conf_temp_data;
                Curent_Skill = conf_temp_data;
                Curent_Skill_Version = int.Parse(configs_version_data[3]);
                GetUpgradeConfig();
            }
            else if (confId == 5)
            {
                conf_Upgrade = conf_temp_data;
                Curent_Upgrade = conf_temp_data;
                Curent_Upgrade_Version = int.Parse(configs_version_data[4]);
                GetFarmConfig();
            }
            else if (confId == 6)
            {
                conf_Farm = conf_temp_data;
                Curent_Farm = conf_temp_data;
                Curent_Farm_Version = int.Parse(configs_version_data[5]);
                GetPremiumConfig();
            }
            else if (confId == 7)
            {
             
                conf_Premium = conf_temp_data;
                Curent_Premium = conf_temp_data;
                Curent_Premium_Version = int.Parse(configs_version_data[6]);
                // As in GetPremiumConfig, storing the last config ends the chain by loading the
                // menu scene.
                Application.LoadLevel("menu");
            }
        }
    }

}
}
