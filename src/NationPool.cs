/*
 * The static nation table. Read clears it, loads Data/nation through XmlHelper and indexes the
 * rows by id.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 国家表
/// </summary>
public class NationPool : IDatabase
{
    static Dictionary<int, NationInfo> tableInfo = new Dictionary<int, NationInfo>();

    public override IEnumerator Read()
    {
        tableInfo.Clear();
        NationInfo info = new NationInfo();
        // XmlHelper fills alList while the coroutine runs, so the loop after it can only run once
        // the load has finished.
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(info, "Data/nation", true));
        foreach (object obj in XmlHelper.GetInstance().alList)
        {
            info = (NationInfo)obj;
            // If two rows share an id, the later row replaces the earlier one.
            tableInfo[info.id] = info;
        }
    }

    public override IEnumerator ReRead()
    {
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }

    public static NationInfo GetNationInfo(int id)
    {
        NationInfo info;
        tableInfo.TryGetValue(id, out info);
        return info;
    }

    public static List<NationInfo> GetNationList()
    {
        // Returns a new list, so callers may change it without touching the table.
        return new List<NationInfo>(tableInfo.Values);
    }
}
