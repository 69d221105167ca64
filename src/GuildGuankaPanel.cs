/*
 * Guild dungeon panel. Show asks the server for dungeon info. Refresh waits until the controller
 * has data. If no open stage is selected, it jumps to the last open one; otherwise it fills in
 * challenge counts, buy cost, stage detail and member reward list. Next and previous move by
 * position in GuankaList and stop only on open stages, clearing the per-stage card choice and
 * reward records. Challenge and reward checks send the current stage id cast to short.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 军团副本面板
/// </summary>
public class GuildGuankaPanel : BasePanel
{
    public GuildGuankaDetailItem detailItem;
    public UILabel label_times;
    public UILabel label_buyCost;
    //领奖记录
    public UIGrid rewardGrid;
    UIItemListPool rewardPool = new UIItemListPool();
    /// <summary>
    /// Set in Init, so it holds the last panel initialised.
    /// </summary>
    static GuildGuankaPanel instance;

    GuildGuankaController guildGuankaController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GuildGuanka) as GuildGuankaController; }
    }

    public static GuildGuankaPanel GetInstance()
    {
        return instance;
    }

    public override IEnumerator Init()
    {
        instance = this;
        rewardPool.Init(Config.GuildGuankaMemberRewardItem, 0, rewardGrid.gameObject);
        yield break;
    }

    public override IEnumerator Show()
    {
        GuildGuankaAction.GetInstance().ApplyInfo();
        yield break;
    }

    public override void Refresh()
    {
        if (!guildGuankaController.IsHaveData)
        {
            return;
        }
        // No stage is selected, or the selected one is closed, so SetPos picks one and calls back
        // into Refresh.
        if (guildGuankaController.curGuankaData == null || guildGuankaController.curGuankaData.State == 0)
        {
            SetPos();
            return;
        }
        label_times.text = guildGuankaController.RestChallengeNum + "/" + guildGuankaController.ChallengeNum;
        label_buyCost.text = guildGuankaController.BuyNeedDiaNum.ToString();
        detailItem.Refresh();
        rewardPool.Refresh(guildGuankaController.MemberRewardList, "SetItemValue");
    }

    /// <summary>
    /// 定位到最后开启的关卡
    /// </summary>
    public void SetPos()
    {
        // Keeps the last stage, in list order, whose state is not 0. If there is none, it falls
        // back to LastGuankaData.
        GuildGuankaData last = null;
        foreach (GuildGuankaData data in guildGuankaController.GuankaList)
        {
            if (data.State != 0)
            {
                last = data;
            }
        }
        guildGuankaController.curGuankaData = last != null ? last : guildGuankaController.LastGuankaData;
        // If there is no stage at all, nothing is refreshed and the labels keep their old text.
        if (guildGuankaController.curGuankaData != null)
        {
            Refresh();
        }
    }

    public void NextGuanka()
    {
        SelectGuanka(1);
    }

    public void LastGuanka()
    {
        SelectGuanka(-1);
    }

    void SelectGuanka(int step)
    {
        // IndexOf gives -1 for a stage that is not in the list, so a step of +1 from it lands on
        // index 0. Example: at index 2, step -1 moves to index 1 only if that stage is open. A
        // closed neighbour leaves the selection unchanged rather than being skipped.
        int index = guildGuankaController.GuankaList.IndexOf(guildGuankaController.curGuankaData) + step;
        if (index >= 0 && index < guildGuankaController.GuankaList.Count && guildGuankaController.GuankaList[index].State != 0)
        {
            guildGuankaController.curGuankaData = guildGuankaController.GuankaList[index];
            guildGuankaController.RewardPos = -1;
            guildGuankaController.MemberRewardList.Clear();
            Refresh();
        }
    }

    public void Challenge()
    {
        GuildGuankaAction.GetInstance().ApplyStartBattle((short)guildGuankaController.curGuankaData.id);
    }

    public void BuyTimes()
    {
        GuildGuankaAction.GetInstance().ApplyBuyTimes();
    }

    public void CheckReward()
    {
        GuildGuankaAction.GetInstance().ApplyCheckReward((short)guildGuankaController.curGuankaData.id);
    }
}
