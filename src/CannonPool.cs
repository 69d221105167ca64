/*
 * Loads cannon layout rows into a static table shared by every caller, keyed by ship name and
 * cannon index joined with "_". Read empties the table first, so a reload drops rows that are no
 * longer in the data. ReRead simply runs Read again. GetInfo returns null for a missing key.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 各船只模型的炮位布局（Data/shipCannon），按船名与炮位序号查询
/// </summary>
public class CannonPool : IDatabase
{
    private static Dictionary<string, CannonXML> table = new Dictionary<string, CannonXML>();

    public override IEnumerator Read()
    {
        table.Clear();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(new CannonXML(), "Data/shipCannon", true));
        foreach (object obj in XmlHelper.GetInstance().alList)
        {
            CannonXML info = (CannonXML)obj;
            // A later row with the same ship name and index replaces the earlier one.
            table[info.shipName + "_" + info.index] = info;
        }
    }

    public override IEnumerator ReRead()
    {
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }

    public static CannonXML GetInfo(string model, int id)
    {
        CannonXML info;
        return table.TryGetValue(model + "_" + id, out info) ? info : null;
    }
}
