/*
 * Represents one draggable item icon in a drop panel. Init binds it to an inventory entry and
 * looks up the item definition. Update watches the UIDragObject press state and, on release,
 * raycasts from the icon to decide whether it was dropped outside or into the inventory. It then
 * updates MainInterfase.inItem, or opens a count panel for ammo and medical items. ReUpdate
 * refreshes the sprite and labels from the bound item and needs Init to have run first.
 */
using UnityEngine;

public class pnl_Item_InDrop : MonoBehaviour {
    public Models.mdl_Item item;
    public Models.mdl_Inventory_Item inventory_item;
    public int count;
    UISprite s_sprite;
    UILabel l_name;
    UILabel l_count;
    UIDragObject drag;

    private bool onDrag;

    void Awake()
    {
        onDrag = false;
        s_sprite = (UISprite)transform.FindChild("Item").GetComponent("UISprite");
        l_name = (UILabel)transform.FindChild("Name").GetComponent("UILabel");
        l_count = (UILabel)transform.FindChild("Count").GetComponent("UILabel");
        drag = (UIDragObject)transform.GetComponent("UIDragObject");
    }
    public void Init(Models.mdl_Inventory_Item inventory_item){
        this.inventory_item = inventory_item;
        this.count = inventory_item.amount;
        item = Manager.ItemManager.GetItem(inventory_item.id);
    }
    
    
    
    void Update()
    {
        // Pins z at -20 every frame, whatever the drag did to it.
        this.transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, -20);
        if(drag.mPressed)
            onDrag = true;
        // Runs once per release: onDrag is set while pressed and cleared here. The ray follows the
        // icon's forward axis; with no hit, collider is null and only MainInterfase.ReUpdate runs.
        if (!drag.mPressed && onDrag) {
            onDrag = false;
            Ray ray = new Ray(transform.position, transform.forward);
	        RaycastHit hit;
	        Physics.Raycast (ray, out hit);
            if (hit.collider) {
                if (hit.collider.tag == "out") {
                    Models.mdl_Item item = Manager.ItemManager.GetItem(inventory_item.id);
                    // Ammo and medical items are not reparented directly; the count panel gets -2
                    // for this drop out and 2 for a drop into the inventory.
                    if (item.type != "ammo" && item.type != "medical") {
                        transform.parent = hit.collider.gameObject.transform;
                        MainInterfase.inItem.Remove(inventory_item);
                    } else {
                        MainInterfase.ShowItemCountPanel(inventory_item, -2,inventory_item.location);
                    }
                } else if (hit.collider.tag == "inventory") {
                    Models.mdl_Item item = Manager.ItemManager.GetItem(inventory_item.id);
                    if (item.type != "ammo" && item.type != "medical") {
                        transform.parent = hit.collider.gameObject.transform;
                        MainInterfase.inItem.Add(inventory_item);
                    } else {
                        MainInterfase.ShowItemCountPanel(inventory_item, 2, inventory_item.location);
                    }
                }
            }
            MainInterfase.ReUpdate();
        }
    }

    public void ReUpdate() {
        s_sprite.spriteName = item.img;
        // l_name shows the stack size, and only when it is above 1.
        if (count > 1) {
            l_name.text = count.ToString();
        } else {
            l_name.text = string.Empty;
        }
        if (Manager.ItemManager.IsShootWeapon(item.type)) {
            Models.mdl_Item_Machine_Gun gun = (Models.mdl_Item_Machine_Gun)item;
            // The first comma-separated part of location is parsed as an int and used with the
            // gun's ammo_id to read the ammo count; the local count shadows the field.
            string[] str = inventory_item.location.Split(',');
            int count = Manager.PlayerManager.GetWeaponAmmoInvetntar(int.Parse(str[0]), gun.ammo_id);
            if (count > 0) {
                l_count.text = count.ToString();
            } else {
                l_count.text = "0";
            }
        } else if (item.type == "medical") {
            Models.mdl_Item_Medic medic = (Models.mdl_Item_Medic)item;
            l_count.text = "+"+medic.medication.ToString();
        } else {
            l_count.text = string.Empty;
        }
    }
}
