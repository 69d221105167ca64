/*
 * Holds the player's active value and reward tiers. The list reply replaces them as a whole, while
 * a claim reply updates one tier's state. After either, the claimable count is recounted and the
 * current panel is refreshed.
 */
using System.Collections.Generic;

/// <summary>
/// 活跃奖励控制器: the player's active value and the reward tiers
/// </summary>
public class ActiveRrewardController : IHandler
{
    public int curValue;
    public List<ActivityRewardData> rewardList = new List<ActivityRewardData>();
    /// <summary>可领取的档数 (主界面红点)</summary>
    public int isShowPoint;

    public HandlerType GetHanderType()
    {
        return HandlerType.ActiveRreward;
    }

    /// <summary>
    /// Resets all state when the handler is set up for a player.
    /// </summary>
    public void Init(Player oPlayer)
    {
        rewardList.Clear();
        curValue = 0;
        isShowPoint = 0;
    }

    public bool IsEnd()
    {
        return true;
    }

    public void OnApplyActiveRreward(int value, List<ActivityRewardData> list)
    {
        curValue = value;
        // The list object from the action is stored by reference, not copied.
        rewardList = list;
        CountPoint();
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void OnApplyClaim(ushort id, byte state)
    {
        // A claim for an id that is not in the list changes nothing and shows no tip, but the
        // count and the panel are still refreshed.
        ActivityRewardData data = rewardList.Find(d => d.id == id);
        if (data != null)
        {
            data.gotReward = state;
            TipManager.GetInstance().ShowAddItemTip(data.rewardList);
        }
        CountPoint();
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>第一档可领取的奖励, 没有则为null</summary>
    public ActivityRewardData GetClaimable()
    {
        return rewardList.Find(d => d.IsNewClaim);
    }

    /// <summary>下一档要达成或领取的奖励</summary>
    public ActivityRewardData GetNext()
    {
        ActivityRewardData data = GetClaimable();
        // Prefers a claimable tier. Failing that, it returns the first tier whose state is 0, and
        // null once no tier has state 0.
        return data != null ? data : rewardList.Find(d => d.gotReward == 0);
    }

    void CountPoint()
    {
        // isShowPoint holds the number of claimable tiers, not a flag.
        isShowPoint = rewardList.FindAll(d => d.IsNewClaim).Count;
    }
}
