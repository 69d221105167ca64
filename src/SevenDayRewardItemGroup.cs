/*
 * Seven-day activity list. Init creates seven pooled day cells and starts a coroutine that sets
 * the scroll bar from how many days show as claimed. Refresh fills the cells from the controller
 * and decides whether the title shows.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SevenDayRewardItemGroup : AbsActivityItemGroup
{
    public GameObject titleObj;
    UIItemListPool itemListPool = new UIItemListPool();
    public GameObject label_US;
    public UIScrollBar scrollbar;
    /// <summary>
    /// Running count used only inside scrollViewMove and reset to 0 at its end.
    /// </summary>
    int receiveDayCount = 0;

    public override void Init()
    {
        itemListPool.Init(Config.SevenDayRewardItem, 7, grid.gameObject);
        StartCoroutine(scrollViewMove());
    }

    public override void Refresh()
    {
        // label_US is hidden only in the America area; elsewhere it keeps its current state.
        if (AccountControl.GetInstance().GetAreaType() == AreaType.America)
        {
            label_US.SetActive(false);
        }
       
        List<SevenDayRewardData> sevenDayRewardDataList = activityController.GetSevenDayRewardList();

		itemListPool.Refresh(sevenDayRewardDataList, "SetItemValue");
        
        bool boo = false;
        // The title shows only when the seventh entry (index 6) holds a reward with rewardType 5
        // and rewardId 6404. Russian and Europe areas always hide it.
        if (sevenDayRewardDataList.Count >6 && sevenDayRewardDataList[6] != null)
        {
            for (int i = 0; i < sevenDayRewardDataList[6].rewardList.Count; i++)
            {
                if (sevenDayRewardDataList[6].rewardList[i]!=null&&sevenDayRewardDataList[6].rewardList[i].rewardType == 5 && sevenDayRewardDataList[6].rewardList[i].rewardId == 6404)
                {
                    boo = true;
                }
            }
        }
        if (AccountControl.GetInstance().GetAreaType() == AreaType.Russian || AccountControl.GetInstance().GetAreaType() == AreaType.Europe)
        { 
            boo = false;        
        }

        if (boo)
        {
            titleObj.SetActive(true);
        }
        else
        {
            titleObj.SetActive(false);
        }
	}

    public override ActivityType GetActivityType()
    {
        return ActivityType.SEVEN_DAY;
    }

    IEnumerator scrollViewMove()
    {
        // After a 0.1 second wait, counts the cells whose claimed button is active; every grid
        // child is expected to carry a SevenDayRewardItem.
        yield return new WaitForSeconds(.1f);
        for (int i = 0; i < grid.GetChildList().Count; i++)
        {
            if (grid.GetChild(i).gameObject.GetComponent<SevenDayRewardItem>().buttonGot.activeSelf)
            {
                receiveDayCount++;
            }
        }
        // Each claimed day moves the bar by 0.2; three claimed days give 0.2 × 2 = 0.4.
        scrollbar.value = 0.2f * (receiveDayCount - 1);
        receiveDayCount = 0;
    }

}
