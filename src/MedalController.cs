/*
 * Holds the client-side medal state for a player and derives the combat bonuses that the medals
 * grant. Init builds one entry per configured medal, carrying only its id; levels are copied in
 * later from server data. The lit list and the worn slots are replaced or updated by the On*
 * callbacks that MedalAction invokes. Each callback then refreshes warship spell buffs and redraws
 * the current panel. Apply* methods only forward the request to MedalAction. GetFightProperty
 * combines three sources: the stats of worn medals, the book bonus of every lit medal, and the
 * suit bonuses of the worn medals.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 勋章模块
/// </summary>
public class MedalController : IHandler
{
    /// <summary>
    /// Set by MedalItem.OnShowDetail; MedalDetail reads it to decide what to display and which
    /// medal a buy or upgrade targets.
    /// </summary>
    public Medals selectMedal;//当前选中的勋章对象
    bool isInitFinish;
    /// <summary>
    /// Replaced wholesale by server replies, so it is the same list object that MedalAction built
    /// while parsing.
    /// </summary>
    List<MedalLimitData> wearingMedalsList = new List<MedalLimitData>();//佩戴的勋章对象列表
    List<Medals> lightMedalsList = new List<Medals>();//点亮的勋章对象列表
    /// <summary>
    /// Filled once in Init from the medal config pool; these objects are separate from the ones in
    /// lightMedalsList, so any level change has to be written to both lists.
    /// </summary>
    List<Medals> allMedalsList = new List<Medals>();//所有的勋章对象列表

    public MedalController() { }

    /// <summary>
    /// 获取handler类型
    /// </summary>
    /// <returns></returns>
    public HandlerType GetHanderType()
    {
        return HandlerType.Medal;
    }

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="oPlayer">玩家</param>
    public void Init(Player oPlayer)
    {
        // Enumeration order of the config dictionary sets the order of allMedalsList, and
        // therefore the order of medals within each suit group.
        Dictionary<ushort, MedalInfo> tmpMedalInfoDic = MedalPool.GetMedalInfoDic();
        foreach (MedalInfo medalInfo in tmpMedalInfoDic.Values)
        {
            Medals medals = new Medals();
            medals.id = medalInfo.medalId;
            allMedalsList.Add(medals);
        }
        // IsEnd reports true only after this point, which marks the handler as initialised.
        isInitFinish = true;
    }

    public bool IsEnd()
    {
        return isInitFinish;
    }

    /// <summary>
    /// 请求勋章数据
    /// </summary>
    public void ApplyMedalData()
    {
        MedalAction.GetInstance().ApplyMedalData();
    }

    /// <summary>
    /// 请求勋章数据返回处理
    /// </summary>
    /// <param name="medalLimitDataList">佩戴的勋章列表</param>
    /// <param name="medalsList">兑换出来的勋章列表</param>
    public void OnApplyMedalData(List<MedalLimitData> medalLimitDataList, List<Medals> medalsList)
    {
        // Both lists are taken by reference, not copied, and fully replace the previous state.
        wearingMedalsList = medalLimitDataList;
        lightMedalsList = medalsList;
        // Copies each lit medal's level onto the matching config entry. Entries with no lit
        // counterpart keep whatever level they had before, so a level is never reset by this loop.
        foreach (Medals lightMedal in lightMedalsList)
        {
            foreach (Medals medal in allMedalsList)
            {
                if (lightMedal.id == medal.id)
                {
                    medal.level = lightMedal.level;
                }
            }
        }
        WarshipController.RefreshSpellBuff(warshipController.GetWarshipList(true), warshipController.GetInTeamWarShip());//上阵魂士兵发生变化时触发（仍然放在NETMESSAGE里面，这里会多次请求集合刷新） 
        PanelManager.GetInstance().RefrushCurrentPanel();//刷新面板
    }

    /// <summary>
    /// 请求保存佩戴的勋章
    /// </summary>
    /// <param name="medalLimitDataList">佩戴的勋章列表</param>
    public void ApplySaveWearingMedal(List<MedalLimitData> medalLimitDataList)
    {
        MedalAction.GetInstance().ApplySaveWearingMedal(medalLimitDataList);
    }

    /// <summary>
    /// 请求保存佩戴的勋章返回处理
    /// </summary>
    /// <param name="medalLimitDataList">佩戴的勋章列表</param>
    public void OnApplySaveWearingMedal(List<MedalLimitData> medalLimitDataList)
    {
        wearingMedalsList = medalLimitDataList;
        WarshipController.RefreshSpellBuff(warshipController.GetWarshipList(true), warshipController.GetInTeamWarShip());//上阵魂士兵发生变化时触发（仍然放在NETMESSAGE里面，这里会多次请求集合刷新） 
        PanelManager.GetInstance().RefrushCurrentPanel();//刷新面板
    }

    /// <summary>
    /// 请求兑换勋章
    /// </summary>
    /// <param name="medalId">勋章Id</param>
    public void ApplyBuyMedal(ushort medalId, bool isUseDiamond)
    {
        MedalAction.GetInstance().ApplyBuyMedal(medalId, isUseDiamond);
    }

    /// <summary>
    /// 请求兑换勋章返回处理
    /// </summary>
    /// <param name="medalId">勋章Id</param>
    public void OnApplyBuyMedal(ushort medalId)
    {
        // The new entry carries only the id; any level or other state comes from the full-data
        // reply that MedalAction requests right after this call.
        Medals medals = new Medals();
        medals.id = medalId;
        // A duplicate buy reply returns here before the sound, the buff refresh or the panel
        // refresh, so a medal can never appear twice in the lit list.
        foreach (Medals lightMedal in lightMedalsList)
        {
            if (lightMedal.id == medalId)
            {
                return;//已点亮的勋章不需要再加，这里做一个判断
            }
        }
        MusicManager.instance.Play(AudioConfig.turnTen, null);
        lightMedalsList.Add(medals);
        WarshipController.RefreshSpellBuff(warshipController.GetWarshipList(true), warshipController.GetInTeamWarShip());//上阵魂士兵发生变化时触发（仍然放在NETMESSAGE里面，这里会多次请求集合刷新） 
        PanelManager.GetInstance().RefrushCurrentPanel();//刷新面板
        // Reports the purchase to an external SDK, but only for one specific account area type.
        if(AccountControl.GetInstance().GetAreaType() == AreaType.America)
        {
            DraviTraGameSDK.submitExtendData("medel", GameManager.GetInstance().GetPlayer().level, GameManager.GetInstance().GetPlayer().LastExp, medals.id, medals.level);
        
        }
    }

    /// <summary>
    /// 请求升级勋章
    /// </summary>
    /// <param name="medalId">勋章Id</param>
    public void ApplyUpgradeMedal(ushort medalId, bool isUseDiamond)
    {
        MedalAction.GetInstance().ApplyUpgradeMedal(medalId, isUseDiamond);
    }

    /// <summary>
    /// 请求升级勋章返回处理
    /// </summary> 
    /// <param name="medalId">勋章Id</param>
    /// <param name="level">升级后的勋章等级</param>
    public void OnApplyUpgradeMedal(ushort medalId, byte level)
    {
        //跳动数值
        FightProperty forward = GetFightProperty();
        // Only the first match is updated in each list; both lists are walked because they hold
        // different objects for the same id.
        foreach (Medals medal in lightMedalsList)
        {
            if (medal.id == medalId)
            {
                medal.level = level;
                // Clears the medal's cached stats so that the next GetFightProperty call
                // recomputes them at the new level.
                medal.ResetFightProperty();
                break;
            }
        }
        foreach (Medals medal in allMedalsList)
        {
            if (medal.id == medalId)
            {
                medal.level = level;
                medal.ResetFightProperty();
                break;
            }
        }
        MusicManager.instance.Play(AudioConfig.UI_Award_BT, null);
        //在勋章面板添加数值跳动  
        MedalPanel medalPanel = PanelManager.GetInstance().GetPanel(Config.MedalPanel) as MedalPanel;
        if (medalPanel != null)
        {
            medalPanel.AddTextPropShow(forward);
        }
        if (AccountControl.GetInstance().GetAreaType() == AreaType.America)
        {
            DraviTraGameSDK.submitExtendData("medel", GameManager.GetInstance().GetPlayer().level, GameManager.GetInstance().GetPlayer().LastExp, medalId, level);

        }
        WarshipController.RefreshSpellBuff(warshipController.GetWarshipList(true), warshipController.GetInTeamWarShip());//上阵魂士兵发生变化时触发（仍然放在NETMESSAGE里面，这里会多次请求集合刷新） 
        PanelManager.GetInstance().RefrushCurrentPanel();//刷新面板
    }

    /// <summary>
    /// 获取所有的勋章对象列表
    /// </summary>
    /// <returns></returns>
    public List<Medals> GetAllMedalList()
    {
        return allMedalsList;
    }

    /// <summary>
    /// 重置战斗属性
    /// </summary>
    public void ResetFightProperty()
    {
        // Only lit medals are reset; unlit entries in allMedalsList are not touched.
        foreach (Medals medal in lightMedalsList)
        {
            medal.ResetFightProperty();
        }
    }
    //装备佩戴给角色增加1个属性，套装单独增加一个属性，图鉴单独增加一个属性
    /// <summary>
    /// 获取战斗属性
    /// </summary>
    /// <returns></returns>
    public FightProperty GetFightProperty()
    {
        // Worn slots whose id does not match any lit medal (for example an empty slot) are skipped
        // by the null check, and so are not counted.
        FightProperty fightProperty = new FightProperty();
        //佩戴的勋章的属性
        foreach (MedalLimitData medalLimitData in wearingMedalsList)
        {
            Medals medals = GetMedalByWearingId(medalLimitData.wearingMedalId);
            if (medals != null)
            {
                fightProperty.Merge(medals.GetFightProperty());//这个fightProp是针对玩家身上装备产生的属性
            }
        }
        //点亮的勋章加成（图鉴）
        foreach (Medals medal in lightMedalsList)
        {
            fightProperty.Merge(medal.GetBookFightProperty());//图鉴加成  
        }
        //套装加成
        List<ushort> medalSuitList = new List<ushort>();
        foreach (MedalLimitData medalLimitData in wearingMedalsList)
        {
            Medals medals = GetMedalByWearingId(medalLimitData.wearingMedalId);
            if (medals != null)
            {
                if (!medalSuitList.Contains(medals.medalInfo.conventionId))
                {
                    medalSuitList.Add(medals.medalInfo.conventionId);
                }
            }
        }
        foreach (ushort medalSuitId in medalSuitList)
        {
            MedalSuitInfo medalSuitInfo = MedalPool.GetMedalSuitInfo(medalSuitId);
            int medallCount = GetWearingMedalSuitItemCount(medalSuitInfo.conventionId);
            // The number of active suit tiers is derived from how many medals of that suit are
            // worn, and only those tiers are merged into the total.
            int propLightCount = medalSuitInfo.GetSuitPropLightCount(medallCount);
            fightProperty.Merge(medalSuitInfo.GetFightProperty(propLightCount));
        }
        return fightProperty;
    }

    /// <summary>
    /// 获取某套装的所有勋章对象列表
    /// </summary>
    /// <param name="medalSuitId">勋章分组Id</param>
    /// <returns></returns>
    public List<Medals> GetMedalListBySuit(ushort medalSuitId)
    {
        // Builds a new list on each call, filtering by the suit id in the config; the medals are
        // the shared allMedalsList objects.
        List<Medals> medalList = new List<Medals>();
        foreach (Medals medal in allMedalsList)
        {
            if (medal.medalInfo.conventionId == medalSuitId)
            {
                medalList.Add(medal);
            }
        }
        return medalList;
    }

    /// <summary>
    /// 获取勋章分组列表
    /// </summary>
    /// <returns></returns>
    public List<MedalSuitInfo> GetMedalSuitList()
    {
        List<MedalSuitInfo> medalSuitInfoList = new List<MedalSuitInfo>();
        // Returns a fresh list on each call, in the config dictionary's enumeration order.
        foreach (MedalSuitInfo medalSuitInfo in MedalPool.GetMedalSuitInfoDic().Values)
        {
            medalSuitInfoList.Add(medalSuitInfo);
        }
        return medalSuitInfoList;
    }

    /// <summary>
    /// 获取已佩戴勋章对象列表
    /// </summary>
    /// <returns></returns>
    public List<MedalLimitData> GetWearingMedalsList()
    {
        // Returns the live list, so a caller that changes it changes controller state.
        return wearingMedalsList;
    }

    /// <summary>
    /// 获取已点亮的勋章对象列表
    /// </summary>
    /// <returns></returns>
    public List<Medals> GetLightMedalsList()
    {
        return lightMedalsList;
    }

    /// <summary>
    /// 获取勋章（通过佩戴Id）
    /// </summary>
    /// <param name="wearingId">佩戴的Id</param>
    /// <returns></returns>
    public Medals GetMedalByWearingId(ushort wearingId)
    {
        // Linear search of lit medals only, so a medal that is not lit, or an id of 0 when no lit
        // medal has that id, yields null.
        foreach (Medals medal in lightMedalsList)
        {
            if (medal.id == wearingId)
            {
                return medal;
            }
        }
        return null;
    }

    /// <summary>
    /// 获取一个勋章套装已佩戴勋章数量
    /// </summary>
    /// <param name="suitMedalId">勋章套装Id</param>
    /// <returns></returns>
    public int GetWearingMedalSuitItemCount(ushort suitMedalId)
    {
        int count = 0;
        // Counts slots rather than distinct medals, so the same id worn in two slots would count
        // twice.
        foreach (MedalLimitData medalLimitData in wearingMedalsList)
        {
            Medals medals = GetMedalByWearingId(medalLimitData.wearingMedalId);
            if (medals != null)
            {
                if (medals.medalInfo.conventionId == suitMedalId)
                {
                    count++;
                }
            }
        }
        return count;
    }

    //==============================================================================

    WarshipController warshipController//上阵魂士兵发生变化时触发（仍然放在NETMESSAGE里面，这里会多次请求集合刷新） 
    {
        // Looked up from the current player on each access, like the other handler properties.
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController; }
    }
}
