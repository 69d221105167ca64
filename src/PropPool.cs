/*
 * Loads the Data/item rows as PropInfo into a static dictionary keyed by id, so GetInfo works
 * without an instance. Read clears the table, waits on the XML loader's coroutine and then copies
 * XmlHelper's alList into it. ReRead just runs Read again.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 道具表 (Data/item) keyed by id, for drop lists
/// </summary>
public class PropPool : IDatabase
{
    static Dictionary<int, PropInfo> tableInfo = new Dictionary<int, PropInfo>();

    public override IEnumerator Read()
    {
        tableInfo.Clear();
        PropInfo info = new PropInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(info, "Data/item", true));
        List<object> datas = XmlHelper.GetInstance().alList;
        for (int i = 0; i < datas.Count; i++)
        {
            info = (PropInfo)datas[i];
            // Later rows with the same id replace earlier ones.
            tableInfo[info.id] = info;
        }
    }

    public override IEnumerator ReRead()
    {
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }

    public static PropInfo GetInfo(int id)
    {
        PropInfo info;
        // A missing id leaves info null, and null is returned.
        tableInfo.TryGetValue(id, out info);
        return info;
    }
}
