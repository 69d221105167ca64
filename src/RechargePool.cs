/*
 * Loads top-up offers into two static tables keyed by recharge type, one for Android and one for
 * iOS. Read clears both tables and routes each row by its platform; rows for any other platform
 * are dropped. The lookup methods choose a table from a local platform value, which is set to
 * Android.
 */
using System.Collections;
using System.Collections.Generic;

public class RechargePool : IDatabase
{
    public override IEnumerator Read()
    {
        // Both tables are cleared before loading so a reread starts empty. Add then throws if one
        // platform lists the same recharge type twice.
        RechargePool.rechargeIosTable.Clear();
        RechargePool.rechargeTable.Clear();
        ChongZhiInfo chongzhiInfo = new ChongZhiInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(chongzhiInfo, "Data/recharge", true));
        List<object> data = XmlHelper.GetInstance().alList;
        foreach (object obj in data)
        {
            chongzhiInfo = (ChongZhiInfo)obj;
            if (chongzhiInfo.platform == RechargePlatform.Android)
            {
                RechargePool.rechargeTable.Add(chongzhiInfo.rechargeType, chongzhiInfo);
            }
            else if (chongzhiInfo.platform == RechargePlatform.Ios)
            {
                RechargePool.rechargeIosTable.Add(chongzhiInfo.rechargeType, chongzhiInfo);
            }
        }
    } 

    public override IEnumerator ReRead()
    {
        // Read is started and waited on, so a caller waiting on ReRead resumes once the
        // tables are filled.
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }

    public static ChongZhiInfo GetChongZhiInfo(int id)
    {
        // With platform set to Android, only the Android table is searched; an id that is not
        // there returns null.
        RechargePlatform platform = RechargePlatform.Android;
        switch (platform)
        {
            case RechargePlatform.Android:
                {
                    if (RechargePool.rechargeTable.ContainsKey(id))
                    {
                        return RechargePool.rechargeTable[id];
                    }
                    break;
                }
            case RechargePlatform.Ios:
                {
                    if (RechargePool.rechargeIosTable.ContainsKey(id))
                    {
                        return RechargePool.rechargeIosTable[id];
                    }
                    break;
                }
        }
        return null;
    }

    /// <summary>
    /// Returns the stored dictionary itself, so callers see, and can change, the loaded offers.
    /// </summary>
    public static Dictionary<int, ChongZhiInfo> GetRechargeTable()
    {
        RechargePlatform platform = RechargePlatform.Android;
        switch (platform)
        {
            case RechargePlatform.Android:
                {
                    return RechargePool.rechargeTable;
                }
            case RechargePlatform.Ios:
                {
                    return RechargePool.rechargeIosTable;
                }
        }
        // Reached only for platform values outside the two cases above.
        return RechargePool.rechargeTable;
    }

    private static Dictionary<int, ChongZhiInfo> rechargeTable = new Dictionary<int, ChongZhiInfo>();
    private static Dictionary<int, ChongZhiInfo> rechargeIosTable = new Dictionary<int, ChongZhiInfo>();

}
