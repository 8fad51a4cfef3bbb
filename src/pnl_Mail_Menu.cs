/*
 * Shows the player's mailbox. The mails sit in a static list fed from server data: InAllMail
 * replaces it and InNewMail appends to it, and both set a static flag. On the next Update, the
 * list is rebuilt into a grid of pnl_Mail_Button rows. The first Update after PlayerData exists
 * requests all mails, once per run. Picking a row fills the title and body labels, and the panel
 * is shown or hidden by moving its local position.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DRADELOR.Events;
using DRADELOR.JSON;
using Models;
using Manager;

public class pnl_Mail_Menu : MonoBehaviour
{
    private UILabel mail_label;
    private UILabel mail_text;
    private UIGrid g_mail_grid;
    private GameObject go_mail;
    private List<GameObject> mailGo;

    private BasicControl b_close;

    /// <summary>
    /// -1 means no mail is selected.
    /// </summary>
    private int curent_selected_id = -1;

    /// <summary>
    /// Static so that the static server callbacks can ask for a redraw. The redraw itself happens
    /// in an instance's Update.
    /// </summary>
    private static bool rebuild = false;

    /// <summary>
    /// Static, so the full-mail request is sent only once, even across new panel instances.
    /// </summary>
    private static bool f_load = false;

    public static List<mdl_Mail> curent_mail_list;


	// Use this for initialization
    void Awake()
    {
        b_close = (BasicControl)transform.FindChild("B_Close").GetComponent("BasicControl");
        b_close.addEventListener("button_click", ButtonClickHandler);

        mail_label = (UILabel)transform.FindChild("mailName").GetComponent("UILabel");
        mail_text = (UILabel)transform.FindChild("mailText").GetComponent("UILabel");

        g_mail_grid = (UIGrid)transform.FindChild("MailPanel").FindChild("PanelGrid").GetComponent("UIGrid");
        go_mail = (GameObject)Resources.Load("Pref/Panels/B_mail", typeof(GameObject));

        mailGo = new List<GameObject>();
        
        // The list is static and survives new instances, so it is only created when absent.
        if(curent_mail_list == null)
        {
            curent_mail_list = new List<mdl_Mail>(); 
        }
	}

    void Start()
    {
        // Draws mail already received before this panel existed.
        if (PlayerManager._PlayerData != null && curent_mail_list.Count > 0)
        {
            ShowMails();
        }
    }

    void ButtonClickHandler(object target, System.EventArgs args)
    {
        if (target == b_close)
        {
            InterfaseManager.HidePlayers();
            // Hides the panel by moving it far off-screen. Show moves it back to the origin.
            this.transform.localPosition = new Vector3(-10000, 0, 0);
        }
    }

    public void GetAllMails()
    {
        Dictionary<byte, object> opParam = new Dictionary<byte, object>();
        opParam.Add((byte)1, (int)2);
        ServerInit.photonServer.MailsSysWork(opParam);
    }

    public void ShowSelectDate(int selected_id)
    {
        curent_selected_id = selected_id;

        // selected_id must be a valid index into curent_mail_list. A value of -1 leaves the labels
        // unchanged.
        if (curent_selected_id != -1)
        {
            mdl_Mail curMail = curent_mail_list[curent_selected_id];
            mail_label.text = curMail.mail_desk + " ("+curMail.mail_from_name+")";
            mail_text.text = curMail.mail_text;
        }
    }

    public void Show()
    {
        this.transform.localPosition = new Vector3(0, 0, 0);
    }

    public void ShowMails()
    {

        // Destroys the previous rows so that a rebuild does not leave duplicates in the grid.
        for (int j = 0; mailGo.Count > 0 && j < mailGo.Count; j++)
        {
            Destroy(mailGo[j].gameObject);
        }

        mailGo = new List<GameObject>();

        bool is_new_mail = false;

        if (curent_mail_list.Count > 0)
        {
            int i = 0;

            foreach (mdl_Mail curM in curent_mail_list)
            {
                // A mail with no read mark flags new mail on pnl_Information. That flag is never
                // cleared here.
                if (!PlayerPrefs.HasKey("mail_date_" + curM.mail_date))
                {
                    is_new_mail = true;
                }

                GameObject curMail = (GameObject)Instantiate(go_mail, new Vector3(0, 0, 0), transform.rotation);

                mailGo.Add(curMail);

                curMail.transform.parent = g_mail_grid.transform;
                curMail.transform.localScale = new Vector3(1, 1, 1);
                // Passes the row's position in the list, so a click maps back to the same mail
                // index.
                curMail.GetComponent<pnl_Mail_Button>().Set(curM, this, i);

                i++;
            }

            if (is_new_mail)
            {
                pnl_Information.isNewMailFinder = true;
            }
        }

        // Repositions at the end of the frame, after the new children have been parented to the
        // grid.
        StartCoroutine(Reposition());
    }

    public static void InNewMail(string mail_data)
    {
        JSONObject result = (JSONObject)new JSONParser(mail_data).getValue();

        // The incoming data is expected to contain a "MailMsg" object.
        mdl_Mail newMail = new mdl_Mail(result.getObject("MailMsg"));

        curent_mail_list.Add(newMail);

        rebuild = true;
    }

    IEnumerator Reposition()
    {
        yield return new WaitForEndOfFrame();
        g_mail_grid.repositionNow = true;
    }


    public static void InAllMail(string mail_list_data)
    {

        // Replaces the whole list. If there is no "mails_list" array, the list stays empty.
        curent_mail_list = new List<mdl_Mail>();

       
        JSONObject result = (JSONObject)new JSONParser(mail_list_data).getValue();
        JSONArray ja_mail_list = result.getArray("mails_list");

        for (int i = 0; ja_mail_list != null && i < ja_mail_list.getLength(); i++)
        {
            curent_mail_list.Add(new mdl_Mail(ja_mail_list.getObject(i)));
        }

        rebuild = true;
    }


	// Update is called once per frame
	void Update () {
        // The rows are rebuilt here, in the next frame after a static callback set the flag.
        if (rebuild)
        {
            ShowMails();
            rebuild = false;
        }

        if (!f_load && PlayerManager._PlayerData != null)
        {
            f_load = true;
            GetAllMails();
        }
    }
}
