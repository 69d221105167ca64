/*
 * Loads the warship equipment table into a static dictionary keyed by id, so lookups work from
 * anywhere once the Read coroutine has finished. ReRead reruns the same load.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 战舰装备表（Data/warshipEquip）
/// </summary>
public class WarshipEquipPool : IDatabase
{
    private static Dictionary<int, WarshipEquipInfo> table = new Dictionary<int, WarshipEquipInfo>();

    public override IEnumerator Read()
    {
        // Cleared first so that a reload drops rows no longer in the file.
        table.Clear();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(new WarshipEquipInfo(), "Data/warshipEquip", true));
        foreach (object obj in XmlHelper.GetInstance().alList)
        {
            WarshipEquipInfo info = (WarshipEquipInfo)obj;
            info.ParseLists();
            // A later row with the same id replaces the earlier one.
            table[info.id] = info;
        }
    }

    public override IEnumerator ReRead()
    {
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }

    public static WarshipEquipInfo GetWarshipEquipInfo(int id)
    {
        WarshipEquipInfo info;
        return table.TryGetValue(id, out info) ? info : null;
    }

    public static Dictionary<int, WarshipEquipInfo> GetWarshipEquipTable()
    {
        return table;
    }
}
