/*
 * Shows one inventory item and lets the player drag it between the shared grid, a character's
 * inventory and that character's hand and armour slots. While the item is pressed, the shared
 * ItemBGPD object, which carries its own pnl_Items, is set up to mirror it and follows it as a
 * drag image. On release, a forward raycast finds the slot under the item, and the slot's collider
 * tag together with the item type decide the item's new parent and its location string
 * "character,slot". A second release within half a second instead equips the item on
 * pnl_Barracks.curentCheck through TryAddToChar and ToDresed. Changes are saved with
 * ShopManager.SaveInventar, and pnl_Barracks is flagged to rebuild or reposition its grid.
 */
using UnityEngine;
using System.Collections;
using Models;

public class pnl_Items : MonoBehaviour 
{
    /// <summary>
    /// Catalogue entry looked up from inventory_item.id in Init; its type drives every drop rule
    /// below.
    /// </summary>
    public mdl_Item item;
    public mdl_Inventory_Item inventory_item;
    /// <summary>
    /// Copied from inventory_item.amount in Init and shown by ReUpdate.
    /// </summary>
    public int count;

    UISprite s_sprite;
    UISprite s_bg;
    UILabel l_name;
    UILabel l_count;
    UILabel l_status;

    UIDragObject drag;

    /// <summary>
    /// Set on each pressed frame and cleared on the first released frame, so the drop logic runs
    /// once per drag.
    /// </summary>
    bool onDrag;

    /// <summary>
    /// Drag image found by name in the scene. It is hidden by moving it to x -10000.
    /// </summary>
    GameObject itemBGPD;
    pnl_Items tempItem;

    /// <summary>
    /// Set when a drop or equip moves the item to another slot; after saving it chooses a grid
    /// rebuild over a plain reposition.
    /// </summary>
    bool isChang;

    /// <summary>
    /// True for the 0.5 s after a release and reset by dClick; a release while it is true counts as
    /// a double click.
    /// </summary>
    bool isDoobleClic;
    void Awake()
    {
        onDrag = false;

        s_sprite = (UISprite)transform.FindChild("Item").GetComponent("UISprite");

        FontResizer fResiz = s_sprite.gameObject.AddComponent<FontResizer>();
        fResiz.Init(true);

        s_bg = (UISprite)transform.FindChild("Background").GetComponent("UISprite");

        l_name = (UILabel)transform.FindChild("Name").GetComponent("UILabel");
        l_count = (UILabel)transform.FindChild("Count").GetComponent("UILabel");
        l_status = (UILabel)transform.FindChild("Status").GetComponent("UILabel");

        if (l_name.gameObject.GetComponent<FontResizer>() == null)
        {
            l_name.gameObject.AddComponent<FontResizer>();
            l_count.gameObject.AddComponent<FontResizer>();
            l_status.gameObject.AddComponent<FontResizer>();
        }

        drag = (UIDragObject)this.transform.GetComponent("UIDragObject");

        // Requires an active object named ItemBGPD in the scene when Awake runs.
        itemBGPD = GameObject.Find("ItemBGPD").gameObject;

        tempItem = itemBGPD.GetComponent<pnl_Items>();
    }

    /// <summary>
    /// Sets the data and the background and status labels only. The sprite and the name and count
    /// labels change only when ReUpdate is called, as Update does for the drag image. A positive
    /// move count is shown in orange NGUI colour tags, and zero or less clears the label.
    /// </summary>
    public void Init(mdl_Inventory_Item inventory_item)
    {
        this.inventory_item = inventory_item;
        this.count = inventory_item.amount;

        item = Manager.ItemManager.GetItem(inventory_item.id);
        

        s_bg.spriteName = Manager.ItemManager.GetMKBg(item);

        int move = Manager.ItemManager.GetItemMoveCounte(item);
        if (move > 0)
            l_status.text = "[ffc600]" + move.ToString() + "[-]";
        else
            l_status.text = string.Empty;
    }

    void Update()
    {
        // Pins z to -120 every frame, whichever slot the item has been parented under.
        this.transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, -120);
        if (drag.mPressed)
        {
            onDrag = true;
            itemBGPD.transform.position = transform.position;

            // The drag image is set up only when it shows a different inventory item, not on every
            // pressed frame.
            if (tempItem.inventory_item != inventory_item)
            {
                tempItem.Init(inventory_item);
                tempItem.ReUpdate();
                pnl_Barracks.SetCurentCheckItem(item.id, inventory_item);
            }           
        }

        if(!drag.mPressed && onDrag)
        {
            Ray ray = new Ray(transform.position, transform.forward);
            RaycastHit hit;
            // The Raycast result is ignored; when nothing is hit, hit.collider is null and every
            // drop branch is skipped, but the release is still handled below.
            Physics.Raycast(ray, out hit);

            onDrag = false;
            if (hit.collider)
            {
                // Each branch first requires the target tag to differ from the current parent's,
                // so dropping onto the same kind of container does nothing. "gred" clears the
                // assignment with "-1,none", but ammo and medical stacks open the count panel with
                // that target instead of moving.
                if (transform.parent.tag != hit.collider.tag && hit.collider.tag == "gred")
                {
                    mdl_Item item = Manager.ItemManager.GetItem(inventory_item.id);
                    if (item.type != "ammo" && item.type != "medical")
                    {
                        this.transform.parent = hit.collider.gameObject.transform;
                        inventory_item.location = "-1,none";
                    }
                    else
                    {
                        InterfaseManager.ShowItemCountPanel(inventory_item, -1, "-1,none");
                    }

                    isChang = true;
                }
                else if (transform.parent.tag != hit.collider.tag && hit.collider.tag == "inventory")
                {
                    mdl_Item item = Manager.ItemManager.GetItem(inventory_item.id);
                    if (item.type != "ammo" && item.type != "medical")
                    {
                        this.transform.parent = hit.collider.gameObject.transform;
                        // The character index comes from pnl_Barracks.curentCheck; for character 2
                        // the location becomes "2,inventory".
                        inventory_item.location = pnl_Barracks.curentCheck + ",inventory";
                    }
                    else
                    {
                        InterfaseManager.ShowItemCountPanel(inventory_item, pnl_Barracks.curentCheck, pnl_Barracks.curentCheck + ",inventory");                        
                    }

                    isChang = true;
                }

                else if (transform.parent.tag != hit.collider.tag && hit.collider.tag == "l_hend")
                {
                    // Hand slots take only shooting weapons and "explosion" items, and only when
                    // the slot has no child yet, so an occupied hand rejects the drop.
                    if (Manager.ItemManager.IsShootWeapon(item.type) || item.type == "explosion")
                    {
                        if (hit.collider.gameObject.transform.childCount == 0)
                        {
                            this.transform.parent = hit.collider.gameObject.transform;
                            inventory_item.location = pnl_Barracks.curentCheck + ",left";
                            isChang = true;
                        }
                    }
                }
                else if (transform.parent.tag != hit.collider.tag && hit.collider.tag == "r_hend")
                {
                    if (Manager.ItemManager.IsShootWeapon(item.type) || item.type == "explosion")
                    {
                        if (hit.collider.gameObject.transform.childCount == 0)
                        {
                            this.transform.parent = hit.collider.gameObject.transform;
                            inventory_item.location = pnl_Barracks.curentCheck + ",right";
                            isChang = true;
                        }
                    }
                }
                else if (transform.parent.tag != hit.collider.tag && hit.collider.tag == "b_head" && item.type == "armor_head")
                {
                    if (hit.collider.transform.childCount == 0)
                    {
                        this.transform.parent = hit.collider.gameObject.transform;
                        inventory_item.location = pnl_Barracks.curentCheck + ",head";
                        isChang = true;
                    }
                }
                else if (transform.parent.tag != hit.collider.tag && hit.collider.tag == "b_body" && item.type == "armor_body")
                {
                    if (hit.collider.transform.childCount == 0)
                    {
                        this.transform.parent = hit.collider.gameObject.transform;
                        inventory_item.location = pnl_Barracks.curentCheck + ",body";
                        isChang = true;
                    }
                }
                else if (transform.parent.tag != hit.collider.tag && hit.collider.tag == "b_legs" && item.type == "armor_legs")
                {
                    if (hit.collider.transform.childCount == 0)
                    {
                        this.transform.parent = hit.collider.gameObject.transform;
                        inventory_item.location = pnl_Barracks.curentCheck + ",legs";
                        isChang = true;
                    }
                }
            }

            // The first release starts a 0.5 s window. A second release inside it equips the item
            // and returns before saving here when ToDresed has already saved.
            if(!isDoobleClic)
            {
                isDoobleClic = true;
                StartCoroutine(dClick());
            }
            else
            {
                string _prevLoc = inventory_item.location;
                TryAddToChar();
                isDoobleClic = false;
                if (!isChang && inventory_item.location != _prevLoc)
                    return;
            }

            // Every handled release saves, except the double-click early return above; a changed
            // slot rebuilds the grid, and otherwise the item is only repositioned.
            Manager.ShopManager.SaveInventar();
            if (isChang)
                pnl_Barracks.isReUpdateGrid = true;
            else
                pnl_Barracks.isReposition = true;

            // Hides the drag image after the drop.
            itemBGPD.transform.position = new Vector3(-10000, 0, 0);
        }
    }

    /// <summary>
    /// Runs after the first release and ends the double-click window after 0.5 s.
    /// </summary>
    public IEnumerator dClick()
    {
        yield return new WaitForSeconds(0.5f);
        isDoobleClic = false;
        yield break;
    }

    /// <summary>
    /// Refreshes the sprite and labels from item and count. l_name shows the stack count only above
    /// 1, and weapon ammo only for an item held in a hand of the selected character whose name is
    /// not "Shield" or "Hammer".
    /// </summary>
    public void ReUpdate()
    {
        s_sprite.spriteName = item.img;
        if (count > 1)
        {
            l_name.text = count.ToString();
        }
        else
        {
            l_name.text = string.Empty;
        }

        if (Manager.ItemManager.IsShootWeapon(item.type))
        {
            // IsShootWeapon types are cast to mdl_Item_Machine_Gun here, so those items must be
            // created as that model.
            mdl_Item_Machine_Gun m_gun = (mdl_Item_Machine_Gun)item;
            int slot_ammo = Manager.PlayerManager.GetWeaponAmmoInvetntar(pnl_Barracks.curentCheck, m_gun.ammo_id);
            if(slot_ammo > -1 && m_gun.name != "Shield" && Manager.PlayerManager.IsLeftOrRightHend(pnl_Barracks.curentCheck, m_gun.id))
            {
                l_name.text = slot_ammo.ToString();
            }
            else
                l_name.text = string.Empty;
            l_count.text = string.Empty;
        }
        else if (item.type == "explosion")
        {
            mdl_Item_Explosion ex = (mdl_Item_Explosion)item;
            int slot_ammo = Manager.PlayerManager.GetWeaponAmmoInvetntar(pnl_Barracks.curentCheck, ex.ammo_id);
            if (slot_ammo > -1 && ex.name != "Hammer" && Manager.PlayerManager.IsLeftOrRightHend(pnl_Barracks.curentCheck, ex.id))
            {
                l_name.text = slot_ammo.ToString();
            }
            else
                l_name.text = string.Empty;
            l_count.text = string.Empty;
        }

        else if (item.type == "medical")
        {
            // The first part of location is used as an index into characters. A value of -1 gives
            // no bonus. Example: medication 40 with a skill add of 25 gives (40/100)*25 = 10,
            // shown as "+50". The int cast truncates, so 33 with 25 gives 8.25, shown as 8.
            string[] ch_id_and_pos = inventory_item.location.Split(',');
            int plus_medical = 0;
            mdl_Item_Medic m_medic = (mdl_Item_Medic)item;
            if (int.Parse(ch_id_and_pos[0]) > -1)
            {
                mdl_Character char_item = Manager.PlayerManager._PlayerData.characters[int.Parse(ch_id_and_pos[0])];
                plus_medical = (int)((m_medic.medication / 100f) * Utilit.SkillsConfigParser._skillsList["medication"][char_item.ch_skill_buy.skill_medication_lvl].add);
            }

            l_count.text = "+"+(m_medic.medication + plus_medical);
        }
        else if (item.type == "ammo")
        {
            // Ammo shows its count even when it is 1, which the general branch above left empty.
            if (count > 0)
            {
                l_name.text = count.ToString();
            }
            l_count.text = string.Empty;
        }
        else
        {
            l_count.text = string.Empty;
        }
    }

    /// <summary>
    /// Equips the item on the selected character after a double click. Armour moves to its matching
    /// slot and swaps with any item already there. Weapons and "explosion" or "choper" items go to
    /// the left hand, or to the right hand when the left is taken. Other types, and armour already
    /// in place, are left as they are.
    /// </summary>
    void TryAddToChar()
    {
        string[] ch_id_and_pos = inventory_item.location.Split(',');

        if (item.type == "armor_head" && ch_id_and_pos[1] != "head")
        {
            foreach (mdl_Inventory_Item I in Manager.PlayerManager._PlayerData.allPlayerItems)
            {
                if (I.location == (pnl_Barracks.curentCheck + ",head"))
                {
                    ToDresed(this.inventory_item, I, "head");
                    return;
                }
            }
            ToDresed(this.inventory_item, null, "head");
            return;
        }
        else if (item.type == "armor_body" && ch_id_and_pos[1] != "body")
        {
            foreach (mdl_Inventory_Item I in Manager.PlayerManager._PlayerData.allPlayerItems)
            {
                if (I.location == (pnl_Barracks.curentCheck + ",body"))
                {
                    ToDresed(this.inventory_item, I, "body");
                    return;
                }
            }
            ToDresed(this.inventory_item, null, "body");
            return;
        }
        else if (item.type == "armor_legs" && ch_id_and_pos[1] != "legs")
        {
            foreach (mdl_Inventory_Item I in Manager.PlayerManager._PlayerData.allPlayerItems)
            {
                if (I.location == (pnl_Barracks.curentCheck + ",legs"))
                {
                    ToDresed(this.inventory_item, I, "legs");
                    return;
                }
            }
            ToDresed(this.inventory_item, null, "legs");
            return;
        }
        else if (item.type == "machine_gun" || item.type == "shoot_gun" || item.type == "explosion" || item.type == "choper")
        {
            // Weapon placement: if the left hand is empty, the item goes left. If left is taken
            // and right is empty, it goes right. If both are taken, it swaps with the left item.
            // An item already in the right hand counts as occupying the right, so it swaps with
            // the left item.
            if (ch_id_and_pos[1] != "left")
            {
                int is_left_free = 0;
                mdl_Inventory_Item temp_item = new mdl_Inventory_Item();
                // When several items claim the left slot, temp_item keeps the last one found.
                foreach (mdl_Inventory_Item I in Manager.PlayerManager._PlayerData.allPlayerItems)
                {
                    if (I.location == (pnl_Barracks.curentCheck + ",left"))
                    {
                        is_left_free = 1;
                        temp_item = I;
                    }
                }
                if (is_left_free == 1)
                {
                    foreach (mdl_Inventory_Item I in Manager.PlayerManager._PlayerData.allPlayerItems)
                    {
                        if (I.location == (pnl_Barracks.curentCheck + ",right"))
                        {
                            is_left_free = 3; 
                        }
                    }
                }
                else
                {
                    ToDresed(this.inventory_item, null, "left");
                    return;
                }
                if(is_left_free == 3)
                {
                    ToDresed(inventory_item, temp_item, "left");
                    return;
                }
                else
                {
                    ToDresed(this.inventory_item, null, "right");
                    return;
                }
            }
        }
    }

    /// <summary>
    /// With pulloff, the two items exchange locations, so the removed item takes the slot the
    /// equipped item came from and to is not used. Without pulloff, the item moves to slot to of
    /// the selected character, e.g. "2,head". Both paths save, request a grid rebuild and hide the
    /// drag image.
    /// </summary>
    void ToDresed(mdl_Inventory_Item dresed, mdl_Inventory_Item pulloff, string to)
    {
        if (pulloff != null)
        {
            string _loc = pulloff.location;
            pulloff.location = dresed.location;
            dresed.location = _loc;

            Manager.ShopManager.SaveInventar();
            pnl_Barracks.isReUpdateGrid = true;

            itemBGPD.transform.position = new Vector3(-10000, 0, 0);
        }
        else
        {
            dresed.location = pnl_Barracks.curentCheck + "," + to;

            Manager.ShopManager.SaveInventar();
            pnl_Barracks.isReUpdateGrid = true;

            itemBGPD.transform.position = new Vector3(-10000, 0, 0);
        }
    }
}
