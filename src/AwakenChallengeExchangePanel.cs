/*
 * Shows one tier of the challenge mode's exchange shop. OnToggleClicked reads the checked toggle,
 * stores the tier on the controller and requests that tier's goods. Refresh reads the same tier's
 * list from the controller, fills the pooled item grid and shows how much of the exchange item the
 * player holds. Init must run first, because it creates the pool and checks the first toggle.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 天命修罗兑换商店
/// </summary>
public class AwakenChallengeExchangePanel : MonoBehaviour
{
    private UIItemListPool itemListPool;

    public UIGrid itemGrid;

    public CurrencyOrItemLabel exchangeItemCountLabel;

    public List<UIToggle> shopLevelToggleList;
   
    /// <summary>
    /// One-based tier number; it stays 0 until a checked toggle is found.
    /// </summary>
    private byte shopLevel = 0;

    public void Refresh()
    {
        RefreshShopLevelChange();
        // A null or empty list leaves the grid and label unchanged.
        List<AwakenExchangeShopItemWarp> warpList = AwakenChallengeController.GetAwakenChallengeExchangeInfoListByShopLevel(shopLevel);
        if (warpList == null || warpList.Count == 0)
            return;

        itemListPool.Refresh(warpList, "SetItemValue", string.Empty);
        //道具最大数量
        BackpackData data = this.BackpackController.GetData(warpList[0].needItemId);
        if (data == null)
        {
            // If the backpack has no entry for the item, one is built so the label still has an
            // item to show.
            data = BackpackDataFactory.CreatProp(warpList[0].needItemId);       
        }
        exchangeItemCountLabel.SetItem(data);
    }

    public void RequestShopItemData()
    {
        OnToggleClicked();
    }

    /// <summary>
    /// 刷新Toggle绑定数据的状态
    /// </summary>
    private void RefreshShopLevelChange()
    {
        // If no toggle is checked, shopLevel keeps its previous value. That value is still written
        // to the controller.
        for (int i = 0; i < shopLevelToggleList.Count; ++i)
        {
            if (shopLevelToggleList[i].value)
            {
                // Toggle index 0 maps to tier 1, so the third toggle gives tier 3.
                shopLevel = (byte)(i + 1);
                break;
            }
        }
        AwakenChallengeController.CurShopLevel = shopLevel;
    }

    #region Monobaviour

    public void Init()
    {
        itemListPool = new UIItemListPool();
        itemListPool.Init(Config.AwakenChallengeExchangeItem, 6, itemGrid.gameObject);
 
        shopLevelToggleList[0].value = true;
    }

    /// <summary>
    /// 点击Toggle回调
    /// </summary>
    public void OnToggleClicked()
    {
        RefreshShopLevelChange();
        //根据Toggle状态获取兑换物品列表条目
        AwakenChallengeController.ApplyAwakenShopItemList(shopLevel);
    }

    private void ApplyForShopGoodData()
    {
        for (byte i = 1; i <= 5; i++)
        {
            AwakenChallengeController.ApplyAwakenShopItemList(i);
        }
    }

    public void OnClose()
    {
        this.gameObject.SetActive(false);
    }

    #endregion

    #region 快捷访问

    /// <summary>
    /// Looked up again from the player on every access.
    /// </summary>
    private WarShipAwakenChallengeController AwakenChallengeController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.AwakenChallenge) as WarShipAwakenChallengeController;
        }
    }

    private BackpackController BackpackController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Backpack) as BackpackController;
        }
    }
    #endregion
}
