/*
 * Loads two XML tables, mall goods and shop goods, into static dictionaries keyed by row id, and
 * serves lookups from them. As each row is added, its '$'-separated number strings are turned into
 * integer lists. Read yields on XmlHelper coroutines, so the static getters return null until it
 * has finished. Both tables are shared by every instance and emptied at the start of each read.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

public class ShopGoodsPool : IDatabase
{
    //存储键值为mallGoods表中的Id，值为每一个商城道具的信息
    static private Dictionary<int, MallGoodsInfo> tableInfo = new Dictionary<int, MallGoodsInfo>();
    static private Dictionary<int, ShopGoodsInfo> ShopTale = new Dictionary<int, ShopGoodsInfo>();

    //读取的方法
    public override IEnumerator Read()
    {
        tableInfo.Clear();
        ShopTale.Clear();
        MallGoodsInfo newObj = new MallGoodsInfo();
        // The helper leaves parsed rows in its shared alList, so the list is taken right after
        // this yield, before the next load replaces it.
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(newObj, "Data/mallGoods", true));
        List<System.Object> datas = XmlHelper.GetInstance().alList;
        for (int i = 0; i < datas.Count; i++)
        {
            newObj = (MallGoodsInfo)datas[i];
            // The parsed lists are stored next to the raw strings, so callers such as GetIndex
            // work on BuyLimit rather than re-splitting buyLimits.
            newObj.BuyLimit = GetIntFromString(newObj.buyLimits);
            newObj.BuyLimitNums = GetIntFromString(newObj.buyLimitValues);
            // Dictionary.Add throws on a duplicate id, which stops the coroutine with the
            // remaining rows and the whole shop table unread.
            tableInfo.Add(newObj.id, newObj);
        }
        ShopGoodsInfo goodsInfo = new ShopGoodsInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(goodsInfo, "Data/shopGoods", true));
        datas = XmlHelper.GetInstance().alList;

        for (int i = 0; i < datas.Count; i++)
        {
            goodsInfo = (ShopGoodsInfo)datas[i];
            goodsInfo.GoodsNum_List = GetIntFromString(goodsInfo.goodsNums);
            goodsInfo.CurrencyNum_list = GetIntFromString(goodsInfo.buyNeedCurrencyNums);
            // Shop rows are keyed by their own id, separate from mall ids, so the same number can
            // name different rows in the two tables.
            ShopTale.Add(goodsInfo.id, goodsInfo);
        }
    }

    //根据表格中的Id得到对应商城信息
    static public MallGoodsInfo GetMallInfo(int goodsId)
    {
        if (tableInfo.ContainsKey(goodsId))
        {
            return tableInfo[goodsId];
        }
        return null;
    }

    static public ShopGoodsInfo GetShopInfo(int goodsId)
    {
        if (ShopTale.ContainsKey(goodsId))
        {
            return ShopTale[goodsId];
        }
        return null;
    }

    static public List<MallGoodsInfo> GetAllInfo()
    {
        List<MallGoodsInfo> g = new List<MallGoodsInfo>();
        foreach (int id in tableInfo.Keys)
        {
            if (tableInfo.ContainsKey(id))
                g.Add(tableInfo[id]);
        }
        return g;
    }

    public override IEnumerator ReRead()
    {
        tableInfo.Clear();
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }

    public List<int> GetIntFromString(string str)
    {
        List<int> tmpList = new List<int>();
        // For example, "1$2$3" gives [1, 2, 3]. An empty string splits into one empty part and
        // int.Parse throws on it, as it does on any non-numeric part.
        string[] tmpStrs = str.Split('$');
        for (int i = 0; i < tmpStrs.Length; i++)
        {
            int tmp = int.Parse(tmpStrs[i]);
            tmpList.Add(tmp);
        }
        return tmpList;
    }

    /// <summary>
    /// Returns the position of the first BuyLimit entry equal to 4; for example, [1, 4, 4] gives 1.
    /// When nothing matches, 0 is returned, the same as a match at position 0.
    /// </summary>
    static public int GetIndex(MallGoodsInfo info)
    {
        for (int i = 0; i < info.BuyLimit.Count; i++)
        {
            if (info.BuyLimit[i] == 4)
            {
                return i;
            }
        }
        return 0;
    }
}
