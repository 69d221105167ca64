/*
 * Loads five commander tables from data files in one coroutine and answers static lookups over
 * them. Read fetches each file in turn through the XML helper and waits for it. It then converts
 * the helper's shared alList into typed rows, splitting delimited string fields into numbers
 * before storing each row by key. Because every fetch reuses alList, each table is copied out
 * before the next fetch starts. The remaining methods read these tables or choose flag image names
 * from nationality and account mode.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OfficerPool : IDatabase
{
    
    /// <summary>
    /// Commander rows keyed by id, filled by Read and searched by GetInfo and
    /// GetCaptainInfoByQuality.
    /// </summary>
    private static Dictionary<int, OfficerInfo> tableInfo = new Dictionary<int, OfficerInfo>();

    /// <summary>
    /// Dismissal lines grouped by step: the first row seen for a step is stored, and it collects
    /// the contents of every row with that step.
    /// </summary>
    private static Dictionary<int, OfficerWordInfo> CaptainWordList = new Dictionary<int, OfficerWordInfo>();

    private static Dictionary<byte, OfficerExpInfo> captainExpInfoTable = new Dictionary<byte, OfficerExpInfo>();

    /// <summary>
    /// Keyed by junxian and type joined by an underscore, so junxian 3 with type 2 is stored under
    /// "3_2".
    /// </summary>
    private static Dictionary<string, CaptainRankInfo> captainRankInfoTable = new Dictionary<string, CaptainRankInfo>();

    private static Dictionary<int, CaptainExerciseInfo> captainExerciseInfoTable = new Dictionary<int, CaptainExerciseInfo>();

    public override IEnumerator Read()
    {
        // These tables are emptied first so that a repeated Read does not throw on duplicate keys
        // when Add runs, nor append the dismissal lines again.
        captainRankInfoTable.Clear();
        CaptainWordList.Clear();
        captainExpInfoTable.Clear();
        captainExerciseInfoTable.Clear();
        tableInfo.Clear();
        OfficerInfo newObj = new OfficerInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(newObj, "Data/captain"));

        List<object> datas = XmlHelper.GetInstance().alList;
        for (int i = 0; i < datas.Count; i++)
        {
            newObj = (OfficerInfo)datas[i];
            //开战解除到达两个阶段使用的金币数量
            string[] upStarNeedGoldStr = newObj.openSpellNeedGolds.Split(Common.SEMICOLON);
            //开战接触到达两个阶段使用的材料信息
            string[] upStarNeedItemAndNumStr = newObj.openSpellNeedItems.Split(Common.SEMICOLON);
            // Gold and item parts are paired by index, and each item part holds an id and a count
            // separated by a dollar sign. For example, golds "100;200" with items "5$2;6$3" give
            // golds 100 and 200, item ids 5 and 6, and counts 2 and 3. The item field needs at
            // least as many parts as the gold field, or indexing throws.
            for(int j=0;j< upStarNeedGoldStr.Length; j++)
            {
                int gold = int.Parse(upStarNeedGoldStr[j]);
                newObj.upStarNeedGoldList.Add(gold);
                //物品的id和使用数量
                string[] strTmp = upStarNeedItemAndNumStr[j].Split(Common.DOLLAR);
                newObj.upStarNeedItemIdList.Add(int.Parse(strTmp[0]));
                newObj.upStarNeedItemNumList.Add(int.Parse(strTmp[1]));
            }

            //晋升指挥官
            if (newObj.promotionNeedItemNums != null)
            {
                // Item counts and commander counts are paired by index in the same way, so the
                // second field needs at least as many dollar parts as the first.
                string[] prometionNeedItemNumStr = newObj.promotionNeedItemNums.Split(Common.DOLLAR);
                string[] prometionNeedCaptainNumStr = newObj.promotionNeedCaptainNums.Split(Common.DOLLAR);

                for (int k = 0; k < prometionNeedItemNumStr.Length; k++)
                    { 
                    newObj.AddPromotionNeedItemNums(ushort.Parse(prometionNeedItemNumStr[k]));
                    newObj.AddpromotionNeedCaptainNums(byte.Parse(prometionNeedCaptainNumStr[k]));
                }

            }

            //属性值
            string[] lvStr = newObj.baseValue.Split(Common.DOLLAR);
            // The base value is stored as "attack$hp", so "120$900" gives attack 120 and hp 900.
            // With fewer than two parts, both fields keep their defaults.
            if (lvStr.Length > 1)
            {
                newObj.basePropAttack = int.Parse(lvStr[0]);
                newObj.basePropHp = int.Parse(lvStr[1]);
            }

            //特殊属性
            string[] specialPropStr = newObj.baseSpecialValue.Split(Common.SEMICOLON);
            for (int j=0;j< specialPropStr.Length; j++)
            {
                newObj.AddSpecialProp(specialPropStr[j]);
            }


            tableInfo.Add(newObj.id, newObj);
        }

        OfficerWordInfo wordInfo = new OfficerWordInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(wordInfo, "Data/captainByFired"));

        datas = XmlHelper.GetInstance().alList;
        for (int i = 0; i < datas.Count; i++)
        {
            wordInfo = (OfficerWordInfo)datas[i];
            //step ，也就是类型进行分类存储
            if (CaptainWordList.ContainsKey(wordInfo.step))
            {
                // For a step that already exists, only the text is added, and the stored first row
                // keeps serving as the group.
                CaptainWordList[wordInfo.step].WordList.Add(wordInfo.contents);
            }
            else
            {
                CaptainWordList.Add(wordInfo.step, wordInfo);
                wordInfo.WordList.Add(wordInfo.contents);
            }
        }

        OfficerExpInfo captainExpInfo = new OfficerExpInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(captainExpInfo, "Data/captainExp"));

        datas = XmlHelper.GetInstance().alList;
        for (int i = 0; i < datas.Count; i++)
        {
            captainExpInfo = (OfficerExpInfo) datas[i];
            // Keyed by level. GetLvUpExp_List reads these keys counting up from a given level.
            captainExpInfoTable.Add(captainExpInfo.lv, captainExpInfo);
        }

        CaptainRankInfo captainRankInfo = new CaptainRankInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(captainRankInfo, "Data/captainRank"));

        datas = XmlHelper.GetInstance().alList;
        foreach (object obj in datas)
        {
            captainRankInfo = (CaptainRankInfo) obj;
            string[] lvStr = captainRankInfo.lvAddProperty.Split(Common.DOLLAR);
            string[] promoteStr = captainRankInfo.promoteAddProperty.Split(Common.DOLLAR);

            if (lvStr.Length > 1)
            {
                captainRankInfo.lvAddAttack = int.Parse(lvStr[0]);
                captainRankInfo.lvAddHp = int.Parse(lvStr[1]);
            }

            if (promoteStr.Length > 1)
            {
                captainRankInfo.promoteAttack = int.Parse(promoteStr[0]);
                captainRankInfo.promoteHp = int.Parse(promoteStr[1]);
            }

            string[] specialPropStr = captainRankInfo.promoteAddSpecialProperty.Split(Common.SEMICOLON);
            for (int j = 0; j < specialPropStr.Length; j++)
            {
                captainRankInfo.AddPromoteSpecialProperty(specialPropStr[j]);
            }

            // This key format must match the one built in GetCaptainRankInfo.
            captainRankInfoTable.Add(captainRankInfo.junxian + "_" + captainRankInfo.type, captainRankInfo);
        }

        CaptainExerciseInfo captainExerciseInfo = new CaptainExerciseInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(captainExerciseInfo, "Data/CaptainExercise")); 
        datas = XmlHelper.GetInstance().alList;
        foreach (object var in datas)
        {
            captainExerciseInfo = (CaptainExerciseInfo) var;
            captainExerciseInfo.Init();
            captainExerciseInfoTable.Add(captainExerciseInfo.TypeID, captainExerciseInfo);
        }
    }


    /// <summary>
    /// 通过库存id 来查询队长信息
    /// </summary>
    public static OfficerInfo GetInfo(int CaptianId)
    {
        if (!tableInfo.ContainsKey(CaptianId))
        {
            // A missing id is logged as an error and gives null, so callers must check the result.
            Debug.LogError("Can't find captain id +" + CaptianId);
            return null;
        }
        return tableInfo[CaptianId];
    }

    public static string GetWordInfo(int step)
    {
        if (CaptainWordList.ContainsKey(step))
        {
            // With int bounds, Random.Range excludes the upper bound, so any index from zero to
            // the last line can be picked.
            int randomint = Random.Range(0, CaptainWordList[step].WordList.Count);
            return CaptainWordList[step].WordList[randomint];
        }
        return null;
    }

    public static OfficerExpInfo GetCaptainExpInfo(byte lv)
    {
        if (captainExpInfoTable.ContainsKey(lv))
        {
            return captainExpInfoTable[lv];
        }
        else
        {
            return null;
        }
    }


    public override IEnumerator ReRead()
    {
        if (tableInfo != null)
        {
            tableInfo.Clear();
            yield return GameManager.GetInstance().StartCoroutine(Read());
        }
    }

    /// <summary>
    /// Returns the experience cost of each level from Lv upward until their sum reaches LastExp
    /// plus AddExp. For example, with a target of 30+100=130 and level costs 50, 60 and 80, the
    /// totals run 50, 110 and 190, which gives [50, 60, 80].
    /// </summary>
    public static List<float> GetLvUpExp_List(int Lv, int LastExp, int AddExp)
    {
        List<float> Arr_LvExp = new List<float>();

        int TotlExp = 0;          //总经验

        for (byte i = (byte)Lv; i < captainExpInfoTable.Count; i++)
        {

            // The check comes before each add, so the last entry pushes the total to or past the
            // target. The loop still runs to the table's count but adds nothing more.
            if (TotlExp < (LastExp + AddExp))
            {
                    Arr_LvExp.Add(captainExpInfoTable[i].exp);
                    TotlExp += captainExpInfoTable[i].exp;
            }
        }
        // When nothing was added, for example when Lv is at or above the table count, the entry
        // keyed by the count itself is returned as the single step.
        if (Arr_LvExp.Count == 0)
        {
            //强行提升到下一级
            Arr_LvExp.Add(captainExpInfoTable[(byte)captainExpInfoTable.Count].exp);
        }

        return Arr_LvExp;
    }

    public static string GetCountrySpriteName(OfficerInfo info)
    {
        return GetCountrySpriteName(info.nationality);
    }

    public static string GetCountrySpriteName(int nationality)
    {
        // Examine mode selects a different set of sprite names, and an unknown nationality returns
        // null.
        switch (nationality)
        {
            case (int)NationType.JAPAN: return AccountControl.isExamineMode ? "GQ_RB" : "GQ_riben";
            case (int)NationType.GERMANY: return AccountControl.isExamineMode ? "GQ_DG" : "GQ_deguo";
            case (int)NationType.UK: return AccountControl.isExamineMode ? "GQ_YG" : "GQ_yingguo";
            case (int)NationType.USA: return AccountControl.isExamineMode ? "GQ_MG" : "GQ_meiguo";
            case (int)NationType.RUSS: return AccountControl.isExamineMode ? "GQ_ELS" : "GQ_eguo";
            default: return null;
        }
    }

    public static string GetCountryTextureName(OfficerInfo info)
    {
        return GetCountryTextureName(info.nationality);
    }

    public static string GetCountryTextureName(int nationality)
    {
        // Outside examine mode, Germany also depends on the account's area type. Unknown values
        // return an empty string rather than null.
        switch ((NationType)nationality)
        {
            case NationType.JAPAN: return AccountControl.isExamineMode ? "GQ_S_RB" : "TY_GQ_01";
                case NationType.GERMANY:
                    if (AccountControl.GetInstance().GetAreaType() == AreaType.Germany)
                    {
                        return AccountControl.isExamineMode ? "GQ_S_DG" : "TY_GQ_04_2";
                    }
                    else
                    {
                        return AccountControl.isExamineMode ? "GQ_S_DG" : "TY_GQ_04";
                    }
            case NationType.UK: return AccountControl.isExamineMode ? "GQ_S_YG" : "TY_GQ_03";
            case NationType.USA: return AccountControl.isExamineMode ? "GQ_S_MG" : "TY_GQ_02";
            case NationType.RUSS: return AccountControl.isExamineMode ? "GQ_S_ELS" : "TY_GQ_10";
            default: return string.Empty;
        }
    }

    /// <summary>
    /// 根据指挥官品质获取
    /// </summary>
    public static List<OfficerInfo> GetCaptainInfoByQuality(int quality)
    {
        // Scans every commander on each call and returns a new list, which is empty when no
        // quality matches.
        List<OfficerInfo> infoList = new List<OfficerInfo>();
        foreach (OfficerInfo info in tableInfo.Values)
        {
            if (info.quality == quality)
            {
                infoList.Add(info);
            }
        }
        return infoList;
    }

    public static CaptainRankInfo GetCaptainRankInfo(byte rankLv, byte famousQuality)
    {
        // Builds the same underscore key used when the table was filled, so rankLv 3 with
        // famousQuality 1 looks up "3_1".
        string index = rankLv + "_" + famousQuality;
        if (captainRankInfoTable.ContainsKey(index))
        {
            return captainRankInfoTable[index];
        }
        else
        {
            return null;
        }
    }

    public static CaptainExerciseInfo GetCaptainExerciseInfo(int type)
    {
        if (captainExerciseInfoTable.ContainsKey(type))
        {
            return captainExerciseInfoTable[type];
            }
        else
        {
            return null;
        }
    }

    public static List<CaptainExerciseInfo> GetCaptainExerciseInfoList()
    {
        // Copies the values into a fresh list, so callers can change it without touching the
        // table.
        List<CaptainExerciseInfo> List=new List<CaptainExerciseInfo>();
        foreach (var VARIABLE in captainExerciseInfoTable.Values)
        {
            List.Add(VARIABLE);
        }


        return List;
    }
}
