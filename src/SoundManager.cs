/*
 * Loads weapon and interface audio clips from Resources into a static name-to-clip table and plays
 * them through NGUITools. Init must run before any PlaySound call, because the table is null until
 * then. Calling Init again replaces the table instead of adding to it, so its Add calls do not
 * collide. The two PlaySound overloads rewrite certain characters in the requested name before the
 * lookup, while PlaySoundAll uses the name exactly as given.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SoundManager : MonoBehaviour {

	/// <summary>
	/// Keys are the names callers pass, and these sometimes differ from the asset file name: Knife
	/// is stored as kikHend, AR as Assault_Rifle and mp5 as hkmp5.
	/// </summary>
	public static Dictionary<string, AudioClip> wSound;
	/// <summary>
	/// Scratch holder reused for each load; it ends up referencing the last clip loaded.
	/// </summary>
	private static AudioClip ac;

	public static void Init() {
		wSound = new Dictionary<string, AudioClip>();
		
		// Resources.Load returns null when no asset exists at the path, and that null is stored
		// under the key without a check.
		ac = (AudioClip)Resources.Load("Sounds/Weapons/New/Pistol", typeof(AudioClip));
		wSound.Add("Pistol", ac);
		ac = (AudioClip)Resources.Load("Sounds/Weapons/New/Revolver", typeof(AudioClip));
		wSound.Add("Revolver", ac);
		ac = (AudioClip)Resources.Load("Sounds/Weapons/New/Knife", typeof(AudioClip));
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
		// These clips come from a second folder but go into the same table and share its key space
		// with the ones above.
		ac = (AudioClip)Resources.Load("Sounds/Weapons/new251213/DesertEgle", typeof(AudioClip));
		wSound.Add("DesertEgle", ac);
		ac = (AudioClip)Resources.Load("Sounds/Weapons/new251213/M79", typeof(AudioClip));
		wSound.Add("M79", ac);
		ac = (AudioClip)Resources.Load("Sounds/Weapons/new251213/Macheto", typeof(AudioClip));
		wSound.Add("Macheto", ac);
		ac = (AudioClip)Resources.Load("Sounds/Weapons/new251213/M16", typeof(AudioClip));
		wSound.Add("M16", ac);
		ac = (AudioClip)Resources.Load("Sounds/Weapons/new251213/SnipShot", typeof(AudioClip));
		wSound.Add("SnipShot", ac);
		ac = (AudioClip)Resources.Load("Sounds/Weapons/new251213/Crossbow", typeof(AudioClip));
		wSound.Add("Crossbow", ac);
		ac = (AudioClip)Resources.Load("Sounds/Weapons/new251213/MachineGunNew", typeof(AudioClip));
		wSound.Add("MachineGunNew", ac);
		ac = (AudioClip)Resources.Load("Sounds/Weapons/new251213/Scar", typeof(AudioClip));
		wSound.Add("Scar", ac);
		ac = (AudioClip)Resources.Load("Sounds/Weapons/new251213/SniperRifleNew", typeof(AudioClip));
		wSound.Add("SniperRifleNew", ac);
		ac = (AudioClip)Resources.Load("Sounds/Weapons/new251213/mp5", typeof(AudioClip));
		wSound.Add("hkmp5", ac);
		
		// Interface sounds are keyed by their file names unchanged.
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
		ac = (AudioClip)Resources.Load("Sounds/Interface/successup", typeof(AudioClip));
		wSound.Add("successup", ac);
		ac = (AudioClip)Resources.Load("Sounds/Interface/acclivity_beeprising", typeof(AudioClip));
		wSound.Add("acclivity_beeprising", ac);
		ac = (AudioClip)Resources.Load("Sounds/Interface/new_users", typeof(AudioClip));
		wSound.Add("new_users", ac);
	}


	/// <summary>
	/// A name not in the table throws KeyNotFoundException; a null name throws earlier, when Length
	/// is read.
	/// </summary>
	public static void PlaySound(string sound)
	{
		// --- Костыль для кириллистических звуков
		for (int c=0;c<sound.Length;c++)
		{
			// Replace swaps every occurrence of the matched character at once, so later positions
			// already hold 'P' when the loop reaches them. Example: a name whose first character
			// has hash code 1056 and appears twice comes out with 'P' in both places.
			if (sound[c].GetHashCode()==1056) { sound = sound.Replace(sound[c], 'P'); }
		}
		NGUITools.PlaySound(wSound[sound]);
	}

	public static void PlaySound(string sound, float vol)
	{
		// --- Костыль для кириллистических звуков
		for (int c=0;c<sound.Length;c++)
		{
			if (sound[c].GetHashCode()==1056) { sound = sound.Replace(sound[c], 'P'); }
		}
		// NGUITools takes volume and then pitch here, so vol scales loudness and pitch stays at 1.
		NGUITools.PlaySound(wSound[sound], vol, 1.0f);
	}

	public static void PlaySoundAll(string sound)
	{
		// No character rewriting happens here, so the name must match a key exactly.
		NGUITools.PlaySound(wSound[sound]);
	}
}
