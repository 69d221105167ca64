/*
 * Loads alliance map nodes from XML into a static table keyed by node id and serves lookups that
 * return null for unknown ids. While loading, each node's dollar-separated nextId text is parsed
 * into nextIdList.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
public class GuildMapPool : IDatabase {
	//联盟地图信息
	static Dictionary<int,GuildMapInfo> guildMapTable = new Dictionary<int,GuildMapInfo>();
	public override IEnumerator Read()
	{	
		guildMapTable.Clear();
		GuildMapInfo newInfo =new GuildMapInfo();
		yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(newInfo,"Data/lianmengMap",true));
		List<object> alLst = XmlHelper.GetInstance().alList;
		for(int i =0;i<alLst.Count;i++)
		{
			newInfo = (GuildMapInfo)alLst[i];
			
			// For example, "2$5" adds 2 and 5 to nextIdList, while an empty nextId adds nothing.
			string[] nextIdStr = newInfo.nextId.Split('$');
			foreach(string str in nextIdStr)
			{
				if(str.Length == 0) continue;
				newInfo.nextIdList.Add(int.Parse(str));	
			}
			guildMapTable.Add(newInfo.id,newInfo);
		}
	}

    public override IEnumerator ReRead()
    {
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }

    /// <summary>
	/// 联盟地图信息
	/// </summary>
	/// <returns>The guild map info.</returns>
	/// <param name="id">Identifier.</param>
	public static GuildMapInfo GetGuildMapInfo(int id){
		if(guildMapTable.ContainsKey(id)){
			return guildMapTable[id];	
		}
		return null;
	}

    public static Dictionary<int, GuildMapInfo> GetGuildMapTable()
    {
        // Returns the live table, so callers share and can change the stored nodes.
        return guildMapTable;
    }
}
