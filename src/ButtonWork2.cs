/*
 * Drives one character's status card in a battle panel: SetName binds the card to a character ID
 * and its playerMove, after which Update refreshes moves, visibility and life each frame and
 * recolours the card when the character dies. Weapon, damage, range, accuracy, armour and ammo
 * labels are refreshed only through ReUpdateWeaponSpriteEvent, which runs from SetName and from
 * the two PlayerManager events subscribed while the component is enabled. That handler writes
 * ammoId1 and ammoId2, and ReUpdateWeaponAmmo then reads them, so the sprite refresh must run
 * before the ammo refresh. The status field picks an action icon, which is redrawn only when
 * status changes.
 */
using UnityEngine;
using System.Collections.Generic;
 
public class ButtonWork2 : MonoBehaviour
{
	/// <summary>
	/// Character ID shown by this card. It stays -1 until SetName runs, which keeps Update's stat
	/// refresh off and makes the weapon handler ignore events for any other ID.
	/// </summary>
	int ID = -1;
	UILabel names;
	UILabel potnt;
	UILabel dmg;
	UILabel arrmor;
	UILabel viewDist;
	UILabel rang;
	UILabel acur;
	UILabel life;
	
	public UILabel ammo1, ammo2, count1, count2;
	
	UISprite s_armor;
	UISprite s_point;
	UISprite s_view;
	UISprite s_dmg;
	UISprite s_acur;
	UISprite s_rang;
	UISprite s_action;
	
	UISlider slider;
	/// <summary>
	/// Damage values from PlayerManager, read as min-max pairs: [0]-[1] in every case, and [2]-[3]
	/// too for weapons other than shield or knife.
	/// </summary>
	List<int> curDmg;
	
	public playerMove ply;
	
	UISprite sprite;
	UISprite weapon;
	UISprite weapon2;
	
	public int[] ammoArray;
	
	/// <summary>
	/// Local position cached in Awake. Show returns the card here after Hide has moved it to x =
	/// 1000.
	/// </summary>
	Vector3 beckPosition;
	
	/// <summary>
	/// Action state: 0 shows no icon, 1 the foot icon, 2 the gun icon. beckstatus holds the last
	/// drawn value, and its start value of -1 forces the first frame to draw.
	/// </summary>
	public int status = 0;
	int beckstatus = -1;
	
	/// <summary>
	/// Ammo type IDs are filled through the out parameters in ReUpdateWeaponSpriteEvent. A value of
	/// -1 means there is no ammo type, and the matching ammo label is then left empty.
	/// </summary>
	public int ammoId1 = -1;
	public int ammoId2 = -1;
	
	/// <summary>
	/// Subscribes only while enabled, paired with OnDisable, so a disabled card gets no weapon or
	/// inventory events. Both events run the same handler.
	/// </summary>
	void OnEnable()
	{
		Manager.PlayerManager.PlayerChangWeapon += ReUpdateWeaponSpriteEvent;
		Manager.PlayerManager.PlayerInventoryReloadEvent += ReUpdateWeaponSpriteEvent;
	}
	
	void OnDisable()
	{
		Manager.PlayerManager.PlayerChangWeapon -= ReUpdateWeaponSpriteEvent;
		Manager.PlayerManager.PlayerInventoryReloadEvent -= ReUpdateWeaponSpriteEvent;
	}
	// Use this for initialization
	void Awake ()
	{
		curDmg = new List<int>();
		
		// Each child is looked up by exact name, so if a child is renamed FindChild returns null
		// and the GetComponent call on it throws.
		sprite = (UISprite)transform.FindChild("Background").GetComponent("UISprite");
		weapon = (UISprite)transform.FindChild("lweapon").GetComponent("UISprite");
		weapon2 = (UISprite)transform.FindChild("rweapon").GetComponent("UISprite");
		
		names = (UILabel)transform.FindChild("Label").GetComponent("UILabel");
		// Labels start empty, so an unbound card shows no stale text before SetName.
		names.text = string.Empty;
		
		potnt = (UILabel)transform.FindChild("points").GetComponent("UILabel");
		potnt.text = string.Empty;
		
		dmg = (UILabel)transform.FindChild("wDmg").GetComponent("UILabel");
		dmg.text = string.Empty;
		
		arrmor = (UILabel)transform.FindChild("arrmor").GetComponent("UILabel");
		arrmor.text = string.Empty;
		
		viewDist = (UILabel)transform.FindChild("wisual").GetComponent("UILabel");
		viewDist.text = string.Empty;
		
		rang = (UILabel)transform.FindChild("rangtext").GetComponent("UILabel");
		rang.text = string.Empty;
		
		acur = (UILabel)transform.FindChild("acurtext").GetComponent("UILabel");
		acur.text = string.Empty;
		
		life = (UILabel)transform.FindChild("lifeText").GetComponent("UILabel");
		life.text = string.Empty;

		ammo1 = (UILabel)transform.FindChild("ammo1").GetComponent("UILabel");
		ammo1.text = string.Empty;
		
		ammo2 = (UILabel)transform.FindChild("ammo2").GetComponent("UILabel");
		ammo2.text = string.Empty;

		count1 = (UILabel)transform.FindChild("count1").GetComponent("UILabel");
		count1.text = string.Empty;
		
		count2 = (UILabel)transform.FindChild("count2").GetComponent("UILabel");
		count2.text = string.Empty;
		
		
		slider = (UISlider)transform.FindChild("lifeBar").GetComponent("UISlider");
		
		s_acur = (UISprite)transform.FindChild("acur").GetComponent("UISprite");
		s_armor = (UISprite)transform.FindChild("arrmorIco").GetComponent("UISprite");
		s_dmg = (UISprite)transform.FindChild("dmgIco").GetComponent("UISprite");
		s_point = (UISprite)transform.FindChild("lvlico").GetComponent("UISprite");
		s_rang = (UISprite)transform.FindChild("range").GetComponent("UISprite");
		s_view = (UISprite)transform.FindChild("visIco").GetComponent("UISprite");
		s_action = (UISprite)transform.FindChild("Action_Icon").GetComponent("UISprite");
		beckPosition = transform.localPosition;
		
		Green();
	}
	
	public void SetName(string charName, int chId, int id)
	{
		ID = chId;

		// objList is indexed by id, which is a separate argument from the character ID chId used
		// for the PlayerManager calls.
		ply = MapManager_v2.objList[id].GetComponent<playerMove>();
		
		ply.button_w = this;
		
		names.text = charName+" ("+ply.chr.ch_level+")";
		
		// The sprite refresh must run first: it fills ammoId1 and ammoId2, and it needs ply to be
		// set already for its armour line.
		ReUpdateWeaponSpriteEvent(chId, null);
		
		ReUpdateWeaponAmmo(chId, null);
		
		ReUpdateArrmor();
	}
	
	
	
	// Update is called once per frame
	void Update ()
	{
		// An ID above -1 means SetName has set ply. Before that ply is unset and these reads would
		// throw.
		if(ID > -1)
		{
			// Maximum moves add the skill bonus for the bought level. Example: newMoves 3,
			// ch_sk_moves 5 and add 2 give "3/7".
			potnt.text = ply.newMoves+"/"+(ply.chr.ch_sk_moves+Utilit.SkillsConfigParser._skillsList["moves"][ply.chr.ch_skill_buy.skill_moves_lvl].add);
			viewDist.text = (ply.chr.ch_sk_visibility+Utilit.SkillsConfigParser._skillsList["visibility"][ply.chr.ch_skill_buy.skill_visibility_lvl].add).ToString();
			// Float division gives the bar fill. Example: curentLife 30 with base life 80 and
			// bonus 20 gives 30/100 = 0.3.
			slider.sliderValue = ply.chr.curentLife/((float)ply.chr.ch_sk_life+((float)Utilit.SkillsConfigParser._skillsList["life"][ply.chr.ch_skill_buy.skill_life_lvl].add));
			
			
			
			life.text  = ply.chr.curentLife+" / "+(ply.chr.ch_sk_life+Utilit.SkillsConfigParser._skillsList["life"][ply.chr.ch_skill_buy.skill_life_lvl].add);
			// Called every frame while the card is bound, so a Hide on a bound card lasts only
			// until the next Update.
			Show();
			
			if(ply.isDie == true)
			{
				// A dead card gets a half-transparent red on its background and stat icons and
				// black text, and negative life is shown as 0.
				Color die_color = new Color(Color.red.r, Color.red.g, Color.red.b, 0.5f);
				sprite.color = die_color;
				if(ply.chr.curentLife < 0)
				{
					life.text = "0";
				}
				
				names.color = Color.black;
				potnt.color = Color.black;
				dmg.color   = Color.black;
				arrmor.color = Color.black;
				viewDist.color = Color.black;
				rang.color = Color.black;
				acur.color = Color.black;
				life.color = Color.black;
				
				ammo1.color = Color.black;
				ammo2.color = Color.black;
				
				s_acur.color = die_color;
				s_armor.color = die_color;
				s_dmg.color = die_color;
				s_point.color = die_color;
				s_rang.color = die_color;
				s_view.color = die_color;
			}
		}
		// The icon is redrawn only when status differs from beckstatus. A status other than 0, 1
		// or 2 draws nothing but is still recorded.
		if(status != beckstatus)
		{
			if(status == 0)
				s_action.color = new Color(1f, 1f, 1f, 0f);
			else if(status == 1)
			{
				s_action.color = new Color(1f, 0f, 0f, 0.5f);
				s_action.spriteName = "aa_foot";
			}
			else if(status == 2)
			{
				s_action.color = new Color(1f, 0f, 0f, 0.5f);
				s_action.spriteName = "aa_gun";
			}
			beckstatus = status;
		}
		
		// если наш игрок принял действие, а мы еще подтверждаем - убираем подтверждения
		if(ID != ControlManager.player.GetComponent<playerMove>().chr.ch_ID && status != 0)
		{
			// The change check on the next frame picks up this reset and clears the icon.
			status = 0;
		}
	}
	
	/// <summary>
	/// Green and Red both enable the collider and keep the background RGB. They differ only in
	/// alpha: 0.2 for Green, 0.4 for Red.
	/// </summary>
	public void Green()
	{
		collider.enabled = true;
		sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, 0.2f);
	}
	
	public void Red()
	{
		collider.enabled = true;
		sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, 0.4f);
	}
	
	public void Hide()
	{
		transform.localPosition = new Vector3(1000, 0, 0);
	}
	
	public void Show()
	{
		transform.localPosition = beckPosition;
	}
	
	
	public void ReUpdateArrmor()
	{
		
			arrmor.text = Manager.PlayerManager.GetCurentArrmor(ply.chr.ch_ID).ToString();
		
	}
	
	/// <summary>
	/// sender must be a boxed int character ID, because it is cast with (int). Only the card whose
	/// ID matches reacts.
	/// </summary>
	public void ReUpdateWeaponSpriteEvent(object sender, System.EventArgs e)
	{
		if((int)sender == ID)
		{
			
			weapon.spriteName = Manager.PlayerManager.GetCurentWeaponImg((int)sender, out ammoId1);
			
			weapon2.spriteName = Manager.PlayerManager.GetOtheWeaponImg((int)sender, out ammoId2);
			
			curDmg = Manager.PlayerManager.GetCurentWeaponDmg((int)sender);
			
			int[] r = Manager.PlayerManager.GetCurentFireRangeChar((int)sender);
			rang.text = r[0]+" | "+r[1];
			
			int[] a = Manager.PlayerManager.GetCurentWeaponAcur((int)sender);
			acur.text = a[0]+"%|"+a[1]+"%";
			
			// Shield and knife sprites show one damage range, and other weapons show two lines.
			// Example: curDmg {5,10,3,6} gives "5-10" above "3-6".
			if(weapon.spriteName == "item_shield" || weapon.spriteName == "doll_knife")
			{
				dmg.text = curDmg[0]+"-"+curDmg[1];
			}
			else
			{
				dmg.text = curDmg[0]+"-"+curDmg[1]+"\n"+curDmg[2]+"-"+curDmg[3];
			}
			
			
			// The current weapon's move count goes to count2 and the right weapon's to count1, the
			// same crossing the ammo labels use.
			int count1_ = Manager.ItemManager.GetItemMoveCounte(Manager.ItemManager.GetItem(Manager.PlayerManager.GetCurentWeaponID((int)sender)));
			count2.text = count1_.ToString();
			
			int count2_ = Manager.ItemManager.GetItemMoveCounte(Manager.ItemManager.GetItem(Manager.PlayerManager.GetCurentWeaponRightID((int)sender)));
			count1.text = count2_.ToString();
			
			arrmor.text = Manager.PlayerManager.GetCurentArrmor(ply.chr.ch_ID).ToString();
			
			MainInterfase.ShowSpecialButton();
			ReUpdateWeaponAmmo((int)sender, null);
		}
	}
	
	/// <summary>
	/// Reads the ammo counts for the ammoId1 and ammoId2 values set by the last sprite refresh.
	/// sender is cast to int, as in the weapon handler.
	/// </summary>
	public void ReUpdateWeaponAmmo(object sender, System.EventArgs e)
	{
		ammoArray = new int[]{-1, -1};
		ammoArray = Manager.PlayerManager.GetWeaponAmmo((int)sender, ammoId1, ammoId2);
		
			// ammoId1 feeds ammo2 and ammoId2 feeds ammo1, and an ID of -1 blanks its label.
			if(ammoId1 != -1)
			{
				ammo2.text = ammoArray[0].ToString();
			}
			else
			{
				ammo2.text = string.Empty;
			}
			
			if(ammoId2 != -1)
			{
				ammo1.text = ammoArray[1].ToString();
			}
			else
			{
				ammo1.text = string.Empty;
			}
			
	}
}
