/*
 * Keeps a training-use counter and its reset time in PlayerPrefs through static properties shared
 * with pnl_Trenning_PopUp. Awake and CheckTrenningDate zero the counter and push the reset time
 * one day ahead once that time has passed, and Update shows the current price each frame.
 */
using UnityEngine;
using System;

public class pnl_button_trnning : MonoBehaviour {

    public static int Curent_Credit_Trening { get { return PlayerPrefs.GetInt("Curent_Credit_Trening");} set { PlayerPrefs.SetInt("Curent_Credit_Trening",value);} }
    public static string Curent_Date { get { return PlayerPrefs.GetString("Curent_Date"); } set { PlayerPrefs.SetString("Curent_Date", value); } }


    void Awake()
    {

        // On first run the reset time is set one day ahead; PlayerPrefs.GetInt returns 0 for a
        // missing key, so the counter starts at 0.
        if (!PlayerPrefs.HasKey("Curent_Date"))
        {
            DateTime current = DateTime.Now;
            current = current.AddDays(1);
            PlayerPrefs.SetString("Curent_Date", current.ToString());
        }
        // Awake resets only above 4 uses: a counter of 5 whose stored time has passed becomes 0,
        // and the next reset becomes now plus one day. CheckTrenningDate skips this counter check.
        if (Curent_Credit_Trening > 4)
        {
            DateTime d = DateTime.Now;
            DateTime dt_ = DateTime.Parse(Curent_Date);

            int res = DateTime.Compare(d, dt_);
            if (res >= 0)
            {
                Curent_Credit_Trening = 0;
                d = d.AddDays(1);
                Curent_Date = d.ToString();
            }
        }
    }

    public static void CheckTrenningDate()
    {
        DateTime d = DateTime.Now;
        DateTime dt_ = DateTime.Parse(Curent_Date);

        int res = DateTime.Compare(d, dt_);
        if (res >= 0)
        {
            Curent_Credit_Trening = 0;
            d = d.AddDays(1);
            Curent_Date = d.ToString();
        }
    }

	void Update () {

        if (Curent_Credit_Trening > 4)
        {
            transform.FindChild("Label").GetComponent<UILabel>().text = 3.ToString();
            transform.FindChild("ico2").GetComponent<UISprite>().spriteName = "b24";
        }
        else
        {
            transform.FindChild("Label").GetComponent<UILabel>().text = 1000.ToString();
            transform.FindChild("ico2").GetComponent<UISprite>().spriteName = "r24";
        }
	}

}
