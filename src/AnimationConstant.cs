/*
 * Maps weapon name strings to a wait time, an animation group id, a shot animation time and an
 * IsSpina flag, all by exact, case-sensitive string comparison. GetWeaponAnimationId sorts names
 * into groups 0 to 11, and the animation_N_time fields follow those group numbers: "Shield" has id
 * 8 and gets animation_8_time. The Vector3 pairs hold fixed spina and ruka positions and rotations
 * for M24, SR, RPG and SRNew. Every member is public and static, so any code can read or reassign
 * these values at runtime.
 */
using UnityEngine;

public class AnimationConstant : MonoBehaviour
{
    //возвращает время ожидания между анимациями и снарядами для разных оружий
    public static float KNIF_WAIT_SHOOT = 0.45f;
    public static float PISTOL_WAIT_SHOOT = 0.55f;
    public static float AK_WAIT_SHOOT = 0.75f;
    public static float MGUN_WAIT_SHOOT = 0.65f;
    public static float MOLOT_WAIT_SHOOT = 1.5f;
    public static float GRENADE_WAIT_SHOOT = 1.9f;
    public static float PULIK_WAIT_SHOOT = 0.65f;
    public static float RPG_WAIT_SHOOT = 2.5f;
    public static float SHIT_WAIT_SHOOT = 0.65f;
    public static float SNIPER_WAIT_SHOOT = 1.9f;
    public static float SHOOTGUN_WAIT_SHOOT = 0.75f;
    public static float MLR_WAIT_SHOOT = 2.0f;

    /// <summary>
    /// Only groups 0, 1, 5, 7, 8, 9 and 11 have a field here; groups 2, 3, 4, 6 and 10 fall through
    /// to the 0.7f default in GetAnimationShotTime.
    /// </summary>
    public static float animation_0_time = 0f; //нож
    public static float animation_1_time = 0.3f; //пистолет
    public static float animation_5_time = 0.3f;
    public static float animation_8_time = 0.4f; //щит
    public static float animation_7_time = 1.9f;
    public static float animation_9_time = 1.2f;
    public static float animation_11_time = 0.4f;

    /// <summary>
    /// Each name appears in only one test, so the result depends only on its group. A name outside
    /// every list gets 0f, including null or other capitalisation such as "akm". Example:
    /// "Crossbow" reaches the last test and gets SHOOTGUN_WAIT_SHOOT, 0.75f.
    /// </summary>
    public static float GetWaitingShoot(string w_name)
    {
        if (w_name == "hend") return KNIF_WAIT_SHOOT;
        if ((w_name == "Pistol") || (w_name == "Revolver") || (w_name == "UZI") || (w_name == "DesertEgle"))
            return PISTOL_WAIT_SHOOT;
        if ((w_name == "AKM") || (w_name == "P90") || (w_name == "Scar"))
            return AK_WAIT_SHOOT;
        if (w_name == "Machinegun") return MGUN_WAIT_SHOOT;
        if ((w_name == "Hammer") || (w_name == "Macheto")) return MOLOT_WAIT_SHOOT;
        if ((w_name == "Grenade") || (w_name == "F1"))
            return GRENADE_WAIT_SHOOT;
        if ((w_name == "M249") || (w_name == "MGNew")) return PULIK_WAIT_SHOOT;
        if (w_name == "RPG")
            return RPG_WAIT_SHOOT;
        // "M79" shares a group with "MLR" here and in GetWeaponAnimationId (id 11), but
        // GetAnimationShotTime matches only "MLR", so "M79" gets the 0.7f default there.
        if ((w_name == "MLR") || (w_name == "M79")) return MLR_WAIT_SHOOT;
        if (w_name == "Shield") return SHIT_WAIT_SHOOT;
        if ((w_name == "M24") || (w_name == "Sniper Rifle") || (w_name == "SRNew")) return SNIPER_WAIT_SHOOT;
        if ((w_name == "Shoot Gun") || (w_name == "Shoot Gun2") || (w_name == "M16") || (w_name == "hkmp5") || (w_name == "SnipShot") || (w_name == "Crossbow"))
            return SHOOTGUN_WAIT_SHOOT;
        return 0f;
    }

    /// <summary>
    /// Uses the same groupings as GetWaitingShoot. An unknown name returns 0, the id of "hend", so
    /// the id alone cannot tell an unknown weapon from the hand group.
    /// </summary>
    public static int GetWeaponAnimationId(string w_name)
    {
        if (w_name == "hend") return 0;
        if ((w_name == "Pistol") || (w_name == "Revolver") || (w_name == "UZI") || (w_name == "DesertEgle")) return 1;
        if ((w_name == "AKM") || (w_name == "P90") || (w_name == "Scar")) return 2;
        if (w_name == "Machinegun") return 3;
        if ((w_name == "Hammer") || (w_name == "Macheto")) return 4;
        if ((w_name == "Grenade") || (w_name == "F1")) return 5;
        if ((w_name == "M249") || (w_name == "MGNew")) return 6;
        if (w_name == "RPG") return 7;
        if (w_name == "Shield") return 8;
        if ((w_name == "M24") || (w_name == "Sniper Rifle") || (w_name == "SRNew")) return 9;
        if ((w_name == "Shoot Gun") || (w_name == "Shoot Gun2") || (w_name == "M16") || (w_name == "hkmp5") || (w_name == "SnipShot") || (w_name == "Crossbow"))
            return 10;
        if ((w_name == "MLR") || (w_name == "M79")) return 11;
        return 0;
    }

    /// <summary>
    /// Unlike the two lookups above, this one lists only some groups, and its default is 0.7f
    /// rather than 0. For example, "AKM" gets 0.7f here but 0.75f from GetWaitingShoot.
    /// </summary>
    public static float GetAnimationShotTime(string w_name)
    {
        if (w_name == "hend") return animation_0_time;
        if ((w_name == "Pistol") || (w_name == "Revolver") || (w_name == "UZI") || (w_name == "DesertEgle")) return animation_1_time;
        if (w_name == "Shield") return animation_8_time;
        if (w_name == "RPG") return animation_7_time;
        if (w_name == "MLR") return animation_11_time;
        // "SRNew" is in group 9 in GetWeaponAnimationId but is not listed here, so it gets 0.7f
        // instead of animation_9_time (1.2f).
        if ((w_name == "M24") || (w_name == "Sniper Rifle")) return animation_9_time;
        if ((w_name == "Grenade") || (w_name == "F1")) return animation_5_time;
        return 0.7f;
    }

    /// <summary>
    /// The M24 and SR spina pairs hold the same numbers; only their ruka values differ.
    /// </summary>
    public static Vector3 M24_spina_pos = new Vector3(0.002145878f, -0.007502854f, -0.00828404f);

    public static Vector3 M24_spina_rot = new Vector3(3.275104f, 271.9041f, 225.5153f);

    public static Vector3 M24_ruka_pos = new Vector3(-0.0137812f, 0.001519871f, 0.0012693f);

    public static Vector3 M24_ruka_rot = new Vector3(349.0363f, 254.6766f, 259.5175f);

    public static Vector3 SR_spina_pos = new Vector3(0.002145878f, -0.007502854f, -0.00828404f);

    public static Vector3 SR_spina_rot = new Vector3(3.275104f, 271.9041f, 225.5153f);

    public static Vector3 SR_ruka_pos = new Vector3(-0.01766636f, 0.002712585f, 0.0009088215f);

    public static Vector3 SR_ruka_rot = new Vector3(353.42f, 249.705f, 272.78f);


    public static Vector3 RPG_spina_pos = new Vector3(-0.01130374f, -0.008555652f, -0.005348955f);

    public static Vector3 RPG_spina_rot = new Vector3(332.4803f, 185.2881f, 358.7792f);


    public static Vector3 RPG_ruka_pos = new Vector3(-0.01665633f, 0.0003083673f, 0.004271466f);

    public static Vector3 RPG_ruka_rot = new Vector3(347.4425f, 346.1852f, 188.2138f);


    public static Vector3 SRNew_spina_pos = new Vector3(0.006597029f, -0.004584683f, -0.009535301f);

    public static Vector3 SRNew_spina_rot = new Vector3(3.19547f, 271.3084f, 230.8333f);


    public static Vector3 SRNew_ruka_pos = new Vector3(-0.008362015f, 0.001996691f, 0.0006319614f);

    public static Vector3 SRNew_ruka_rot = new Vector3(351.1837f, 253.4572f, 255.4234f);


    /// <summary>
    /// Case-sensitive like the lookups above; any other name, null included, gives false.
    /// </summary>
    public static bool IsSpina(string w_name)
    {
        if ((w_name == "M24") || (w_name == "Sniper Rifle") || (w_name == "RPG") || (w_name == "SRNew")) return true;
        return false;
    }

}
