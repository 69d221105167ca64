/*
 * Holds the climbing champion's captain, star and gold totals and box and key counts, plus ship,
 * power and sailor lists that ClimbingAction fills after construction.
 */
using System.Collections.Generic;

/// <summary>
/// 爬塔福将（冠军）详情
/// </summary>
public class ClimbingChampionInfo
{
    public int captainId;
    public byte captainRankLv;
    public int captainPromotionLv;
    public int gotStarNum;
    public int gotGoldNum;
    public int goldBoxCount;
    public int silverBoxCount;
    public int copperBoxCount;
    public int goldKeyCount;
    public int silverKeyCount;
    public int copperKeyCount;
    /// <summary>
    /// The getters return these lists themselves, so callers add to them directly; the filler keeps
    /// shipList and fightPowerList index-aligned.
    /// </summary>
    List<AbsWarship> shipList = new List<AbsWarship>();
    List<int> fightPowerList = new List<int>();
    List<ushort> sailorIdList = new List<ushort>();

    public List<AbsWarship> GetShipList()
    {
        return shipList;
    }

    public List<int> GetFightPowerList()
    {
        return fightPowerList;
    }

    public List<ushort> GetSailorIdList()
    {
        return sailorIdList;
    }
}
