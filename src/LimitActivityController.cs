/*
 * Holds the current player's time-limited activity data and turns server replies into the lists
 * that the activity panels read. ApplyLimitActivityList sends the requests through
 * LimitActivityAction. The matching On... callbacks replace or update limitActivityDataList, add
 * locally built fruit-machine and slot-machine entries when ActivityController reports them open,
 * and then refresh the current panel. GetLimitActivityTypeList and GetTiroTypeList split that one
 * list into two tabs, keeping the first entry of each activity type. The first tab is sorted by
 * the ranks that Init puts in SequenceDic, through LimitActivityData.CompareTo. Init must run
 * before sorting, or every type falls back to rank 100.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Registered under HandlerType.LIMIT_ACTIVITY; LimitActivityData and LimitActivityItem fetch it
/// from the current player with GetHandler and a cast.
/// </summary>
public class LimitActivityController : IHandler
{
    /// <summary>
    /// Raised by OnApplyLimitActivityList each time a list arrives; nothing in this class lowers it
    /// again.
    /// </summary>
    public bool isWaitCreateActivityPanel;
    /// <summary>
    /// Set by Init and returned by IsEnd, so the handler counts as finished as soon as Init has
    /// run.
    /// </summary>
    public bool isInitFinish=false;

    public ActivityType currentLimitActivityType;
    public ActivityType currentTiroType;

    /// <summary>
    /// Countdown registered with TimeManager by SetApplyNextLimitBuyStartTime; its onFinish opens
    /// the limit-buy panel.
    /// </summary>
    public MyTime NextLimitBuyStartTime;
    public bool isFirstLogin = false;
    /// <summary>
    /// Last value of the server's finish-number list minus the finishNum of the last
    /// PURCHASE_DIAMOND tier, taken before that finishNum is overwritten in
    /// OnApplyLimitActivityList.
    /// </summary>
    public int rechargeDay = 0;

    /// <summary>
    /// When true, IsNewClaim reports a claimable reward whatever the list holds.
    /// </summary>
    public bool isLimitActivityRedPoint = false;
    /// <summary>
    /// Same override for IsNewClaimTiroType.
    /// </summary>
    public bool isTiroRedPoint = false;
    public LimitShopManager limitShopManager = new LimitShopManager();
    public TiroData tiroData = new TiroData();
    public PurchaseLotteryManager purchaseLotteryManager = new PurchaseLotteryManager();
    public LimitVipDateGiftManager limitVipDateGiftManager = new LimitVipDateGiftManager();
    /// <summary>
    /// Discount per activity type, read by GetDisCount, which gives 0 for any type not present.
    /// </summary>
    public Dictionary<ActivityType, int> discountDic = new Dictionary<ActivityType, int>();
    public ScoreShop scoreShop = new ScoreShop();
    public RechargeRebateData rechargeRebateData = new RechargeRebateData();
    /// <summary>
    /// Searched linearly by id in GetLimitBuyData.
    /// </summary>
    public List<LimitBuyData> limitBuyDataList = new List<LimitBuyData>();

    //所有限时活动数据列表，每项活动可能有多个任务
    private  List<LimitActivityData> limitActivityDataList = new List<LimitActivityData>();
    //活动顺序字典
    private  Dictionary<ActivityType, int> SequenceDic = new Dictionary<ActivityType, int>();

    /// <summary>
    /// Lets whatever looks handlers up by type find this one as LIMIT_ACTIVITY.
    /// </summary>
    public HandlerType GetHanderType()
    {
        return HandlerType.LIMIT_ACTIVITY;
    }

    /// <summary>
    /// Rebuilds the display order of limit activities, where lower numbers sort first in
    /// GetLimitActivityTypeList. Clearing first keeps a repeated call from throwing on duplicate
    /// keys in Dictionary.Add. Types not listed here, such as TIRO, get 100 from GetSequence.
    /// </summary>
    public void Init(Player oPlayer)
    {
        isInitFinish = true;
        SequenceDic.Clear();
        //活动顺序
        SequenceDic.Add(ActivityType.SPRING_FESTIVAL, 1);
        SequenceDic.Add(ActivityType.Top_up_Ranking, 2);
        SequenceDic.Add(ActivityType.LIMIT_BUY, 3);
        SequenceDic.Add(ActivityType.HONG_BAO  , 4);
        SequenceDic.Add(ActivityType.LIMIT_SHIP, 5);
        SequenceDic.Add(ActivityType.PURCHASE_DIAMOND, 6);
        SequenceDic.Add(ActivityType.LIMIT_CAPTAIN, 7);
        SequenceDic.Add(ActivityType.RECHARGE_REBATE, 8);
        SequenceDic.Add(ActivityType.SCORE_SHOP, 9);
        SequenceDic.Add(ActivityType.VIP_WEEK_GIFT, 10);
        SequenceDic.Add(ActivityType.ENERGY_HALVED, 11);
        SequenceDic.Add(ActivityType.VIP_DAY_GIFT, 12);
        SequenceDic.Add(ActivityType.GUANKA_DOUBLE_GOLD, 13);

        SequenceDic.Add(ActivityType.GUANKA_DOUBLE_ITEM, 14);
        SequenceDic.Add(ActivityType.PURCHASE_LOTTERY, 15);
        SequenceDic.Add(ActivityType.CLIMBING_DOUBLE_GOLD, 16);
        SequenceDic.Add(ActivityType.FRUIT_MACHINE, 17);
        SequenceDic.Add(ActivityType.RECRUIT_SAILOR_HALVED, 18);
        SequenceDic.Add(ActivityType.RECRUIT_HALVED, 19);
        SequenceDic.Add(ActivityType.RECRUIT_SHIP_HALVED, 20);
        SequenceDic.Add(ActivityType.LIMIT_SHOP_DISCOUNT, 21);
        SequenceDic.Add(ActivityType.SINGLE_RECHARGE, 22);
    }

    /// <summary>
    /// Readiness rests on isInitFinish alone, which is true once Init has run.
    /// </summary>
    public bool IsEnd()
    {
        return isInitFinish;
    }

    /// <summary>
    /// 申请限时活动列表
    /// </summary>
    public  void ApplyLimitActivityList()
    {
        // Sends three requests: the activity list, the purchase lottery and the tiro data. The
        // list reply comes back through OnApplyLimitActivityList.
        LimitActivityAction.GetInstance().ApplyLimitActivityList();
        LimitActivityAction.GetInstance().ApplyPurchaseLottery();
        LimitActivityAction.GetInstance().ApplyTiroData();
    }

    /// <summary>
    /// 申请限时活动数据后触发回调
    /// </summary>
    public void OnApplyLimitActivityList(List<LimitActivityData> list,List<int> finishNumList)
    {
        // Before the old list is dropped, its countdowns are taken off TimeManager. Fruit-machine
        // and slot-machine timers are skipped because they are ActivityController's own Turn_Time
        // and slotsFadeTime, only borrowed by the entries built below.
        foreach (LimitActivityData oData in limitActivityDataList)
        {
            if (oData.leftTime != null && oData.activityType!=(ushort)ActivityType.FRUIT_MACHINE && oData.activityType != (ushort)ActivityType.SLOT_MACHINE)
            {
                TimeManager.GetInstance().RemoveTime(oData.leftTime);
            }
        }
        limitActivityDataList.Clear();
        // The caller's list object becomes the stored list, so both refer to the same data from
        // here on.
        limitActivityDataList = list;
        isWaitCreateActivityPanel = true;//开启创建限时活动按钮

        // Fruit and slot machines are not taken from the server list. Entries are built locally
        // with activityId equal to the type and the controller's countdown, so they show and sort
        // like the rest.
        if (activityController.IsOpenActivity(ActivityType.FRUIT_MACHINE))
        {
            LimitActivityData fruitActivity = new LimitActivityData();
            fruitActivity.activityType = (byte)ActivityType.FRUIT_MACHINE;
            fruitActivity.activityId = fruitActivity.activityType;
            fruitActivity.leftTime = activityController.Turn_Time;
            limitActivityDataList.Add(fruitActivity);
        }
        if (activityController.IsOpenActivity(ActivityType.SLOT_MACHINE))
        {
            LimitActivityData slotActivity = new LimitActivityData();
            slotActivity.activityType = (byte)ActivityType.SLOT_MACHINE;
            slotActivity.activityId = slotActivity.activityType;
            slotActivity.leftTime = activityController.slotsFadeTime;
            limitActivityDataList.Add(slotActivity);
        }
        // If an energy-halved activity is in the list, its discount is requested from the server.
        if(GetLimitActivityData((byte)ActivityType.ENERGY_HALVED) != null)
        {
            LimitActivityAction.GetInstance().ApplyDiscount(ActivityType.ENERGY_HALVED);
        }
        // PURCHASE_DIAMOND can have several tiers in the list. finishNumList holds one progress
        // value per tier, matched by position.
        List<LimitActivityData> rechargeList = GetActivityDataByTypeId((ushort)ActivityType.PURCHASE_DIAMOND);
        if (finishNumList.Count > 0 && rechargeList.Count >0)
        {
            // Computed before the loop overwrites finishNum. For example, finishNumList [3, 5]
            // with the last tier holding finishNum 2 gives rechargeDay = 5 - 2 = 3.
            rechargeDay = finishNumList[finishNumList.Count-1] - rechargeList[rechargeList.Count - 1].finishNum;
        }
        // Tier i takes finishNumList[i]. Tiers past the end of the list keep their old finishNum,
        // and surplus values are ignored.
        for (int i = 0; i < rechargeList.Count; i++)
        {
            // 在星之兵粮充值里面的每个起充里面设置达成条件
            if(i < finishNumList.Count)
            {
                rechargeList[i].finishNum = finishNumList[i];
            }
        }
        // Redraws the open panel so it reads the rebuilt list.
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// 申请领取限时活动奖励
    /// </summary>
    public  void ApplyClaimActivityReward(ushort activityId)
    {
        // The result comes back through OnApplyClaimActivityReward with the same activityId.
        LimitActivityAction.GetInstance().ApplyClaimActivityReward(activityId);
    }

    /// <summary>
    /// 申请领取限时活动奖励后触发回调
    /// </summary>
    public  void OnApplyClaimActivityReward(ushort activityId)
    {
        // Only the first entry with this id is marked claimed. Claimed entries leave the list so
        // the panel stops showing them, except PURCHASE_DIAMOND tiers, which stay visible as
        // claimed. If no entry matches, nothing is removed, but the sound and the refresh still
        // run.
        LimitActivityData data = null;
        foreach (LimitActivityData oData in limitActivityDataList)
        {
            if (oData.activityId == activityId)
            {
                oData.canClaim = 0;
                oData.claimed = 1;
                data = oData;
                break;
            }
        }
        if (data != null && data.activityType != (ushort)ActivityType.PURCHASE_DIAMOND)
        {
            limitActivityDataList.Remove(data);
        }
        MusicManager.instance.Play(AudioConfig.UI_Award_BD_Get);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// 获取活动类型
    /// </summary>
    /// <param name="activityType"></param>
    public LimitActivityData GetLimitActivityData(byte activityType)
    {
        // Returns the first entry of the type in list order, or null when the type is absent.
        // OnApplyLimitActivityList uses the null check to see whether an activity is running.
        foreach (LimitActivityData oData in limitActivityDataList)
        {
            if (oData.activityType == activityType)
            {
                return oData;
            }
        }
        return null;
    }

    /// <summary>
    /// Drives the main red dot. The flag overrides everything; otherwise any claimable entry counts
    /// except slot-machine ones, which IsNewClaimTiroType reports instead through GetTiroTypeList.
    /// </summary>
    public  bool IsNewClaim()
    {
        if (isLimitActivityRedPoint)
            return true;

        foreach (LimitActivityData oData in limitActivityDataList)
        {
            if (oData.activityType != (ushort)ActivityType.SLOT_MACHINE && oData.IsCanClaim)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 以活动类型分类
    /// </summary>
    public  List<LimitActivityData> GetLimitActivityTypeList()
    {
        List<LimitActivityData> list = new List<LimitActivityData>();
        // Keeps only the first entry of each activity type, so a multi-tier activity appears once
        // as a tab.
        Dictionary<byte, LimitActivityData> typeDic = new Dictionary<byte, LimitActivityData>();

        foreach (LimitActivityData oData in limitActivityDataList)
        {
            if (!typeDic.ContainsKey(oData.activityType))
            {
                typeDic.Add(oData.activityType, oData);
            }
        }

        // Dictionary enumeration order is not guaranteed, so the Sort below supplies the visible
        // order.
        foreach (LimitActivityData oData in typeDic.Values)
        {
            // 黄金坞,系统控制 , 自选宝物列表,甜甜圈2倍率 (队长开会上已确定删去甜甜圈)
            if (oData.activityType != (byte)ActivityType.SPECIFY_TREASURE_LIST && oData.activityType != (byte)ActivityType.STARGAZING_SHIP 
                && oData.activityType != (byte)ActivityType.TIRO && oData.activityType != (byte)ActivityType.SLOT_MACHINE
                 && oData.activityType != (byte)ActivityType.DONUT_REWARD)
                list.Add(oData);
        }
        // Sorts through LimitActivityData.CompareTo by SequenceDic rank. Types with equal rank,
        // such as all unlisted ones at 100, have no fixed relative order because List.Sort is not
        // stable.
        list.Sort();
        return list;
    }

    /// <summary>
    /// 获取某类型的活动
    /// </summary>
    /// <param name="typeId"></param>
    public  List<LimitActivityData> GetActivityDataByTypeId(ushort typeId)
    {
        // Matches by type, so it returns every tier of a multi-tier activity in list order, or an
        // empty list when there is none.
        List<LimitActivityData> list = new List<LimitActivityData>();
        foreach (LimitActivityData oData in limitActivityDataList)
        {
            if (oData.activityType == typeId)
                list.Add(oData);
        }
        return list;
    }

    /// <summary>
    /// Depends only on the type's parity. Type 4 gives 1 and type 7 gives 0, so the result is fixed
    /// for each type.
    /// </summary>
    public  int GetRandomColor(LimitActivityData data)
    {
        if (data.activityType % 2 == 0)
            return 1;
        else
            return 0;
    }

    /// <summary>
    /// 返回泰若活动列表
    /// </summary>
    public List<LimitActivityData> GetTiroTypeList()
    {
        // Builds the other tab: one entry per type, kept only for TIRO and SLOT_MACHINE, which
        // GetLimitActivityTypeList leaves out. This list is not sorted.
        List<LimitActivityData> list = new List<LimitActivityData>();
        Dictionary<byte, LimitActivityData> typeDic = new Dictionary<byte, LimitActivityData>();

        foreach (LimitActivityData oData in limitActivityDataList)
        {
            if (!typeDic.ContainsKey(oData.activityType))
            {
                typeDic.Add(oData.activityType, oData);
            }
        }

        foreach (LimitActivityData oData in typeDic.Values)
        {
            if (oData.activityType == (byte)ActivityType.TIRO || oData.activityType ==(byte)ActivityType.SLOT_MACHINE)
                list.Add(oData);
        }

        return list;
    }

    /// <summary>
    /// Red dot for the tiro tab. The flag overrides; otherwise any entry from GetTiroTypeList for
    /// which IsCanClaim is true counts.
    /// </summary>
    public bool IsNewClaimTiroType()
    {
        if (isTiroRedPoint)
            return true;

        List<LimitActivityData> list = GetTiroTypeList();

        foreach (LimitActivityData item in list)
        {
            if (item.IsCanClaim == true)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Unlisted types get 100, above every rank Init sets (1 to 22), so they sort after all listed
    /// ones.
    /// </summary>
    public int GetSequence(ActivityType type)
    {
        if (SequenceDic.ContainsKey(type))
            return SequenceDic[type];
        return 100;
    }

    /// <summary>
    /// Returns the stored list itself rather than a copy, so callers see and can change the
    /// controller's data.
    /// </summary>
    public List<LimitActivityData> GetLimitActivityDataList()
    {
        return limitActivityDataList;
    }

    public int GetDisCount(ActivityType type)
    {
        if (discountDic.ContainsKey(type))
        {
            return discountDic[type];
        }
        return 0;
    }

    /// <summary>
    /// Matches on the reward's id, not on a goods id, and returns null when nothing matches.
    /// </summary>
    public ScoreShopGoods GetScoreShopGoods(ushort id)
    {
        foreach(ScoreShopGoods item in scoreShop.goodsList)
        {
            if(item.rewardData.rewardId == id)
            {
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// Any earlier countdown is removed first, so only one can fire. A time of zero or less only
    /// cancels it; otherwise the new timer calls ShowLimitBuyPanel when it finishes.
    /// </summary>
    public void SetApplyNextLimitBuyStartTime(int time)
    {
        TimeManager.GetInstance().RemoveTime(NextLimitBuyStartTime);
        if (time > 0)
        {
            TimeManager tm = TimeManager.GetInstance();
            NextLimitBuyStartTime = tm.AddTime(time);
            NextLimitBuyStartTime.onFinish = ShowLimitBuyPanel;
        }
    }

    public LimitBuyData GetLimitBuyData(int id)
    {
        foreach(LimitBuyData item in limitBuyDataList)
        {
            if(item.id == id)
            {
                return item;
            }
        }
        return null;
    }

    public void ShowLimitBuyPanel()
    {
        // Runs the waiting coroutine through GameManager's StartCoroutine.
        GameManager.GetInstance().StartCoroutine(ShowLimitBuyPanelE());
    }

    public IEnumerator ShowLimitBuyPanelE()
    {
        // Polls once per second while a FightPanel is current, so the panel does not open over a
        // fight. Once no player remains, the loop ends and nothing is shown.
        while(GameManager.GetInstance().GetPlayer() != null && PanelManager.GetInstance().GetCurrentPanel() is FightPanel)
        {
            yield return new WaitForSeconds(1f);
        }
        if (GameManager.GetInstance().GetPlayer() != null)
        {
            PanelManager.GetInstance().ShowPanel(Config.LimitBuyPanel, true);
        }
    }

    private BattleController battleController
    {
        get { return (BattleController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE); }
    }

    /// <summary>
    /// Resolved from the current player on every access; it throws if GetPlayer returns null.
    /// </summary>
    private ActivityController activityController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ACTIVITY) as ActivityController; }
    }
}

/// <summary>
/// One task of a limit activity as sent by the server, plus the display name, icon and claim state
/// the panels read. Sorting compares SequenceDic ranks of the types, so all tiers of one type
/// compare as equal.
/// </summary>
public class LimitActivityData : IComparable
{
    public string title;
    public string context;
    public byte activityType; //活动类型
    public ushort activityId; //活动自身id
    public string startTime;
    public string endTime;
    /// <summary>
    /// For fruit and slot machines this is ActivityController's timer, which
    /// OnApplyLimitActivityList therefore never removes from TimeManager.
    /// </summary>
    public MyTimeByDouble leftTime;
    public byte day;
    public int giftBagPrice;
    /// <summary>
    /// For PURCHASE_DIAMOND tiers, this is overwritten from the finish-number list that
    /// OnApplyLimitActivityList receives.
    /// </summary>
    public int finishNum;

    /// <summary>
    /// Only the value 1 counts, and IsCanClaim also requires that claimed is not 1.
    /// </summary>
    public byte canClaim;//是否可以领取
    public byte claimed; //是否已领取

    /// <summary>
    /// Filled through AddRewardData; GetRewardList hands out this same list.
    /// </summary>
    private List<RewardData> rewardList = new List<RewardData>();

    /// <summary>
    /// 增加奖励
    /// </summary>
    public void AddRewardData(RewardData data)
    {
        rewardList.Add(data);
    }

    public List<RewardData> GetRewardList()
    {
        return rewardList;
    }

    /// <summary>
    /// 是否可领取
    /// </summary>
    public bool IsCanClaim
    {
        // A server-marked, unclaimed reward always counts. Otherwise four types answer from
        // elsewhere: fruit and slot machines ask ActivityController, the purchase lottery asks its
        // manager, and tiro needs tiroData with isOpen and isCanGet both 1. Every other case is
        // false.
        get
        {
            if (!IsClaimed && canClaim == 1)
                return true;
            else if (activityType == (ushort)ActivityType.FRUIT_MACHINE)
            {
                return activityController.IsNewClaimByType(ActivityType.FRUIT_MACHINE);
            }
            else if (activityType == (ushort)ActivityType.SLOT_MACHINE)
            {
                return activityController.IsNewClaimByType(ActivityType.SLOT_MACHINE);
            }
            else if (activityType == (byte)ActivityType.PURCHASE_LOTTERY)
            {
                return limitActivityController.purchaseLotteryManager.IsCanClaim();
            }
            else if (activityType == (byte)ActivityType.TIRO)
            {
                if (limitActivityController.tiroData != null && limitActivityController.tiroData.isOpen == 1 && limitActivityController.tiroData.isCanGet == 1)
                    return true;
            }
            return false;
        }
    }

    /// <summary>
    /// 是否已领取
    /// </summary>
    public bool IsClaimed
    {
        // Only the value 1 means claimed; any other byte does not.
        get
        {
            if (claimed == 1)
                return true;
            return false;
        }
    }

	/// <summary>
	/// Maps the type to a string from Config.ConfigString, with PLAYER_LEVEL and BUILD_LEVEL_UP
	/// sharing one entry. Unlisted types give an empty string, and the catch returns a fixed
	/// fallback text if the lookup throws.
	/// </summary>
	public string name
	{
		get {
			try
			{
				switch ((ActivityType)activityType)
				{
                    case ActivityType.JOIN_Q: 
						return Config.ConfigString[655]; 
					case ActivityType.PLAYER_LEVEL: 
						return Config.ConfigString[653]; 
					case ActivityType.BUILD_LEVEL_UP: 
						return Config.ConfigString[653]; 
					case ActivityType.GUANKA_STAR: 
						return Config.ConfigString[652]; 
					case ActivityType.PURCHASE_DIAMOND: 
						return Config.ConfigString[651]; 
					case ActivityType.ARENA_RANK: 
						return Config.ConfigString[656]; 
					case ActivityType.CLIMBING_TOWER: 
						return Config.ConfigString[657]; 
					case ActivityType.CONSUME_DIAMOND: 
						return Config.ConfigString[654]; 
					case ActivityType.CANG_SHU_LI_BAO: 
						return Config.ConfigString[658]; 
					case ActivityType.PURCHASE_FRIST: 
						return Config.ConfigString[510]; 
                    case ActivityType.DAILY_PURCHASE_DIAMOND:
                        return Config.ConfigString[2523];
                    case ActivityType.FEWDAYS_PURCHASE_DIAMOND:
                        return Config.ConfigString[2524];
                    case ActivityType.PURCHASE_TIMES_SUM:
                        return Config.ConfigString[2530];
                    case ActivityType.LIMIT_CAPTAIN:
                        return Config.ConfigString[2077];
                    case ActivityType.LIMIT_SHIP:
                        return Config.ConfigString[3502];
                    case ActivityType.HONG_BAO:
                        return Config.ConfigString[2609];
                    case ActivityType.GUANKA_DOUBLE_ITEM:
                        return Config.ConfigString[2610];
                    case ActivityType.GUANKA_DOUBLE_GOLD:
                        return Config.ConfigString[2611];
                    case ActivityType.CLIMBING_DOUBLE_GOLD:
                        return Config.ConfigString[2612];
                    case ActivityType.PURCHASE_LOTTERY:
                        return Config.ConfigString[2613];
                    case ActivityType.LIMIT_SHOP_DISCOUNT:
                        return Config.ConfigString[2614];
                    case ActivityType.FRUIT_MACHINE:
                        return Config.ConfigString[1626];
                    case ActivityType.TIRO:
                        return Config.ConfigString[2627];
                    case ActivityType.SLOT_MACHINE:
                        return Config.ConfigString[1625];
                    case ActivityType.ENERGY_HALVED:
                        return Config.ConfigString[2644];
                    case ActivityType.RECRUIT_HALVED:
                        return Config.ConfigString[2642];
                    case ActivityType.SINGLE_RECHARGE:
                        return Config.ConfigString[2656];
                    case ActivityType.VIP_DAY_GIFT:
                        return Config.ConfigString[3589];
                    case ActivityType.VIP_WEEK_GIFT:
                        return Config.ConfigString[3590];
                    case ActivityType.RECRUIT_SHIP_HALVED:
                        return Config.ConfigString[2643];
                    case ActivityType.RECRUIT_SAILOR_HALVED:
                        return Config.ConfigString[2657];
                    case ActivityType.SCORE_SHOP:
                        return Config.ConfigString[2673];
                    case ActivityType.RECHARGE_REBATE:
                        return Config.ConfigString[3606];
                    case ActivityType.LIMIT_BUY:
                        return Config.ConfigString[2696];
                    case ActivityType.SPRING_FESTIVAL:
                        return Config.ConfigString[7006];
                    case ActivityType.Top_up_Ranking:
                        return Config.ConfigString[6722];
                    default:
                        return string.Empty; 
                }
			}
			catch {
				return "No Fund";
			}
		}
	}

	/// <summary>
	/// Returns a sprite-name prefix for the type; the three double-reward types share one prefix.
	/// For unlisted types, Random.Range(1, 3) with int bounds yields 1 or 2, so one of two prefixes
	/// is picked at random on every read.
	/// </summary>
	public string icon
	{
		get
		{
			switch ((ActivityType)activityType)
			{
                case ActivityType.HONG_BAO: 
					return "xshd_tu_hblx_"; 
                case ActivityType.PURCHASE_DIAMOND:
                    return "xshd_tu_lcsl_";
                case ActivityType.DAILY_PURCHASE_DIAMOND:
                    return "xshd_tu_jrcz_"; 
                case ActivityType.PURCHASE_TIMES_SUM:
                    return "xshd_tu_ljts_"; 
				case ActivityType.CONSUME_DIAMOND: 
					return "xshd_tu_xfjl_"; 
                case ActivityType.GUANKA_DOUBLE_ITEM:
                    return "xshd_tu_sb_";
                case ActivityType.GUANKA_DOUBLE_GOLD:
                    return "xshd_tu_sb_";
                case ActivityType.CLIMBING_DOUBLE_GOLD:
                    return "xshd_tu_sb_";
				case ActivityType.PURCHASE_LOTTERY: 
					return "xshd_tu_czcj_";
                case ActivityType.LIMIT_SHOP_DISCOUNT: 
                    return "xshd_tu_xszk_";
                case ActivityType.FRUIT_MACHINE:
                    return "xshd_tu_xyzp_";
                case ActivityType.TIRO:
                    return "xsfl_xstq_";
                case ActivityType.SLOT_MACHINE:
                    return "xsfl_hkrq_";

                case ActivityType.ENERGY_HALVED:
                    return "xshd_tu_tljb_";
                case ActivityType.RECRUIT_HALVED:
                    return "xshd_tu_zmjb_";
                case ActivityType.SINGLE_RECHARGE:
                    return "xshd_tu_dbcz_";
                case ActivityType.VIP_DAY_GIFT:
                    return "xshd_tu_vipmr_";
                case ActivityType.VIP_WEEK_GIFT:
                    return "xshd_tu_vipmz_";
                case ActivityType.RECRUIT_SHIP_HALVED:
                    return "xshd_tu_zmzj_";
                case ActivityType.RECRUIT_SAILOR_HALVED:
                    return "xshd_tu_zmhy_";
                case ActivityType.SCORE_SHOP:
                    return "xshd_tu_jfsc_";
                case ActivityType.RECHARGE_REBATE:
                    return "xshd_tu_czf_";
                case ActivityType.SPRING_FESTIVAL:
                    return "xshd_tu_jrdh_";
                case ActivityType.Top_up_Ranking:
                    return "xshd_tu_czph_";
                default:
					int index = UnityEngine.Random.Range(1, 3); 
					if (index == 1) { 
						return "xshd_tu_czcj_"; 
					} 
					else { 
						return "xshd_tu_lcsl_"; 
					} 
			}
		}
	}

    /// <summary>
    /// Both lookups go through the current player each time they are read.
    /// </summary>
    private ActivityController activityController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ACTIVITY) as ActivityController; }
    }

    private LimitActivityController limitActivityController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.LIMIT_ACTIVITY) as LimitActivityController; }
    }

    /// <summary>
    /// Orders by SequenceDic rank, so HONG_BAO (4) comes before LIMIT_SHIP (5). obj must be a
    /// LimitActivityData, or the cast throws.
    /// </summary>
    public int CompareTo(object obj)
    {
        int disA = limitActivityController.GetSequence((ActivityType)this.activityType);
        LimitActivityData data = (LimitActivityData)obj;
        int disB = limitActivityController.GetSequence((ActivityType)data.activityType);
        return disA.CompareTo(disB); 
    }
}
