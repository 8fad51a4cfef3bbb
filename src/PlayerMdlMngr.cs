/*
 * Shows a character's current weapon and armour on the child model named "Man". Start builds and
 * initialises the armour manager, caches the Head, Foot and Body parts, hides every weapon in wp
 * and indexes them by object name. ReUpdatePlayer depends on that setup: it shows only the weapon
 * named by PlayerManager, sends its animation id to the Animator, and turns the character's
 * comma-separated armour string into three textures for armManager. Update re-finds any body part
 * whose cached reference has become null.
 */
using UnityEngine;
using System.Collections.Generic;

using Manager;

public class PlayerMdlMngr : MonoBehaviour
{
	public List<GameObject> wp;
	public Dictionary<string, GameObject> weapons;
	
	private GameObject animationPlayer;
	private Animator animator;
	private string arrmor = string.Empty;

	public ArrmorManager armManager;
	
	public GameObject head;
	public GameObject body;
	public GameObject legs;
	
	void Start ()
	{
		 armManager = new ArrmorManager();

		 armManager.Init();
		
		head = transform.FindChild("Man").FindChild("Head").gameObject;
		legs = transform.FindChild("Man").FindChild("Foot").gameObject;
        body = transform.FindChild("Man").FindChild("Body").gameObject;
        
		weapons = new Dictionary<string, GameObject>();
		
		foreach(GameObject go in wp)
		{
			go.renderer.enabled = false;
			// Dictionary.Add throws if two weapons in wp share a name, so names must be unique.
			weapons.Add(go.name, go);
		}
		
		animator = transform.FindChild("Man").GetComponent<Animator>();
		animationPlayer = transform.FindChild("Man").gameObject;
	}

	public void ReUpdatePlayer(int id)
	{
		string curent_weapon = PlayerManager.GetCurentWeaponName(id);
		
		// Every weapon is hidden first, so if the name is not a key, no weapon stays visible.
		foreach(GameObject go in wp) go.renderer.enabled = false;
		
		if (weapons.ContainsKey(curent_weapon)) weapons[curent_weapon].renderer.enabled = true; 
		
		int tmp_id = AnimationConstant.GetWeaponAnimationId(curent_weapon);
		animator.SetInteger("weapon_Id", tmp_id);
		
		arrmor = PlayerManager._PlayerData.characters[id].GetCurentArmorName();
		
		// Fields 0 to 2 are the head, body and foot armour ids, and fields 3 to 5 are their mark
		// numbers. Mark fields are read only when the matching id is above 0, but fields 0 to 2
		// are always parsed.
		string[] arrmor_mini = arrmor.Split(',');
		
		Texture2D head_01 = (Texture2D)Resources.Load("Armor/0/Head_0", typeof(Texture2D));
		Texture2D body_01 = (Texture2D)Resources.Load("Armor/0/Body_0", typeof(Texture2D));
		Texture2D foot_01 = (Texture2D)Resources.Load("Armor/0/Foot_0", typeof(Texture2D));
		
		Texture2D[] set_01 = new Texture2D[3]{head_01, body_01, foot_01};
		
		// Example: "2,0,0,3,0,0" loads "Armor/2/mark_03/head_03" for the head. The body and foot
		// keep the "Armor/0" defaults because their ids are 0.
		if (int.Parse(arrmor_mini[0]) > 0) set_01[0] = (Texture2D)Resources.Load("Armor/" + int.Parse(arrmor_mini[0]) + "/mark_0" + int.Parse(arrmor_mini[3]) + "/head_0" + int.Parse(arrmor_mini[3]), typeof(Texture2D));
		if (int.Parse(arrmor_mini[1]) > 0) set_01[1] = (Texture2D)Resources.Load("Armor/" + int.Parse(arrmor_mini[1]) + "/mark_0" + int.Parse(arrmor_mini[4]) + "/body_0" + int.Parse(arrmor_mini[4]), typeof(Texture2D));
		if (int.Parse(arrmor_mini[2]) > 0) set_01[2] = (Texture2D)Resources.Load("Armor/" + int.Parse(arrmor_mini[2]) + "/mark_0" + int.Parse(arrmor_mini[5]) + "/foot_0" + int.Parse(arrmor_mini[5]), typeof(Texture2D));

		armManager.ApplyingToMmodelBaracks(transform.gameObject,int.Parse(arrmor_mini[0]),int.Parse(arrmor_mini[1]),int.Parse(arrmor_mini[2]),id, set_01, true);
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Unity compares destroyed objects as null, so a part that was replaced or destroyed is
		// found again by name on the next frame.
		if (head == null) head = transform.FindChild("Man").FindChild("Head").gameObject;
		if (legs == null) legs = transform.FindChild("Man").FindChild("Foot").gameObject;
		if (body == null) body = transform.FindChild("Man").FindChild("Body").gameObject;
	}
	
}
