/*
 * Loads the function building table into a static dictionary keyed by id and serves lookups
 * through the static GetInfo. Read is a coroutine that clears the table and lets XmlHelper parse
 * rows into alList. For rows with both prerequisite strings, it converts those strings into int
 * arrays. A later row with the same id replaces an earlier one. GetInfo logs an error and returns
 * null for unknown ids, and returns null for every id until Read has finished.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 功能建筑表 (Data/functionBuilding)：按id查 FunctionConstructionInfo
/// </summary>
public class FunctionBuildingPool : IDatabase
{
    private static FunctionBuildingPool instance;
    /// <summary>
    /// The dictionary is static, so it is shared by every instance; the singleton itself holds no
    /// table data.
    /// </summary>
    private static Dictionary<int, FunctionConstructionInfo> tableInfo = new Dictionary<int, FunctionConstructionInfo>();

    public static FunctionBuildingPool GetInstance()
    {
        if (instance == null)
        {
            instance = new FunctionBuildingPool();
        }
        return instance;
    }

    public override IEnumerator Read()
    {
        tableInfo.Clear();
        // This blank object tells XmlHelper which type of row to build.
        FunctionConstructionInfo newobj = new FunctionConstructionInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(newobj, "Data/functionBuilding", true));
        foreach (object obj in XmlHelper.GetInstance().alList)
        {
            newobj = (FunctionConstructionInfo)obj;
            //前置建筑 "1$5" 与等级 "3$2" 按下标对应
            if (!string.IsNullOrEmpty(newobj.upLevelNeedTypeIds) && !string.IsNullOrEmpty(newobj.upLevelNeedLevels))
            {
                newobj.NeedBuildingIDs = MinePool.GetInstance().GetIntFromString(newobj.upLevelNeedTypeIds);
                newobj.NeedBuildingLv = MinePool.GetInstance().GetIntFromString(newobj.upLevelNeedLevels);
            }
            tableInfo[newobj.id] = newobj;
        }
    }

    public override IEnumerator ReRead()
    {
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }

    public static FunctionConstructionInfo GetInfo(int id)
    {
        if (tableInfo.ContainsKey(id))
        {
            return tableInfo[id];
        }
        Debug.LogError("Can't find function building id " + id);
        return null;
    }
}
