/*
 * Plain data holder for one map inside a scene, with ids, links, costs, rewards and display data
 * in public fields, plus GetLevel and IsBossStage. State starts as CLOSE, and CurrencyList and Pos
 * start empty, while GoodList stays null until assigned.
 */
using System.Collections.Generic;

/// <summary>
/// 章节内关卡的Info
/// </summary>
public class GuankaMapInfo
{ 
    //地图ID
    public int id;
    //地图名字
    public string name;
    //归属组ID
    public int ingroup;
    //章节ID
    public int sceneId;
    //前置地图ID
    public string preGuankas;
    //后置地图ID
    public string nextGuankaIds;
    //下一可选困难关登录ID
    public int nextLevelID;
    //地图关卡难度
    public int level;
    //消耗体力
    public byte costEnergy;
    //挑战次数当前值
    public int challengeNum;
    //开启状态
    public GuankaState State = GuankaState.CLOSE;
    //星星
    public int StarNums;
    //挑战次数最大值
    public int challengeMaxNum;
    //模型ID
    public string enemyShipIds;
    public string friendShipIds;
    //挑战胜利获得经验
    public int winExperience;
    //挑战失败获得经验
    public int failExperience;
    public int winFeat;
    public int winPractice;
    //通关奖励
    public string victoryGoods;
    //掉落奖励
    public string dropModelId;
    /// <summary>
    /// Kept separate from skybox below, which has no default value.
    /// </summary>
    public string skyBox = "Sky_06";
    // 最大限时时间
    public int fightTimeLimit;
    public string winCurrencyIds;
    public string winCurrencyNums;
    public List<Currency> CurrencyList = new List<Currency>();

    public int startPlotId;
    public int endPlotId;

    public string skybox;
    public string WinConditionsType;						//胜利条件类型
    public string WinConditionsValue;						//胜利条件值
    public string goalDescription;						//目标描述
    public string description;
    public List<int> Pos = new List<int>();
    public string waterName;

    public List<int> GoodList;

    public string dropshow;
    public int Combat;
    public int needCombat;
    public string describe;
    public CountriesType countries;
    public string awardItemTips;
    bool isBossStage;
    /// <summary>
    /// Read by GuankaMapCheckItem to offer a reset and to show its reSetNeedDim cost.
    /// </summary>
    public byte reSetCount;
    public short reSetNeedDim;
    public string positionId;

    //根据sceneID判断难度
    public GuankaLevel GetLevel()
    {
        // Decides difficulty from sceneId alone, not from the level field. For example, 200 is
        // Normal and 201 is Hard. GuankaController routes its current map slots by this result.
        if (sceneId > 200)
        {
            return GuankaLevel.Hard;
        }

        return GuankaLevel.Normal;
    }

    public bool IsBossStage
    {
        set { isBossStage = value; }
        get { return isBossStage; }
    }
}
