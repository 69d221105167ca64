/*
 * Holds the famous-captain record activity: refresh countdown and price, piece range, recruit
 * prices, gold recruits left, and offered officer ids appended in arrival order.
 */
using System.Collections.Generic;

/// <summary>
/// 名将录活动数据
/// </summary>
public class CaptainRecordData
{
    //刷新倒计时
    public int refreshTime;
    public ushort refreshPrice;
    public byte minPiece;
    public byte maxPiece;
    public int goldRecruitPrice;
    public ushort diamondRecruitPrice;
    public ushort diamondRecruitPrice_Ten;
    //剩余金币招募次数
    public byte goldRecruitNum;
    public List<int> officerIdList = new List<int>();

    public void AddOfficer(int officerId)
    {
        officerIdList.Add(officerId);
    }
}
