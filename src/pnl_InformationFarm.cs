/*
 * Keeps a player summary panel up to date: currency labels, the name with level and character
 * count, a rank sprite, up to three premium icons, a server clock and two online counters that
 * flash when they rise. Awake caches child widgets into fields, many of them static so the static
 * IsCheckEndPremium can reach them, and OnEnable/OnDisable attach and detach three manager events.
 * Start fills the panel once by calling the handlers directly with current manager data. Every
 * server time update reruns the premium expiry check, which lays the active icons out to the right
 * of the rank sprite and moves the name label after them. Counter increases set static flags that
 * Update turns into a flashing coroutine.
 */
using UnityEngine;
using System.Collections;
using Models;
using Manager;
using DRADELOR.Events;
using Utilit;
using Parsers;
using System;

public class pnl_InformationFarm : Pnl_Basic {

    private UILabel playerText;
    private UILabel rm_txt;
    private UILabel bm_txt;
    /// <summary>
    /// Static fields are shared by every instance of the panel, so the instance that ran Awake last
    /// owns these widgets.
    /// </summary>
    private static UILabel l_time = null;
    private static UILabel name_txt;
    private static UILabel user_find_count;
    private static UILabel user_farm_count;
    private static UISprite p_basic;
    private static UISprite p_up;
    private static UISprite p_master;
    private static UISprite p_rank;
    private static UISprite p_user;
    private static UISprite p_farm;
    public static BasicControl b_palyer_info;
    /// <summary>
    /// Previous totals, kept so that only an increase starts the flash; a drop simply becomes the
    /// new baseline.
    /// </summary>
    private static int last_count = 0;
    private static int last_farm_count = 0;
    private static bool isNewFinder = false;
    private static bool isFarmFinder = false;

	void OnEnable(){
        // Each subscription has a matching removal in OnDisable, so the handlers stay attached
        // only while the panel is enabled.
        PlayerManager.FarmDataLoadEvent += OnPlayerDataLoad;
        PlayerManager.ReupdateServerTimeEvent += MyServerTimeUpdate;
        ServerStatusManager.ServerSumStatusEvent += MyServerStatSumUpdate;
        
	}

	void OnDisable(){
		PlayerManager.FarmDataLoadEvent -= OnPlayerDataLoad;
        PlayerManager.ReupdateServerTimeEvent -= MyServerTimeUpdate;
        ServerStatusManager.ServerSumStatusEvent -= MyServerStatSumUpdate;
	}

	// Use this for initialization
	void Awake () {
		// If any named child is missing, GetComponent is called on a null transform and Awake
		// stops with a NullReferenceException.
		playerText = base.transform.FindChild("Label").GetComponent<UILabel>();	

        p_basic = base.transform.FindChild("m_icon_1").GetComponent<UISprite>();
        p_up = base.transform.FindChild("m_icon_2").GetComponent<UISprite>();
        p_master = base.transform.FindChild("m_icon_3").GetComponent<UISprite>();
        p_rank = base.transform.FindChild("b_m").GetComponent<UISprite>();
        p_user = base.transform.FindChild("user_ico").GetComponent<UISprite>();
        p_farm = base.transform.FindChild("farm_ico").GetComponent<UISprite>();
        rm_txt = base.transform.FindChild("rm").GetComponent<UILabel>();
        bm_txt = base.transform.FindChild("bm").GetComponent<UILabel>();
        name_txt = base.transform.FindChild("name").GetComponent<UILabel>();
        l_time = base.transform.FindChild("time").GetComponent<UILabel>();
        user_find_count = base.transform.FindChild("user").GetComponent<UILabel>();
        user_farm_count = base.transform.FindChild("farmuser").GetComponent<UILabel>();
        // The same "name" child also holds the name label, so clicking the name opens the players
        // view.
        b_palyer_info = base.transform.FindChild("name").GetComponent<BasicControl>();
        b_palyer_info.addEventListener("button_click", ButtonClickHandler);
	}
	
	void Start () {
        // The handlers ignore their null arguments. The reload runs second and overwrites
        // playerText with its own wording. Passing the current server_time just writes it back and
        // parses it.
        OnPlayerDataLoad(null, null);
        OnPlayerDataReLoad(null, null);
        MyServerTimeUpdate(PlayerManager.server_time, null);
	}



    private void MyServerStatSumUpdate(object sender, System.EventArgs e)
    {

        // Unboxing: sender must be a boxed int, or this throws InvalidCastException.
        int count = (int)sender;
        // With last_count 3, a count of 5 flags a flash. A later 2 only lowers the baseline, so a
        // following 3 flashes again.
        if (count > last_count)
        {
            last_count = count;

            isNewFinder = true;
            user_find_count.text = count.ToString();
        }
        else
        {
            last_count = count;
            user_find_count.text = count.ToString();
        }



        // The farm total is read from the manager field, not from the event arguments.
        int f_count = ServerStatusManager.farm_out;
        if (f_count > last_farm_count)
        {
            last_farm_count = f_count;
            
            isFarmFinder = true;
            user_farm_count.text = f_count.ToString();
        }
        else
        {
            last_farm_count = f_count;
            user_farm_count.text = f_count.ToString();
        }
      


    }

    private void ButtonClickHandler(System.Object target, System.EventArgs args)
    {
        if (target == b_palyer_info)
        {
            InterfaseManager.ShowPlayers();
            pnl_Friends.ShowPlayerDate(PlayerManager._PlayerData.name);

            pnl_Players.show_friends = true;
        }
    }

   
  


    private void MyServerTimeUpdate(object sender, EventArgs e)
    {

        // The string is stored before parsing. If it does not match the format exactly, ParseExact
        // throws FormatException and the label and premium check are skipped.
        PlayerManager.server_time = (string)sender;
        DateTime uptime = DateTime.ParseExact(PlayerManager.server_time, "dd.MM.yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AllowWhiteSpaces);

        // Only hour and minute are shown, with " GMT" appended as text; no time zone conversion
        // happens here.
        l_time.text = uptime.ToString("HH:mm") + " GMT";



        IsCheckEndPremium(PlayerManager._PlayerData);
     
    }

    private void OnPlayerDataLoad(System.Object sender, System.EventArgs e)
    {
        mdl_Player _player = PlayerManager._PlayerData;


        playerText.text = "Name:" + _player.name + " | Red Mordon:" + _player.credits + " | Blue Mordon:" + _player.gold
                          + " | In Inventory :" + _player.allPlayerItems.Count + "item(s)" + " | Char:" + _player.characters.Count
                          + " | Ignor List : " + _player.ignorList.Count + " | Friends : " + _player.friendsList.Count;
        rm_txt.text = _player.credits.ToString();
        bm_txt.text = _player.gold.ToString();
        name_txt.text = _player.name + " (" + _player.level + ")   " + Localizer.GetText("global.battle_char")+" - "+PlayerManager._PlayerData.characters.Count+"/"+PlayerManager.GetMaxAddChar();
        p_rank.spriteName = GetAllRank();

        // An index of -1 means the slot is empty; any other value indexes BankParser.premium_list
        // for the icon.
        if (PlayerManager._PlayerData.curent_basic > -1)
        {
            p_basic.spriteName = BankParser.premium_list[PlayerManager._PlayerData.curent_basic].img;
            p_basic.color = new Color(1f, 1f, 1f, 1f);
        }
        else
        {
            // An empty slot is hidden through zero alpha and keeps its old sprite name.
            p_basic.color = new Color(1f, 1f, 1f, 0f);
        }
        if (PlayerManager._PlayerData.curent_up > -1)
        {
            p_up.spriteName = BankParser.premium_list[PlayerManager._PlayerData.curent_up].img;
            p_up.color = new Color(1f, 1f, 1f, 1f);
        }
        else
        {
            p_up.color = new Color(1f, 1f, 1f, 0f);
        }
        if (PlayerManager._PlayerData.curent_master > -1)
        {
            p_master.spriteName = BankParser.premium_list[PlayerManager._PlayerData.curent_master].img;
            p_master.color = new Color(1f, 1f, 1f, 1f);
        }
        else
        {
            p_master.color = new Color(1f, 1f, 1f, 0f);
        }


        // The layout and expiry check runs here only when a slot is active. MyServerTimeUpdate
        // calls it regardless.
        if (PlayerManager._PlayerData.curent_basic > -1 || PlayerManager._PlayerData.curent_up > -1 || PlayerManager._PlayerData.curent_master > -1)
        {
            IsCheckEndPremium(_player);
        }
    }

    private void OnPlayerDataReLoad(System.Object sender, System.EventArgs e)
    {
        mdl_Player _player = PlayerManager._PlayerData;

        playerText.text = "Name:" + _player.name + " | Credits:" + _player.credits + " | Gold:" + _player.gold
                          + " | In Inventory :" + _player.allPlayerItems.Count + "item(s)" + " | Char:" + _player.characters.Count
                          + " | Ignor List : " + _player.ignorList.Count + " | Friends : " + _player.friendsList.Count;
    }

    /// <summary>
    /// Public and static, so it works only through the static widget fields set in Awake. Server
    /// time and expiry strings use the same format as MyServerTimeUpdate.
    /// </summary>
    public static void IsCheckEndPremium(mdl_Player ply)
    {
        
        DateTime uptime = DateTime.ParseExact(PlayerManager.server_time, "dd.MM.yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AllowWhiteSpaces);

        
        int c = 0;
        int start_X = (int)(30 * InterfaseManager.coff_x);
        // Icons are placed relative to the rank sprite, 30 units apart.
        Vector3 start_position = p_rank.transform.localPosition;
        if (PlayerManager._PlayerData.curent_basic > -1)
        {
            c++;
            // Active slots are packed in the order basic, up, master. With only up and master
            // active, they sit at x+30 and x+60 and the name label at x+90.
            p_basic.transform.localPosition = new Vector3(start_position.x + (30*c), start_position.y, start_position.z);
            
            DateTime uptime_premium = DateTime.ParseExact(ply.curent_basic_time, "dd.MM.yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AllowWhiteSpaces);
            int result = DateTime.Compare(uptime, uptime_premium);
            // A result of zero or more means server time has reached the expiry. The slot is
            // cleared locally and the server is told. The icon's color is not changed here, and
            // the slot still counted toward the layout.
            if (result >= 0)
            {
                ply.curent_basic = -1;
                ServerInit.photonServer.CheckEndPremium();
            }
        }
        if (PlayerManager._PlayerData.curent_up > -1)
        {
            c++;
            p_up.transform.localPosition = new Vector3(start_position.x + (30 * c), start_position.y, start_position.z);
        Debug.Log(PlayerManager.server_time + " = > " + ply.curent_up_time);
            DateTime uptime_premium = DateTime.ParseExact(ply.curent_up_time, "dd.MM.yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AllowWhiteSpaces);
            int result = DateTime.Compare(uptime, uptime_premium);
            if (result >= 0)
            {
                ply.curent_up = -1;
                ServerInit.photonServer.CheckEndPremium();
            }
        }
        if (PlayerManager._PlayerData.curent_master > -1)
        {
            c++;
           p_master.transform.localPosition = new Vector3(start_position.x + (30 * c), start_position.y, start_position.z);
           Debug.Log(PlayerManager.server_time + " = > " + ply.curent_master_time);
            DateTime uptime_premium = DateTime.ParseExact(ply.curent_master_time, "dd.MM.yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AllowWhiteSpaces);
            int result = DateTime.Compare(uptime, uptime_premium);
            if (result >= 0)
            {
                ply.curent_master = -1;
                ServerInit.photonServer.CheckEndPremium();
            }
        }
        // The name label always takes the next position, so with no active slots it sits at x+30.
        c++;
        name_txt.transform.localPosition = new Vector3(start_position.x + (30 * c), start_position.y, start_position.z);
    }




    string GetAllRank()
    {
        int r_all = 0;
        foreach(Models.mdl_Character ch in PlayerManager._PlayerData.characters)
        {
            r_all += ch.ch_rank;
        }
        // The sum is scaled by 1/15 and rounded with Math.Round's default to-even midpoint rule.
        // For example, 7500 becomes 500.
        r_all = (int)Math.Round((double)(r_all / 15f));
        
        
        // Ceiling of r_all/250: 500 gives 2 ("zr2") and 501 gives 3. An empty character list gives
        // "zr0".
        int rank = (int)Math.Ceiling((double)(r_all / 250f));
        
        // The result is clamped to 0..152, so the sprite name is always one of zr0 to zr152.
        if (rank < 0)
            rank = 0;
        if (rank > 152)
            rank = 152;

        
        return "zr"+rank.ToString();
    }

    void Update()
    {
        // The flags are cleared before the coroutine starts, so each rise triggers one flash. When
        // both flags are set, the two sprites flash at once.
        if (isNewFinder)
        {
            isNewFinder = false;
            StartCoroutine(NewFinderMsg(p_user));
        }
        if (isFarmFinder)
        {
            isFarmFinder = false;
            StartCoroutine(NewFinderMsg(p_farm));
        }
    }

    IEnumerator NewFinderMsg(UISprite spr)
    {
        SoundManager.PlaySound("new_users");
        int count = 0;
        // Twenty steps of 0.1 s each give roughly two seconds of flashing.
        while (count < 20)
        {
            // PingPong of Time.time/0.4 runs from white to red in 0.4 s and back in another 0.4 s.
            // Sampling every 0.1 s makes the change stepped.
            spr.color = Color.Lerp(Color.white, Color.red, Mathf.PingPong(Time.time / 0.4f, 1f));
            yield return new WaitForSeconds(0.1f);
            count++;
        }
        // The sprite is reset to white so it never stays tinted after the flash.
        spr.color = Color.white;
    }
}
