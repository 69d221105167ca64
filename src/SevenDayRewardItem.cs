/*
 * One day cell of the seven-day activity with two parts, a normal reward claim and a discounted
 * purchase reward. SetItemValue stores the day's data, builds the inner reward pool on first use,
 * shades even days and calls Refresh. Refresh sets the claim buttons from gotReward and the
 * purchase widgets from buyReward. It also shows pic1 or pic2 depending on whether the seven-day
 * function is open. OnClaimReward and OnBuyReward forward to the activity controller for that day;
 * in the Korea area a confirmation tip can come before the purchase.
 */
using UnityEngine;

public class SevenDayRewardItem : MonoBehaviour,IItemValue
{
    public UILabel dayLabel;

    public GameObject buttonGet;

    public GameObject buttonGot;

    public GameObject buttonLock;

    public UIGrid rewardGrid;

    //购买奖励,奖励区域
    public RewardItem buyRewardItem;

    //购买达成，进度obj
    public UILabel buyDimLabel;
    
    //购买达成，结束的那个Dim
    public UILabel buyDimLabel1;

    //购买达成，接收或领奖状态obj
    public GameObject buyEndObj;
    //购买达成，领取购买奖励
    public GameObject noBuyRewardObj;
    //购买达成,未领取
    public GameObject buyRewardBtn;

    SevenDayRewardData sevenDayRewardData;

    //背景
    public GameObject bgSpriteL;
    public GameObject bgSpriteD;

    //原价文字数字
    public UILabel originalCostLabel;

    // 区域包含,物品包含
    public GameObject pic1;
    public GameObject pic2;

    UIItemListPool rewardPool = new UIItemListPool();

    //首次加载Init
    bool isFrist = true;

    public void SetItemValue(object item)
    {
        sevenDayRewardData = (SevenDayRewardData)item;
        if (isFrist)
        {
            isFrist = false;
            //首次加载奖励区，只循环一次。
            rewardPool.Init(Config.RewardItem, 1, rewardGrid.gameObject);
        }

        // Even days turn bgSpriteL on and odd days turn it off; day 2 on, day 3 off.
        if (sevenDayRewardData.day % 2 == 0)
        {
            bgSpriteL.SetActive(true);
        }
        else
        {
            bgSpriteL.SetActive(false);
        }

        Refresh();
    }

    public object GetItemValue()
    {
        return sevenDayRewardData;
    }

    public void Refresh()
    {
        if (sevenDayRewardData != null)
        {
            string temp = Config.ConfigString[1630];
            dayLabel.text = temp.Replace("{a}", sevenDayRewardData.day.ToString());
            //领取奖励
            if (sevenDayRewardData.gotReward == 0)
            {
                buttonLock.SetActive(true);
                buttonGot.SetActive(false);
                buttonGet.SetActive(false);
            }
            else if (sevenDayRewardData.gotReward == 1)
            {
                buttonGet.SetActive(true);
                buttonGot.SetActive(false);
                buttonLock.SetActive(false);
            }
            else
            {
                buttonGot.SetActive(true);
                buttonGet.SetActive(false);
                buttonLock.SetActive(false);
            }
            rewardPool.Refresh(sevenDayRewardData.rewardList, "SetItemValue");
            //购买奖励
            if (sevenDayRewardData.buyReward == 0)//进度界面
            {
                // 0 hides the purchase item and shows only the not-met object. 1 shows the item,
                // the buy button and the prices. 2 shows the item and the done object without the
                // buy button.
                buyRewardBtn.SetActive(false);
                noBuyRewardObj.SetActive(true);
                buyEndObj.SetActive(false);
                buyRewardItem.gameObject.SetActive(false);
            }
            else if (sevenDayRewardData.buyReward == 1)//可领取
            {
                buyRewardItem.gameObject.SetActive(true);
                buyRewardBtn.SetActive(true);
                noBuyRewardObj.SetActive(false);
                buyEndObj.SetActive(false);

                buyRewardItem.SetItemValue(sevenDayRewardData.buyRewardData);

                // Both price labels show buyDim, and the original-price label shows double it;
                // buyDim 50 gives 50 and 100.
                buyDimLabel.text = sevenDayRewardData.buyDim.ToString();
                buyDimLabel1.text = sevenDayRewardData.buyDim.ToString();

                //原价
                originalCostLabel.text = (sevenDayRewardData.buyDim * 2).ToString();
            }
            else if (sevenDayRewardData.buyReward == 2)
            {
                buyRewardItem.gameObject.SetActive(true);
                buyRewardBtn.SetActive(false);
                noBuyRewardObj.SetActive(false);
                buyEndObj.SetActive(true);

                buyRewardItem.SetItemValue(sevenDayRewardData.buyRewardData);

                buyDimLabel.text = sevenDayRewardData.buyDim.ToString();
                buyDimLabel1.text = sevenDayRewardData.buyDim.ToString();
            }
        }


        // Runs even when no data is stored, so pic1 and pic2 always follow the seven-day function
        // state: Open shows pic1, and any other state shows pic2.
        FunctionShieldState state = GameManager.GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.SevenDay);
        if (state != FunctionShieldState.Open)
        {
            pic1.SetActive(false);
            pic2.SetActive(true);
        }
        else
        {
            pic1.SetActive(true);
            pic2.SetActive(false);
        }
    }

    public void OnClaimReward()
    {
        // Claims only when gotReward is 1, passing the day to the controller.
        if (sevenDayRewardData != null && sevenDayRewardData.gotReward == 1)
        {
            activityController.ApplyClaimReward((int)sevenDayRewardData.day);
        }
    }
    
    public void OnBuyReward()
    {
        // The purchase goes ahead only when buyReward is 1. In the Korea area, a stored NextDoTip
        // value of 0 shows the dim-use tip and sets onReward as its confirm callback. Any other
        // value, or any other area, buys at once.
        if (sevenDayRewardData != null && sevenDayRewardData.buyReward == 1)
        {
            if (AccountControl.GetInstance().GetAreaType() == AreaType.Korea)
            {
                int boo = PlayerPrefs.GetInt("NextDoTip", 0);
                if (boo == 0)
                {
                    TipManager.GetInstance().ShowUseDimTip(sevenDayRewardData.buyDim);
                    UseDimTip.onUseDim = onReward;
                }
                else
                    onReward();
            }
            else
                onReward();
        }
    }
    /// <summary>
    /// Sends the purchase for the stored day; called directly or from the tip's callback.
    /// </summary>
    public void onReward()
    {
        activityController.BuyReward(sevenDayRewardData.day);
    }

    /// <summary>
    /// Looked up fresh on each use from the current player's handlers.
    /// </summary>
    private ActivityController activityController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ACTIVITY) as ActivityController;
        }
    }
}
