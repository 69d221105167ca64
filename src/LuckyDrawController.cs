using UnityEngine;
using System.Collections.Generic;

//抽奖系统Controller
public class LuckyDrawController : IHandler
{
    /// <summary>
    /// 玩家信息
    /// </summary>
    private Player player;

    /// <summary>
    /// 图片名
    /// </summary>
    public string pictureName;

    /// <summary>
    /// 玩家积分
    /// </summary>
    public int playerCredit;

    /// <summary>
    /// 抽一次的钻石
    /// </summary>
    public int oneCost;

    /// <summary>
    /// 抽十次的钻石
    /// </summary>
    public int tenCost;

    /// <summary>
    /// 抽五十次的钻石
    /// </summary>
    public int fiftyCost;

    /// <summary>
    /// 抽奖名字
    /// </summary>
    public string title;

    /// <summary>
    /// 免费抽取次数
    /// </summary>
    public byte freeCount;

    public bool oneDraw = false;

    //十次抽奖结果
    public bool moreDraw = false;

    /// <summary>
    /// 可兑换奖励
    /// </summary>
    public List<RewardData> exchangeList = new List<RewardData>();

    /// <summary>
    /// 奖池中所有的奖品
    /// </summary>
    public List<RewardData> itemPoolList = new List<RewardData>();  

    /// <summary>
    /// 抽一次获得的对象
    /// </summary>
    public RewardData getOneItem = new RewardData();

    /// <summary>
    /// 抽十次获得的结果列表
    /// </summary>
    public List<RewardData> getItemList = new List<RewardData>();

    //<summary>
    //红点显示关闭
    //</summary>
    public int isActivityRedPoint = 0;

    //<summary>
    //活动是否开启。false:关闭，true：开启
    //</summary>
    public bool activityStatus = false;
    public LuckyDrawController()
    {

    }

    public HandlerType GetHanderType()
    {
        return HandlerType.LuckyDraw;
    }

    public void Init(Player oPlayer)
    {
        player = oPlayer;
    }

    public bool IsEnd()
    {
        return true;
    }
}
