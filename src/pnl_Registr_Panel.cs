/*
 * Runs a registration form that checks email, name and password in turn, then sends a new-user
 * request to the server. Each failed check stores a numeric code in pnl_Wait_Panel.st_show, and
 * the first failing check stops the rest. On success the email and password are saved for later
 * use through PlayerPrefs and pnl_Menu. Every frame, Update switches password masking from the
 * checkbox and moves focus between the fields on Tab.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class pnl_Registr_Panel : MonoBehaviour {

    /// <summary>
    /// Static, so these fields are shared by all instances and are reassigned by whichever instance
    /// last ran Start.
    /// </summary>
    private static BasicControl b_close;
    private static BasicControl b_registr;
   
    private static UIInput i_name;
    private static UIInput i_email;
    private static UIInput i_pass;
    private static UIInput i_pass_2;
    private static UICheckbox checkbox;
	
	/// <summary>
	/// Persisted through PlayerPrefs under its own key, so the value survives between sessions.
	/// </summary>
	public static string p_last_email
    {
        get { return PlayerPrefs.GetString("p_last_email"); }
        set { PlayerPrefs.SetString("p_last_email", value); }
    }
    /// <summary>
    /// Reads and writes pnl_Menu.p_last_pass directly; this class keeps no copy of its own.
    /// </summary>
    public static string p_last_pass
    {
        get { return pnl_Menu.p_last_pass; }
        set { pnl_Menu.p_last_pass = value; }
    }

    void Start()
    {
        b_close = (BasicControl)transform.FindChild("b_Close").GetComponent("BasicControl");
        b_close.addEventListener("button_click", ButtonClickHandler);

        b_registr = (BasicControl)transform.FindChild("b_Reg").GetComponent("BasicControl");
        b_registr.addEventListener("button_click", ButtonClickHandler);
		
		i_name = (UIInput)transform.FindChild("Input_Name").GetComponent("UIInput");
		i_email = (UIInput)transform.FindChild("Input_Email").GetComponent("UIInput");
        i_pass = (UIInput)transform.FindChild("Input_Pass").GetComponent("UIInput");
		i_pass_2 = (UIInput)transform.FindChild("Input_Pass_2").GetComponent("UIInput");
        checkbox = (UICheckbox)transform.FindChild("Checkbox").GetComponent("UICheckbox");
    }
    private void ButtonClickHandler ( object target, EventArgs args )
    {
		
        if (target == b_close)
        {
			// Hides by moving the panel off screen; Show moves it back to the origin.
			transform.localPosition = new Vector3(-5000, 0f, -200f);
        }
        else if (target == b_registr)
        {
	        // Checks run left to right and stop at the first failure, so only that check's code is
	        // shown. The code arrays follow CheckString's order: empty, too long, too short, bad
	        // character; a 2-letter name gives 23.
	        if (CheckString(i_email.text, 50, 6, new int[]{11, 12, 13, 14}) && isValidEmail(i_email.text) &&
				   CheckStringName(i_name.text, 15, 3, new int[]{21, 22, 23, 24}) &&
				   CheckString(i_pass.text, 50, 6, new int[]{31, 32, 33, 34}))
	        {
				// The repeated password is compared only after every field passes its checks; a
				// mismatch gives code 35.
				if (i_pass.text == i_pass_2.text)
				{
					// The registration request is sent before the credentials are stored and
					// before the wait code 4 is set.
					ServerInit.photonServer.RegistrNewUser(i_name.text, i_pass.text, i_email.text, pnl_Menu.GetPlatformID(Application.platform));
					PlayerPrefs.SetString("last_email",i_email.text);
					p_last_email = i_email.text;
					p_last_pass = i_pass.text;
					pnl_Menu.p_last_pass = i_pass.text;
		            pnl_Wait_Panel.st_show = 4;
				}
				else
				{
					pnl_Wait_Panel.st_show = 35;
				}
	        }
		}
    }
	
	public void Show()
    {
		transform.localPosition = new Vector3(0, 0, -200);	
    }
	
	void Update()
	{
        // Runs every frame, so the masking of both password fields always follows the checkbox.
        if (checkbox.isChecked)
        {
            i_pass.label.password = false;
            i_pass_2.label.password = false;
        }
        else
        {
            i_pass.label.password = true;
            i_pass_2.label.password = true;
        }

        // Tab moves focus email, name, password, repeat password, then back to email; with no
        // field selected, nothing happens.
        if (Input.GetKeyDown(KeyCode.Tab))
        {
            if (i_name.selected)
            {
                i_pass.selected = true;
            }
            else if (i_email.selected)
            {
                i_name.selected = true;
            }
            else if (i_pass.selected)
            {
                i_pass_2.selected = true;
            }
            else if (i_pass_2.selected)
            {
                i_email.selected = true;
            }
        }
    }
	
	/// <summary>
	/// Returns true only for a non-empty string whose length lies in [minSize, maxSize] and whose
	/// lowercased characters all belong to the allowed set. Any failure writes the matching tp code
	/// first, so tp needs four entries.
	/// </summary>
	bool CheckString(string message, int maxSize, int minSize, int[]tp)
    {
        int x = message.Length;
        if (x > 0)
        {
			if (x <= maxSize && x >= minSize)
        		{
					char[] alfaArr = "abcdefghijklmnopqrstuvwxyz_1234567890@.!-".ToCharArray();
				   	List<char> alfaList = new List<char>(alfaArr);
				   	// Lowercasing first lets uppercase letters pass the check.
				   	char[] messArray = message.ToLower().ToCharArray();
               	foreach (var letters in messArray)
		               {
               		if (!alfaList.Contains(letters))
               		{
                   		pnl_Wait_Panel.st_show = tp[3];
               			return false;
                   	}
               		}
                
 				}
				else
               	{
                   // Reached only when the length is outside the range; with minSize <= maxSize
                   // exactly one of the two tests holds, so 60 characters gives tp[1] and 4 gives
                   // tp[2].
                   if (x > maxSize && x >= minSize)
                     {
                       pnl_Wait_Panel.st_show = tp[1];
                       return false;
                     }
                   if (x <= maxSize && x < minSize)
                     {
                        pnl_Wait_Panel.st_show = tp[2];
                        return false;
                     }
                }
         }
        else
        {
            pnl_Wait_Panel.st_show = tp[0];
            return false;
        }
      return true;
    }
	/// <summary>
	/// Same flow as CheckString, but only letters and digits are allowed, so "_", "@", ".", "!" and
	/// "-" give tp[3].
	/// </summary>
	bool CheckStringName(string message, int maxSize, int minSize, int[]tp)
    {
        int x = message.Length;
        if (x > 0)
        {
			if (x <= maxSize && x >= minSize)
        		{
					char[] alfaArr = "abcdefghijklmnopqrstuvwxyz1234567890".ToCharArray();
				   	List<char> alfaList = new List<char>(alfaArr);
				   	char[] messArray = message.ToLower().ToCharArray();
               	foreach (var letters in messArray)
		               {
               		if (!alfaList.Contains(letters))
               		{
                   		pnl_Wait_Panel.st_show = tp[3];
               			return false;
                   	}
               		}
                
 				}
				else
               	{
                   if (x > maxSize && x >= minSize)
                     {
                       pnl_Wait_Panel.st_show = tp[1];
                       return false;
                     }
                   if (x <= maxSize && x < minSize)
                     {
                        pnl_Wait_Panel.st_show = tp[2];
                        return false;
                     }
                }
         }
        else
        {
            pnl_Wait_Panel.st_show = tp[0];
            return false;
        }
      return true;
    }
	/// <summary>
	/// Sets code 15 on failure, which continues the 11 to 14 series used for the email checks.
	/// </summary>
	public bool isValidEmail(string email)
    {
			string pattern = @"[.\-_a-z0-9]+@([a-z0-9][\-a-z0-9]+\.)+[a-z]{2,6}";
            // With no anchors, Regex.Match succeeds when the pattern occurs anywhere in the text,
            // and IgnoreCase makes the letter ranges match uppercase too.
            Match isMatch = Regex.Match(email, pattern, RegexOptions.IgnoreCase);
            if (isMatch.Success)
				return isMatch.Success;
			else 
			{
				pnl_Wait_Panel.st_show = 15;
				return isMatch.Success;
			}
    }
}
