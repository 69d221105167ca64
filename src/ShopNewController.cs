/*
 * Client-side state for several shops, one per ShopType, filled from server messages.
 * ShopNewController keeps the list of ShopNew objects. GetShop returns the shop for a type and
 * creates it on first use. ShowShop records the current type, asks the server for that shop's list
 * and opens the shop panel. When a reply arrives, OnApplyShopList rebuilds a shop's goods and
 * OnBuyShopGoods marks one item as bought, and each then asks the panel manager to redraw the
 * current panel.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

 /// <summary>
 /// Holds one shop's refresh time, refresh count, refresh cost and goods list, and parses the
 /// server messages that change them.
 /// </summary>
 public class ShopNew
    {
        public string Next_Refresh_Time;
        public byte Refresh_Count;
        public ShopType shopType;
        public List<ShopGoodsForPlayer> Shop_GoodsList = new List<ShopGoodsForPlayer>();
        public Currency refreshShopCost = new Currency();
        public int currentTime;

        /// <summary>
        /// Display title for the Guild, Captain and CrossNationUnionWar shops, taken from the
        /// config strings; any other type gets an empty string.
        /// </summary>
        public string shopName
        {
            get
            {
                switch (shopType)
                {
                    case ShopType.Guild:
                        return Config.ConfigString[2511];
                    case ShopType.Captain:
                        return Config.ConfigString[2512];
                    case ShopType.CrossNationUnionWar:
                        return Config.ConfigString[3641];
                    default:
                        return string.Empty;
                }
            }
        }

        #region server message methods

        /// <summary>
        /// The fields are read in the order the message lays them out: an int time, a string with
        /// an Int16 length, a refresh-count byte, the int refresh cost, a goods-count byte, and
        /// then one record per goods item.
        /// </summary>
        public void OnApplyShopList(Util.ByteBuffer buffer)
        {
            buffer.ReadInt32(out currentTime);
            buffer.ReadStringByInt16(out Next_Refresh_Time);
            buffer.ReadByte(out Refresh_Count);
            int curRemovedCost;
            byte reFreshCurrency;
            buffer.ReadInt32(out curRemovedCost);
            // The refresh cost is always given the diamond currency type, whatever the shop.
            refreshShopCost.type = Currency.CURRENCY_TYPE.DIAMOND;
            refreshShopCost.restAmount = curRemovedCost;
            byte goodCount;
            buffer.ReadByte(out goodCount);
            // Clearing first means each message replaces the whole list rather than adding to it.
            Shop_GoodsList.Clear();
            Debug.Log("ShopType: " + shopType + ", GoodCount: " + goodCount);
            for (int i = 0; i < goodCount; i++)
            {
                ushort id;
                buffer.ReadUInt16(out id);
                byte goodsCount;
                buffer.ReadByte(out goodsCount);
                int price;
                // The price has to be read to move past its four bytes in the record, but it is
                // not stored on the goods object.
                buffer.ReadInt32(out price);
                byte pos;
                buffer.ReadByte(out pos);
                byte state;
                buffer.ReadByte(out state);
                Debug.Log("Goods");
                Debug.Log("ID: " + id + "Goodcount: " + goodsCount + "Price: " + price + "State: " + state);
                ShopGoodsForPlayer shopGood = new ShopGoodsForPlayer();
                // A state of 1 marks the item as bought; any other value marks it as not bought.
                if (state == 1)
                    shopGood.IsBuy = true;
                else
                    shopGood.IsBuy = false;
                shopGood.Pos = pos;
                shopGood.Type = (byte)2;//策划没有写，不知道有啥用
                shopGood.id = id;
                shopGood.goodsNum = goodsCount;
                shopGood.shopType = (byte)shopType;
                Shop_GoodsList.Add(shopGood);
            }
            PanelManager.GetInstance().RefrushCurrentPanel();
        }

        public void OnBuyShopGoods(Util.ByteBuffer buffer)
        {
            byte pos;
            buffer.ReadByte(out pos);
            ushort goodId;
            buffer.ReadUInt16(out goodId);
            // The item is found by its slot position, not by the id in the message; the id is only
            // logged.
            ShopGoodsForPlayer shopGood = GetShopGoods(pos);
            shopGood.IsBuy = true;
            Debug.Log("BuyGoods,ShopType: " + shopType + ", GoodsId: " + goodId);
            PanelManager.GetInstance().RefrushCurrentPanel();
        }
        #endregion
        
        /// <summary>
        /// Returns the first goods item whose Pos matches, or null if none does.
        /// </summary>
        public ShopGoodsForPlayer GetShopGoods(byte pos)
        {
            foreach (var good in Shop_GoodsList)
            {
                if (good.Pos == pos)
                {
                    return good;
                }
            }
            return null;
        }

    }

    /// <summary>
    /// Handler that owns every ShopNew and remembers which shop type is currently open.
    /// </summary>
    public class ShopNewController : IHandler
    {
        Player player;
        //list
        public List<ShopNew> shopList = new List<ShopNew>();

        public ShopType curShopType;

        public ShopNewController()
        {

        }

        #region IHandler implement
        public HandlerType GetHanderType()
        {
            return HandlerType.ShopNew;
        }
        public void Init(Player oPlayer)
        {
            player = oPlayer;
        }

        public bool IsEnd()
        {
            // Always true.
            return true;
        }
        #endregion
        /// <summary>
        /// 获取某商店的数据
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public ShopNew GetShop(ShopType type)
        {
            ShopNew shop = null;
            // The scan covers the whole list, so if a type appeared twice the last match would be
            // returned.
            foreach (ShopNew newShop in shopList)
            {
                if (newShop.shopType == type) shop = newShop;
            }
            // A missing shop is created and added, so GetShop never returns null and later calls
            // for the same type return the same object.
            if (shop == null)
            {
                shop = new ShopNew();
                shop.shopType = type;
                shopList.Add(shop);
            }
            return shop;
        }

        public void ShowShop(ShopType type)
        {
            curShopType = type;
            // Only the list request is sent here; the goods arrive later through OnApplyShopList,
            // so the panel opens before its data.
            ShopAction.GetInstance().ApplyShopList((byte)type);
            PanelManager.GetInstance().ShowPanel(Config.ShopNewPanel, true, false);
        }
    }
