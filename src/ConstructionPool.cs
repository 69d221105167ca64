/*
 * Loads the function-open table from Data/constructionOpen into a static dictionary keyed by id
 * and answers lookups from it. Read clears the dictionary, runs XmlHelper's parse as a coroutine
 * on GameManager, then copies each parsed object out of alList. ReRead just runs Read again.
 * Because the table is static, GetOpenInfo does not need the instance, but it logs an error and
 * returns null for any id not loaded yet.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 功能开放表 (Data/constructionOpen)：建筑与功能的开放等级和提示
/// </summary>
public class ConstructionPool : IDatabase
{
    private static ConstructionPool instance;
    private static Dictionary<int, ConstructionOpenInfo> openTable = new Dictionary<int, ConstructionOpenInfo>();

    public static ConstructionPool GetInstance()
    {
        if (instance == null)
        {
            instance = new ConstructionPool();
        }
        return instance;
    }

    public override IEnumerator Read()
    {
        openTable.Clear();
        ConstructionOpenInfo newobj = new ConstructionOpenInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(newobj, "Data/constructionOpen", true));
        foreach (object obj in XmlHelper.GetInstance().alList)
        {
            newobj = (ConstructionOpenInfo)obj;
            // If an id repeats, the later row replaces the earlier one.
            openTable[newobj.id] = newobj;
        }
    }

    public override IEnumerator ReRead()
    {
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }

    public static ConstructionOpenInfo GetOpenInfo(int id)
    {
        if (openTable.ContainsKey(id))
        {
            return openTable[id];
        }
        Debug.LogError("Can't find open info id " + id);
        return null;
    }
}
