/*
 * Passes one reward's data through to the attached RewardItem for display.
 */
using UnityEngine;

public class LimitBuyRewardItem : MonoBehaviour
{
    public RewardItem rewardItem;

    private RewardData data;
    public void SetItem(RewardData tData)
    {
        data = tData;
        rewardItem.SetItemValue(data);
    }

   
}
