/*
 * Drives the growth fund activity panel. Refresh reads the FundData for the configured
 * activityType from the fund handler and fills a pooled grid with one FundLevelItem per reward
 * group. It toggles the bought, buy and disabled-buy objects from the pay flag and the player's
 * VIP level, and fills the cost and VIP labels from config templates. BuyFund may first show a
 * diamond-use confirmation, then onFund sends the purchase request.
 */
using UnityEngine;
using System.Collections.Generic;
//成长基金
public class FundPanel : AbsActivityItemGroup
{
    public UIGrid buttonGrid;  
    private int viewIndex = 0;
    public UIGrid fundLevelGrid;
    public UIPanel panel;
    private const int PanelY = 0;
    private const int OffsetY = -150;
    public UILabel needVipLabel;
    public UILabel needDimLabel;
    public UILabel allDimLabel;
    UIItemListPool fundLevelPool = new UIItemListPool();
    public GameObject buyBtn;
    public GameObject disBuyBtn;
    public GameObject IsBuyObj;
    public ActivityType activityType;

    FundController fundController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Fund) as FundController;
        }
    }

    public override ActivityType GetActivityType()
    {
        return ActivityType.GROWTH_FUND;
    }

    public override void Init()
    {
        // Pre-creates 4 level items under the grid, then pins the scroll panel at y 21 with clip
        // offset -150 so the list starts from a fixed scroll position.
        fundLevelPool.Init(Config.FundLevelItem, 4, fundLevelGrid.gameObject);
        Vector3 pos = panel.transform.localPosition;
        pos.y = 21;
        panel.transform.localPosition = pos;
        Vector2 clipOffset = panel.clipOffset;
        clipOffset.y = OffsetY;
        panel.clipOffset = clipOffset;
    }
    public override void Refresh()
    {
        RefreshFundItem();
    }
    /// <summary>
    /// 刷新基金界面
    /// </summary>
    public void RefreshFundItem()
    {
        FundData fundData = fundController.GetFundData(activityType);
        if (fundData != null)
        {
            List<RewardDataGroup> rewardDataGroupList = fundData.rewardDataGroupList;
            // Refresh(count) returns exactly count pooled objects, so index i of objList lines up
            // with reward group i.
            List<GameObject> objList = fundLevelPool.Refresh(rewardDataGroupList.Count);
            for (int i = 0; i < rewardDataGroupList.Count; i++)
            {
                objList[i].GetComponent<FundLevelItem>().SetItemValue(rewardDataGroupList[i]);
            }

            // Once paid, both buy buttons are hidden whatever the VIP level.
            if (fundData.isPay == true)//表示已经购买过成长基金
            {
                IsBuyObj.SetActive(true);
                buyBtn.SetActive(false);
                disBuyBtn.SetActive(false);
            }
            else
            {
                IsBuyObj.SetActive(false);
                // Equal VIP counts as enough: player VIP 3 against a required 3 shows the active
                // buy button.
                if (GameManager.GetInstance().GetPlayer().vipLevel >= fundData.vipLevel)//vip等级达到可以购买成长基金
                {
                    buyBtn.SetActive(true);
                    disBuyBtn.SetActive(false);
                }
                else
                {
                    buyBtn.SetActive(false);
                    disBuyBtn.SetActive(true);
                }
            }

            string str = Config.ConfigString[6677];
            string str1 = Config.ConfigString[6676];
            // Template 6677 takes the price as {1} and the total from GetAllDim as {2}; literal
            // "\n" sequences in the config text are turned into real line breaks before display.
            string _str = str.Replace("{1}", fundData.money.ToString());
            string _str1 = _str.Replace("{2}", fundData.GetAllDim().ToString());
            string strReplace = _str1.Replace("\\n", "\n");
            Debug.Log((_str1+"999999999999999999999"));
            needDimLabel.text = strReplace;
            needVipLabel.text = str1.Replace("{1}", fundData.vipLevel.ToString());
        }
        // Runs even when no FundData exists, so the grid still lays out whatever the pool holds.
        fundLevelGrid.Reposition();
    }

    public void OnClose()
    {
        PanelManager.GetInstance().ShowPreviousWindow();
    }
    /// <summary>
    /// 打开冲值界面
    /// </summary>
    public void ToChongZhi()
    {
        PanelManager.GetInstance().ShowPanel(Config.ChongZhiPanel, false, false);
    }
    /// <summary>
    /// 玩家购买成长基金
    /// </summary>
    public void BuyFund()
    {
        FundData fundData = fundController.GetFundData(activityType);
        if (fundData != null)
        {
            // Only the Korea area can show a confirmation first; every other area buys at once.
            if (AccountControl.GetInstance().GetAreaType() == AreaType.Korea)
            {
                // A non-zero "NextDoTip" preference skips the tip; otherwise onFund is registered
                // as the tip's confirm callback, so nothing is bought until the player confirms.
                int nextDoTip = PlayerPrefs.GetInt("NextDoTip", 0);
                if (nextDoTip == 0)
                {
                    TipManager.GetInstance().ShowUseDimTip(fundData.money);
                    UseDimTip.onUseDim = new UseDimTip.OnUseDim(onFund);
                }
                else
                {
                    onFund();
                }
            }
            else
            {
                onFund();
            }
        }
    }

    public void onFund()
    {
        // The activity type is narrowed to a byte for the request.
        FundAction.GetInstance().BuyFund((byte)activityType);
    }
}
