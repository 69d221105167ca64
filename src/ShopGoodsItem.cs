/*
 * Displays one shop grid cell and starts its purchase. SetItemValue takes a ShopWares when
 * ShopNewController's current shop type is CrossNationUnionWar; otherwise it takes a
 * ShopGoodsForPlayer, whose Type selects the mall (1) or shop (2) layout. It fills the labels,
 * price and currency sprite, then calls SetIcon. Buy checks limits and currency, then sends the
 * request through ShopAction or CrossNationUnionWarAction. The shop-type check is repeated in
 * SetItemValue, SetIcon, ShowDetil and Buy, so it must not change between filling an item and
 * using it.
 */
using UnityEngine;
using System;
/// <summary>
/// 商城物品
/// </summary>
public class ShopGoodsItem : MonoBehaviour, IItemValue
{
    public UINum count;
    public UIIcon icon;
    public UILabel Label_Count;
    public UILabel cost;
    public UILabel Label_Name;
    public UILabel Label_Num;
    public UIIcon icon_ani;
    public UISprite Bg;
    public UISprite CurrencySprite;

    public GameObject Mall;
    public GameObject Shop;
    public GameObject Btn_Buy;

    public UIIcon nationalityIcon;
    public UISprite qualitySprite;

    public UILabel labTip;

    /// <summary>
    /// goods is set only in the non-union-war branch and shopWares only in the union-war branch.
    /// </summary>
    private ShopGoodsForPlayer goods;
    private ShopGoodsInfo ShopInfo;
    private MallGoodsInfo MallInfo;

    private ShopWares shopWares;   // 联合战舰/军需商店物品

    private ShopController shopController
    {
        get
        {
            IHandler handler = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Shop);
            return (ShopController)handler;
        }
    }

    private ShopNewController shopNewController
    {
        get
        {
            IHandler handler = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShopNew);
            // Uses an as-cast, unlike the direct casts in the other two properties.
            return handler as ShopNewController;
        }
    }

    private CurrencyController currencyController
    {
        get
        {
            IHandler handler = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CURRENCY);
            return (CurrencyController)handler;
        }
    }

    public void SetItemValue(object item)
    {
        // The tip label is hidden first so that a reused cell only shows it for locked wares.
        if(labTip)
        { 
            labTip.gameObject.SetActive(false);
        }
        if (shopNewController.curShopType == ShopType.CrossNationUnionWar)
        {
            shopWares = (ShopWares)item;         

            Label_Num.text = "X" + shopWares.waresCount.ToString();

            // Locked wares hide both state roots and the buy button and show labTip instead.
            if (shopWares.IsLock)
            {
                Mall.SetActive(false);
                Shop.SetActive(false);
                if (Btn_Buy)
                {
                    Btn_Buy.SetActive(false);
                }
                if (labTip != null)
                {
                    labTip.gameObject.SetActive(true);
                }
            } 
            else
            {
                Mall.SetActive(true);
                Shop.SetActive(false);
                if (Btn_Buy)
                {
                    Btn_Buy.SetActive(true);
                }
            }
          
            if (shopWares.isNoBuyLimit)    // true购买没有上限显示无上限 false购买有上限 显示已购买次数/上限
            {
                Label_Count.text = "[EEEE00]" + Config.ConfigString[1173] + "[-]";
            }
            else
            {
                int position = shopWares.positionIndex;     
                Label_Count.text = Config.ConfigString[783] + "[ADFF2F]" + shopWares.buyLimit.ToString() + "[-]";
            }
            // The price shown is the rest amount of the required currency.
            cost.text = Currency.ToChineseK(shopWares.needCurrency.restAmount);

            Label_Name.text = shopWares.GetRewardData().GetRewardName() != null ? shopWares.GetRewardData().GetRewardName() : string.Empty;

            SetIcon();

            CurrencySprite.spriteName = shopWares.needCurrency.spriteName;
        }
        else
        {
            goods = (ShopGoodsForPlayer)item;
            if (goods.Type == 1)//商城
            {

                MallInfo = goods.mallGoodInfo;


                Label_Num.text = "X" + MallInfo.goodNums.ToString();
                Mall.SetActive(true);
                Shop.SetActive(false);
                // BuyLimit containing 1 shows the same no-limit text as the union-war branch.
                // Containing 4 shows buyTimes. With neither, Label_Count keeps its previous text.
                if (MallInfo.BuyLimit.Contains(1))
                {
                    Label_Count.text = "[EEEE00]" + Config.ConfigString[1173] + "[-]";
                }
                else if (MallInfo.BuyLimit.Contains(4))
                {
                    int index = ShopGoodsPool.GetIndex(MallInfo);
                    Label_Count.text = Config.ConfigString[783] + "[ADFF2F]" + goods.buyTimes.ToString() + "[-]";
                }
                cost.text = Currency.ToChineseK(goods.mallGoodInfo.normalBuyPrice);

                Label_Name.text = goods.mallGoodInfo.name;

                SetIcon();

                CurrencySprite.spriteName = Currency.GetspriteName((Currency.CURRENCY_TYPE)MallInfo.currencyTypeId);

                if (Btn_Buy)
                {
                    Btn_Buy.SetActive(true);
                }
            }
            else//商店
            {
                ShopInfo = goods.shopGoodInfo;
                Label_Num.text = "X" + goods.goodsNum.ToString();
				// Areas other than America show a fixed config text; America shows none.
				if(AccountControl.GetInstance().GetAreaType() != AreaType.America)
				{
                	Label_Count.text = "[EEEE00]" + Config.ConfigString[1174] + "[-]";
				}
				else
				{
				    Label_Count.text = string.Empty;	
				}
                // The price depends on the slot's quantity through GetCurrencyNums.
                cost.text = Currency.ToChineseK(goods.shopGoodInfo.GetCurrencyNums(goods.goodsNum));
                // A bought slot shows the Shop root and hides the buy button; an available slot
                // shows Mall and the button.
                if (goods.IsBuy)
                {
                    Shop.SetActive(true);
                    Mall.SetActive(false);
                    if (Btn_Buy)
                    {
                        Btn_Buy.SetActive(false);
                    }
                }
                else
                {
                    Mall.SetActive(true);
                    Shop.SetActive(false);
                    if (Btn_Buy)
                    {
                        Btn_Buy.SetActive(true);
                    }
                }
                Label_Name.text = goods.shopGoodInfo.name;

                CurrencySprite.spriteName = Currency.GetspriteName((Currency.CURRENCY_TYPE)(byte)ShopInfo.currencyTypeId);

                SetIcon();
            }
        }


        // Plays the cell animation once, only on the cell whose reward matches the last purchase,
        // then clears BuySucces so later redraws do not replay it.
        if (shopController.CurShopGoods != null && shopController.BuySucces && shopController.CurShopGoods.GetRewardData().rewardId == goods.GetRewardData().rewardId && GetComponent<Animation>())
        {
            GetComponent<Animation>().Play();
            shopController.BuySucces = false;
        }

    }

    public void SetIcon()
    {
        RewardData rewardData = null;
        if(shopNewController.curShopType == ShopType.CrossNationUnionWar)
        {
            rewardData = shopWares.GetRewardData();
        }
        else
        {
            rewardData = goods.GetRewardData();
        }
        if (rewardData != null)
        {
            // rewardType 5 is read as an officer: nationality icon, 120x120 icons and a quality
            // sprite. Type 4 is read as a warship with 120x120 icons and no quality sprite. Any
            // other type uses 80x80 icons with the nationality icon hidden.
            if (rewardData.rewardType == 5)
            {
                OfficerInfo officerInfo = rewardData.GetRewardInfo() as OfficerInfo;

                if (nationalityIcon)
                {
                    nationalityIcon.gameObject.SetActive(true);
                    nationalityIcon.SetIcon(Config.CountryIconPath + OfficerPool.GetCountrySpriteName(officerInfo.nationality));
                }
                icon.SetIcon(officerInfo, 120, 120);
                icon_ani.SetIcon(officerInfo, 120, 120);

                qualitySprite.gameObject.SetActive(true);
                qualitySprite.spriteName = officerInfo.GetQualitySpriteName();
            }
            else if(rewardData.rewardType == 4)
            {
                WarshipInfo warshipInfo = rewardData.GetRewardInfo() as WarshipInfo;
                if(nationalityIcon)
                {
                    nationalityIcon.gameObject.SetActive(true);
                    nationalityIcon.SetIcon(Config.CountryIconPath + OfficerPool.GetCountrySpriteName((int)warshipInfo.nationality));
                }
                
                icon.SetIcon(warshipInfo, 120, 120);
                icon_ani.SetIcon(warshipInfo, 120, 120);

                qualitySprite.gameObject.SetActive(false);
            }
            else
            {
                if (nationalityIcon)
                {
                    nationalityIcon.gameObject.SetActive(false);
                }

                icon.SetIcon(rewardData.GetRewardInfo(), 80, 80);
                icon_ani.SetIcon(rewardData.GetRewardInfo(), 80, 80);

                qualitySprite.gameObject.SetActive(false);
            }

            if (Bg)
            {
                // The background uses quality 0 for currency, quality for items, sailors and
                // officers, and lv for warships.
                if (rewardData.GetRewardInfo() is Currency)
                {
                    Bg.spriteName = Config.GetQualityForSpriteName(0);
                }
                else if (rewardData.GetRewardInfo() is BackpackInfo)
                {
                    BackpackInfo backpackInfo = (BackpackInfo)rewardData.GetRewardInfo();
                    Bg.spriteName = Config.GetQualityForSpriteName(backpackInfo.quality);
                }
                else if (rewardData.GetRewardInfo() is WarshipInfo)
                {
                    WarshipInfo info = (WarshipInfo)rewardData.GetRewardInfo();
                    Bg.spriteName = Config.GetQualityForSpriteName(info.lv);
                }
                else if (rewardData.GetRewardInfo() is SailorInfo)
                {
                    SailorInfo sailor = (SailorInfo)rewardData.GetRewardInfo();

                    Bg.spriteName = Config.GetQualityForSpriteName(sailor.quality);

                }
                else if (rewardData.GetRewardInfo() is OfficerInfo)
                {
                    OfficerInfo officer = (OfficerInfo)rewardData.GetRewardInfo();

                    Bg.spriteName = Config.GetQualityForSpriteName(officer.quality);

                }
            }

           

          
        }
    }

    public object GetItemValue()
    { 
        // Returns the ShopGoodsForPlayer set by SetItemValue; shopWares is never returned.
        return goods; 
    }

    /// <summary>
    /// 显示物品描述
    /// </summary>
    public void ShowDetil()
    {
        if(shopNewController.curShopType == ShopType.CrossNationUnionWar)
        {
            TipManager.GetInstance().ShowAllGoodsDetailTip(shopWares.GetRewardData().GetRewardInfo());
        }
        else
        {
            if (goods.Type == 1)
            {
                TipManager.GetInstance().ShowAllGoodsDetailTip(goods.GetRewardData().GetRewardInfo());
            }
            else
            {
                TipManager.GetInstance().ShowAllGoodsDetailTip(goods.GetRewardData().GetRewardInfo());
            }
        }
    }

    /// <summary>
    /// 购买物品
    /// </summary>
    public void Buy()
    {
        MusicManager.instance.Play(AudioConfig.forge, null);

        if (shopNewController.curShopType == ShopType.CrossNationUnionWar)
        {
            // buyLimit 0 shows tip 7002. The player's unionOil is compared directly with the
            // price, and tip 8002 is shown when it falls short.
            if (shopWares.buyLimit == 0)
            {
                TipManager.GetInstance().ShowTip(7002);
                return;
            }
            if (GameManager.GetInstance().GetPlayer().unionOil < shopWares.needCurrency.restAmount)
            {
                TipManager.GetInstance().ShowTip(8002);
                return;
            }
            CrossNationUnionWarAction.GetInstance().ApplyBuyStoreGood(shopWares.positionIndex, shopWares.id);
            return;
        }
        else
        {
            // Remembering the goods and cell lets the reply redraw match them and play the
            // purchase animation.
            shopController.CurShopGoods = goods;
            shopController.CurShopGoodsItem = this;
            if (goods.Type == 1)
            {
                int index = ShopGoodsPool.GetIndex(MallInfo);
                // Mall goods: buyTimes 0 shows tip 7002. A value of 10 or more shows the diamond
                // payment tip. Otherwise the request is sent only when UseCurrency returns true,
                // e.g. buyTimes 3 with enough currency sends BuyGoodsInShop(id, 1, 0).
                if (goods.buyTimes == 0)
                {
                    TipManager.GetInstance().ShowTip(7002);
                }
                else if (goods.buyTimes >= 10)//可以钻购买
                {
                    TipManager.GetInstance().ShowShopGoodsPayItemTip(true, true);
                }
                else if (currencyController.UseCurrency((Currency.CURRENCY_TYPE)MallInfo.currencyTypeId, goods.mallGoodInfo.normalBuyPrice, gameObject, "BuyGoodsInShopByDim"))
                {
                    ShopAction.GetInstance().BuyGoodsInShop((Int16)goods.id, 1, 0);
                }
            }
            else if (goods.Type == 2)
            {
                if (goods.IsBuy)
                {
                    TipManager.GetInstance().ShowTip(7008);
                }
                else
                {
                    // In Korea a confirmation with the price is shown unless the PlayerPrefs key
                    // NextDoTip is nonzero; onBuy is registered as its confirm callback. Other
                    // areas buy at once.
                    if (AccountControl.GetInstance().GetAreaType() == AreaType.Korea)
                    {

                        int TipState = PlayerPrefs.GetInt("NextDoTip", 0);
                        if (TipState == 0)
                        {
                            TipManager.GetInstance().ShowUseDimTip(goods.shopGoodInfo.GetCurrencyNums(goods.goodsNum));
                            UseDimTip.onUseDim = onBuy;
                        }
                        else
                        {
                            onBuy();
                        }

                    }
                    else
                    {
                        onBuy();
                    }
                }
            }
        }
    }

    public void onBuy()
    {
        // Sends with flag 0 only when UseCurrency returns true. The method name BuyShopGoodsByDim
        // is passed along, and that method sends the same request with flag 1.
        if (currencyController.UseCurrency((Currency.CURRENCY_TYPE)(byte)ShopInfo.currencyTypeId, goods.shopGoodInfo.GetCurrencyNums(goods.goodsNum), gameObject, "BuyShopGoodsByDim"))
        {
            ShopAction.GetInstance().BuyShopGoods(goods.shopType, goods.Pos, goods.id, 0);
        }
    }

    /// <summary>
    /// 商城购买
    /// </summary>
    public void BuyGoodsInShopByDim()
    {
        // Always buys one unit with the flag set to 1.
        ShopAction.GetInstance().BuyGoodsInShop((Int16)goods.id, 1, 1);
    }

    /// <summary>
    /// 商店购买
    /// </summary>
    public void BuyShopGoods()
    {
        // Sends the same request as onBuy, but without checking currency first.
        ShopAction.GetInstance().BuyShopGoods(goods.shopType, goods.Pos, goods.id, 0);
    }

    /// <summary>
    /// 商店购买
    /// </summary>
    public void BuyShopGoodsByDim()
    {
        ShopAction.GetInstance().BuyShopGoods(goods.shopType, goods.Pos, goods.id, 1);
    }


    
}
