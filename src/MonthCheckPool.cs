/*
 * Builds a static lookup of monthly check-in entries keyed by byte id. Read runs as a coroutine:
 * it waits for XmlHelper to fill alList from the "Data/record" nodes, then turns each entry's
 * thirty day strings into reward data appended to that entry's DataList. ReRead clears the table
 * and runs the load again. GetInfo serves lookups from the shared static table, so it returns null
 * for every id until Read completes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MonthCheckPool : IDatabase
{
    static Dictionary<byte, MonthCheckInfo> tabelData = new Dictionary<byte, MonthCheckInfo>();
    public override IEnumerator Read()
    {
        tabelData.Clear();
        MonthCheckInfo info = new MonthCheckInfo();
        // The fresh info object is passed as the record template, and the loaded entries are read
        // from alList only after this yield finishes.
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(info, "Data/record", true));
        List<object> list = XmlHelper.GetInstance().alList;
        foreach (object o in list)
        {
            info = (MonthCheckInfo)o;
            //处理List
            List<string> dataList = AddtoList(info);
            for (int i = 0; i < dataList.Count; i++)
            {
                MonthCheckData MonthData = new MonthCheckData();
                // Each day string has the form "type$id$count;vip", so "1$1001$50;3" gives type 1,
                // item 1001, amount 50 and VIP level 3. A missing part makes an index lookup
                // throw, and a non-number makes int.Parse throw.
                List<string> splitList = GetSplitNormal(dataList[i], ';');
                int VipLv = int.Parse(splitList[1]);
                List<string> rewardList = GetSplitNormal(splitList[0], '$');
                RewardData d = new RewardData();
                d.rewardType = (byte)(int.Parse(rewardList[0]));
                d.rewardId = (ushort)(int.Parse(rewardList[1]));
                d.rewardCount = int.Parse(rewardList[2]);
                MonthData.rewardData = d;
                MonthData.VipLv = (byte)VipLv;
                info.DataList.Add(MonthData);
            }
            // Dictionary.Add throws if two records share an id.
            tabelData.Add(info.id, info);
        }
    }

    public override IEnumerator ReRead()
    {
        tabelData.Clear();
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }

    public static MonthCheckInfo GetInfo(byte id)
    {
        // Returns null for an unknown id rather than throwing.
        return tabelData.ContainsKey(id) ? tabelData[id] : null;
    }

    public static List<string> GetSplitNormal(string str, char split)
    {
        List<string> result = new List<string>();
        string[] resultArr = str.Split(split);
        for (int i = 0; i < resultArr.Length; i++)
        {
            result.Add(resultArr[i]);
        }

        return result;
    }
    public static List<string> AddtoList(MonthCheckInfo info)
    {
        // The order here sets the day order of DataList, with day one first.
        List<string> dataList = new List<string>()
        {
            info.No1, info.No2, info.No3,info.No4,info.No5, 
            info.No6,info.No7,info.No8,info.No9, info.No10,
            info.No11,info.No12, info.No13, info.No14,info.No15, 
            info.No16,info.No17,info.No18,info.No19, info.No20,
            info.No21,info.No22, info.No23, info.No24,info.No25, 
            info.No26,info.No27,info.No28,info.No29, info.No30,           
        };
        return dataList;
    }
}
