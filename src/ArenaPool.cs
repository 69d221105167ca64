#region 模块信息
/*==========================================
// 模块名：ArenaPool
// 创建日期：2015/7/31 13:54:04
// 描述说明：竞技场奖励数据库
//==========================================*/
#endregion
using System;
using System.Collections.Generic;
using UnityEngine;
public class ArenaPool : IDatabase 
{
    /// <summary>
    /// Shared by every ArenaPool instance and filled only by Read, keyed by each row's id.
    /// </summary>
    private static Dictionary<int, ArenaRewardInfo> InfoTabel = new Dictionary<int, ArenaRewardInfo>();
    public override System.Collections.IEnumerator Read()
    {
        InfoTabel.Clear();
        ArenaRewardInfo newObj = new ArenaRewardInfo();
        // The loaded rows are left in XmlHelper's alList. It is read right after the yield because
        // every table load in these pools reuses that same list.
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(newObj, "Data/arenaRankAward", true));
        List<System.Object> datas = XmlHelper.GetInstance().alList;
        foreach (System.Object obj in datas)
        {
            newObj = (ArenaRewardInfo)obj;
            // SetData runs on each row before it is stored, so lookups always get rows that have
            // already been through it.
            newObj.SetData();
            // Add throws on a repeated id, which ends the coroutine and leaves the table only
            // partly filled.
            InfoTabel.Add(newObj.id, newObj);
        }
    }

    public override System.Collections.IEnumerator ReRead()
    {
        InfoTabel.Clear();
        // This waits for Read to finish, so a caller yielding on ReRead resumes with the table
        // refilled.
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }

    public static ArenaRewardInfo GetInfo(int id)
    {
        if (InfoTabel.ContainsKey(id))
        {
            return InfoTabel[id];
        }
        return null;
    }

    public static Dictionary<int, ArenaRewardInfo> GetAllInfo()
    {
        // Returns the live dictionary, not a copy, so a reload clears and refills the object
        // callers already hold.
        return InfoTabel;
    }
}
