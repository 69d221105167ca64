#region 模块信息
/*==========================================
// 模块名：AwardMedalsPool
// 创建日期：2015/5/11 14:26:21
// 描述说明：奖章宝箱和黑鹰
//==========================================*/
#endregion
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class AwardMedalsPool: IDatabase
{

    /// <summary>
    /// Keyed by chest id narrowed to UInt16, the key type GetAwardMedalsInfo takes.
    /// </summary>
    private static Dictionary<UInt16, AwardMedalsInfo> awardMedalsInfoTable = new Dictionary<UInt16, AwardMedalsInfo>();

    /// <summary>
    /// 奖章宝箱和黑鹰说明
    /// </summary>
    private static Dictionary<byte, List<BoxExplainInfo>> ExplainTable = new Dictionary<byte, List<BoxExplainInfo>>();

    public override IEnumerator Read()
    {
        // Both tables are cleared first, so a reload starts from empty. The chest table is then
        // loaded fully before the explanation table.
        awardMedalsInfoTable.Clear();
        ExplainTable.Clear();
        AwardMedalsInfo awardMedalsInfoData = new AwardMedalsInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(awardMedalsInfoData, "Data/shouxun", true));
        List<System.Object> data = XmlHelper.GetInstance().alList;
        foreach (System.Object obj in data)
        {
            awardMedalsInfoData = (AwardMedalsInfo)obj;
            // A repeated id makes Add throw, which ends Read before the explanation table is
            // loaded at all.
            awardMedalsInfoTable.Add((UInt16)awardMedalsInfoData.id, awardMedalsInfoData);
        }

        BoxExplainInfo BoxInfo = new BoxExplainInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(BoxInfo, "Data/cartonAward", true));
        // alList now holds the cartonAward rows. The shouxun rows were already copied into
        // awardMedalsInfoTable above, so reusing the list loses nothing.
        data = XmlHelper.GetInstance().alList;
        foreach (System.Object obj in data)
        {
            BoxInfo = (BoxExplainInfo)obj;
            // Rows are grouped by type in file order. For example, rows of type 1, 2 and 1 give
            // type 1 a list of the first and third rows, and type 2 a list of the second.
            if (!ExplainTable.ContainsKey(BoxInfo.type))
            {
                List<BoxExplainInfo> list = new List<BoxExplainInfo>();
                list.Add(BoxInfo);
                ExplainTable.Add(BoxInfo.type, list);
            }
            else
            {
                ExplainTable[BoxInfo.type].Add(BoxInfo);
            }
        }
    }

    public override System.Collections.IEnumerator ReRead()
    {
        // Read is started as its own coroutine and waited on, so a caller yielding on ReRead
        // resumes only after both tables are refilled.
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }

    /// <summary>
    /// 根据ID获取奖章宝箱数据信息
    /// </summary>
    public static AwardMedalsInfo GetAwardMedalsInfo(UInt16 id)
    {
        if (awardMedalsInfoTable.ContainsKey(id))
        {
            return AwardMedalsPool.awardMedalsInfoTable[id];
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// 根据宝箱类型获取对应说明
    /// </summary>
    public static List<BoxExplainInfo> GetExplainInfoList(byte Type)
    {
        if (ExplainTable.ContainsKey(Type))
        {
            // Returns the stored list itself, so adding to or removing from it changes the table.
            return ExplainTable[Type];
        }

        // Returns null, not an empty list, when no row of that type was loaded.
        return null;
    }
}
