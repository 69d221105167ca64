/*
 * Loads four XML tables (stage maps, scenes, captain combat thresholds and scene rewards) into
 * static dictionaries and answers lookups against them. Read must finish before the getters are
 * used, since they all read those static tables. Each table load yields on a coroutine and then
 * takes its rows from XmlHelper's shared alList, so the rows are copied out before the next load
 * replaces that list. Delimited fields are split on '$' by GetIntFromString and on ';' by
 * GetSplit, both while loading and in later lookups such as GetCaptain.
 */
using System.Collections.Generic;
using UnityEngine;

//副本信息类
public class GuankaPool : IDatabase
{
    //guankaMapInfo表的内容字典（关卡id-关卡信息内容）
    private static Dictionary<int, GuankaMapInfo> AllyTableInfo = new Dictionary<int, GuankaMapInfo>();
    //openScene表的内容字典（场景信息id-场景信息）
    public static Dictionary<int, GuankaSceneInfo> SceneTableInfo = new Dictionary<int, GuankaSceneInfo>();
    //副本出现武将需要技能配置表
    private static Dictionary<int, CaptainForGuankaInfo> Captain_Dictionary = new Dictionary<int, CaptainForGuankaInfo>();
    /// <summary>
    /// Scene rewards keyed by sceneId; each row carries three reward lists that SetReward parses
    /// from its bin strings.
    /// </summary>
    private static Dictionary<int, SceneRewardInfo> RewardTable = new Dictionary<int, SceneRewardInfo>();

    //副本的实例
    private static GuankaPool instance;

    //获取副本的实例
    public static GuankaPool GetInstance()
    {
        // Created on the first call and reused afterward; the tables themselves are static, so
        // every instance sees the same data.
        if (instance == null)
        {
            instance = new GuankaPool();
        }
        return instance;
    }

    //初始化数据
    public override System.Collections.IEnumerator Read()
    {
        // All four tables are emptied first so a second Read starts fresh, because Dictionary.Add
        // below throws on a key that is already present.
        AllyTableInfo.Clear();
        SceneTableInfo.Clear();
        Captain_Dictionary.Clear();
        RewardTable.Clear();
        //关卡信息数据表的属性
        GuankaMapInfo newObj = new GuankaMapInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(newObj, "Data/guanka", true));
        //获取关卡信息表数据
        List<object> datas = XmlHelper.GetInstance().alList;
        foreach (object item in datas)
        {
            newObj = (GuankaMapInfo)item;
            // Every stage starts with its full challenge count.
            newObj.challengeNum = newObj.challengeMaxNum;
            //获取胜利获得货币类型
            newObj.CurrencyList = GetCurrency(newObj);
            // Pos is parsed only when positionId is present; otherwise it keeps whatever value the
            // row was loaded with.
            if (!(newObj.positionId == null))
            {
                newObj.Pos = GetIntFromString(newObj.positionId);
            }

            AllyTableInfo.Add(newObj.id, newObj);
        }

        GuankaSceneInfo newSence = new GuankaSceneInfo();
        yield return GameManager.GetInstance().StartCoroutine
            (XmlHelper.GetInstance().getContentsByFiledName(newSence, "Data/openScene", true));
        //获取场景信息数据表
        List<object> datasSence = XmlHelper.GetInstance().alList;
        foreach (object item in datasSence)
        {
            newSence = (GuankaSceneInfo)item;
            newSence.SetName();
            newSence.SetBox();
            SceneTableInfo.Add(newSence.id, newSence);
        }
        CaptainForGuankaInfo captain = new CaptainForGuankaInfo();
        yield return GameManager.GetInstance().StartCoroutine
            (XmlHelper.GetInstance().getContentsByFiledName(captain, "Data/captainCombat", true));
        
        //获取副本数据表
        datas = XmlHelper.GetInstance().alList;
        for (int i = 0; i < datas.Count; i++)
        {
            captain = (CaptainForGuankaInfo)datas[i];
            // addCombat is a '$' list of combat thresholds, one per skill level in order;
            // GetCaptain reads index plus one as that level.
            captain.Combat_List = GetIntFromString(captain.addCombat);
            Captain_Dictionary.Add(captain.id, captain);
        }


        SceneRewardInfo reward = new SceneRewardInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(reward, "Data/sceneReward", true));
        List<object> dataReward = XmlHelper.GetInstance().alList;
        for (int i = 0; i < dataReward.Count; i++)
        {
            reward = (SceneRewardInfo)dataReward[i];
            // Each bin is a ';' list of 'id$count' pairs, turned into RewardData lists here.
            reward.firstReward = SetReward(reward.firstBin);
            reward.secondReward = SetReward(reward.secondBin);
            reward.thirdReward = SetReward(reward.thirdBin);
            RewardTable.Add(reward.sceneId, reward);
        }
    }

    //重读数据表
    public override System.Collections.IEnumerator ReRead()
    {
        AllyTableInfo.Clear();
        // 通过使用StartCoroutine关键词启动一个或多个协同程序。
        yield return GameManager.GetInstance().StartCoroutine(Read());

    }
    //返回openScene表内容
    public List<GuankaSceneInfo> GetTable()
    {
        // Builds a new list, so callers can change it without touching SceneTableInfo; the order
        // follows dictionary enumeration.
        List<GuankaSceneInfo> list = new List<GuankaSceneInfo>();

        foreach (var item in SceneTableInfo.Values)
        {
            list.Add(item);
        }
        return list;
    }

    public SceneRewardInfo GetRewardInfo(int id)
    {
        // Returns null for an unknown scene id instead of throwing.
        if (RewardTable.ContainsKey(id))
        {
            return RewardTable[id];
        }
        return null;
    }

    public List<RewardData> SetReward(string str)
    {
        List<RewardData> rewardList = new List<RewardData>();
        /// 字符串转换为List
        List<string> temp = GetSplit(str);
        // Example: "5$200;1001$3" gives id 5 count 200 of type 1, then id 1001 count 3 of type 3.
        for (int i = 0; i < temp.Count; i++)
        {
            RewardData info = new RewardData();
            List<int> listIds;
            // Each piece needs at least two '$' values, id first and count second, or listIds[1]
            // throws.
            listIds = GetIntFromString(temp[i]);
            // 如果物品id 小于100 物品是金钱，否则为物品

            if (listIds[0] < 100)
            {
                info.rewardType = 1;
            }
            else
            {
                info.rewardType = 3;
            }
            // The id is narrowed to ushort, so table ids must fit in 0 to 65535.
            info.rewardId = (ushort)listIds[0];
            info.rewardCount = listIds[1];
            rewardList.Add(info);
        }

        return rewardList;
    }
    //根据id返回一个关卡信息内容
    public GuankaMapInfo GetGuankaInfo(int i)
    {
        if (AllyTableInfo.ContainsKey(i))
        {
            return AllyTableInfo[i];
        }
        return null;
    }

    public GuankaMapInfo GetNextGankaInfo(int id)
    {
        // The id must exist, because a null from GetGuankaInfo is dereferenced here; a missing
        // next stage yields null.
        int newid = GetGuankaInfo(id).nextLevelID;
        GuankaMapInfo info = GetGuankaInfo(newid);
        return info;
    }

    //根据id返回一个场景信息内容
    public GuankaSceneInfo GetSceneInfo(int id)
    {
        if (SceneTableInfo.ContainsKey(id))
        {
            return SceneTableInfo[id];
        }
        return null;
    }

    /// <summary>
    /// 获取关卡列表数据
    /// </summary>
    /// <param name="id">场景id</param>
    /// <returns>关卡列表</returns>
    public List<GuankaMapInfo> GetMapList(int id)
    {
        List<GuankaMapInfo> list = new List<GuankaMapInfo>();
        Player player = GameManager.GetInstance().GetPlayer();
        // Linear scan of all stages keeping those whose sceneId matches; an unknown scene gives an
        // empty list.
        foreach (GuankaMapInfo item in AllyTableInfo.Values)
        {
            if (item.sceneId == id)
            {
                list.Add(item);
            }
        }
        return list;
    }
    //把字符串数据分解为定义的格式
    public List<int> GetIntFromString(string str)
    {
        List<int> iRet = new List<int>();
        // Every '$' piece must parse as an int, or int.Parse throws and aborts the caller,
        // including a Read in progress.
        string[] strRet = str.Split('$');
        for (int i = 0; i < strRet.Length; i++)
        {
            int temp = int.Parse(strRet[i]);
            iRet.Add(temp);
        }

        return iRet;
    }
    //以";"为分隔符，存储分割后的字段值格式
    public List<string> GetSplit(string str)
    {
        List<string> strResult = new List<string>();
        string[] temp = str.Split(';');
        foreach (var item in temp)
        {
            strResult.Add(item);
        }
        return strResult;
    }

    //如果关卡id存在，返回敌方武将战船的战船序列
    public List<int> GetEnemyShip(int id)
    {
        List<int> list = new List<int>();
        if (AllyTableInfo.ContainsKey(id))
        {
            // Parses enemyShipIds again on each call, so every caller receives its own list.
            return GetID(AllyTableInfo[id].enemyShipIds);
        }
        return null;
    }

    //如果关卡id存在，返回敌方武将（副将）站位序列
    public List<int> GetEnemyPos(int id)
    {
        if (AllyTableInfo.ContainsKey(id))
        {
            // Returns the stored list itself, so changes made by a caller show up in later calls.
            return AllyTableInfo[id].Pos;
        }
        return null;
    }

    public List<int> GetID(string id)
    {
        List<int> iRet = new List<int>();
        // Same '$' parsing as GetIntFromString.
        string[] strRet = id.Split('$');
        for (int i = 0; i < strRet.Length; i++)
        {
            int temp = int.Parse(strRet[i]);
            iRet.Add(temp);
        }
        return iRet;
    }

    public List<GuankaSceneInfo> GetSceneList(int level)
    {
        List<GuankaSceneInfo> list = new List<GuankaSceneInfo>();
        // Keeps scenes whose quality equals the given level.
        foreach (GuankaSceneInfo item in SceneTableInfo.Values)
        {
            if (item.quality == level)
            {
                list.Add(item);
            }
        }
        return list;
    }

    public List<int> GetDropItem(int mapId)
    {
        // mapId must exist, because info is used without a null check.
        GuankaMapInfo info = GetGuankaInfo(mapId);
        List<int> list = GetIntFromString(info.dropshow);
        return list;
    }

    public List<Currency> GetCurrency(GuankaMapInfo info)
    {
        List<Currency> retList = new List<Currency>();
        // Ids and amounts are paired by index: ids "1$2" with nums "50$0" yield a single Currency
        // of type 1 and amount 50, since zero amounts are dropped.
        List<int> ids = GetIntFromString(info.winCurrencyIds);
        List<int> nums = GetIntFromString(info.winCurrencyNums);
        // The count comes from ids, so nums must have at least as many entries.
        int count = ids.Count;
        for (int i = 0; i < count; i++)
        {
            //关卡可增加或者减少的货币数量
            Currency curInfo = new Currency();
            // The id is narrowed to byte before it is cast to the enum.
            curInfo.type = (Currency.CURRENCY_TYPE)(byte)ids[i];
            curInfo.restAmount = nums[i];
            //着剩余数量为0，则此关卡没有此属性可改变

            if (curInfo.restAmount != 0)
            {
                retList.Add(curInfo);
            }
        }
        return retList;
    }

    public List<GuankaMapInfo> GetMapListInfoForLv(int lv)
    {
        List<GuankaMapInfo> retList = new List<GuankaMapInfo>();
        // Linear scan keeping stages whose level matches lv.
        foreach (var item in AllyTableInfo.Values)
        {
            if (item.level == lv)
            {
                retList.Add(item);
            }
        }
        return retList;
    }

    /// <summary>
    /// Collects, for each captain, the first skill level whose combat threshold reaches num, then
    /// picks one of those captains at random and loads that level's skill ids. Example: Combat_List
    /// [100,300,600] with num 250 makes the captain a candidate at level 2.
    /// </summary>
    public Officer GetCaptain(int num)
    {
        Officer retValue = new Officer();
        //武将的id
        List<int> captainId = new List<int>();
        //武将出现技能条件（需求达到的战功等级）列表
        List<int> minNum = new List<int>();
        int tempCaptainId = 0;
        int tempMaxNum = 0;
        // These track the captain and level with the highest threshold seen. If no threshold is
        // above zero, the fallback id stays 0.
        int tempLevel = 0;
        foreach (var item in Captain_Dictionary.Values)
        {
            for (int i = 0; i < item.Combat_List.Count; i++)
            {
                if (tempMaxNum < item.Combat_List[i])
                {
                    tempMaxNum = item.Combat_List[i];
                    tempCaptainId = item.id;
                    tempLevel = i + 1;
                }
                // The break keeps only the lowest qualifying level for each captain.
                if (item.Combat_List[i] >= num)
                {
                    captainId.Add(item.id);
                    minNum.Add(i + 1);
                    break;
                }

            }
        }
        // The fallback is used only when no captain qualified, and in that case every threshold
        // was scanned. The captain with the largest threshold is then chosen at its top level.
        if (captainId.Count == 0)
        {
            captainId.Add(tempCaptainId);
            minNum.Add(tempLevel);
        }
        // The upper bound is exclusive for ints, so every candidate is equally likely.
        int index = UnityEngine.Random.Range(0, captainId.Count);
        retValue.id = captainId[index];
        retValue.infoId = captainId[index];
        retValue.NeedSkillLevel = minNum[index];
        List<int> idList = new List<int>();
        if (Captain_Dictionary.ContainsKey(retValue.id))
        {
            CaptainForGuankaInfo info = Captain_Dictionary[retValue.id];
            // Only levels 1 to 10 map to skill columns; any other level leaves idList empty.
            switch (retValue.NeedSkillLevel)
            {
                case 1:
                    idList = GetIntFromString(info.level1);
                    break;
                case 2:
                    idList = GetIntFromString(info.level2);
                    break;
                case 3:
                    idList = GetIntFromString(info.level3);
                    break;
                case 4:
                    idList = GetIntFromString(info.level4);
                    break;
                case 5:
                    idList = GetIntFromString(info.level5);
                    break;
                case 6:
                    idList = GetIntFromString(info.level6);
                    break;
                case 7:
                    idList = GetIntFromString(info.level7);
                    break;
                case 8:
                    idList = GetIntFromString(info.level8);
                    break;
                case 9:
                    idList = GetIntFromString(info.level9);
                    break;
                case 10:
                    idList = GetIntFromString(info.level10);
                    break;
                default:
                    break;
            }
        }

        retValue.InitSkillForIDs(idList);

        return retValue;
    }
}
