/*
 * Shows the first-purchase reward activity. Refresh reads the controller's first-purchase data and
 * writes the price label. It then fills a pooled reward list under rewardGrid, sets the claim and
 * go-to buttons from the finish and get flags, and turns on one row object per five rewards. Init
 * must run before Refresh because it creates the pool with three entries under the grid. GetReward
 * sends the claim through ActivityAction, and ToRurchase opens the recharge panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PurchaseFristItemGroup : AbsActivityItemGroup
{

    public UILabel dimLabel;

    public UIItemListPool rewardItemPool = new UIItemListPool();

    public UIItemListPool rewardItemPool2 = new UIItemListPool();

    public UIGrid rewardGrid;

    public GameObject GetBtn;

    public GameObject GoToBtn;

    public UILabel labelHead;

    public UILabel labelMiddle;

    public UILabel labelTail;

    public List<GameObject> objList;

    private bool isFrist = true;

	// Use this for initialization
	public override void Init () 
    {
        rewardItemPool.Init(Config.PurchaseFristRewardItem, 3, rewardGrid.gameObject);
	}

    public override void Refresh()
    {
        // With no first-purchase data, every widget keeps its earlier state and only the grid is
        // repositioned.
        RurchaseFrishData data = activityController.rurchaseFristData;
        if (data != null)
        {
            if (dimLabel != null)
            {
                dimLabel.text = data.dim.ToString() + Config.ConfigString[628];
            }
            rewardItemPool.Refresh(data.rewardList, "SetItemValue");
            
            // If unfinished and claimable, the claim collider is enabled and go-to is hidden. If
            // unfinished and not claimable, the collider is disabled and go-to is shown. If
            // finished, the collider is disabled and go-to is hidden. GetBtn itself stays visible
            // in all three cases.
            if (!data.isFinish)
            {
                if (data.isGet)
                {
                    GetBtn.GetComponent<BoxCollider>().enabled = true;
                    GoToBtn.SetActive(false);
                }
                else
                {
                    GetBtn.GetComponent<BoxCollider>().enabled = false;
                    GoToBtn.SetActive(true);
                }
            }
            else
            {
                GetBtn.GetComponent<BoxCollider>().enabled = false;
                GoToBtn.SetActive(false);
            }
            // Turning GetBtn off and back on makes Unity run OnDisable and OnEnable on its
            // components again.
            GetBtn.SetActive(false);
            GetBtn.SetActive(true);

            for (int i = 0; i < objList.Count; i++)
            {
                objList[i].SetActive(false);
            }
            // Rounds the reward count up to rows of five: 7 rewards give 1 + 1 = 2 rows, 10 give
            // 2, and 0 give 0.
            int showObjCount = data.rewardList.Count / 5 + (data.rewardList.Count % 5 > 0 ? 1 : 0);
            for (int i = 0; i < showObjCount; i++)
            {
                // Rows past the length of objList are skipped, so extra rewards add no more rows.
                if (i < objList.Count)
                {
                    objList[i].SetActive(true);
                }
            }
        }
        rewardGrid.Reposition();
    }

    public override ActivityType GetActivityType()
    {
        return ActivityType.PURCHASE_FRIST;
    }

    public void GetReward()
    {
        ActivityAction.GetInstance().GetRurchaseFristReward();
    }

    public void ToRurchase()
    {
        PanelManager.GetInstance().ShowPanel(Config.ChongZhiPanel, false);
    }

    public string [] Split(string str)
    {
        return str.Split(new char[] { '$' });
    }
}
