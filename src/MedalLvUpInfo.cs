/*
 * Holds one quality-and-level row of medal upgrade data, with the property bonuses that level
 * grants keyed by property type. Medals.CalculateProperty sums GetPropById over levels 1 up to a
 * medal's level.
 */
using System.Collections.Generic;

/// <summary>
/// 勋章升级信息
/// </summary>
public class MedalLvUpInfo
{
    //勋章品质
    public byte medalQuality;

    //勋章等级
    public byte level;

    //消耗道具数量
    public int needItemNum;

    //进阶属性配置字符串
    public string promotePropertyRatio;

    //进阶属性 key属性类型，目前有的是1-6 value属性值
    Dictionary<byte, int> promotePropDic = new Dictionary<byte, int>();

    public void AddPromoteProp(byte key, int prop)
    {
        // The first value for a key wins; later duplicates are dropped.
        if (!promotePropDic.ContainsKey(key))
            promotePropDic.Add(key, prop);
    }

    public Dictionary<byte, int> GetPromotePropDic()
    {
        return promotePropDic;
    }

    /// <summary>
    /// 根据属性id获得升级该等级所获得属性的属性值
    /// </summary>
    /// <returns></returns>
    public int GetPropById(byte id)
    {
        // A missing id gives 0, so callers can sum without checking.
        if (promotePropDic.ContainsKey(id))
        {
            return promotePropDic[id];
        }

        return 0;
    }
}
