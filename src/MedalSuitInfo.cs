/*
 * Describes one medal suit; conventionType is its piece count (2 to 5 in the cases handled) and
 * decides how many of its property tiers are lit. Property ids and values live in two parallel
 * lists filled in the same order, so entry i of one pairs with entry i of the other.
 * GetSuitPropLightCount turns a worn count into a lit-tier count, and GetSuitLightNeedCount gives
 * the count needed for each tier. GetFightProperty sums the first lit entries.
 */
using System.Collections.Generic;

/// <summary>
/// 大厅勋章组数据
/// </summary>
public class MedalSuitInfo
{
    //大厅勋章组的ID
    public ushort conventionId;
    //大厅勋章组名称
    public string conventionName;
    //大厅勋章组类型
    public byte conventionType;
    //大厅勋章组显示属性名称
    public string twoProperty;
    public string threeProperty;
    public string fourProperty;
    public string fiveProperty;

    //所有可点亮属性的属性ID
    private List<byte> suitPropertyIdList = new List<byte>();
    /// <summary>
    /// Must be called in step with AddSuitPropertyValue to keep the id and value lists aligned.
    /// </summary>
    public void AddSuitPropertyId(byte id)
    {
        suitPropertyIdList.Add(id);
    }
    /// <summary>
    /// Returns the live list, not a copy.
    /// </summary>
    public List<byte> GetSuitPropertyIdList()
    {
        return suitPropertyIdList;
    }

    //所有可点亮属性的属性值
    private List<int> suitPropertyValueList = new List<int>();
    /// <summary>
    /// 大厅勋章属性值
    /// </summary>
    public void AddSuitPropertyValue(int val)
    {
        suitPropertyValueList.Add(val);
    }
    public List<int> GetSuitPropertyValueList()
    {
        return suitPropertyValueList;
    }

    /// <summary>
    /// 获取套装所有属性--字典
    /// </summary>
    public Dictionary<byte, int> GetAllSuitPropertyDic()
    {
        Dictionary<byte, int> propertyDic = new Dictionary<byte, int>();

        // Entries with id 0 are skipped. A repeated id makes Dictionary.Add throw, and the value
        // list must be at least as long as the id list.
        for (int i = 0; i < suitPropertyIdList.Count; i++)
        {
            if (suitPropertyIdList[i] != 0)
            {
                propertyDic.Add(suitPropertyIdList[i], suitPropertyValueList[i]);
            }
        }

        return propertyDic;
    }

    /// <summary>
    /// 根据穿戴数获取套装属性点亮个数
    /// </summary>
    /// <param name="wearingCount"></param>
    /// <returns></returns>
    public int GetSuitPropLightCount(int wearingCount)
    {
        // Counts must match exactly. Type 2 lights 1 tier at 2 worn. Type 3 lights 1 at 2 and 2 at
        // 3. Type 4 lights 1, 2, 3 at 2, 3, 4. Type 5 lights 1 at 2, 2 at 3 or 4, and 3 at 5. Any
        // other count or type gives 0.
        switch (conventionType)
        {
            case 2:
                //穿戴个数达到套装个数，该套装点亮1个，否则0个
                if (wearingCount == conventionType)
                {
                    return 1;
                }
                break;
            case 3:
                if (wearingCount == conventionType)
                {
                    return 2;
                }
                if (wearingCount == 2)
                {
                    return 1;
                }
                break;
            case 4:
                if (wearingCount == conventionType)
                {
                    return 3;
                }
                if (wearingCount == 3)
                {
                    return 2;
                }
                if (wearingCount == 2)
                {
                    return 1;
                }
                break;
            case 5:
                if (wearingCount == conventionType)
                {
                    return 3;
                }
                if (wearingCount == 4 || wearingCount == 3)
                {
                    return 2;
                }
                if (wearingCount == 2)
                {
                    return 1;
                }
                break;
        }

        return 0;
    }

    /// <summary>
    /// 根据开启个数得到所需要件数
    /// </summary>
    /// <param name="index">0，1，2代表属性框</param>
    /// <returns></returns>
    public int GetSuitLightNeedCount(int index)
    {
        // The inverse of GetSuitPropLightCount, per tier. Index 0, 1, 2 need 2, 3 and 4 pieces,
        // except that the last tier of a 5-piece suit needs 5. Type 2 needs 2 for any index. An
        // index past the suit's tiers, or an unknown type, gives 0.
        switch (conventionType)
        {
            case 2:
                //点亮需要穿戴个数
                return 2;
            case 3:
                if (index == 0)
                {
                    return 2;
                }
                if (index == 1)
                {
                    return 3;
                }
                break;
            case 4:
                if (index == 0)
                {
                    return 2;
                }
                if (index == 1)
                {
                    return 3;
                }
                if (index == 2)
                {
                    return 4;
                }
                break;
            case 5:
                if (index == 0)
                {
                    return 2;
                }
                if (index == 1)
                {
                    return 3;
                }
                if (index == 2)
                {
                    return 5;
                }
                break;
        }

        return 0;
    }

    /// <summary>
    /// 根据点亮属性数目获得该套装属性信息
    /// </summary>
    /// <param name="lightPropCount"></param>
    /// <returns></returns>
    public FightProperty GetFightProperty(int lightPropCount)
    {
        FightProperty fightProperty = new FightProperty();
        // Adds the first lightPropCount id/value pairs, stopping at the shorter list. Example: 2
        // lit tiers with ids atk and hit and values 40 and 15 give atk 40 and hit 15. Ids outside
        // the six listed types add nothing.
        for (int j = 0; j < lightPropCount; j++)
        {
            if (j < suitPropertyIdList.Count && j < suitPropertyValueList.Count)
            {
                byte id = suitPropertyIdList[j];
                switch ((FightPropertyType)id)
                {
                    case FightPropertyType.atk:
                        fightProperty.atk += suitPropertyValueList[j];
                        break;
                    case FightPropertyType.healthVolume:
                        fightProperty.hpVolume += suitPropertyValueList[j];
                        break;
                    case FightPropertyType.crit:
                        fightProperty.crit += suitPropertyValueList[j];
                        break;
                    case FightPropertyType.dodge:
                        fightProperty.dodge += suitPropertyValueList[j];
                        break;
                    case FightPropertyType.hit:
                        fightProperty.hit += suitPropertyValueList[j];
                        break;
                    case FightPropertyType.resistCrit:
                        fightProperty.resistCrit += suitPropertyValueList[j];
                        break;
                }
            }
        }

        return fightProperty;
    }
}
