/*
 * Shows one limit-activity task as a list row. The panel passes a LimitActivityData to
 * SetItemValue, and Refresh fills in the dates, the claim button state, the reward icons and the
 * description widget whose activityType matches. OnClaim sends the claim request to
 * LimitActivityController, whose callback later refreshes the panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class LimitActivityItem : MonoBehaviour,IItemValue
{
	
	public GameObject cliamButton;
	public UISprite disabledButton;

	public List<RewardItem> rewardItemList;

	public UILabel labStartTime;
	public UILabel labEndTime;
	public UILabel lab;
	public UIGrid rewardGrid;

	public List<ActivityContextItem> contextItemList;
    public UILabel labClaim;
	private LimitActivityData limitActivityData;

	/// <summary>
	/// Set through SetIndex and passed on to the matching description widget in Refresh.
	/// </summary>
	private int index;

	/// <summary>
	/// Hides every description widget first, so Refresh shows only the one matching the new data's
	/// type.
	/// </summary>
	public void SetItemValue(object item)
	{
		//隐藏活动描述
		foreach(ActivityContextItem oItem in contextItemList)
		{
			oItem.gameObject.SetActive(false);
		}

		limitActivityData = (LimitActivityData)item;
		Refresh();
	}

	public object GetItemValue()
	{
		return limitActivityData;
	}

	public void Refresh()
	{
		labStartTime.text = limitActivityData.startTime;
		labEndTime.text = limitActivityData.endTime;

		if (limitActivityData.IsCanClaim)
		{
			cliamButton.SetActive(true);
			disabledButton.gameObject.SetActive(false);
		}
		else
		{
			// labClaim is optional. A claimed reward shows one text, and any reward not yet
			// claimable shows the other.
			disabledButton.gameObject.SetActive(true);
            if (labClaim != null)
            {
                if (limitActivityData.IsClaimed)
                {
                    labClaim.text = Config.ConfigString[1629];
                }
                else
                {
                    labClaim.text = Config.ConfigString[1014];
                }
            }
			cliamButton.SetActive(false);
		}

		//显示奖励
		List<RewardData> list = limitActivityData.GetRewardList();
		// Reward slots beyond the reward count are hidden, and rewards beyond the slot count are
		// not shown.
		for (int i = 0; i < rewardItemList.Count; i ++)
		{
			if (i < list.Count)
			{
				rewardItemList[i].gameObject.SetActive(true);
				rewardItemList[i].SetItemValue(list[i]);
			}
			else
			{
				rewardItemList[i].gameObject.SetActive(false);
			}
		}

		//显示活动描述
		ActivityContextItem oContextItem = GetActivityContextItem();
		if (oContextItem != null)
		{
            oContextItem.gameObject.SetActive(true);
            oContextItem.SetIndex(index);
			oContextItem.SetItemValue(limitActivityData);
		}
		else
		{
			// With no description widget for this type, the whole row hides itself.
			NGUITools.SetActive(gameObject, false);
		}

		// Repositioned after slots are shown or hidden, so the visible rewards close up any gaps.
		rewardGrid.Reposition();
	}

	public ActivityContextItem GetActivityContextItem()
	{
        foreach (ActivityContextItem oContextItem in contextItemList)
		{
			if ((byte)oContextItem.activityType == limitActivityData.activityType)
			{
				return oContextItem;
			}
		}
		return null;
	}

	public void OnClaim()
	{
		// IsCanClaim is checked again before sending; otherwise tip 5003 is shown instead.
		if (limitActivityData.IsCanClaim)
		{
            limitActivityController.ApplyClaimActivityReward(limitActivityData.activityId);
		}
		else
		{
            TipManager.GetInstance().ShowTip(5003);
        }
	}


	public void OnRecharge()
	{
        PanelManager.GetInstance().ShowPanel(Config.ChongZhiPanel);
	}

    private LimitActivityController limitActivityController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.LIMIT_ACTIVITY) as LimitActivityController; }
    }

    public  void SetIndex(int index)
    {
        this.index = index;
    }

    public  int GetIndex()
    {
        return index;
    }



}
