/*
 * Keeps VIP rows from "Data/vip" in a static dictionary keyed by level and answers level-based
 * queries. The helpers walk levels upward one at a time, so gaps in the level numbers change their
 * results.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
public class VipPool : IDatabase
{
    static private Dictionary<int, VipInfo> VipDic = new Dictionary<int, VipInfo>();
    public override IEnumerator Read()
    {
        VipDic.Clear();
        VipInfo vipInfo = new VipInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(vipInfo, "Data/vip", true));
        List<System.Object> datas = XmlHelper.GetInstance().alList;
        for (int i = 0; i < datas.Count; i++)
        {
            vipInfo = (VipInfo)datas[i];

            // Add throws on a repeated level, which ends the load early.
            VipDic.Add(vipInfo.level, vipInfo);
        }
    }
    public override IEnumerator ReRead()
    {
        VipDic.Clear();
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }

    static public VipInfo GetVipInfoBytLevel(int level)
    {
        if (VipDic.ContainsKey(level))
        {
            return VipDic[level];
        }
        return null;
    }

    static public VipInfo GetNextVipInfoBytLevel(int level)
    {
        if (VipDic.ContainsKey(level + 1))
        {
            return VipDic[level + 1];
        }
        return null;
    }

    static public int GetSumDimToVip(int level)
    {
        int sum = 0;
        // Sums needMoney for levels 1 to level, skipping missing ones. For example, needs of 10,
        // 20 and 30 with level 2 give 30; level 0 or below gives 0.
        for (int i = 1; i <= level; i++)
        {
            VipInfo info = VipPool.GetVipInfoBytLevel(i);
            if (info != null)
            {
                sum = sum + info.needMoney;
            }
        }
        return sum;
    }

    static public int GetMaxVipLevel()
    {
        int Index = 0;
        VipInfo info = null;
        // Stops at the first missing level. With levels 1–5 present it checks 6, finds nothing and
        // returns 5; if level 1 is missing it returns 0.
        do
        {
            Index++;
            info = VipPool.GetVipInfoBytLevel(Index);
        } while (info != null);
        return Index - 1;
    }

    /// <summary>
    ///  每下一vip等级，建造队列增加时间量大于当前者
    /// </summary>
    static public VipInfo GetNextAddBuildingTimequeue_Vip(int lv)
    {
        VipInfo selfVipInfo = GetVipInfoBytLevel(lv);
        VipInfo nextVipInfo = null;
        int tmp_lv = lv;
        // Walks up from lv + 1 to the first level with a larger addBuildingTimequeue. For example,
        // values 1, 1, 2 at levels 1, 2, 3 give level 3 for lv 1. If the table runs out first,
        // lv's own row is returned. If lv has no row, the comparison throws once a higher row
        // exists.
        while (nextVipInfo == null)
        {
            tmp_lv++;
            VipInfo tmp_vipInfo = GetVipInfoBytLevel(tmp_lv);
            if (tmp_vipInfo != null)
            {
                if (tmp_vipInfo.addBuildingTimequeue > selfVipInfo.addBuildingTimequeue)
                    nextVipInfo = GetVipInfoBytLevel(tmp_lv);
            }
            else
            {
                nextVipInfo = selfVipInfo;
            }
        }

        return nextVipInfo;
    }
}
