/*
 * Holds the player's captain exercise state: the free flag, counters and timer are written by
 * CaptainExerciseAction, and selectTypeId and selectOfficer come from the UI. Prices, reward
 * previews and the ten-times option are derived from the selected area's CaptainExerciseInfo and
 * these counters. Souch sends the exercise request, and the result comes back through
 * OnSouchCaptain to the open SchoolPanel. Init does nothing and IsEnd always returns true.
 */
using UnityEngine;
using System.Collections.Generic;


public class CaptainExerciseController : IHandler
{
    public byte isFree;
    /// <summary>
    /// 当前已训练次数
    /// </summary>
    public int exerciseCount;
    /// <summary>
    /// 总次数
    /// </summary>
    public int exerciseMaxCount;
    public int selectTypeId = 1;

    public MyTime nextExprciseTime;
    /// <summary>
    /// 选中培养的舰长
    /// </summary>
    public Officer selectOfficer;

    /// <summary>
    /// Written from the byte in the exercise state reply.
    /// </summary>
    public int souch10Count;

    public CaptainExerciseController()
    {

    }

    public HandlerType GetHanderType()
    {
        return HandlerType.CaptainExercise;
    }

    public void Init(Player oPlayer)
    {
    }
    public bool IsEnd()
    {
        return true;
    }

    public RewardData GetCaptainCyReward()
    {
        RewardData data = null;
        if (this.selectOfficer != null)
        {
            data = new RewardData();
            data.rewardType = 3;
            data.rewardId = (ushort)this.selectOfficer.officerInfo.cyId;
            data.rewardCount = 1;
        }
        return data;
    }

    /// <summary>
    /// Area rewards depend on the player level; when an officer is selected, that officer's reward
    /// is placed first, at index 0.
    /// </summary>
    public List<RewardData> GetRewardList()
    {
        List<RewardData> list = new List<RewardData>();
        CaptainExerciseInfo info = OfficerPool.GetCaptainExerciseInfo(this.selectTypeId);
        if (info != null)
        {
            list.AddRange(info.GetRewardList(GameManager.GetInstance().GetPlayer().level));
        }
        if (selectOfficer != null)
        {
            list.Insert(0, this.GetCaptainCyReward());
        }
        return list;
    }

    /// <summary>
    /// False when free, while the tiered prices still apply (exerciseCount + 1 below the price
    /// count), or when no exercises remain. For example, with 3 prices and a max of 10, counts 0
    /// and 1 hide it, and counts 2 to 9 show it.
    /// </summary>
    public bool ShowSouch10()
    {
        CaptainExerciseInfo info = OfficerPool.GetCaptainExerciseInfo(this.selectTypeId);
        if (this.isFree == 1 || this.exerciseCount + 1 < info.priceList.Count || this.exerciseMaxCount - exerciseCount == 0)
        {

            return false;
        }
        return true;
    }

    /// <summary>
    /// Walks the price tiers: with prices [a, b, c], counts 0 and 1 give a and b, and any count
    /// from 2 up gives c. Free gives 0, and so does an empty price list.
    /// </summary>
    public int GetCurSouch1Dim()
    {
        if (this.isFree == 1)
        {
            return 0;
        }
        CaptainExerciseInfo info = OfficerPool.GetCaptainExerciseInfo(this.selectTypeId);
        if (info.priceList.Count > 0)
        {
            if (this.exerciseCount + 1 < info.priceList.Count)
            {
                return info.priceList[this.exerciseCount];
            }
            else
            {
                return info.priceList[info.priceList.Count - 1];
            }
        }
        return 0;
    }

    public void Souch(int count)
    {
        if(this.selectOfficer!=null)
        {
            // The casts truncate silently: a type id of 300 would go out as byte 44.
            CaptainExerciseAction.GetInstance().SouchCaptain((byte)this.selectTypeId, (short)this.selectOfficer.id, (byte)count, this.isFree);
        }
        else
        {
            TipManager.GetInstance().ShowTip(6610, null, null, null, null);
        }
    }

    public void OnSouchCaptain(List<RewardData> rewardDataList)
    {
        SchoolPanel panel = PanelManager.GetInstance().GetPanel(Config.SchoolPanel) as SchoolPanel;
        if (panel != null)
        {
            panel.captainExercisePanel.OnSouchCaptain(rewardDataList);
        }
    }
}
