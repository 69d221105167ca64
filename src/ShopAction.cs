/*
 * Sends shop requests to the server and parses the replies. Each reply is identified by a ushort
 * message id. ProcessMessage routes a reply id to the matching On... parser. The parser reads
 * fields from the ByteBuffer in wire order, stores the results in ShopController (or hands the
 * rest of the buffer to a ShopNew for some shop types), then asks PanelManager to redraw the
 * current panel. Request methods write fields into a ByteBuffer in the order the server expects
 * and pass it to NetMsg.SendMsg. Reply ids with no case here fall through to ChongZhiAction. The
 * controllers are fetched from the current player on every access, so a player must exist before
 * any parser runs.
 */
using System;
using UnityEngine;
using GameClientNet;
using Util;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// 商店协议处理类

/// </summary>
public class ShopAction : IAction
{
	/// <summary>
	/// Single shared instance, created on the first GetInstance call and reused afterwards.
	/// </summary>
	private static ShopAction instance = null;

	public static ShopAction GetInstance()
	{
		if (instance == null)
		{
			instance = new ShopAction();
		}
		return instance;
	}

    /// <summary>
    /// Protocol ids. Most requests are answered by the id one above them, e.g. GET_PLAYER_GOODS
    /// 2001 is answered by ON_GET_PLAYER_GOODS 2002.
    /// </summary>
    public const ushort GET_PLAYER_GOODS = 2001;
    public const ushort ON_GET_PLAYER_GOODS = 2002;

	public const ushort BUY_GOODS_IN_SHOP = 2003;
	public const ushort ON_BUY_GOODS_IN_SHOP = 2004;

    public const ushort RECHARGE = 2005;
    public const ushort ON_RECHARGE = 2006;

    public const ushort BUY_ENERGY = 2007;
    public const ushort ON_BUY_ENERGY = 2008;

    public const ushort APPLY_GEM_FOR_ENERGY = 2009;
    public const ushort ON_APPLY_GEM_FOR_ENERGY = 2010;

    public const ushort APPLY_ISPAYED = 2011;
    public const ushort ON_APPLY_ISPAYED = 2012;

    /// <summary>
    /// Sent by ApplyMicroSoftBuy; ProcessMessage has no case of its own for a reply to it.
    /// </summary>
    public const ushort WINDOWPHONE_BUY = 2023;

    public const ushort APPLY_SHOPLIST = 2301;
    public const ushort ON_APPLY_SHOPLIST = 2302;

    public const ushort BUY_SHOPGOODS = 2303;
    public const ushort ON_BUY_SHOPGOODS = 2304;

    /// <summary>
    /// Sent by ApplyRefreshShop; ProcessMessage has no case of its own for a reply to it.
    /// </summary>
    public const ushort APPLY_REFLESH_SHOP = 2305;

    public const ushort APPLY_TSSHOPLIST = 2331;
    public const ushort ON_APPLY_TSSHOPLIST = 2332;

    public const ushort BUY_APPLY_TSSHOP = 2333;
    public const ushort ON_APPLY_BUYTS = 2334;

    /// <summary>
    /// 获取ShopController
    /// </summary>
    /// <value>The shop controller.</value>
    private ShopController shopController
    {
        // Looked up from the current player on every read and cast directly, so a handler of
        // another type would throw InvalidCastException.
        get
        {
            IHandler handler = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Shop);
            return (ShopController)handler;
        }
    }


    /// <summary>
    /// 获取ShopNewController
    /// </summary>
    /// <value>The shop controller.</value>
    private ShopNewController shopNewController
    {
        get
        {
            IHandler handler = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShopNew);
            return (ShopNewController)handler;
        }
    }


    /// <summary>
    /// 获取BackpackController
    /// </summary>
    /// <value>The backpack controler.</value>
    private BackpackController backpackControler
    {
        get
        {
            IHandler handler = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Backpack);
            return (BackpackController)handler;
        }
    }

    /// <summary>
    /// 解协议
    /// </summary>
    /// <param name="msgId">Message identifier.</param>
    /// <param name="buffer">Buffer.</param>
    public void ProcessMessage(ushort msgId, ByteBuffer buffer)
    {
        // Only reply ids are handled here; request ids are only ever sent.
        switch (msgId)
        {
            case ON_GET_PLAYER_GOODS:
                OnGetPlayerGoods(buffer);
                break;
			case ON_BUY_GOODS_IN_SHOP:
				OnBuyGoodsInShop(buffer);
				break;
            case ON_RECHARGE:
                OnRecharge(buffer);
                break;
            case ON_APPLY_SHOPLIST:
                OnApplyShopList(buffer);
                break;
            case ON_APPLY_TSSHOPLIST:
                OnApplyShopTsList(buffer);
                break;
            case ON_APPLY_BUYTS:
                ApplyShopTsAck(buffer);
                break;
            case ON_BUY_SHOPGOODS:
                OnBuyShopGoods(buffer);
                break;
            case ON_APPLY_GEM_FOR_ENERGY:
                OnApplyGemForEnergy(buffer);
                break;
            case ON_APPLY_ISPAYED:
                OnApplyIsPayed(buffer);
                break;
            default:
                // Any id not listed above, including ON_BUY_ENERGY, is passed on unchanged to
                // ChongZhiAction.
                ChongZhiAction.GetInstance().ProcessMessage(msgId, buffer);
                break;
        }
    }

    /// <summary>
    /// 发送请求玩家商品的协议
    /// </summary>
    public void GetPlayerGoods()
    {
        // The request has no body; the reply ON_GET_PLAYER_GOODS is parsed by OnGetPlayerGoods.
        NetMsg.SendMsg(GET_PLAYER_GOODS, null, true);
    }

    /// <summary>
    /// Reply layout: UInt16 count, then for each entry a UInt16 goods id and a UInt16 stored as
    /// buyTimes. For example 2, (5,3), (9,0) yields two entries, id 5 with buyTimes 3 and id 9 with
    /// buyTimes 0. Mall_GoodsList is replaced as a whole, not merged.
    /// </summary>
    public void OnGetPlayerGoods(ByteBuffer buffer)
    {
        UInt16 size = 0;
        UInt16 goodId = 0;
        UInt16 num = 0;
        buffer.ReadUInt16(out size);
        // An empty reply still installs a fresh empty list and redraws, so entries from an earlier
        // reply do not survive.
        if (size == 0)
        {
            shopController.Mall_GoodsList = new List<ShopGoodsForPlayer>();
            PanelManager.GetInstance().RefrushCurrentPanel();
            return;
        }
        Player player = GameManager.GetInstance().GetPlayer();
        List<ShopGoodsForPlayer> goodsList = new List<ShopGoodsForPlayer>();
        for (int i = 0; i < size; i++)
        {
            buffer.ReadUInt16(out goodId);
            buffer.ReadUInt16(out num);

            ShopGoodsForPlayer player_goods = new ShopGoodsForPlayer();

            player_goods.id = goodId;
            player_goods.buyTimes = num;
            goodsList.Add(player_goods);
        }
        shopController.Mall_GoodsList = goodsList;

        PanelManager.GetInstance().RefrushCurrentPanel();
    }
	
	
	/// <summary>
	/// 发送在商城中购买商品请求
	/// </summary>
	/// <param name="goodsId">Goods identifier.</param>
	/// <param name="num">Number.</param>
    /// <param name="isDim">是否用钻购买 0不用 1使用.</param>
    public void BuyGoodsInShop(short goodsId, short num, byte isDim)
	{
		// Wire order: Int16 goods id, Int16 count, then the byte flag. The reply is parsed by
		// OnBuyGoodsInShop.
		ByteBuffer buf = new ByteBuffer();
		buf.WriteInt16(goodsId);
		buf.WriteInt16(num);
        buf.WriteByte(isDim);
		NetMsg.SendMsg(BUY_GOODS_IN_SHOP, buf, true);
	}

	/// <summary>
	/// 在商城中购买商品返回
	/// </summary>
	/// <param name="buffer">Buffer.</param>
	public void OnBuyGoodsInShop(ByteBuffer buffer)
	{
		UInt16 goodsId = 0 ;
		UInt16 num = 0 ;
		
		// Reply layout: UInt16 goods id, UInt16 count, byte result, where 1 is treated as success.
		buffer.ReadUInt16(out goodsId);
		buffer.ReadUInt16(out num);
        Byte result;
        buffer.ReadByte(out result);

        if (result == 1)
        {
            Player player = GameManager.GetInstance().GetPlayer();
            //先检测是否有该物品
            Debug.Log(" goodsId  " + goodsId + "  ");
            // GetMallGoods returns null when the id is not in Mall_GoodsList, so the mall list
            // must already have been loaded by OnGetPlayerGoods.
            ShopGoodsForPlayer goods = shopController.GetMallGoods(goodsId);
            // buyTimes is reduced by the bought count, e.g. 5 becomes 4 after buying 1.
            // ShopGoodsItem.Buy refuses with tip 7002 once it reaches 0.
            goods.buyTimes -= num;
            // ShopGoodsItem.SetItemValue checks this flag during the redraw, plays the bought
            // item's animation once and then clears it.
            shopController.BuySucces = true;
            PanelManager.GetInstance().RefrushCurrentPanel();
        }
        else
        {
            Debug.LogError("  购买失败 ");
        }

		
		PanelManager.GetInstance().RefrushCurrentPanel();
	}

    /// <summary>
    /// 发送请求充值的请求
    /// </summary>
    public void Recharge(string chargeMoney, string Channel, string identifyCode)
    {
        ByteBuffer buf = new ByteBuffer();
        // Each string is written with an Int16 length prefix, in this fixed order.
        buf.WriteStringByInt16(chargeMoney);
        buf.WriteStringByInt16(Channel);
        buf.WriteStringByInt16(identifyCode);
        NetMsg.SendMsg(RECHARGE, buf, true);
    }

    /// <summary>
    /// 请求充值
    /// </summary>
    /// <param name="buffer">Buffer.</param>
    public void OnRecharge(ByteBuffer buffer)
    {
        byte bHandle = 0;
        buffer.ReadByte(out bHandle);

    }

    /// <summary>
    /// 发送请求购买体力的请求
    /// </summary>
    public void BuyEnergy()
    {
        NetMsg.SendMsg(BUY_ENERGY, null, true);
    }
    //通商商店
    public void ApplyShopTsList()
    {
        // The request has no body; the reply is parsed by OnApplyShopTsList.
        NetMsg.SendMsg(APPLY_TSSHOPLIST, null, true);
    }
    /// <summary>
    /// Reply layout: byte count, then for each shop a byte currency type, Int32 rest amount, Int16
    /// free count and Int32 used count. After that comes a second byte count followed by that many
    /// Int16 values. TS_Shop_List is cleared first, so each reply replaces the list, and each
    /// entry's id is its position in the reply.
    /// </summary>
    public void OnApplyShopTsList(ByteBuffer buffer)
    {
        byte ShopCount;
        buffer.ReadByte(out ShopCount);
        shopController.TS_Shop_List.Clear();
        for (int i = 0; i < ShopCount; i++)
        {
            byte shoptype;
            Int32 restAmont;
            buffer.ReadByte(out shoptype);
            buffer.ReadInt32(out restAmont);
            Int16 freenums;
            buffer.ReadInt16(out freenums);
            Int32 usedDi;
            buffer.ReadInt32(out usedDi);
           
            ShopTSPurbuffInfo shopinfo = new ShopTSPurbuffInfo();
            shopinfo.id = i;
            shopinfo.CurType.type = (Currency.CURRENCY_TYPE)shoptype;
            shopinfo.usedDianums = usedDi;
            shopinfo.freenums = freenums;
            shopinfo.CurType.restAmount = restAmont;
            shopController.TS_Shop_List.Add(shopinfo);
        }

        byte ShopNotFreeCount;
        buffer.ReadByte(out ShopNotFreeCount);
        shopController.ts_ShopFreeNums.Clear();
        // The second block is applied by position: the j-th Int16 becomes eachFreeNums of
        // TS_Shop_List[j]. ts_ShopFreeNums is cleared but nothing is added to it here.
        for (int j = 0; j < ShopNotFreeCount; j++)
        {
            Int16 Num;
            buffer.ReadInt16(out Num);
            ShopTSPurbuffInfo shoptinebuff = new ShopTSPurbuffInfo();
            shopController.TS_Shop_List[j].eachFreeNums = Num;
        }
        
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void BuyTsShop(byte objtype)
    {
        ByteBuffer buf = new ByteBuffer();
        // One byte selects which TS shop to buy from; the reply is parsed by ApplyShopTsAck.
        buf.WriteByte(objtype);
        NetMsg.SendMsg(BUY_APPLY_TSSHOP, buf, true);
    }
    


    public void ApplyShopTsAck(ByteBuffer buffer)
    {
        byte shoptype;
        buffer.ReadByte(out shoptype);
        // The leading currency-type byte selects the matching entry. GetShopTSInfo returns null
        // for a type not in TS_Shop_List, so OnApplyShopTsList must have run first.
        ShopTSPurbuffInfo shopinfo = shopController.GetShopTSInfo((Currency.CURRENCY_TYPE)shoptype);
        if (shoptype == (byte)shopinfo.CurType.type)
        {
            Int32 restAmont;
            Int16 frenums;
            Int16 EachFreenums;
            Int32 DineedNums;
            // Field order: Int32 rest amount, Int16 free count, Int16, Int32, Int16 used count,
            // Int16 eachFreeNums. The third and fourth fields are read only to reach the later
            // ones and are not stored.
            buffer.ReadInt32(out restAmont);
            buffer.ReadInt16(out frenums);
          
            buffer.ReadInt16(out EachFreenums);
            buffer.ReadInt32(out DineedNums);
            Int16 usedDi;
            Int16 eachFreeNums;
            buffer.ReadInt16(out usedDi);
            buffer.ReadInt16(out eachFreeNums);
            shopinfo.freenums = frenums;
            shopinfo.CurType.restAmount = restAmont;
            shopinfo.usedDianums = usedDi;
            shopinfo.eachFreeNums = eachFreeNums;
        
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
        // The tip is shown for the entry's currency after the redraw, whether or not the type
        // check above matched.
        TipManager.GetInstance().ShowGetTsInfoTip(shopinfo.CurType);
    }




    /// <summary>
    /// 请求商店列表
    /// </summary>
    /// <param name="shopType">Shop type.</param>
    public void ApplyShopList(byte shopType)
    {
        ByteBuffer buf = new ByteBuffer();
        // One byte selects the shop type; the reply is parsed by OnApplyShopList.
        buf.WriteByte(shopType);
        NetMsg.SendMsg(APPLY_SHOPLIST, buf, true);
    }

    /// <summary>
    /// 请求商店列表
    /// </summary>
    /// <param name="buffer">Buffer.</param>
    public void OnApplyShopList(ByteBuffer buffer)
    {
        byte shopType;
        buffer.ReadByte(out shopType);
        // Shop types 3 and 4 are handed to that type's ShopNew, which reads the rest of the buffer
        // itself; ShopController is not touched for them.
        if (shopType == 4 || shopType == 3)
        {
            ShopNew curShop = shopNewController.GetShop((ShopType)shopType);
            curShop.OnApplyShopList(buffer);
            return;
        }

        // Layout for the other types: Int32 id, length-prefixed time string, byte refresh count,
        // Int32 refresh cost, byte goods count. Then for each goods: UInt16 id, byte quantity,
        // Int32, byte position, byte flag. Every field must be read in this order to keep the
        // buffer aligned.
        int id;
        buffer.ReadInt32(out id);
        string time;
        buffer.ReadStringByInt16(out time);
        byte refreshCount;
        buffer.ReadByte(out refreshCount);
        int refreshShopCost = 0;
        buffer.ReadInt32(out refreshShopCost);
        byte goodsCount;
        buffer.ReadByte(out goodsCount);
        shopController.Refresh_Count = goodsCount;
        shopController.Next_Refresh_Time = time;
        // The refresh cost is kept only for types 1 and 2; other types leave the previous value in
        // place.
        if (shopType == 1 || shopType == 2)
        {
            shopController.refreshShopCost = refreshShopCost;
        }
        shopController.Shop_GoodsList.Clear();
        Debug.Log("BEFORE : " + shopController.Shop_GoodsList.Count);

        for (int i = 0; i < goodsCount; i++)
        {
            UInt16 goodId;
            buffer.ReadUInt16(out goodId);
            byte goodsNum;
            buffer.ReadByte(out goodsNum);
            int remainTime;
            buffer.ReadInt32(out remainTime);
            byte posIndex;
            buffer.ReadByte(out posIndex);
            byte isHaveQuality;
            buffer.ReadByte(out isHaveQuality);
            ShopGoodsForPlayer player_goods = new ShopGoodsForPlayer();
            // A flag of 1 marks the slot as already bought; any other value marks it as available.
            if (isHaveQuality == 1)
            {
                player_goods.IsBuy = true;
            }
            else
            {
                player_goods.IsBuy = false;
            }
            player_goods.Pos = posIndex;
            // Type 2 makes ShopGoodsItem take its shop branch instead of the mall branch (Type 1).
            player_goods.Type = 2;
            player_goods.id = goodId;
            player_goods.goodsNum = goodsNum;
            player_goods.shopType = shopType;
            shopController.Shop_GoodsList.Add(player_goods);
        }
        Debug.Log("AFTER : " + shopController.Shop_GoodsList.Count);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// 购买商店物品
    /// </summary>
    /// <param name="shopType">Shop type.</param>
    /// <param name="Pos">位置.</param>
    /// <param name="GoodsId">物品ID.</param>
    /// <param name="isDim">是否用钻购买 0不用 1使用.</param>
    public void BuyShopGoods(byte shopType, byte Pos, int GoodsId, byte isDim)
    {
        ByteBuffer buf = new ByteBuffer();
        buf.WriteByte(shopType);
        buf.WriteByte(Pos);
        // GoodsId is narrowed to Int16 on the wire, so values above 32767 are truncated by the
        // unchecked cast.
        buf.WriteInt16((Int16)GoodsId);
        buf.WriteByte(isDim);
        NetMsg.SendMsg(BUY_SHOPGOODS, buf, true);
    }
    /// <summary>
    /// 购买商店物品的返回
    /// </summary>
    /// <param name="buffer">Buffer.</param>
    public void OnBuyShopGoods(ByteBuffer buffer)
    {
        byte shopType;
        buffer.ReadByte(out shopType);
        // Types 3, 4 and 5 are handed to ShopNew here, one more type than in OnApplyShopList.
        if (shopType == 4 || shopType == 3 ||
            shopType == 5)
        {
            ShopNew curShop = shopNewController.GetShop((ShopType)shopType);
            curShop.OnBuyShopGoods(buffer);
            return;
        }
        // For other types the reply carries a byte position and a UInt16 goods id. The item is
        // found by position, which matches the Pos stored by OnApplyShopList. GetShopGoods returns
        // null for an unknown position.
        byte pos;
        buffer.ReadByte(out pos);
        ushort goodId;
        buffer.ReadUInt16(out goodId);
        ShopGoodsForPlayer goods = shopController.GetShopGoods(pos);
        goods.IsBuy = true;
        shopController.BuySucces = true;
	
        PanelManager.GetInstance().RefrushCurrentPanel();

    }

    /// <summary>
    /// 请求刷新商店
    /// </summary>
    /// <param name="shopType">Shop type.</param>
    public void ApplyRefreshShop(byte shopType)
    {
        ByteBuffer buf = new ByteBuffer();
        buf.WriteByte(shopType);
        NetMsg.SendMsg(APPLY_REFLESH_SHOP, buf, true);

    }

    /// <summary>
    /// 请求宝石兑换体力
    /// </summary>
    public void ApplyGemForEnergy()
    {
        // The request has no body; the reply is parsed by OnApplyGemForEnergy.
        NetMsg.SendMsg(APPLY_GEM_FOR_ENERGY, null, true);
    }

    /// <summary>
    /// 请求宝石兑换体力回调
    /// </summary>
    /// <param name="buffer">Buffer.</param>
    public void OnApplyGemForEnergy(ByteBuffer buffer)
    {
        // Reply layout: Int32 energy, then Int32 gem cost.
        int energy;
        buffer.ReadInt32(out energy);

        int costGem;
        buffer.ReadInt32(out costGem);

        string message = Config.ConfigString[180];
        // The template is chosen by a flag set elsewhere before the request. It is reset here so
        // that the next reply uses the default template again.
        if (shopController.isNormalBuyEnergy)
        {
            shopController.isNormalBuyEnergy = false;
            message = Config.ConfigString[2024];
               
        }

        // The placeholders are replaced with the numbers, e.g. costGem 50 and energy 120 turn
        // "{Diamond}" into "50" and "{Energy}" into "120".
        message = message.Replace("{Diamond}", costGem.ToString());
        message = message.Replace("{Energy}", energy.ToString());

        PanelManager.GetInstance().RefrushCurrentPanel();

        TipManager.GetInstance().ShowPayTip(message, costGem);
    }


    public void ApplyIsPayed()
    {
        // The request has no body; the reply is parsed by OnApplyIsPayed.
        NetMsg.SendMsg(APPLY_ISPAYED, null, true);
    }
    public void OnApplyIsPayed(ByteBuffer buffer)
    {
        short i_result;
        buffer.ReadInt16(out i_result);
        // The reply is one Int16. Zero shows one float tip and refreshes the title panel; any
        // other value shows a different tip.
        if (i_result == 0)
        {
            TipManager.GetInstance().ShowFloatTip(Config.ConfigString[181]);
            PanelManager.GetInstance().RefrushTitlePanel();

            if (PanelManager.GetInstance().GetCurrentPanel() != null)
            {
                // When the active-reward panel is open, its data is requested again.
                if ((PanelManager.GetInstance().GetCurrentPanel()) is ActiveRrewardPanel)
                {
                    ActiveRrewardAction.GetInstance().ApplyActiveRreward();
                }
            }


        }
        else
        {
            TipManager.GetInstance().ShowFloatTip(Config.ConfigString[182]);
        }


    }

    public void ApplyMicroSoftBuy(byte index, string str)
    {
        
        // The capacity is the UTF-8 byte length of str plus 20, leaving room for the index byte
        // and the Int16 length prefix written before the string.
        byte[] tems = UTF8Encoding.UTF8.GetBytes(str);
        int strlen = tems.Length;
        ByteBuffer buf = new ByteBuffer(strlen+20);
        buf.WriteByte(index);
        buf.WriteStringByInt16(str);
        NetMsg.SendMsg(WINDOWPHONE_BUY, buf, true);
    }
}
