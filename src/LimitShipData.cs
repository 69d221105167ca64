/*
 * Holds one player's view of a limited ship event: start and end text, own rank and score, free
 * uses, draw costs, level, ship id, remaining time, and a rank list that is built up one
 * LimitCaptainRankPlayer at a time.
 */
using System.Collections.Generic;

public class LimitShipData {
    public string startTimeStr;
    public string endTimeStr;
    /// <summary>
    /// 自己的排名
    /// </summary>
    public ushort selfScoreRanking;
    public int selfScore;
    public byte freeUseTime;
    public ushort drawOneCostDiamond;
    public ushort drawTenCostDiamond;
    /// <summary>
    /// 自己的tiro等级
    /// </summary>
    public byte level;
    public ushort shipId;
    /// <summary>
    /// 是否结束
    /// </summary>
    public byte endSign;
    public MyTimeByDouble leftTime;

    private List<LimitCaptainRankPlayer> limitCaptainRankPlayerList = new List<LimitCaptainRankPlayer>();


    /// <summary>
    /// True only when endSign is 0; any other value reads as not ended.
    /// </summary>
    public bool IsEnd {
        get {

            if (endSign == (byte)0) {
                return true;
            } else {
                return false;
            }
        }
    }

    public void AddLimitCaptainRankPlayer(LimitCaptainRankPlayer player) {
        limitCaptainRankPlayerList.Add(player);
    }

    /// <summary>
    /// Returns the live list, so callers see later additions and can change its contents.
    /// </summary>
    public List<LimitCaptainRankPlayer> GetLimitCaptainRankPlayerList() {
        return limitCaptainRankPlayerList;
    }
}
