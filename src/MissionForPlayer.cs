/*
 * Per-player mission state sent by the server, linked by InfoId to static MissionInfo config from
 * MissionPool. CompareTo sorts finished missions first, then by ascending id. GetReward builds the
 * single headline reward once and caches it on the shared MissionInfo.
 */
using System.Collections.Generic;
using System;

public class MissionForPlayer:IComparable
{
    public int InfoId;
    public int Award;
    public int IsFinish;
    public int NowValues;
    public int MissionType = MissionController.TYPE_MAIN;
    /// <summary>
    /// Looked up on every access. It is null for an unknown InfoId, which MissionItem checks before
    /// drawing.
    /// </summary>
    public MissionInfo missionInfo
    {
        get
        {
            return MissionPool.GetInfo(InfoId);
        }
    }

    //输出升序要用的  
    public int CompareTo(object obj)
    {
        // Higher IsFinish sorts first, so an entry with 1 precedes one with 0. Ties fall back to
        // ascending InfoId.
        MissionForPlayer p = (MissionForPlayer)obj;
        if(IsFinish != p.IsFinish)
        {
            return p.IsFinish.CompareTo(IsFinish);
        }
        return InfoId.CompareTo(p.InfoId);
    }

    /// <summary>
    /// Built only while rewardData is null, and stored on the MissionInfo, so every mission sharing
    /// that info reuses it. Daily missions first swap in the tier list for quality 1, 2 or 3. The
    /// first currency entry then supplies the amount and the id.
    /// </summary>
    public RewardData GetReward()
    {
        if (missionInfo.rewardData == null)
        {
            missionInfo.rewardData = new RewardData();
            missionInfo.rewardData.rewardType = 1;
            if (MissionType == MissionController.TYPE_MAIN)
            {
               
            }
            else
            {
                switch (missionInfo.quality)
                {
                    case 1:
                        missionInfo.awardCurrencyList = MissionPool.GetRewardInfo(1).GreenAwardCurrencyList;
                        break;
                    case 2:
                        missionInfo.awardCurrencyList = MissionPool.GetRewardInfo(2).BlueAwardCurrencyList;
                        break;
                    case 3:
                        missionInfo.awardCurrencyList = MissionPool.GetRewardInfo(3).PurpleAwardCurrencyList;
                        break;
                }

            }
           
            missionInfo.rewardData.rewardCount = missionInfo.awardCurrencyList[0].restAmount;
            missionInfo.rewardData.rewardId = (byte)missionInfo.awardCurrencyList[0].type;
        }

        return missionInfo.rewardData;

    }

}

/// <summary>
/// Static mission config. For Equipment missions, progress is read as a building type.
/// </summary>
public class MissionInfo
{
    public int id;
    public string name;
    public int containerTypeId;
    public int quality;
    public string description;
    public int conditionTypeId;
    public int conditionValue;
    public string completeText;
    public int completeTypeId;
    public int completeValue;
    public string awardCurrencys;
    public string awardGoods;
    public int progress;
    public string icon;
   
    public List<Currency> awardCurrencyList = new List<Currency>();
    public List<BackpackData> awardItemList = new List<BackpackData>();
    public List<RewardData> rewardDataList = new List<RewardData>();
    public RewardData rewardData;
}
