/*
 * One row of the awards list: Awake caches three labels and adds a FontResizer to each, and Init
 * fills them with the character name, the localized header and the award values.
 */
using Models;
using UnityEngine;

public class pnl_Awards_Ico : MonoBehaviour   
{
    private UILabel l_name;
    private UILabel l_data_name;
    private UILabel l_data;

    private mdl_Battle_Award award;

    void Awake()
    {
        l_name = (UILabel)transform.FindChild("Name").GetComponent("UILabel");
        l_name.gameObject.AddComponent<FontResizer>();
        l_data_name = (UILabel)transform.FindChild("wskName").GetComponent("UILabel");
        l_data_name.gameObject.AddComponent<FontResizer>();
        l_data = (UILabel)transform.FindChild("wskData").GetComponent("UILabel");
        l_data.gameObject.AddComponent<FontResizer>();
    }
	public void Init (string name, mdl_Battle_Award aw)
	{
        // Relies on the labels cached in Awake, which Unity runs during Instantiate for an active
        // prefab, before pnl_Awards calls Init.
        award = aw;
        l_name.text = name;
	    l_data_name.text = Utilit.Localizer.GetText("battle.set_awards");
        // Weapon values show up to two decimals, so 3.456 becomes "3.46" and 2.0 becomes "2"; a
        // blank line separates them from XP and rank.
        l_data.text  =
            string.Format("{0:0.##}", award.w_hand) + "\n" +
            string.Format("{0:0.##}", award.w_light) + "\n" +
            string.Format("{0:0.##}", award.w_automatic) + "\n" +
            string.Format("{0:0.##}", award.w_sniper) + "\n" +
            string.Format("{0:0.##}", award.w_throwing) + "\n" +
            string.Format("{0:0.##}", award.w_heavy) + "\n" +
            string.Format("{0:0.##}", award.w_shotgun) + "\n\n" +
                         award.p_xp + "\n" +
                         award.p_rank; 
    }
}
