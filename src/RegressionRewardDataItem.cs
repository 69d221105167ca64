/*
 * One day cell of the regression reward list. SetItemValue stores the day's info, builds the inner
 * reward pool on first use, activates the cell and calls Refresh. Refresh writes the day label,
 * picks one of three buttons from gotReward and refills the rewards. OnClaimReward asks the
 * activity controller to claim that day.
 */
using UnityEngine;

public class RegressionRewardDataItem : MonoBehaviour, IItemValue
{
    RegressionRewardDataInfo regressionRewardDataInfo;

    public UILabel dayLabel;

    public GameObject buttonGet;

    public GameObject buttonGot;

    public GameObject buttonLock;

    public UIGrid rewardGrid;

    UIItemListPool rewardPool = new UIItemListPool();

    //首次加载Init
    public bool isFirst = true;

    private ActivityController activityController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ACTIVITY) as ActivityController;
        }
    }

    public void SetItemValue(object item)
    {
        regressionRewardDataInfo = (RegressionRewardDataInfo)item;
        // 首次加载，Init奖励列表
        if (isFirst)
        {
            isFirst = false;
            rewardPool.Init(Config.RewardItem, 1, rewardGrid.gameObject);
        }

        this.gameObject.SetActive(true);
        Refresh();
    }

    public object GetItemValue()
    {
        return regressionRewardDataInfo;
    }

    public void Refresh()
    {
        if (regressionRewardDataInfo != null)
        {
            string temp = Config.ConfigString[1630];
            // The {a} placeholder in the template is replaced by the day number; day 3 puts 3
            // where {a} stood.
            dayLabel.text = temp.Replace("{a}", regressionRewardDataInfo.day.ToString());
        }

        // 0 shows the lock, 1 the claim button, and any other value the claimed button, so exactly
        // one of the three is active.
        if (regressionRewardDataInfo.gotReward == 0)
        {
            buttonLock.SetActive(true);
            buttonGot.SetActive(false);
            buttonGet.SetActive(false);
        }
        else if (regressionRewardDataInfo.gotReward == 1)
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

        rewardPool.Refresh(regressionRewardDataInfo.rewardList, "SetItemValue");
    }

    public void OnClaimReward()
    {
        if (regressionRewardDataInfo != null && regressionRewardDataInfo.gotReward == 1)
        {
            activityController.ApplyRegressionReward((int)regressionRewardDataInfo.day);
        }
    }
}
