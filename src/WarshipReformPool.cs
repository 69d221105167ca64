/*
 * Loads four configuration tables one after another into static storage: reform rows with their
 * currency costs, ship soul rows, soul open conditions and a single function-switch row. Each load
 * waits for XmlHelper to finish and reads the shared alList before the next load starts, so the
 * order of the yields matters. The id getters return null for unknown ids, and ReRead reruns Read.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 战船改装相关表：改装（Data/warshipReform）、战魂（Data/warshipGhost）、
/// 战魂开放条件（Data/warshipGhostLimit）、功能开关（Data/isFunctionOpen）
/// </summary>
public class WarshipReformPool : IDatabase
{
    private static Dictionary<int, WarshipReformInfo> reformTable = new Dictionary<int, WarshipReformInfo>();
    private static Dictionary<int, WarShipSoulInfo> soulTable = new Dictionary<int, WarShipSoulInfo>();
    private static Dictionary<int, WarshipGhostLimitInfo> soulLimitTable = new Dictionary<int, WarshipGhostLimitInfo>();
    /// <summary>
    /// Starts as an empty object and is replaced only when the function-switch file has a row, so
    /// callers get this default object when the file has no rows.
    /// </summary>
    private static IsFunctionOpenData functionOpenData = new IsFunctionOpenData();

    public override IEnumerator Read()
    {
        reformTable.Clear();
        soulTable.Clear();
        soulLimitTable.Clear();
        XmlHelper xml = XmlHelper.GetInstance();
        yield return GameManager.GetInstance().StartCoroutine(xml.getContentsByFiledName(new WarshipReformInfo(), "Data/warshipReform", true));
        foreach (object obj in xml.alList)
        {
            WarshipReformInfo info = (WarshipReformInfo)obj;
            // needCurrencyIds and needCurrencyNums are parallel $-separated lists: ids "1$3" with
            // nums "100$20" add currency 1 costing 100 and currency 3 costing 20.
            if (!string.IsNullOrEmpty(info.needCurrencyIds))
            {
                string[] ids = info.needCurrencyIds.Split('$');
                string[] nums = (info.needCurrencyNums ?? string.Empty).Split('$');
                for (int i = 0; i < ids.Length; i++)
                {
                    info.AddCurrencyId(byte.Parse(ids[i]));
                    // A missing count becomes 0, so ids "1$3" with nums "100" give 100 and 0.
                    // Every id must parse as a byte.
                    info.AddCurrencyNum(i < nums.Length ? int.Parse(nums[i]) : 0);
                }
            }
            reformTable[info.id] = info;
        }
        yield return GameManager.GetInstance().StartCoroutine(xml.getContentsByFiledName(new WarShipSoulInfo(), "Data/warshipGhost", true));
        foreach (object obj in xml.alList)
        {
            WarShipSoulInfo info = (WarShipSoulInfo)obj;
            info.SetNeedItemList();
            // Replaced by an empty array so that callers can loop over it without a null check.
            if (info.needItemIdLists == null)
            {
                info.needItemIdLists = new int[0];
            }
            soulTable[info.id] = info;
        }
        yield return GameManager.GetInstance().StartCoroutine(xml.getContentsByFiledName(new WarshipGhostLimitInfo(), "Data/warshipGhostLimit", true));
        foreach (object obj in xml.alList)
        {
            WarshipGhostLimitInfo info = (WarshipGhostLimitInfo)obj;
            soulLimitTable[info.id] = info;
        }
        yield return GameManager.GetInstance().StartCoroutine(xml.getContentsByFiledName(new IsFunctionOpenData(), "Data/isFunctionOpen", true));
        // Only the first row is kept; any further rows are ignored.
        if (xml.alList.Count > 0)
        {
            functionOpenData = (IsFunctionOpenData)xml.alList[0];
        }
    }

    public override IEnumerator ReRead()
    {
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }

    public static WarshipReformInfo GetWarshipReformInfo(int id)
    {
        WarshipReformInfo info;
        return reformTable.TryGetValue(id, out info) ? info : null;
    }

    public static WarShipSoulInfo GetWarShipSoulInfo(int id)
    {
        WarShipSoulInfo info;
        return soulTable.TryGetValue(id, out info) ? info : null;
    }

    /// <summary>
    /// 第 id 个战魂（从 1 开始）的开放条件
    /// </summary>
    public static WarshipGhostLimitInfo GetWarShipSoulLimitInfo(int id)
    {
        WarshipGhostLimitInfo info;
        return soulLimitTable.TryGetValue(id, out info) ? info : null;
    }

    public static int GetWarShipSoulLimitCount()
    {
        return soulLimitTable.Count;
    }

    public static IsFunctionOpenData GetIsFunctionOpenData()
    {
        return functionOpenData;
    }
}
