/*
 * Drives one draggable item slot in the battle inventory UI and decides what happens when the
 * player drops it. Init binds an inventory entry, caches its item definition and sets the
 * background and the move-cost label; ReUpdate fills the icon and the count labels from that data.
 * Update watches the drag component, and on release casts a ray along the slot's forward axis and
 * acts on the tag of the collider it hits: the drop box, the inventory, or an equipment slot.
 * Whole items move by reparenting the slot and rewriting the entry's location string, which has
 * the form character id, comma, slot name; stacks go through the count panel instead.
 */
using UnityEngine;
using Models;
using Manager;
using Utilit;

public class pnl_Item_InBattle : MonoBehaviour
{
    public mdl_Item item;
    public mdl_Inventory_Item inventory_item;
    /// <summary>
    /// Starts as the entry's amount in Init.
    /// </summary>
    public int count;
    UISprite s_sprite;//иконка
    UILabel l_name;//имя.
    UILabel l_count;//количества еды и патронов в оружии.
    UILabel l_count_move;//кол-во хода.
    UISprite s_bg;//Задний фон для предметов.
    UIDragObject drag;
    /// <summary>
    /// Set while the drag is held, so that the release can be told apart from idle frames.
    /// </summary>
    bool onDrag;
    /// <summary>
    /// Finds child widgets by name and attaches font resizing; Init and ReUpdate use these cached
    /// widgets, so Awake must run first.
    /// </summary>
    void Awake()
    {
        onDrag = false;
        s_sprite = (UISprite)transform.FindChild("Item").GetComponent("UISprite");
        s_sprite.gameObject.AddComponent<FontResizer>().Init(true);

        l_name = (UILabel)transform.FindChild("Name").GetComponent("UILabel");
        l_name.gameObject.AddComponent<FontResizer>();
        l_count = (UILabel)transform.FindChild("Count").GetComponent("UILabel");
        l_count.gameObject.AddComponent<FontResizer>();
        l_count_move = (UILabel)transform.FindChild("Count_Move").GetComponent("UILabel");
        l_count_move.gameObject.AddComponent<FontResizer>();
        drag = (UIDragObject)transform.GetComponent("UIDragObject");

        s_bg = (UISprite)transform.FindChild("Background").GetComponent("UISprite");

        if (l_name.gameObject.GetComponent<FontResizer>() == null)
        {
            l_name.gameObject.AddComponent<FontResizer>();
            l_count.gameObject.AddComponent<FontResizer>();
        }
    }
    /// <summary>
    /// Must run before ReUpdate or any drop, since both read item and inventory_item.
    /// </summary>
    public void Init(mdl_Inventory_Item inventory_item)
    {
        this.inventory_item = inventory_item;
        count = inventory_item.amount;
        item = ItemManager.GetItem(inventory_item.id);
        s_bg.spriteName = ItemManager.GetMKBg(item); //определяем и ставим задний фон для предметов.
        int m_c = ItemManager.GetItemMoveCounte(item); //кол-во хода, пусто если 0.
        // The move cost is shown only when positive, wrapped in color markup.
        if (m_c > 0)
            l_count_move.text = "[ffc600]" + m_c + "[-]";
        else
            l_count_move.text = string.Empty;
    }
    void Update()
    {
        // Pins z to -20 every frame while keeping x and y, so the slot stays at one depth whatever
        // parent it is dropped onto.
        this.transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y, -20);
        if (drag.mPressed)
            onDrag = true;
        // Acts once per drag: on the first frame after a held press ends, onDrag is cleared so the
        // drop logic does not repeat.
        if (!drag.mPressed && onDrag)
        {
            onDrag = false;
            // The ray starts at the slot and points along its forward axis, so the collider under
            // the dropped slot decides the action.
            Ray ray = new Ray(this.transform.position, this.transform.forward);
            RaycastHit hit = new RaycastHit();
            Physics.Raycast(ray, out hit);
            if (hit.collider)
            {
                mdl_Item it = ItemManager.GetItem(inventory_item.id);
                if (hit.collider.tag == "out")//дроп коробка.
                {
                    // Only ammo and medical items coming from the inventory open the count panel
                    // with -1; other types dropped on the box change nothing.
                    if (it.type == "ammo" || it.type == "medical")
                    {
                        if (this.transform.parent.tag == "inventory")
                            MainInterfase.ShowItemCountPanel(inventory_item, -1, inventory_item.location);
                    }
                }
                else if (hit.collider.tag == "inventory" && it.type != "medical")//инвентарь.
                {
                    // Whole items are reparented directly, and coming from the drop box the entry
                    // also moves from the drop list to the player's items; ammo coming from the
                    // drop box opens the count panel with 1 instead.
                    if (it.type != "ammo" && it.type != "medical")
                    {
                        //с выброшенного в инвентарь
                        if (this.transform.parent.tag == "out")
                        {
                            this.transform.parent = hit.collider.gameObject.transform;
                            MainInterfase.outItem.Remove(inventory_item);
                            PlayerManager._PlayerData.allPlayerItems.Add(inventory_item);
                            // The location becomes, for example, "3,inventory" for character 3.
                            inventory_item.location = ControlManager.player.GetComponent<playerMove>().chr.ch_ID + ",inventory";
                        }
                        else //внутри.
                        {
                            this.transform.parent = hit.collider.gameObject.transform;
                            inventory_item.location = ControlManager.player.GetComponent<playerMove>().chr.ch_ID + ",inventory";
                        }
                    }
                    else if (this.transform.parent.tag == "out")
                        MainInterfase.ShowItemCountPanel(inventory_item, 1, inventory_item.location);

                }
                else if (hit.collider.tag == "inventory" && it.type == "medical")//Лечение.
                {
                    if (this.transform.parent.tag != "out")
                    {
                        // The first field of the location is the owning character id; a negative
                        // id means no one can be healed and the drop does nothing.
                        string[] l = inventory_item.location.Split(new char[] { ',' });
                        if (int.Parse(l[0]) > -1) //если есть тот кто может лечиться.
                        {
                            Models.mdl_Character chr = ControlManager.player.GetComponent<playerMove>().chr;
                            // Max life is base life plus the bonus for the character's bought life
                            // skill level; healing is requested from the server only below that
                            // cap, otherwise a text popup appears at the player.
                            int maxLife = chr.ch_sk_life + SkillsConfigParser._skillsList["life"][chr.ch_skill_buy.skill_life_lvl].add; 
							if (chr.curentLife < maxLife) 
							{
                                ServerInit.photonServer.GetMedical(it.id);
                                NGUITools.PlaySound((AudioClip)SoundManager.wSound["usanie_aptek"]);
							}
							else
							{
                                PointUpController.ShowOtheText(ControlManager.player.transform.position,7);
							}
                        }
                    }
                    else
                        MainInterfase.ShowItemCountPanel(inventory_item, 1, inventory_item.location);
                }
                else //Экепировка.
                {
                    // Hand slots accept only shooting weapons or explosives, and only when empty;
                    // the armor slots below accept the matching armor type without checking
                    // whether they are occupied.
                    if (hit.collider.tag == "l_hend")//Левая рука.
                    {
                        if (ItemManager.IsShootWeapon(item.type) || item.type == "explosion")
                        {
                            if (hit.collider.gameObject.transform.childCount == 0)
                            {
                                this.transform.parent = hit.collider.gameObject.transform;
                                inventory_item.location = ControlManager.player.GetComponent<playerMove>().chr.ch_ID + ",left";
                            }
                        }
                    }
                    else if (hit.collider.tag == "r_hend")//Правая рука. 
                    {
                        if (ItemManager.IsShootWeapon(item.type) || item.type == "explosion")
                        {
                            if (hit.collider.gameObject.transform.childCount == 0)
                            {
                                this.transform.parent = hit.collider.gameObject.transform;
                                inventory_item.location = ControlManager.player.GetComponent<playerMove>().chr.ch_ID + ",right";
                            }
                        }
                    }
                    else if (hit.collider.tag == "b_head" && item.type == "armor_head")//Голова
                    {
                        this.transform.parent = hit.collider.gameObject.transform;
                        inventory_item.location = ControlManager.player.GetComponent<playerMove>().chr.ch_ID + ",head";
                    }
                    else if (hit.collider.tag == "b_body" && item.type == "armor_body")//Тело
                    {
                        this.transform.parent = hit.collider.gameObject.transform;
                        inventory_item.location = ControlManager.player.GetComponent<playerMove>().chr.ch_ID + ",body";
                    }
                    else if (hit.collider.tag == "b_legs" && item.type == "armor_legs")//Ноги
                    {
                        this.transform.parent = hit.collider.gameObject.transform;
                        inventory_item.location = ControlManager.player.GetComponent<playerMove>().chr.ch_ID + ",legs";
                    }
                }
            }
            // Runs after every release, even when the ray hit nothing or the drop was rejected.
            MainInterfase.ReUpdate();//обновить.
        }
    }

    //обновляем.
    public void ReUpdate()
    {
        s_sprite.spriteName = item.img;
        // The stack count is written into the name label only when above 1.
        if (count > 1)
            l_name.text = count.ToString();
        else 
            l_name.text = string.Empty;
        // Weapons show how much of their ammo type the owning character holds, and show 0 when the
        // lookup returns a negative value.
        if (ItemManager.IsShootWeapon(item.type))
        {
            mdl_Item_Machine_Gun it = (mdl_Item_Machine_Gun)item;
            string[] l = inventory_item.location.Split(new char[] { ',' });
            int k = PlayerManager.GetWeaponAmmoInvetntar(int.Parse(l[0]), it.ammo_id);
            if (k > -1)
                l_count.text = k.ToString();
			else
                l_count.text = "0";
		}
		else if(item.type == "medical")
		{
            string[] l = inventory_item.location.Split(new char[] { ',' });
            int count_medic_skill = 0;
            mdl_Item_Medic im = (mdl_Item_Medic)item;
            if (int.Parse(l[0]) > -1)
            {
                Models.mdl_Character chr = PlayerManager._PlayerData.characters[int.Parse(l[0])];
                // The shown heal is the base medication plus a skill percentage of it, truncated:
                // a base of 40 with a skill bonus of 25 gives 40 / 100 * 25 = 10, so the label
                // reads +50.
                count_medic_skill = (int)(im.medication / 100f * SkillsConfigParser._skillsList["medication"][chr.ch_skill_buy.skill_medication_lvl].add);
            }
            l_count.text = "+" + (im.medication + count_medic_skill);
		}
		else
            l_count.text = string.Empty;
    }
}
