/*
 * Loads the advanced shell table from Data/advancedShell into a static dictionary keyed by id and
 * answers lookups from it. Read clears the table, waits for the XML helper to fill its shared
 * list, and then indexes each row; ReRead simply runs Read again.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 先进炮弹表（Data/advancedShell）
/// </summary>
public class AdvancedShellPool : IDatabase
{
    private static Dictionary<int, AdvancedShellInfo> table = new Dictionary<int, AdvancedShellInfo>();

    public override IEnumerator Read()
    {
        table.Clear();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(new AdvancedShellInfo(), "Data/advancedShell", true));
        foreach (object obj in XmlHelper.GetInstance().alList)
        {
            AdvancedShellInfo info = (AdvancedShellInfo)obj;
            // Indexer assignment means a repeated id keeps the last row instead of throwing.
            table[info.id] = info;
        }
    }

    public override IEnumerator ReRead()
    {
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }

    public static AdvancedShellInfo getInfo(int id)
    {
        AdvancedShellInfo info;
        return table.TryGetValue(id, out info) ? info : null;
    }

    public static List<AdvancedShellInfo> GetAll()
    {
        // Each call returns a new list, so callers can change it without touching the table.
        return new List<AdvancedShellInfo>(table.Values);
    }
}
