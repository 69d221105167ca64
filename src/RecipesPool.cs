/*
 * Loads crafting recipes and groups the rows by recipe id, one row per level. During Read,
 * Currency.GetCurrencyListByString builds each row's currency costs, and GetStringToInt parses its
 * material ids and counts. GetInfo then scans a recipe's rows for the level asked for.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class RecipesPool : IDatabase
{
    /// <summary>
    /// Maps a recipe id to its rows in file order; each row carries its own level.
    /// </summary>
    private static Dictionary<int, List<recipesInfo>> tabel = new Dictionary<int, List<recipesInfo>>();

    public override IEnumerator Read()
    {
        // Cleared first so that a reread does not append rows to the old lists.
        tabel.Clear();
        recipesInfo newObj = new recipesInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(newObj, "Data/recipes", true));
        List<object> datas = XmlHelper.GetInstance().alList;
        foreach (object data in datas)
        {
            newObj = (recipesInfo)data;
            newObj.CurrencyList = Currency.GetCurrencyListByString(newObj.upLevelNeedCurrencyTypeIds, newObj.upLevelNeedCurrencyNums);
            newObj.IDs = GetStringToInt(newObj.needElementId);
            newObj.Nums = GetStringToInt(newObj.needElementNum);
            if (tabel.ContainsKey(newObj.id))
            {
                tabel[newObj.id].Add(newObj);
            }
            else
            {
                List<recipesInfo> list = new List<recipesInfo>();
                list.Add(newObj);
                tabel.Add(newObj.id, list);
            }
        }
    }

	public override IEnumerator ReRead()
	{
		yield return GameManager.GetInstance().StartCoroutine(Read());
	}

    public static recipesInfo GetInfo(int ID, int LV)
    {
        if (tabel.ContainsKey(ID))
        {
            // Returns the first row whose level matches, or null when the id or the level is not
            // present.
            for (int i = 0; i < tabel[ID].Count; i++)
            {
                if (tabel[ID][i].level == LV)
                {
                    return tabel[ID][i];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Splits on '$' and drops entries equal to "0", e.g. "101$0$205" gives [101, 205]; any other
    /// non-numeric entry makes int.Parse throw.
    /// </summary>
    public List<int> GetStringToInt(string id)
    {
        List<int> idList = new List<int>();
        string[] ids = id.Split(new char[] { '$' });
        for (int i = 0; i < ids.Length; i++)
        {
            if (!ids[i].Equals("0"))
            {
                int ID = int.Parse(ids[i]);
                idList.Add(ID);
            }
        }
        return idList;
    }
}
