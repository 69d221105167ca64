/*
 * Holds the client-side resource stage state for one player. This covers the stage list and
 * rewards filled by ResourceGuankaAction replies, the selected stage and type, and the last
 * experience gain. Its query methods split rewards by rewardType and find stages by id. They also
 * build enemy captains from table data and decide red-point and sweep eligibility from player
 * level, VIP level, remaining times and a saved first-clear flag.
 */
using System.Collections.Generic;
using UnityEngine;
using Util;

public class ResourceGuankaController : IHandler
{
    private Player player;
    /// <summary>
    /// IsEnd reports this flag, which becomes true once Init has stored the player.
    /// </summary>
    private bool IsInitFinish = false;
    /// <summary>
    /// The selected stage; sweep replies and SDK reporting in the action read it, so it must be set
    /// before those replies arrive.
    /// </summary>
    public ResourceGuankaInfo CurInfo;
    public List<RewardData> RewardList = new List<RewardData>();
    public List<ResourceGuankaInfo> InfoList = new List<ResourceGuankaInfo>();
    public ResourceGuankaType CurType = ResourceGuankaType.ResourceForBuilding;
    public int ExpNum;

    private BattleController battleController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController;
        }
    }

    private ShipHouseController shipHouseController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse) as ShipHouseController; }
    }

    #region 初始化
    public HandlerType GetHanderType()
    {
        return HandlerType.ResourceGuanka;
    }

    public void Init(Player oPlayer)
    {
        player = oPlayer;
        IsInitFinish = true;
    }

    public bool IsEnd()
    {
        return IsInitFinish;
    }
    #endregion

    #region 接口

    //通关奖励货币类型的奖励
    public List<RewardData> GetCurrencyData()
    {
        List<RewardData> CurrencyData = new List<RewardData>();
        foreach (var data in RewardList)
        {
            if (data.rewardType == 1)
            {
                CurrencyData.Add(data);
            }
        }
        return CurrencyData;
    }
    //通关奖励物品类型的奖励
    public List<RewardData> GetItemData()
    {
        List<RewardData> ItemData = new List<RewardData>();
        foreach (var data in RewardList)
        {
            if (data.rewardType == 3)
            {
                ItemData.Add(data);
            }
        }
        return ItemData;
    }

    /// <summary>
    /// Linear search by id; returns null when the stage is not listed, for example before any info
    /// reply.
    /// </summary>
    public ResourceGuankaInfo GetInfo(short id)
    {
        foreach (ResourceGuankaInfo info in InfoList)
        {
            if (info.id == id)
            {
                return info;
            }
        }
        return null;
    }
    //得到关卡名字
    public string GetGuankaName(ResourceGuankaType type)
    {
        switch (type)
        {
            case ResourceGuankaType.ResourceForBuilding:
                return Config.ConfigString[1252];
            case ResourceGuankaType.ResourceForCaptain:
                return Config.ConfigString[1253];
            case ResourceGuankaType.ResourceForShip:
                return Config.ConfigString[1254];
            case ResourceGuankaType.ResourceForSeaStone:
                return Config.ConfigString[7053];
            case ResourceGuankaType.ResourceForEquipment:
                return Config.ConfigString[11101];
            // Unknown types fall back to the building stage name.
            default:
                return Config.ConfigString[1252];
        }
    }

    public List<Officer> GetOfficerList(short id)
    {
        List<Officer> list = new List<Officer>();
        // Builds one officer per enemy warship of the stage that has a captain; warships with
        // enemyCaptain 0 are skipped, so the result can be shorter than the ship list.
        List<int> warshipList = ResourceGuankaPool.GetShipIds(id);
        OfficerHandler officerHandler = (OfficerHandler)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Officer);
        for (int i = 0; i < warshipList.Count; i++)
        {
            WarshipInfo warshipInfo = WarshipPool.GetWarshipInfo(warshipList[i]);
            if (warshipInfo.enemyCaptain != 0)
            {
                Officer officer = officerHandler.NewOfficer(warshipInfo.enemyCaptain, warshipInfo.enemyCaptain);
                officer.AddAllDefaultSpell();
                //设置技能等级
                if (officer.spellList[0] != null)
                {
                    officer.spellList[0].level = warshipInfo.spellLevel;
                }
                list.Add(officer);
            }
        }
        return list;
    }
    //资源关卡是否可挑战
    public bool IsFinishResourceGuank(ResourceGuankaType type)
    {
        // The captain stage type is also blocked until its function state is Open.
        if (type == ResourceGuankaType.ResourceForCaptain)
        {
            FunctionShieldState state = GameManager.GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.ResourceGuanka_Captain);
            if (state != FunctionShieldState.Open)
            {
                return false;
            }
        }

        List<ResourceGuankaInfo> InfoList = ResourceGuankaPool.GetInfoForType((byte)type);
        foreach (ResourceGuankaInfo info in InfoList)
        {
            if (info != null)
            {
                // Returns true as soon as any stage of this type is within the player's level and
                // has times left; this reads pool data, not InfoList.
                if (player.level >= info.needLv && info.times > 0)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 资源关卡是否可以挑战 
    /// </summary>
    /// <returns>true为可以</returns>
    public bool IsFinishAllResourceGuank()
    {
        // Only the building, captain and ship types count here; sea stone and equipment stages
        // never make this true.
        if (IsFinishResourceGuank(ResourceGuankaType.ResourceForBuilding) || IsFinishResourceGuank(ResourceGuankaType.ResourceForCaptain) || IsFinishResourceGuank(ResourceGuankaType.ResourceForShip))
        {
            return true;
        }
        return false;
    }

    public bool IsNeedRedPoint()
    {
        return IsFinishAllResourceGuank();
    }

    //vip5可以扫荡
    public bool CanSweep(ResourceGuankaInfo info)
    {
        // Sweeping needs VIP 5 or higher plus the first-clear flag that OnApplyBattleSucess writes
        // for this stage type and id.
        if (player.vipLevel >= 5)
        {
            if (PlayerPrefs.GetInt(player.id + "ResourceGuanka" + info.type + info.id) == 0)
            {
                return false;
            }
            return true;
        }
        return false;
    }
    #endregion
}
