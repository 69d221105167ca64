/*
 * Holds one buff row, with its effects grouped by captain promotion level and its trigger
 * conditions. Effect groups are stored by AddBuffEffectInfoTable and read with a fallback to group
 * 0. Conditions are kept in two parallel lists, so the condition at index i is always checked
 * against the info at index i.
 */
using System.Collections.Generic;

/// <summary>
/// BUFF 表（Data/buff）一行。效果按船长晋升等级分组，组内以 $ 分隔，组间以 ; 分隔
/// </summary>
public class BuffInfo
{
    public int id;
    public string name;
    public string icon;
    public float durationTime;              //持续时间（秒），-1 表示立即生效或整场战斗
    public string effectPropertyId = string.Empty;
    public string effectPropertyValue = string.Empty;
    public string effectPropertyPercent = string.Empty;
    public string effectiveConditions = "0";

    private Dictionary<byte, List<BuffEffectInfo>> effectTable = new Dictionary<byte, List<BuffEffectInfo>>();
    private List<ICondition> conditionList = new List<ICondition>();
    private List<BuffTriggerConditionInfo> conditionInfoList = new List<BuffTriggerConditionInfo>();

    public void AddBuffEffectInfoTable(byte group, List<BuffEffectInfo> list)
    {
        // A group added twice keeps only the later list.
        effectTable[group] = list;
    }

    /// <summary>
    /// 该晋升等级的效果组，没有则用第 0 组
    /// </summary>
    public List<BuffEffectInfo> GetBuffEffectInfoList(byte captainPrometLv)
    {
        if (effectTable.ContainsKey(captainPrometLv))
        {
            return effectTable[captainPrometLv];
        }
        if (effectTable.ContainsKey(0))
        {
            return effectTable[0];
        }
        // A new empty list is returned and not stored, so adding to it changes nothing in the
        // table.
        return new List<BuffEffectInfo>();
    }

    public BuffEffectInfo GetBuffEffectInfo(int effectPropertyId, byte captainPrometLv)
    {
        foreach (BuffEffectInfo info in GetBuffEffectInfoList(captainPrometLv))
        {
            // Returns the first effect with that id in the chosen group, or null if there is none.
            if (info.effectPropertyId == effectPropertyId)
            {
                return info;
            }
        }
        return null;
    }

    public void AddCondition(ICondition condition, BuffTriggerConditionInfo info)
    {
        // Both lists must grow together; IsMeetCondition pairs them by index.
        conditionList.Add(condition);
        conditionInfoList.Add(info);
    }

    /// <summary>
    /// 所有条件都满足才生效
    /// </summary>
    public bool IsMeetCondition(AbsWarship fromShip, AbsWarship targetShip)
    {
        for (int i = 0; i < conditionList.Count; i++)
        {
            // Null conditions are skipped and count as met. With no conditions at all the buff
            // always applies.
            if (conditionList[i] != null && !conditionList[i].IsMeet(fromShip, targetShip, conditionInfoList[i]))
            {
                return false;
            }
        }
        return true;
    }
}
