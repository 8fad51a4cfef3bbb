/*
 * Builds an in-memory shop catalog from the XML text in ConfigManager.conf_Shop, and sends buy,
 * sell and inventory-save requests through one server call. Init parses every catalog element into
 * a named list of items. Each request method packs a byte-keyed dictionary with the direction,
 * item id, current inventory JSON and count, and the buy and sell methods then post a local chat
 * line.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using Models;
using ExitGames.Client.Photon;
using Utilit;

namespace Manager
{
    public class ShopManager {
        private static string shopConfigPath = "Configs/Shop";

        private static XmlDocument shopConfig;

        //Название и текущая вкладка на серваке
        public static Dictionary<string, List<mdl_Shop_Item>> _ShopItemList;

        //ТОлько из конфига
        private static List<mdl_Shop_Item> _ShopItems;
        //Зпись из конфига
        private static string catName;

        public static void Init() {
            _ShopItemList = new Dictionary<string, List<mdl_Shop_Item>>();

            shopConfig = new XmlDocument();
            shopConfig.LoadXml(ConfigManager.conf_Shop);            
            ParseConfig();
        }

        private static void ParseConfig() {           
            XmlNodeList itemParentNodes = shopConfig.GetElementsByTagName("catalog");
            for (int i = 0; i < itemParentNodes.Count;i++ ) {
                AddItemInList(itemParentNodes[i]);
            }
        }

        /// <summary>
        /// This method and AddChildItemInList share _ShopItems and catName as scratch state. Each
        /// catalog replaces the list, and the child parser appends to whichever list is current, so
        /// they only work in this call order.
        /// </summary>
        private static void AddItemInList(XmlNode node)
        {
            _ShopItems = new List<mdl_Shop_Item>();
            
            catName = node.Attributes["name"].Value;            

            for (int i = 0; i < node.ChildNodes.Count; i++)
            {
                if (node.ChildNodes[i].Name == "item")
                {
                    AddChildItemInList(node.ChildNodes[i]);                    
                }
            }

            // A repeated catalog name makes Dictionary.Add throw. A missing name or item attribute
            // throws a NullReferenceException, so a malformed config stops Init partway through.
            _ShopItemList.Add(catName, _ShopItems);
        }

        private static void AddChildItemInList(XmlNode node)
        {
            mdl_Shop_Item si = new mdl_Shop_Item();
            si.id = int.Parse(node.Attributes["id"].Value);
            si.itemId = int.Parse(node.Attributes["itemId"].Value);
            si.type = node.Attributes["type"].Value;
            si.coast = int.Parse(node.Attributes["coast"].Value);
            si.count = int.Parse(node.Attributes["count"].Value);

            _ShopItems.Add(si);
        }

        //Покупка предмета в магазине
        public static void BuyItem(int id, int count) {
            mdl_Shop_Item si = GetItemShop(id);

            Dictionary<byte, object> data_inv = new Dictionary<byte, object>();
            //-1 покупка Sell
            //1 - покупка Buy
            data_inv.Add(1, 1);
            data_inv.Add(2, id);

            string jsdata = PlayerManager.InvevtoryToJSON();

            //Отправка на сервер
            data_inv.Add(3, jsdata);
            data_inv.Add(4, count);

            ServerInit.photonServer.BuySellItem(data_inv);            

            // By this point the request has already been sent. si comes from GetItemShop, which
            // matches on itemId, so an id with no shop entry leaves si null and this line throws
            // after the request has gone out.
            string ch_text = Localizer.GetText("shop.shop_buy");
            ch_text = ch_text.Replace("%ITEM%", ItemManager.GetItem(si.itemId).show_name);

            ChatManagers.NewLocalChatAdd(ch_text);
        }

        public static void SellItem(int id, int count, int inv_id)
        {
            Dictionary<byte, object> data_inv = new Dictionary<byte, object>();
            //-1 покупка Sell
            //1 - покупка Buy
            data_inv.Add(1, -1);
            data_inv.Add(2, id);

            string jsdata = PlayerManager.InvevtoryToJSON();

            //Отправка на сервер
            data_inv.Add(3, jsdata);
            data_inv.Add(4, count);
            data_inv.Add(5, inv_id); //id удаляемого предмента - или -1

            ServerInit.photonServer.BuySellItem(data_inv);

            string ch_text = Localizer.GetText("shop.shop_cell");
            ch_text = ch_text.Replace("%ITEM%", ItemManager.GetItem(id).show_name);

            ChatManagers.NewLocalChatAdd(ch_text);
        }

        public static void SaveInventar()
        {
            Dictionary<byte, object> data_inv = new Dictionary<byte, object>();            
            // Direction 0 and id 0 mark a plain inventory upload that carries no count entry.
            data_inv.Add(1, 0);
            data_inv.Add(2, 0);

            string jsdata = PlayerManager.InvevtoryToJSON();

            //Отправка на сервер
            data_inv.Add(3, jsdata);            

            ServerInit.photonServer.BuySellItem(data_inv);
        }

        /// <summary>
        /// Searches the catalogs in dictionary enumeration order and returns the first item whose
        /// itemId, not id, equals the argument, or null if none does.
        /// </summary>
        public static mdl_Shop_Item GetItemShop(int id) {
            foreach (KeyValuePair<string, List<mdl_Shop_Item>> pair in _ShopItemList)
            {
                foreach (mdl_Shop_Item mi in pair.Value)
                {
                    if (mi.itemId == id)
                    { 
                        return mi; 
                    }
                }
            }
            return null;
        }

    }
}
