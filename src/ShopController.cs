/*
 * Holds the client-side shop state for one player: the mall, shop and TS shop lists filled by
 * ShopAction parsers, refresh info, and flags passed between network replies and UI items, such as
 * BuySucces and isNormalBuyEnergy. Lookup helpers search the lists linearly and return null when
 * nothing matches. GetMallGoodsForPage and GetItemPage split the mall list into pages of six. Two
 * coroutines open the shop panel and switch it to the mall tab.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// 商店控制器.负责玩家购买物品信息
/// </summary>
public class ShopController : IHandler
{
    private Player player;

    /// <summary>
    /// Set by Init and returned by IsEnd.
    /// </summary>
    private bool InitFinish = false;

    //商店内所有商品
    public List<ShopGoodsForPlayer> Shop_GoodsList = new List<ShopGoodsForPlayer>();

    //商城内所有商品
    public List<ShopGoodsForPlayer> Mall_GoodsList = new List<ShopGoodsForPlayer>();

    //所有商品
    public List<MallGoodsInfo> All_Goods_List = new List<MallGoodsInfo>();

    public List<ShopTSPurbuffInfo> TS_Shop_List = new List<ShopTSPurbuffInfo>();


    /// <summary>
    /// Set together with CurShopGoodsItem by ShopGoodsItem.Buy before a request is sent, so
    /// SetItemValue can match the reward of the bought item.
    /// </summary>
    public ShopGoodsForPlayer CurShopGoods;

    public ShopGoodsItem CurShopGoodsItem;

    public string Next_Refresh_Time;

    public MyTime next_time;

    public int Refresh_Count;

    public int refreshShopCost;

    public bool BuySucces = false;

	/// <summary>
	/// Read and reset by ShopAction.OnApplyGemForEnergy to pick the message template.
	/// </summary>
	public bool isNormalBuyEnergy = false;

    public List<ShopWares> shopWaresList = new List<ShopWares>();  // 联合战舰/军需商店物品列表

    public List<ShopTSPurbuffInfo> ts_ShopFreeNums = new List<ShopTSPurbuffInfo>();// 免费次数大于0的商店
    //当前商店

    public ShopType CurShopType = ShopType.NormalShop;

    public bool CanBuy = true;


    public HandlerType GetHanderType()
    {
        return HandlerType.Shop;
    }

    /// <summary>
    /// 初始化商店
    /// </summary>
    /// <param name="oPlayer">O player.</param>
    public void Init(Player oPlayer)
    {
        player = oPlayer;

        InitFinish = true;
    }

    public bool IsEnd()
    {
        return InitFinish;
    }

    /// <summary>
    /// 获取商城里的某个商品
    /// </summary>
    /// <returns>The mall goods.</returns>
    /// <param name="id">Identifier.</param>
    public ShopGoodsForPlayer GetMallGoods(int id)
    {
        // Returns the first entry with the given id.
        for (int i = 0; i < Mall_GoodsList.Count; i++)
        {
            if (Mall_GoodsList[i].id == id)
            {
                return Mall_GoodsList[i];
            }
        }
        return null;
    }


    /// <summary>
    /// Returns the first entry whose currency type matches.
    /// </summary>
    public ShopTSPurbuffInfo GetShopTSInfo(Currency.CURRENCY_TYPE typeid)
    {
        for (int i = 0; i < TS_Shop_List.Count; i++)
        {
            if (TS_Shop_List[i].CurType.type == typeid)
            {
                return TS_Shop_List[i];

            }
        }
        return null;
    }
    /// <summary>
    /// 获取商店商品
    /// </summary>
    /// <returns>The shop goods.</returns>
    /// <param name="pos">Position.</param>
    public ShopGoodsForPlayer GetShopGoods(int pos)
    {
        // Matches on slot position rather than goods id.
        for (int i = 0; i < Shop_GoodsList.Count; i++)
        {

            if (Shop_GoodsList[i].Pos == pos)
            {
                return Shop_GoodsList[i];

            }
        }
        return null;
    }

    /// <summary>
    /// 在商城中，根据页码数返回当前页的物品list
    /// </summary>
    /// <returns>The mall goods for page.</returns>
    /// <param name="index">Index.</param>
    public List<ShopGoodsForPlayer> GetMallGoodsForPage(int index)
    {
        // Pages are 1-based with six items each, e.g. index 2 covers list indices 6 to 11. Index
        // must be 1 or more. Each returned item's Pos is overwritten with its 1-based slot on the
        // page, which changes the items stored in Mall_GoodsList.
        List<ShopGoodsForPlayer> tmpList = new List<ShopGoodsForPlayer>();

        Byte l_pos = 0;
        for (int i = (index - 1) * 6; i < (index - 1) * 6 + 6; i++)
        {
            if (i < Mall_GoodsList.Count)
            {
                l_pos++;
                Mall_GoodsList[i].Pos = l_pos;
                tmpList.Add(Mall_GoodsList[i]);
            }
        }
        return tmpList;
    }

    /// <summary>
    /// 展示某个物品所在的页
    /// </summary>
    /// <param name="pageIndex">Page index.</param>
    public IEnumerator ShowGoodsOnPage(int pageIndex)
    {
        // Waits for the panel's show coroutine to finish, then selects the mall tab.
        yield return GameManager.GetInstance().StartCoroutine(PanelManager.GetInstance().ShowPanelCoroutine(Config.ShopPanel, false, false));
        ShopPanel.GetInstance().mall_toggle.value = true;
        ShopPanel.GetInstance().ChoseShopOrMall();
    }

	/// <summary>
	/// 展示商店界面
	/// </summary>
	/// <returns>The shop panel active.</returns>
    public IEnumerator ShowShopPanelActive()
    {
		yield return GameManager.GetInstance().StartCoroutine(PanelManager.GetInstance().ShowPanelCoroutine(Config.ShopPanel, false, false));
		// Polls every 0.1 seconds until the panel instance exists and reports that it is shown.
		while (ShopPanel.GetInstance() == null || !(ShopPanel.GetInstance().isShow)) {
			yield return new WaitForSeconds (0.1f);
		}
		ShopPanel.GetInstance().mall_toggle.value = true;
		ShopPanel.GetInstance().ChoseShopOrMall();
    }
    public int GetItemPage(int id)
    {
        for (int index = 0; index < Mall_GoodsList.Count; index++)
        {
            if (Mall_GoodsList[index].mallGoodInfo.goodIds == id)
            {
                // The page is index / 6 + 1, e.g. index 13 gives page 3 and indices 0 to 5 give
                // page 1. An id that is not found also gives page 1.
                if (index / 6 > 0)
                {
                    return index / 6 + 1;
                }
                else
                {
                    return 1;
                }
            }
        }
        return 1;
    }

public bool IsHaveTsCount()
{
    bool tf = false;
    // Returns true only when the TongShang function is open and at least one TS entry has a free
    // count above zero.
    FunctionShieldState type = GameManager.GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.TongShang);
    if (type == FunctionShieldState.Open)
    {
        for (int i = 0; i < TS_Shop_List.Count; ++i)
        {
            if (TS_Shop_List[i] != null && TS_Shop_List[i].freenums > 0)
            {
                tf = true;
            }
        }
    }
   
return tf;





}
public bool IsNeedRedPoint()
{
return 
    IsHaveTsCount();
}

  

   
}
