/*
 * Loads the resource level table from Data/resourceGuanka into a static dictionary keyed by short
 * id and serves lookups from it. Until Read has finished, GetInfo, GetInfoForType and GetShipIds
 * all see an empty table. ReRead simply runs Read again, and Read clears the table first.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 资源关卡表
/// </summary>
public class ResourceGuankaPool : IDatabase
{
    /// <summary>
    /// The dictionary is static, so one table is shared and the lookups work without an instance.
    /// </summary>
    static Dictionary<short, ResourceGuankaInfo> tableInfo = new Dictionary<short, ResourceGuankaInfo>();

    public override IEnumerator Read()
    {
        tableInfo.Clear();
        ResourceGuankaInfo info = new ResourceGuankaInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(info, "Data/resourceGuanka", true));
        foreach (object obj in XmlHelper.GetInstance().alList)
        {
            info = (ResourceGuankaInfo)obj;
            // Rows with the same id overwrite each other, so the last one read wins.
            tableInfo[info.id] = info;
        }
    }

    public override IEnumerator ReRead()
    {
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }

    public static ResourceGuankaInfo GetInfo(short id)
    {
        ResourceGuankaInfo info;
        // A missing id leaves info null, and null is returned.
        tableInfo.TryGetValue(id, out info);
        return info;
    }

    /// <summary>
    /// 某类型的关卡，按品质排序
    /// </summary>
    public static List<ResourceGuankaInfo> GetInfoForType(byte type)
    {
        List<ResourceGuankaInfo> list = new List<ResourceGuankaInfo>();
        // Scans every row on each call and builds a new list.
        foreach (ResourceGuankaInfo info in tableInfo.Values)
        {
            if (info.type == type)
            {
                list.Add(info);
            }
        }
        // Sort without a comparer uses ResourceGuankaInfo's own default comparison.
        list.Sort();
        return list;
    }

    /// <summary>
    /// 关卡敌舰id（enemyShipIds以$分隔）
    /// </summary>
    public static List<int> GetShipIds(short id)
    {
        List<int> ids = new List<int>();
        ResourceGuankaInfo info = GetInfo(id);
        // An unknown id or an empty enemyShipIds gives an empty list. "101$102" gives 101 and 102,
        // and each piece must parse as an int, or int.Parse throws.
        if (info != null && !string.IsNullOrEmpty(info.enemyShipIds))
        {
            foreach (string str in info.enemyShipIds.Split('$'))
            {
                ids.Add(int.Parse(str));
            }
        }
        return ids;
    }
}
