/*
 * Builds the same kind of static name-to-clip table as SoundManager, with a smaller set of weapon
 * and interface clips, but has no play methods of its own. Its wSound field is separate from
 * SoundManager.wSound, so filling one leaves the other untouched. Init plays the Pistol clip as
 * soon as it is stored, so each Init call produces that sound.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundManager_old : MonoBehaviour {

	/// <summary>
	/// Null until Init runs; each Init replaces it with a new dictionary, so repeated calls do not
	/// hit duplicate-key errors from Add.
	/// </summary>
	public static Dictionary<string, AudioClip> wSound;
	/// <summary>
	/// Reused for each load and left pointing at the last clip.
	/// </summary>
	private static AudioClip ac;

	public static void Init() {
		wSound = new Dictionary<string, AudioClip>();
		
		// A missing asset makes Resources.Load return null, which is stored without a check.
		ac = (AudioClip)Resources.Load("Sounds/Weapons/New/Pistol", typeof(AudioClip));
		wSound.Add("Pistol", ac);
		// Reads the entry just added, so it must stay after the Pistol Add; moving it earlier
		// would throw KeyNotFoundException.
		NGUITools.PlaySound(wSound["Pistol"]);
		ac = (AudioClip)Resources.Load("Sounds/Weapons/New/Revolver", typeof(AudioClip));
		wSound.Add("Revolver", ac);
		ac = (AudioClip)Resources.Load("Sounds/Weapons/New/Knife", typeof(AudioClip));
		// The Knife clip is stored under kikHend and the AR clip under Assault_Rifle, so callers
		// use those keys rather than the file names.
		wSound.Add("kikHend", ac);
		ac = (AudioClip)Resources.Load("Sounds/Weapons/New/Tactical_Shield", typeof(AudioClip));
		wSound.Add("Tactical_Shield", ac);
		ac = (AudioClip)Resources.Load("Sounds/Weapons/New/Warhammer", typeof(AudioClip));
		wSound.Add("Warhammer", ac);
		ac = (AudioClip)Resources.Load("Sounds/Weapons/New/Submachinegun", typeof(AudioClip));
		wSound.Add("Submachinegun", ac);
		ac = (AudioClip)Resources.Load("Sounds/Weapons/New/Subgrenade_Launcher", typeof(AudioClip));
		wSound.Add("Subgrenade_Launcher", ac);
		ac = (AudioClip)Resources.Load("Sounds/Weapons/New/Sniper_Rifle", typeof(AudioClip));
		wSound.Add("Sniper_Rifle", ac);
		ac = (AudioClip)Resources.Load("Sounds/Weapons/New/Shotgun", typeof(AudioClip));
		wSound.Add("Shotgun", ac);
		ac = (AudioClip)Resources.Load("Sounds/Weapons/New/Rocket_Launcher", typeof(AudioClip));
		wSound.Add("Rocket_Launcher", ac);
		ac = (AudioClip)Resources.Load("Sounds/Weapons/New/Machinegun", typeof(AudioClip));
		wSound.Add("Machinegun", ac);
		ac = (AudioClip)Resources.Load("Sounds/Weapons/New/Light_Sniper_Rifle", typeof(AudioClip));
		wSound.Add("Light_Sniper_Rifle", ac);
		ac = (AudioClip)Resources.Load("Sounds/Weapons/New/Heavy_Submachinegun", typeof(AudioClip));
		wSound.Add("Heavy_Submachinegun", ac);
		ac = (AudioClip)Resources.Load("Sounds/Weapons/New/Gatling_Gun", typeof(AudioClip));
		wSound.Add("Gatling_Gun", ac);
		ac = (AudioClip)Resources.Load("Sounds/Weapons/New/ExplosionAll", typeof(AudioClip));
		wSound.Add("ExplosionAll", ac);
		ac = (AudioClip)Resources.Load("Sounds/Weapons/New/Automatic_Shotgun", typeof(AudioClip));
		wSound.Add("Automatic_Shotgun", ac);
		ac = (AudioClip)Resources.Load("Sounds/Weapons/New/GrenadeAll", typeof(AudioClip));
		wSound.Add("GrenadeAll", ac);
		ac = (AudioClip)Resources.Load("Sounds/Weapons/New/AR", typeof(AudioClip));
		wSound.Add("Assault_Rifle", ac);
		
		// Interface keys match their file names, and these nine are a subset of the interface
		// clips SoundManager loads.
		ac = (AudioClip)Resources.Load("Sounds/Interface/apanie_neudachno", typeof(AudioClip));
		wSound.Add("apanie_neudachno", ac);
		ac = (AudioClip)Resources.Load("Sounds/Interface/boi_viigran_Apanie_udachnoe", typeof(AudioClip));
		wSound.Add("boi_viigran_Apanie_udachnoe", ac);
		ac = (AudioClip)Resources.Load("Sounds/Interface/button_click", typeof(AudioClip));
		wSound.Add("button_click", ac);
		ac = (AudioClip)Resources.Load("Sounds/Interface/button_s_lampoi_click", typeof(AudioClip));
		wSound.Add("button_s_lampoi_click", ac);
		ac = (AudioClip)Resources.Load("Sounds/Interface/Buy_ili_polozit_v_Korzinu", typeof(AudioClip));
		wSound.Add("Buy_ili_polozit_v_Korzinu", ac);
		ac = (AudioClip)Resources.Load("Sounds/Interface/Novy_level_i_zvanie", typeof(AudioClip));
		wSound.Add("Novy_level_i_zvanie", ac);
		ac = (AudioClip)Resources.Load("Sounds/Interface/ostanovka_pri_obnoruzenii", typeof(AudioClip));
		wSound.Add("ostanovka_pri_obnoruzenii", ac);
		ac = (AudioClip)Resources.Load("Sounds/Interface/proigran_boi_ili_pobeg_s_boya", typeof(AudioClip));
		wSound.Add("proigran_boi_ili_pobeg_s_boya", ac);
		ac = (AudioClip)Resources.Load("Sounds/Interface/usanie_aptek", typeof(AudioClip));
		wSound.Add("usanie_aptek", ac);
	}
}
