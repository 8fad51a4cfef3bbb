/*
 * Loads item definitions from an XML string held by ConfigManager into a static dictionary keyed
 * by item id, and offers lookups over those definitions and over weapon names. Init must run
 * before any other member, because it creates GameItemList and ParseConfig fills it, and GetItem,
 * GetItemMoveCounte and GetItemFromName all read that dictionary. ParseConfig sends each item
 * element, by its type attribute, to a builder. Each builder fills the shared fields through
 * AddBasicItemParams, then its subtype fields, and adds the result. The other helpers map weapon
 * names, upgrade levels and armor codes to localized text or sprite names, and remove items from
 * the player's inventory list in place.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;

using Models;

namespace Manager
{
	public class ItemManager
	{
		/// <summary>
		/// Type attribute values exactly as they appear in the item XML; ParseConfig,
		/// GetItemObjectType and IsShootWeapon compare against them case-sensitively.
		/// </summary>
		public const string ITEM_TYPE_MG = "machine_gun";
		public const string ITEM_TYPE_AMMO = "ammo";
		public const string ITEM_TYPE_ARMOR_H = "armor_head";
		public const string ITEM_TYPE_ARMOR_B = "armor_body";
		public const string ITEM_TYPE_ARMOR_L = "armor_legs";
		public const string ITEM_TYPE_MEDICAL = "medical";
		public const string ITEM_TYPE_SOOTGUN = "shoot_gun";
		public const string ITEM_TYPE_EXPLO  = "explosion";
		public const string ITEM_TYPE_CHOPER = "choper";
		public const string ITEM_TYPE_BOX    = "box";
		
		// ==========
		// Weapon List
		// ==========
		public const string W_PISTOL		= "Pistol";
		/// <summary>
		/// Weapon names compared exactly by GetWPSkill and GetSpecial; a name matching none of
		/// their groups falls through to each method's default.
		/// </summary>
		public const string W_REVOLVER	= "Revolver";
		public const string W_AKM			= "AKM";
		public const string W_UZI			= "UZI";
		public const string W_P90			= "P90";
		public const string W_M249		= "M249";
		public const string W_MACHINEGUN	= "Machinegun";
		public const string W_M24			= "M24";
		public const string W_SR			= "Sniper Rifle";
		public const string W_SHOOT_GUN	= "Shoot Gun";
		public const string W_SHOOT_GUN_2 = "Shoot Gun2";
		public const string W_RPG			= "RPG";
		public const string W_GRENADE		= "Grenade";
		public const string W_F1   		= "F1";
		public const string W_MLR   		= "MLR";
		public const string W_SHIELD   	= "Shield";
		public const string W_HAMMER   	= "Hammer";
		public const string W_DesertEgle	= "DesertEgle";
		public const string W_M79			= "M79";
		public const string W_Macheto		= "Macheto";
		public const string W_M16			= "M16";
		public const string W_SnipShot	= "SnipShot";
		public const string W_Crossbow	= "Crossbow";
		public const string W_MGNew		= "MGNew";
		public const string W_Scar		= "Scar";
		public const string W_SRNew		= "SRNew";
		public const string W_hkmp5		= "hkmp5";
		
		private static string itemConfigPath = "Configs/Items";
		
		/// <summary>
		/// Stays null until Init runs; keys come from the id attributes, so two items with the same
		/// id make Dictionary.Add throw during parsing.
		/// </summary>
		public static Dictionary<int, mdl_Item> GameItemList;
		static XmlDocument itemsConfig;
		
		/// <summary>
		/// Calling this again builds a new dictionary and parses from scratch, so code still
		/// holding the old GameItemList keeps the old contents; LoadXml throws if conf_Item is not
		/// well-formed XML.
		/// </summary>
		public static void Init()
		{
			GameItemList = new Dictionary<int, mdl_Item>();
			itemsConfig = new XmlDocument();
			itemsConfig.LoadXml(ConfigManager.conf_Item);
			ParseConfig();
		}
		
		public static mdl_Item GetItem(int id)
		{
			// The indexer throws KeyNotFoundException for an unknown id rather than returning
			// null.
			return GameItemList[id];
		}
		
		/// <summary>
		/// Maps an item's type string to the model class ParseConfig builds for it: shoot_gun and
		/// choper share the machine gun model, while box and any unknown type fall back to the base
		/// mdl_Item.
		/// </summary>
		public static Type GetItemObjectType(mdl_Item item)
		{
			if(item.type == ITEM_TYPE_MG
				|| item.type == ITEM_TYPE_SOOTGUN
				|| item.type == ITEM_TYPE_CHOPER)
			{
				return typeof(mdl_Item_Machine_Gun);
			}
			else if(item.type == ITEM_TYPE_AMMO)
			{
				return typeof(mdl_Item_Ammo);
			}
			else if(item.type == ITEM_TYPE_ARMOR_H
				|| item.type == ITEM_TYPE_ARMOR_B
				|| item.type == ITEM_TYPE_ARMOR_L)
			{
				return typeof(mdl_Item_Armor);
			}
			else if(item.type == ITEM_TYPE_EXPLO)
			{
				return typeof(mdl_Item_Explosion);
			}
			else if(item.type == ITEM_TYPE_MEDICAL)
			{
				return typeof(mdl_Item_Medic);
			}
		
			return typeof(mdl_Item);
		}
		
		// ==========================
		// Configs
		// ==========================
		
		/* Convert xml data to script object*/
		private static void ParseConfig()
		{
			// GetElementsByTagName finds item elements at any depth, in document order, so a later
			// element that repeats an id fails on Add.
			XmlNodeList items = itemsConfig.GetElementsByTagName("item");
			
			for(int iter=0;iter<items.Count;iter+=1)
			{
				// Elements whose type matches no constant are skipped; an element with no type
				// attribute throws NullReferenceException, since the attribute indexer returns
				// null.
				if(items[iter].Attributes["type"].Value == ITEM_TYPE_MG)
				{
					AddItem_MG_ToList(items[iter]);
				}
				else if(items[iter].Attributes["type"].Value == ITEM_TYPE_AMMO)
				{
					AddItem_AMMO_ToList(items[iter]);
				}
				else if(items[iter].Attributes["type"].Value == ITEM_TYPE_ARMOR_H
						||items[iter].Attributes["type"].Value == ITEM_TYPE_ARMOR_B
						||items[iter].Attributes["type"].Value == ITEM_TYPE_ARMOR_L)
				{
					AddItem_ARMOR_ToList(items[iter]);
				}
				else if(items[iter].Attributes["type"].Value == ITEM_TYPE_MEDICAL)
				{
					AddItem_Medic_ToList(items[iter]);
				}
				else if(items[iter].Attributes["type"].Value == ITEM_TYPE_SOOTGUN)
				{
					// Shotguns and choppers go through the machine gun builder, so their elements
					// need the same attributes as machine guns.
					AddItem_MG_ToList(items[iter]);
				}
				else if(items[iter].Attributes["type"].Value == ITEM_TYPE_EXPLO)
				{
					AddItem_Explosion_ToList(items[iter]);
				}
				else if(items[iter].Attributes["type"].Value == ITEM_TYPE_CHOPER)
				{
					AddItem_MG_ToList(items[iter]);
				}
				else if(items[iter].Attributes["type"].Value == ITEM_TYPE_BOX)
				{
					AddItem_Box_ToList(items[iter]);
				}
			}
		}
		
		/// <summary>
		/// Fills the fields every item shares and returns the same object, so callers can cast it
		/// back to the subtype they passed in. Every attribute read here is required: a missing one
		/// throws NullReferenceException, and a non-numeric value in an int field throws
		/// FormatException.
		/// </summary>
		private static mdl_Item AddBasicItemParams(XmlNode xmlNode, mdl_Item item)
		{
			item.id 			= int.Parse(xmlNode.Attributes["id"].Value);
			item.type		= xmlNode.Attributes["type"].Value;
			item.up_type 	= int.Parse(xmlNode.Attributes["up_type"].Value);
			item.name 		= xmlNode.Attributes["name"].Value;
			item.show_name 	= xmlNode.Attributes["show_name"].Value;
			item.img 		= xmlNode.Attributes["img"].Value;
			item.weight 	= int.Parse(xmlNode.Attributes["weight"].Value);
			item.status 	= int.Parse(xmlNode.Attributes["status"].Value);
			item.description= xmlNode.Attributes["description"].Value;
			
			return item;
		}

		private static void AddItem_MG_ToList(XmlNode xmlNode)
		{
			mdl_Item_Machine_Gun item = new mdl_Item_Machine_Gun();
			item = (mdl_Item_Machine_Gun) AddBasicItemParams(xmlNode, item);
			
			string[] param;
			
			// Each of these four attributes holds two comma-separated integers, e.g. "10,15"
			// becomes {10, 15}; values after the second are ignored and fewer than two throw
			// IndexOutOfRangeException.
			param = xmlNode.Attributes["shotDmg1"].Value.Split(',');
								item.shotDmg1	= new int[]{int.Parse(param[0]), int.Parse(param[1])};
			param = xmlNode.Attributes["shotDmg2"].Value.Split(',');							
								item.shotDmg2 	= new int[]{int.Parse(param[0]), int.Parse(param[1])};
			param = xmlNode.Attributes["range"].Value.Split(',');
								item.range 		= new int[]{int.Parse(param[0]), int.Parse(param[1])};
			param = xmlNode.Attributes["accuracy"].Value.Split(',');					
								item.accuracy 	= new int[]{int.Parse(param[0]), int.Parse(param[1])};
								
								item.shotCount 	= int.Parse(xmlNode.Attributes["shotCount"].Value);
								item.actionPoints = int.Parse(xmlNode.Attributes["actionPoints"].Value);
								// The ammo id is read from an attribute literally named "ammo",
								// with the ammo type constant used as the attribute name.
								item.ammo_id = int.Parse(xmlNode.Attributes[ITEM_TYPE_AMMO].Value);
								item.sound		= xmlNode.Attributes["sound"].Value;
								
			GameItemList.Add(item.id, item);
		}

		private static void AddItem_AMMO_ToList(XmlNode xmlNode)
		{
			mdl_Item_Ammo item = new mdl_Item_Ammo();
			item = (mdl_Item_Ammo)AddBasicItemParams(xmlNode, item);
			item.bonus = int.Parse(xmlNode.Attributes["bonus"].Value);
			GameItemList.Add(item.id, item);
		}

		private static void AddItem_ARMOR_ToList(XmlNode xmlNode)
		{
			mdl_Item_Armor item = new mdl_Item_Armor();
			item = (mdl_Item_Armor)AddBasicItemParams(xmlNode, item);
			item.armor = int.Parse(xmlNode.Attributes["armor"].Value);
			GameItemList.Add(item.id, item);
		}

		private static void AddItem_Medic_ToList(XmlNode xmlNode)
		{
			mdl_Item_Medic item = new mdl_Item_Medic();
			item = (mdl_Item_Medic)AddBasicItemParams(xmlNode, item);
			item.medication 	= int.Parse(xmlNode.Attributes["medication"].Value);
			item.actionPoints 	= int.Parse(xmlNode.Attributes["actionPoints"].Value);
			GameItemList.Add(item.id, item);
		}

		private static void AddItem_Explosion_ToList(XmlNode xmlNode)
		{
			mdl_Item_Explosion item = new mdl_Item_Explosion();
			item = (mdl_Item_Explosion) AddBasicItemParams(xmlNode, item);
			
			string[] param;
			
			param = xmlNode.Attributes["shotDmg1"].Value.Split(',');
								item.shotDmg1	= new int[]{int.Parse(param[0]), int.Parse(param[1])};
			param = xmlNode.Attributes["shotDmg2"].Value.Split(',');							
								item.shotDmg2 	= new int[]{int.Parse(param[0]), int.Parse(param[1])};
			param = xmlNode.Attributes["range"].Value.Split(',');
								item.range 		= new int[]{int.Parse(param[0]), int.Parse(param[1])};
			param = xmlNode.Attributes["accuracy"].Value.Split(',');					
								item.accuracy 	= new int[]{int.Parse(param[0]), int.Parse(param[1])};
								
								// Explosions carry the same paired stats as guns, plus an integer
								// radius.
								item.radius =	int.Parse(xmlNode.Attributes["radius"].Value);
			
								item.shotCount 	= int.Parse(xmlNode.Attributes["shotCount"].Value);
								item.actionPoints = int.Parse(xmlNode.Attributes["actionPoints"].Value);
								item.ammo_id = int.Parse(xmlNode.Attributes[ITEM_TYPE_AMMO].Value);
								item.sound		= xmlNode.Attributes["sound"].Value;
								
			GameItemList.Add(item.id, item);
		}

		private static void AddItem_Box_ToList(XmlNode xmlNode)
		{
			// Boxes get only the shared fields.
			mdl_Item item = new mdl_Item();
			item = AddBasicItemParams(xmlNode, item);
			GameItemList.Add(item.id, item);
		}
		
		/* ------------------------------
		 * 
		 * Сторонние методы
		 * 
		 * ------------------------------ */
		public static void RemoveFromInventar(int charId, int id, int count)
		{
          // The location field is a comma-separated string whose first part is the owning
          // character's id, so a stack matches only when both the character and the item id agree.
          // If nothing matches, the list is left unchanged.
          foreach(mdl_Inventory_Item item in PlayerManager._PlayerData.allPlayerItems)
          {
          	string[] locate = item.location.Split(',');
          	if(charId == int.Parse(locate[0]) && item.id == id)
          	{
	            // A stack larger than count is reduced and the method returns, so only the first
	            // matching stack loses count.
	            if(item.amount > count)
	            {
	              item.amount -= count;
	              return;
	            }
	            else
	            {
	              // A stack holding count or fewer is dropped whole. Returning right after Remove
	              // ends the foreach before it moves on over the changed collection.
	              PlayerManager._PlayerData.allPlayerItems.Remove(item); 
	              return;
	            }
          	}
          }
		}

        /// <summary>
        /// True only for the three types ParseConfig builds as mdl_Item_Machine_Gun, which lets
        /// callers cast GetItem results to that class.
        /// </summary>
        internal static bool IsShootWeapon(string type)
        {
			if(type == ITEM_TYPE_MG
				|| type == ITEM_TYPE_SOOTGUN
				|| type == ITEM_TYPE_CHOPER)
			{
				return true;
			}
			return false;
        }

        /// <summary>
        /// Comparisons are exact and case-sensitive. Names outside every group return the literal
        /// "none", not localized text.
        /// </summary>
        public static string GetWPSkill(string WPName){
			if (WPName == W_PISTOL ||  WPName == W_REVOLVER || WPName == W_DesertEgle)
				return Utilit.Localizer.GetText("wp_skills.w_light");
			else if (WPName == W_AKM || WPName == W_UZI || WPName == W_P90 || WPName == W_M16 || WPName == W_hkmp5 || WPName == W_Scar)
				return Utilit.Localizer.GetText("wp_skills.w_automatic");
			else if (WPName == W_GRENADE || WPName == W_RPG || WPName == W_F1 || WPName == W_MLR || WPName == W_M79)
				return Utilit.Localizer.GetText("wp_skills.w_throwing");
			else if (WPName == W_SHOOT_GUN || WPName == W_SHOOT_GUN_2 || WPName == W_SnipShot)
				return Utilit.Localizer.GetText("wp_skills.w_shotgun");
			else if (WPName == W_M24 || WPName == W_SR || WPName == W_SRNew)
				return Utilit.Localizer.GetText("wp_skills.w_sniper");
			else if (WPName == W_M249 || WPName == W_MACHINEGUN || WPName == W_MGNew)
				return Utilit.Localizer.GetText("wp_skills.w_heavy");
			else if (WPName == W_SHIELD || WPName == W_HAMMER || WPName == W_Macheto || WPName == W_Crossbow)
				return Utilit.Localizer.GetText("wp_skills.w_hand");
			else
				return "none";
		}
		
		/// <summary>
		/// Names in no group, such as Pistol, Revolver or F1, get the localized global.btl_no text.
		/// </summary>
		public static string GetSpecial(string WPName){
			if (WPName == W_SHIELD)
				return Utilit.Localizer.GetText("character.text.mdl_add_shield");
			else if (WPName == W_M24 || WPName == W_SR || WPName == W_Crossbow || WPName == W_M16 || WPName == W_SnipShot || WPName == W_hkmp5 || WPName == W_Scar || WPName == W_SRNew)
				return Utilit.Localizer.GetText("character.text.mdl_add_sniper");
			else if (WPName == W_M249 || WPName == W_MACHINEGUN || WPName == W_MGNew)
				return Utilit.Localizer.GetText("character.text.mdl_add_chopper");
			else if (WPName == W_HAMMER)
				return Utilit.Localizer.GetText("character.text.mdl_add_molot");
			else if (WPName == W_GRENADE || WPName == W_RPG || WPName == W_MLR || WPName == W_M79)
				return Utilit.Localizer.GetText("character.text.mdl_add_explo");
			else
				return Utilit.Localizer.GetText("global.btl_no");
		}
		
		/// <summary>
		/// The suffix starts with a space so it can be appended directly to a name, e.g. 3 gives "
		/// Mk.III"; 0 and anything outside 1–5 give an empty string.
		/// </summary>
		public static string GetItemStatus(int curentCheckUpgrade)
		{
			switch(curentCheckUpgrade)
			{
			case 0: return String.Empty;
			case 1: return " Mk.I";
			case 2: return " Mk.II";
			case 3: return " Mk.III";
			case 4: return " Mk.IV";
			case 5: return " Mk.V";
			}
			return String.Empty;
		}
		
		/// <summary>
		/// Picks a sprite name from the item's up_type over the same 1–5 range as GetItemStatus;
		/// any other value uses the normal border.
		/// </summary>
		public static string GetMKBg(mdl_Item item)
		{
			switch(item.up_type)
			{
			case 0: return "a_object_border_normal";
			case 1: return "mk1";
			case 2: return "mk2";
			case 3: return "mk3";
			case 4: return "mk4";
			case 5: return "mk5";
			}
			return "a_object_border_normal";
		}

		/// <summary>
		/// Returns the tier digit shared by the head, body and legs codes, e.g. "itm_a_b2" gives 2;
		/// any other string gives 0.
		/// </summary>
		public static int ArmorToInt (string p) {
			if (p == "itm_a_h1" || p == "itm_a_b1" || p == "itm_a_l1")
				return 1;
			else if (p == "itm_a_h2" || p == "itm_a_b2" || p == "itm_a_l2")
				return 2;
			else if (p == "itm_a_h3" || p == "itm_a_b3" || p == "itm_a_l3")
				return 3;
			else
				return 0;
		}

		/// <summary>
		/// Unknown types get "foot_0", the same as legs.
		/// </summary>
		public static string GetArrmorDir(string p)
		{
			if (p == ITEM_TYPE_ARMOR_H)
				return "head_0";
			else if (p == ITEM_TYPE_ARMOR_B)
				return "body_0";
			else if (p == ITEM_TYPE_ARMOR_L)
				return "foot_0";
			else
				return "foot_0";
		}

		public static int GetInventarItemPlayerID(mdl_Inventory_Item mii)
		{
			// Uses the same layout as RemoveFromInventar: the first comma-separated part of
			// location is the owner's id, and int.Parse throws if it isn't an integer.
			string[] locations = mii.location.Split (',');
			return int.Parse(locations[0]);
		}
		
		/// <summary>
		/// Fetches the definition again by id, so subtype fields are read even when the argument is
		/// a plain mdl_Item. Shoot weapons are checked through IsShootWeapon, and medics and
		/// explosions through GetItemObjectType. Ammo, armor and boxes give 0.
		/// </summary>
		public static int GetItemMoveCounte(mdl_Item item)
		{
			if(IsShootWeapon(item.type))
            {
				mdl_Item_Machine_Gun itemTemp = (mdl_Item_Machine_Gun)GetItem(item.id);
				return itemTemp.actionPoints;
			}
			
			// Для медиков непомню как сделать другим образом
			if(GetItemObjectType(item) == typeof(mdl_Item_Medic))
			{
				mdl_Item_Medic itemTemp = (mdl_Item_Medic)GetItem(item.id);
				return itemTemp.actionPoints;
			}

			if(GetItemObjectType(item) == typeof(mdl_Item_Explosion))
			{
				mdl_Item_Explosion itemTemp = (mdl_Item_Explosion)GetItem(item.id);
				return itemTemp.actionPoints;
			}
			return 0;
		}

		/// <summary>
		/// Returns the shotCount of the first shoot weapon whose name matches exactly, with
		/// dictionary enumeration order deciding among duplicates. Other types and unmatched names
		/// give 1.
		/// </summary>
		public static int GetItemFromName (string name) {
			foreach (mdl_Item it in GameItemList.Values) {
				if (it.type != ITEM_TYPE_MG && it.type != ITEM_TYPE_CHOPER && it.type != ITEM_TYPE_SOOTGUN)
					continue;
				else {
					if (name == it.name) {
						if(IsShootWeapon(it.type)) {
							mdl_Item_Machine_Gun sgun = (mdl_Item_Machine_Gun)GetItem (it.id);
							return sgun.shotCount;
						}
						else 
						if(GetItemObjectType(it) == typeof(mdl_Item_Explosion)) { 
							mdl_Item_Explosion ex = (mdl_Item_Explosion)GetItem (it.id);
							return ex.shotCount;
						}
					}
				}
			}
			return 1;
		}
	}
}
