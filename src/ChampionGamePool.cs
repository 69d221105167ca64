/*
 * Keeps a static table of championship personal reward entries keyed by id, filled by the Read
 * coroutine from an XML data file; lookups see an empty table until Read finishes.
 */
using System.Collections.Generic;
using System.Collections;

public class ChampionGamePool : IDatabase
{

    private static Dictionary<int,ChampionGameAwardInfo> championGameAwardTable = new Dictionary<int, ChampionGameAwardInfo>();

    public override IEnumerator Read()
    {
        // Clearing lets Read run again without Add throwing on existing ids.
        championGameAwardTable.Clear();
        ChampionGameAwardInfo info = new ChampionGameAwardInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(info, "Data/championPersonalReward", true));
        List<object> objects = XmlHelper.GetInstance().alList;
        foreach (var item in objects)
        {
            info = (ChampionGameAwardInfo)item;
            info.SetData();
            championGameAwardTable.Add((int)info.id, info);
        }
    }

    public override IEnumerator ReRead()
    {
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }

    public static ChampionGameAwardInfo GetInfo(int id)
    {
        if (championGameAwardTable.ContainsKey(id))
        {
            return championGameAwardTable[id];
        }
        return null;
    }
    
    public static List<ChampionGameAwardInfo> GetChampionGameAwardList()
    {
        // A new list each call, so callers can modify it without changing the table.
        List<ChampionGameAwardInfo> list=new List<ChampionGameAwardInfo>();
        foreach (ChampionGameAwardInfo item in championGameAwardTable.Values)
        {
            list.Add(item);
        }
        return list;
    }
}
