/*
 * One row in the mail list. It shows the sender's name and dims its icon if the mail was already
 * marked read in PlayerPrefs. A click asks the owning pnl_Mail_Menu to display this row's index
 * and, on the first open, stores the read mark.
 */
using UnityEngine;
using System;
using DRADELOR.Events;
using Models;
using Utilit;

public class pnl_Mail_Button : MonoBehaviour
{

    private UILabel m_name;
    private UISprite m_sprite;
    private BasicControl b_select;
    private pnl_Mail_Menu menu;
    private int index;
    private string mail_date;

    /// <summary>
    /// Cleared by Set when the read mark already exists, so a click does not write the key again.
    /// </summary>
    private bool write = true;

	// Use this for initialization
    void Awake()
    {
        b_select = (BasicControl)transform.GetComponent("BasicControl");
        b_select.addEventListener("button_click", ButtonClickHandler);

        m_name = (UILabel)transform.FindChild("Label").GetComponent("UILabel");
        m_sprite = (UISprite)transform.FindChild("mail").GetComponent("UISprite");

        // Adds a FontResizer only if the label lacks one, so a prefab that already carries one
        // keeps it.
        if (m_name.gameObject.GetComponent<FontResizer>() == null)
        {
            m_name.gameObject.AddComponent<FontResizer>();
        }
    }

    void ButtonClickHandler(object target, EventArgs args)
    {
        if (target == b_select)
        {
            menu.ShowSelectDate(index);

            if(write)
            {
                PlayerPrefs.SetInt("mail_date_" + mail_date, 1);
            }
        }
    }

    /// <summary>
    /// Must run before any click, since menu is null until then. The read mark is keyed only by
    /// mail_date, so mails with the same date share one mark.
    /// </summary>
    public void Set(mdl_Mail mail, pnl_Mail_Menu m, int i)
    {
        menu = m;
        index = i;
        mail_date = mail.mail_date;
        m_name.text = mail.mail_from_name;

        if (PlayerPrefs.HasKey("mail_date_" + mail_date))
        {
            m_sprite.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
            write = false;
        }
        else
        {
            m_sprite.color = new Color(1f, 1f, 1f, 1f);
        }

    }

	// Update is called once per frame
	void Update () {
	
	}
}
