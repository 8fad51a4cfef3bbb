/*
 * Shows one preview model from weaponList, matched by game-object name, and hides the rest; all
 * start hidden. For head, body or leg armor it also loads a texture from Resources into the
 * model's first shared material. The mark comes from the item's up_type, or in ShowWeaponUpdate
 * from the given upgrade level.
 */
using DRADELOR.Events;
using Manager;
using UnityEngine;

public class pnl_Shop_Models : MonoBehaviour
{
	public System.Collections.Generic.List<GameObject> weaponList;
	// Use this for initialization
	void Start()
	{
		foreach (GameObject ww in weaponList)
		{
			ww.renderer.enabled = false;
		}		
	}

	public void ShowWeapon(string name, int wId)
	{
		Models.mdl_Item item = ItemManager.GetItem(wId);
		foreach(GameObject g in weaponList)
		{
			if (name == g.name)
			{
				g.renderer.enabled = true;
				if (item.type == "armor_head" || item.type == "armor_body" || item.type == "armor_legs")
				{
					int part = ItemManager.ArmorToInt(name);
					int textureNumber = item.up_type;
					string dir = ItemManager.GetArrmorDir(item.type);
					// The path is Armor/<part>/mark_0<n>/<dir><n>; for example, part 2 and n 3
					// give Armor/2/mark_03/<dir>3. Because the material is shared, every renderer
					// using it gets the new texture.
					g.renderer.sharedMaterials[0].mainTexture = (Texture2D)Resources.Load("Armor/"+ part + "/mark_0" + textureNumber + "/" + dir + textureNumber, typeof(Texture2D));					
				}
			}
			else
			{
				g.renderer.enabled = false;
			}
		}
	}

	public void ShowWeaponUpdate(string name, int wId, int curentCheckUpgrade)
	{
		foreach (GameObject g in weaponList)
		{
			if (name == g.name)
			{
				Models.mdl_Item item = ItemManager.GetItem(wId);
				g.renderer.enabled = true;
				if (item.type == "armor_head" || item.type == "armor_body" || item.type == "armor_legs")
				{
					int part = ItemManager.ArmorToInt(name);
					int textureNumber = curentCheckUpgrade;
					string dir = ItemManager.GetArrmorDir(item.type);
					g.renderer.sharedMaterials[0].mainTexture = (Texture2D)Resources.Load("Armor/" + part + "/mark_0" + textureNumber + "/" + dir + textureNumber, typeof(Texture2D));
				}
			}
			else
			{
				g.renderer.enabled = false;
			}
		}
	}
}
