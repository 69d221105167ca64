#region 模块信息
/*==========================================
// 模块名：ArtilleryPool
// 创建日期：2015/7/8 15:53:56
// 描述说明：主炮数据库
//==========================================*/
#endregion
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 主炮炮弹映射
/// </summary>
public class ArtilleryPool : IDatabase
{
    /// <summary>
    /// 炮弹表
    /// </summary>
    private static Dictionary<int, ShellData> tableInfo = new Dictionary<int, ShellData>();

    /// <summary>
    /// 读取数据
    /// </summary>
    public override IEnumerator Read()
    {
        tableInfo.Clear();
        ShellData newObj = new ShellData();
        FightProperty fightProperty = new FightProperty();
        // Besides the shell row type, the loader is given a FightProperty instance and the method
        // name SetFightProperty. The rows come back in XmlHelper's shared alList, which is read
        // right after the yield.
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getRelationContents(newObj, fightProperty, "SetFightProperty", "Data/cannonBall"));
        List<System.Object> datas = XmlHelper.GetInstance().alList;
        foreach (System.Object obj in datas)
        {
            newObj = (ShellData)obj;
            // Rows are keyed by shell id. A duplicate id makes Add throw, which stops the load
            // midway with only the earlier shells stored.
            tableInfo.Add(newObj.id, newObj);
        }
    }

    /// <summary>
    /// 按炮弹ID索引
    /// </summary>
    public static ShellData GetInfo(int id)
    {
        if (tableInfo.ContainsKey(id))
        {
            return tableInfo[id];
        }
        // Returns null for an unknown shell id, so callers must check before using the result.
        return null;
    }

    public static Dictionary<int, ShellData> GetTable()
    {
        // Returns the same dictionary instance that Read clears and refills, not a snapshot.
        return tableInfo;
    }

    /// <summary>
    /// 请求重新读取数据
    /// </summary>
    public override IEnumerator ReRead() 
    {
        tableInfo.Clear();
        // This waits for Read, so the shell table is complete when a caller yielding on ReRead
        // resumes.
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }
}
