/*
 * Loads military rank rows from a data file into a static table keyed by id, and serves lookups by
 * id and a list of all ranks. Read is a coroutine that waits for the XML helper to fill its shared
 * result list before copying rows, so the lookups return data only after it has finished.
 */
using System.Collections;
using System.Collections.Generic;

public class MilitaryRankPool : IDatabase
{
    static Dictionary<ushort, MilitaryRankInfo> militaryRankTable = new Dictionary<ushort, MilitaryRankInfo>();
    static List<MilitaryRankInfo> militaryRankInfoList = new List<MilitaryRankInfo>();
    public override IEnumerator Read() {
        militaryRankTable.Clear();
        MilitaryRankInfo newObj = new MilitaryRankInfo();
        
        // Waiting on the nested coroutine is required, because alList is read straight after and
        // holds the parsed rows only once parsing completes.
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(newObj, "Data/militaryRankLevel"));
        
        militaryRankTable.Clear();
        militaryRankInfoList.Clear();
        List<object> datas = XmlHelper.GetInstance().alList;
        foreach (object data in datas)
        {
            newObj = ( MilitaryRankInfo)data;
            militaryRankTable.Add(newObj.id, newObj);

            //根据nextId只读指定的数据
            if (newObj.nextId == 0)
            {
                // Reading stops at the first row whose nextId is zero, so rows after it in the
                // file are never added.
                break;
            }
        }
    }
    
    public override IEnumerator ReRead() {
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }

    /// <summary>
    /// 通过军衔Id获取军衔信息
    /// </summary>
    public static MilitaryRankInfo GetMilitaryRankInfo(ushort infoId)
    {
        if (militaryRankTable.ContainsKey(infoId))
        {
            return militaryRankTable[infoId];
        }
        else
        {
            return null;
        }
    }

    public static List<MilitaryRankInfo> GetMilitaryRankInfoList()
    {
        if (militaryRankInfoList.Count==0)
        {
            militaryRankInfoList.AddRange(militaryRankTable.Values);
        }

        return militaryRankInfoList;
    }
}
