/*
 * Builds a static spell table from "Data/spell" and a per-level upgrade cost table from
 * "Data/captainUplevelSpell". Before a spell row is stored by id, its packed strings are split
 * into level-up value groups, paired base and upgrade scores, linked buffs and voice entries.
 * Buffs are resolved through BuffInfoPool, so that pool must have read its data first; otherwise
 * each link is logged as missing and skipped.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

public class SpellPool : IDatabase
{
    /// <summary>
    /// Spell rows keyed by spell id; skillUpTableInfo below is keyed by upgrade level instead.
    /// </summary>
    static private Dictionary<int, SpellInfo> tableInfo = new Dictionary<int, SpellInfo>();
    static private Dictionary<int, SpellUpInfo> skillUpTableInfo = new Dictionary<int, SpellUpInfo>();
    public override IEnumerator Read()
    {
        skillUpTableInfo.Clear();
        tableInfo.Clear();
        SpellInfo newObj = new SpellInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(newObj, "Data/spell", true));
        List<System.Object> datas = XmlHelper.GetInstance().alList;
        foreach (System.Object obj in datas)
        {
            newObj = (SpellInfo)obj;
            //添加数值改变表
            if (newObj.levelUpValue != null && !newObj.levelUpValue.Equals(string.Empty))
            {
                // levelUpValue holds groups split by ';' with values split by '$'; for example,
                // "1.5$2;3" becomes [1.5, 2] and [3]. Invariant culture keeps '.' as the decimal
                // mark on any device locale.
                string[] levelUpValueStr = newObj.levelUpValue.Split(';');
                for (int i = 0; i < levelUpValueStr.Length; i++)
                {
                    string[] group = levelUpValueStr[i].Split('$');
					float[] valueGroup = new float[group.Length];
                    for (int j = 0; j < group.Length; j++)
                    {
                        valueGroup[j] = float.Parse(group[j], System.Globalization.CultureInfo.InvariantCulture);
                    }
                    newObj.levelUpValueList.Add(valueGroup);
                }
            }
            //计算基础伤害
            string[] baseScoreList = newObj.baseScore.Split(';');
            string[] upScoreList = newObj.upScore.Split(';');

            // Base and up scores are paired by index, so upScore needs at least as many ';' parts
            // as baseScore or the index throws; extra up parts are ignored.
            for (int j = 0; j < baseScoreList.Length; j++)
            {
                newObj.AddBaseScore(int.Parse(baseScoreList[j]));
                newObj.AddUpScore(int.Parse(upScoreList[j]));
            }
            //添加BUFF数据
            string[] buffIdList = newObj.skillAddBuff.Split('$');
            BuffInfo tmpBuff = null;
            for (int i = 0; i < buffIdList.Length; i++)
            {
                tmpBuff = BuffInfoPool.GetInfo(int.Parse(buffIdList[i]));
                if (tmpBuff == null)
                {
                    Debug.Log("技能初始化时未找到关联的BUFF！！ id = " + newObj.id);
                    continue;
                }
                newObj.AddBuff(tmpBuff);
            }
            //添加 voice 的数据
            if (newObj.voice != null)
            {
                // Voice names are kept as raw strings, one per '$' part.
                string[] voicelist = newObj.voice.Split('$');
                for (int i = 0; i < voicelist.Length; i++)
                {
                    newObj.AddVoidce(voicelist[i]);
                }
            }

            tableInfo.Add(newObj.id, newObj);
        }

        SpellUpInfo upInfo = new SpellUpInfo();
        XmlHelper xmlHelper = XmlHelper.GetInstance();
        yield return GameManager.GetInstance().StartCoroutine(xmlHelper.getContentsByFiledName(upInfo, "Data/captainUplevelSpell", true));
        List<System.Object> upDatas = xmlHelper.alList;
        foreach (System.Object obj in upDatas)
        {
            upInfo = (SpellUpInfo)obj;
            // The string is read as "itemId$count"; for example, "2001$5" gives item 2001 and
            // amount 5. Parts after the second are ignored.
            string[] itemStr = upInfo.uplevelNeedItemAndNum.Split('$');
            upInfo.needItemId = int.Parse(itemStr[0]);
            upInfo.needItemNum = int.Parse(itemStr[1]);
            skillUpTableInfo.Add(upInfo.level, upInfo);
        }
    }

    static public SpellInfo GetInfo(int id)
    {
        if (tableInfo != null && tableInfo.ContainsKey(id))
        {
            return tableInfo[id];
        }
        return null;
    }

    public override IEnumerator ReRead()
    {
        tableInfo.Clear();
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }

    static public SpellUpInfo GetSkillUpInfo(int level)
    {
        // Level 0 returns null before the lookup, so a level 0 row is never served even if the
        // file has one.
        if (level == 0)
        {
            return null;
        }
        if (skillUpTableInfo.ContainsKey(level))
        {
            return skillUpTableInfo[level];
        }
        return null;
    }
}
