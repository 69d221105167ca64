/*
 * Holds one limited-purchase offer: discount values, countdown, recharge type, purchase counts and
 * rewards.
 */
using System.Collections.Generic;

public class LimitBuyData
{
    public int id;
    public string name;
    public short proVaule;
    public short proVaule2;
    public MyTime time;
    public byte rechargeType;
    public byte maxCount;
    public byte useCount;
    public List<RewardData> rewardList = new List<RewardData>();
    /// <summary>
    /// Remaining purchases: maxCount 5 and useCount 2 give 3.
    /// </summary>
    public byte leftCount
    {
        get
        {
            return (byte)(maxCount - useCount);
        }
    }
}
