/*
 * Holds the player's fund and card state, filled by FundAction replies. It keeps one FundData per
 * ActivityType, made on first lookup, plus day counters and claimed-today flags for the month card
 * and weekly card, and two goods-card records. IsFundNewClaim scans this state to decide whether a
 * fund has anything to act on.
 */
using System.Collections.Generic;

/// <summary>
/// 基金控制器
/// </summary>
public class FundController : IHandler
{

    public short yueKaDay;
    public bool isGetYueKaToday;
    public bool isGetWeeklyToday;
    public short weeklyDay;
    public GoodsCardData MoneyGoodsCardData = new GoodsCardData();
    public GoodsCardData WeekGoodsCardData = new GoodsCardData();
    public List<FundData> fundDataList = new List<FundData>();
    private Player player;
    public float YueKaMoney;
    public int currentFundIndex = 0;
    public HandlerType GetHanderType()
    {
        return HandlerType.Fund;
    }

    public void Init(Player oPlayer)
    {
        player = oPlayer;
    }

    public bool IsEnd()
    {
        return true;
    }

    /// <summary>
    /// Get-or-create: a linear search by type, and if none is found a new empty FundData is added
    /// and returned. It never returns null, and each type gets at most one entry through this
    /// method.
    /// </summary>
    public FundData GetFundData(ActivityType type)
    {
        foreach (FundData item in fundDataList)
        {
            if (item.type == type)
            {
                return item;
            }
        }
        FundData fundData = new FundData();
        fundData.type = type;
        fundDataList.Add(fundData);
        return fundData;
    }

    public bool IsFundNewClaim(ActivityType type)
    {
        FundData fundData = GetFundData(type);
        if (fundData != null)
        {
            if (fundData.rewardDataGroupList.Count > 0)
            {
                // Growth funds follow two rules. Once paid, they report any claimable group that
                // has not been collected. Before payment, they report true whenever the player's
                // VIP level reaches the fund's required level, even if nothing is claimable yet.
                if (type == ActivityType.GROWTH_FUND)
                {
                    if (fundData.isPay)
                    {
                        foreach (RewardDataGroup item in fundData.rewardDataGroupList)
                        {
                            if (!item.isGet && item.IsCanClaim)
                            {
                                return true;
                            }

                        }
                    }
                    else
                    {
                        if (GameManager.GetInstance().GetPlayer().vipLevel >= fundData.vipLevel)
                        {
                            return true;
                        }
                    }
                }
                else
                {
                    // Other fund types report true only when some group is claimable and not yet
                    // collected. A type with no groups returns false.
                    foreach (RewardDataGroup item in fundData.rewardDataGroupList)
                    {
                        if (!item.isGet && item.IsCanClaim)
                        {
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }

}
