/*
 * One exchange row: several input slots, a final reward slot and the number of exchanges left, all
 * filled from a SpringItemData. SpringExchange sends the exchange request only while that number
 * is above zero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SpringFestivalItem : MonoBehaviour, IItemValue
{
    public List<SpringItem> springItemList;

    public SpringItem final;

    public UILabel count;

    private SpringItemData springItemData;

    private CurrencyController currencyController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CURRENCY) as CurrencyController;
        }
    }

    public void SetItemValue(object item)
    {
        springItemData = (SpringItemData)item;
        Refresh();
    }

    public object GetItemValue()
    {
        return springItemData;
    }

    public void Refresh()
    {
        count.text = springItemData.canExchangeCount.ToString();
        List<RewardData> rewardDataList = springItemData.GetRewardDataList();
        // Slots beyond the row's rewards are hidden; rewards beyond the number of slots are not
        // shown.
        for (int i = 0; i < springItemList.Count; i++)
        {
            if (i < rewardDataList.Count)
            {
                springItemList[i].gameObject.SetActive(true);
                springItemList[i].SetItemValue(rewardDataList[i]);
            }
            else
            {
                springItemList[i].gameObject.SetActive(false);
            }
        }
        final.SetItemValue(springItemData.rewardData);
        // Overwrites the "owned/needed" text that SpringItem writes, so the final slot shows only
        // the amount received.
        final.labCount.text = Currency.ToChineseK(springItemData.rewardData.rewardCount);
    }

    public void SpringExchange()
    {
        // At zero, a tip is shown instead and no request is sent.
        if (springItemData.canExchangeCount > 0)
        {
            LimitActivityAction.GetInstance().ApplyExChangeSpringItem(springItemData);
        }
        else
        {
            TipManager.GetInstance().ShowTip(31002, null, null, null, null);
        }
    }
}
