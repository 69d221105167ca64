/*
 * A per-player handler that holds the draw screen's shared selection state: the current category
 * and entry, the ticket-number and past-round lists, the page size and the IsUpdateData flag. Its
 * getters copy the latest lists from the LuckyTreasureAction singleton on each call, so they
 * reflect the last server replies. LuckyTreasureData and LuckyTreasureInfo are the parsed category
 * and entry records, and LuckyTreasureInfo works out each entry's state from its counts and its
 * winner.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LuckyTreasureController : IHandler
{
    public Dictionary<int, LuckyTreasureInfo> TreasureDic;
    public Dictionary<int, LuckyTreasureData> ActivityDic;
    private bool isInitFinish = false;
    /// <summary>
    /// Ticket numbers of the page received in the last 9200 reply; each reply clears and refills
    /// the list.
    /// </summary>
    public List<string> PayNum = new List<string>();
    public List<OtherStageNum> OtherList = new List<OtherStageNum>();
    public short price = 0;
    public LuckyTreasureInfo CurrentLuckyTreasureInfo;
    private LuckyTreasureType currentType;
    public LuckyTreasureType LastTreasureType = LuckyTreasureType.Warship;
    public GameObject TempItem;
    /// <summary>
    /// The page size that each 9200 reply overwrites.
    /// </summary>
    public byte PageSize = 50;
    public LuckyTreasureType CurrentType
    {
        get
        {
            return currentType;
        }
        set
        {
            // The setter keeps the previous value in LastTreasureType, so setting the same type
            // twice makes both fields equal.
            LastTreasureType = currentType;
            currentType = value;
        }
    }


     
    /// <summary>
    /// Captured once when the handler is created; IsWin compares against this player's id.
    /// </summary>
    public Player player = GameManager.GetInstance().GetPlayer();

    public HandlerType GetHanderType()
    {
        return HandlerType.LuckyTreasure;
    }

    public void Init(Player oPlayer)
    {
        if (TreasureDic == null)
        {
            TreasureDic = new Dictionary<int, LuckyTreasureInfo>();
        }
    }

    public Dictionary<int, LuckyTreasureData> GetActiviityDic()
    {
        ActivityDic = LuckyTreasureAction.GetInstance().GetActiviityDic();
        if (ActivityDic != null)
        {
            return ActivityDic;
        }
        return null;
    }

    public Dictionary<int,LuckyTreasureInfo> GetTreasureDic() {
        TreasureDic = LuckyTreasureAction.GetInstance().GetLuckyTreasureDic();
        if (TreasureDic != null)
        {
            return TreasureDic;
        }
        return null;
    }


    public LuckyTreasureInfo GetLuckyTreasureInfo(int index)
    {
        LuckyTreasureInfo info;
        info = LuckyTreasureAction.GetInstance().GetLuckyTreasureInfo(index);
        if (info != null)
        {
            return info;
        }
        return null;
    }

    public LuckyTreasureInfo GetLuckyTreasureInfo(string key)
    {
        LuckyTreasureInfo info = LuckyTreasureAction.GetInstance().GetLuckyTreasureInfo(key);
        if (info != null)
        {
            return info;
        }
        return null;
    }

    public LuckyTreasureInfo GetNewData() {
        LuckyTreasureInfo info = LuckyTreasureAction.GetInstance().GetNewLuckyTreasureInfo();
        if (info != null)
        {
            return info;
        }
        return null;
    }
    public bool IsUpdateData
    {
        get;
        set;
    }
    public bool IsEnd()
    {
        // Always returns true, after marking initialisation as finished.
        isInitFinish = true;
        return isInitFinish;
    }
    
}

public class LuckyTreasureData {

    public int ID = 0;
    /// <summary>
    /// The raw LuckyTreasureType value as the server sends it.
    /// </summary>
    public byte Type = 1;
    public int Stage = 0;

}
public class LuckyTreasureInfo : System.IComparable
{
    public int Index = 0;
    public string key;
    public int Currentcount;
    public int MaxCount;
    public string PayNum;
    public byte ItemType;
    public int ItemID;
    public int ItemCount;
    public int StageID;
    public int MyCount;
    public string WinNum;
    public int playerID = 0;
    public string OtherRolleName;
    public int MaxStage = 0;
    public short price;
    /// <summary>
    /// 0 可购买   1 已购买    2 已兑换
    /// </summary>
    public byte State = 0;

    public RewardData rewarData = new RewardData();

    public void SetDataInfo() {
        // Must run before rewarData is read; the cast keeps only the low 16 bits of ItemID.
        this.rewarData.rewardId = (ushort)ItemID;
        this.rewarData.rewardType = this.ItemType;
    }

    public LuckyTreasureController luckTreasureController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.LuckyTreasure) as LuckyTreasureController; }
    }

    public bool IsWin()
    {
        
        if (luckTreasureController.player.id == playerID)
        {
            return true;
        }
        return false;
    }

    public byte ItemState()
    {
        byte state=0;
        // Winning takes priority over a full stage.
        if (IsWin())
        {
             state = 2;
        }else if (Currentcount >= MaxCount / MaxStage)
        {
            state = 1;
        }
        else
        {
            state = 0;
        }
        return state;
    }

    public byte GetStat() {
        // Returns 0 for a full stage and 1 for an open one. For example, Currentcount 60 with
        // MaxCount 100 and MaxStage 2 is past the stage size of 50, so the result is 0.
        if (this.Currentcount >= MaxCount / MaxStage)
        {
            return 0;
        }
        return 1;
    }

    public void SetCurrentStageFinish()
    {
        this.Currentcount = MaxCount / MaxStage;
    }

    public int CompareTo(object obj) 
    {
        LuckyTreasureInfo item = (LuckyTreasureInfo)obj;
        // Compares the other item's status with this one's, so a sort puts open entries (1) before
        // full ones (0).
        return (item.GetStat().CompareTo(GetStat()));
    }
}
