/*
 * Holds the client-side state behind the activity screens and relays player actions to
 * ActivityAction. Send methods issue requests, and the matching On* handlers later overwrite the
 * cached lists and fields and refresh the current panel. ApplyAllActivityInfo uses the cached
 * open-activity lists to decide which follow-up requests to send. IsNewClaimByType and IsNewClaim
 * read the same cached state to decide whether a reward badge shows. ShowActivityPanel opens the
 * ActivityPanel or the grow-up panel and selects a tab, falling back to the first listed activity.
 * Init must run before the slot handlers, because they write into timer objects that Init creates.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class ActivityController : IHandler
{
    /// <summary>
    /// ShowActivityPanel picks the panel from this value: Activity and ZCG both open
    /// Config.ActivityPanel, and any other value opens Config.ActivityGrowUpPanel. BASE is an alias
    /// of Activity, so both equal 0.
    /// </summary>
    public enum ActivityPanelType
    {
        Activity,
        GrowUp,
		ZCG,
        BASE = Activity,
    }

    /// <summary>
    /// Written only by OnApplyCanAwardMedal, and returned directly as the CLAIM_PRESTIGE badge
    /// state.
    /// </summary>
    public bool isCanRewardMedal = false;
    /// <summary>
    /// Set by OnApplyDrinkingTime, true only when the server sends canClaim == 1. ApplyDrinking
    /// sends nothing while this is false, and it is also the CLAIM_ENERGY badge state.
    /// </summary>
    public bool isCanClaimEnergy = false;
    /// <summary>
    /// This and the next two bytes are stored exactly as OnApplyDrinkingTime receives them; this
    /// class does no arithmetic on them.
    /// </summary>
    public byte claimEnergyStartTime;
    public byte claimEnergyEndTime;
    public byte claimEnergyValue;
    /// <summary>
    /// Both OnApplySlotsInfo and OnApplyBingo overwrite this. The SLOT_MACHINE badge shows when it
    /// is above zero and the player's diamonds cover useSlotsCost.
    /// </summary>
    public byte slotsUseCount;
    /// <summary>
    /// Created by Init. OnApplySlotsInfo and OnApplyBingo assign its currentTimeByDouble, so they
    /// need Init to have run first.
    /// </summary>
    public MyTimeByDouble slotsFadeTime;
    /// <summary>
    /// OnApplyBingo subtracts the value held here before replacing it, so the charge uses the cost
    /// from the previous slot reply, not the one that arrives with the bingo result.
    /// </summary>
    public int useSlotsCost;
    public int slotsMaxRewardCount;
    public int slotsMinRewardCount;
    public int slotsBingoRewardCount;
    /// <summary>
    /// OnApplyBingo sets this to true; nothing in this class sets it back to false.
    /// </summary>
    public bool isLockJoy = false;
    /// <summary>
    /// Set from OnApplyNewReward and cleared at the end of ApplyAllActivityInfo. While true,
    /// IsNewClaim returns true without checking any activity.
    /// </summary>
    public bool isNewReward = false;

    /// <summary>
    /// This and nextDayReward are created lazily by Init as timers started at 0.
    /// </summary>
    public MyTimeByDouble onlineReward;
    public MyTimeByDouble nextDayReward;
    public bool isShowNextDayRewardBT = false;
    public bool isShowOnLineRewardBT = false;
    public int isnewplayer;
    public int isgetreward;
    public byte alreadyGetTheNumber;

    /// <summary>
    /// IsEnd sets this to true; nothing in this class reads it.
    /// </summary>
    private bool isInitFinish;

    /// <summary>
    /// Filled from outside this class. A null value makes the PURCHASE_FRIST badge false.
    /// </summary>
    public RurchaseFrishData rurchaseFristData;
    public int Turn_SuperReward = 0;
    public int Turn_Pos = 0;//转盘位置
    public int Turn_Cost = 0;//转盘消耗钻石
    public int Turn_Id = 0;
    public MyTimeByDouble Turn_Time;
    /// <summary>
    /// The FRUIT_MACHINE badge needs this above zero and isTurnTableClosed false.
    /// </summary>
    public int Turn_FreeCount = 0;
    public bool isTurnTableClosed = false; //转盘排行榜是否关闭
    /// <summary>
    /// Overwritten by OnApplyGuanKaStarReward, just as selfArenaRank below is overwritten by
    /// OnApplyArenaRankReward.
    /// </summary>
    public int selfStars = 0;
    public int selfArenaRank = 0;

    public byte MonthId;
    public byte MonthCheckCount = 0;
    /// <summary>
    /// The MONTH_CHECK badge shows only when isHaveMonthData is true and this is false.
    /// OnApplyMonthInfo sets isHaveMonthData, and neither flag is reset here.
    /// </summary>
    public bool IsMonthChecked = false;
    public bool isHaveMonthData = false;

	/// <summary>
	/// Starts as an empty instance so the VIP_EXP badge check can read IsClaimEnable before any
	/// reply. OnApplyVIPExp replaces the whole object.
	/// </summary>
	public VipExpData vipExpData = new VipExpData();

    public MyTimeByDouble captainRefreshTime; //军官招募刷新时间
    /// <summary>
    /// ShowActivityPanel writes this before it opens any panel.
    /// </summary>
    public ActivityPanelType curActivityPanelType = ActivityPanelType.Activity;
    /// <summary>
    /// When this is true and the account area is America, the next OnApplyDrinkingTime reports a
    /// "getEnergy" event and clears the flag, so each setting produces one report.
    /// </summary>
    public bool isChickGetDrink = false; //是否能获取活力

    public int isRefressionPlayer = 0; //是否有需要为老玩家领取回归7天

    /// <summary>
    /// Sorted with ActivityInfo's own ordering before it is stored by OnApplyActivityList.
    /// </summary>
    List<ActivityInfo> activityInfoList = new List<ActivityInfo>();
    List<SevenDayRewardData> sevenDayRewardList = new List<SevenDayRewardData>();
    List<RegressionRewardDataInfo> regressionRewardInfo = new List<RegressionRewardDataInfo>();
    RewardDataGroup MonthlyPackageGroup = new RewardDataGroup();
    /// <summary>
    /// Rebuilt entry by entry on every OnApplyOpenBox and read by the panels through
    /// GetBoxRewardTable.
    /// </summary>
    Dictionary<UInt16, List<RewardData>> boxRewardTable = new Dictionary<UInt16, List<RewardData>>();
    /// <summary>
    /// Holds the server's open activity ids plus the MONTH_ITEM_CARD and VIP_GIFT ids that
    /// OnApplyOpenActivityList inserts itself. IsOpenActivity checks this list first, and
    /// GetShowOpenActivityList filters it for display.
    /// </summary>
    List<byte> openActivityList = new List<byte>();
    List<byte> openGrowUpActivityList = new List<byte>();
    /// <summary>
    /// Holds one reward list each for PLAYER_LEVEL, BUILD_LEVEL_UP, GUANKA_STAR and ARENA_RANK. The
    /// OnApplyClaim* handlers index it directly, so they throw KeyNotFoundException if the list for
    /// their type has not been stored yet.
    /// </summary>
    Dictionary<byte, List<ActivityRewardData>> activityDic = new Dictionary<byte, List<ActivityRewardData>>();

    public List<RegistrationData> RegistList = new List<RegistrationData>();
    public Dictionary<int, RewardData> TurnReward_Dic = new Dictionary<int, RewardData>();
    public List<RewardData> Ten_Reward = new List<RewardData>();

    /// <summary>
    /// AddTurnReward passes this and Reward_Sailor to the tip manager for officer and sailor
    /// rewards, so they must be set before that call.
    /// </summary>
    public Officer Reward_Captain;
    public SailorData Reward_Sailor;
    public RewardData Turn_Reward;

    /// <summary>
    /// AddTurnReward resets this to false at its end, whatever reward type it handled.
    /// </summary>
    public bool IsPlayTurn = false;

    public CaptainRecordData captainRecordData = new CaptainRecordData();
    /// <summary>
    /// Scratch value used only by the VIP_GIFT badge check.
    /// </summary>
    private int curVipLevel;

    /// <summary>
    /// Looked up from the player's handler registry on every access instead of being cached. The
    /// `as` cast gives null if the registered handler is not a FundController.
    /// </summary>
    private FundController fundController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Fund) as FundController;
        }
    } 
    
    /// <summary>
    /// Same per-access lookup as fundController, here for the VIP handler; VIP_GIFT uses it to
    /// fetch VIP data.
    /// </summary>
    private VipController VipController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.VIP) as VipController;
        }
    }

    public ActivityController()
    {

    }

    /// <summary>
    /// Lets the player's handler registry file this controller under HandlerType.ACTIVITY.
    /// </summary>
    public HandlerType GetHanderType()
    {
        return HandlerType.ACTIVITY;
    }

    /// <summary>
    /// Each timer is created only when it is still null, so a second Init keeps the existing timers
    /// and their values.
    /// </summary>
    public void Init(Player oPlayer)
    {
        if (slotsFadeTime == null)
        {
            // Turn_Time is created under the slotsFadeTime check, so it is only created when
            // slotsFadeTime is still null.
            slotsFadeTime = TimeManager.GetInstance().AddTimeByDouble(0);
            Turn_Time = TimeManager.GetInstance().AddTimeByDouble(0);
        }
        if (captainRefreshTime == null)
        {
            captainRefreshTime = TimeManager.GetInstance().AddTimeByDouble(0);
        }

        if (onlineReward == null)
        {
            onlineReward = TimeManager.GetInstance().AddTimeByDouble(0);
        }

        if (nextDayReward == null)
        {
            nextDayReward = TimeManager.GetInstance().AddTimeByDouble(0);
        }
    }

    /// <summary>
    /// Sets the flag and returns true on every call, so it never holds anything up.
    /// </summary>
    public bool IsEnd()
    {
        isInitFinish = true;
        return isInitFinish;
    }

    #region Send
    public void ApplyActivityList()
    {
        ActivityAction.GetInstance().ApplyActivityList();
    }

    public void ApplySevenDayRewardList()
    {
        ActivityAction.GetInstance().ApplySevenDayRewardList();
    }

    /// <summary>
    /// Plays the award sound before sending. The day is narrowed to a byte, so, for example, 256 is
    /// sent as 0.
    /// </summary>
    public void ApplyClaimReward(int day)
    {
        MusicManager.instance.Play(AudioConfig.UI_Award_BT, null);
        ActivityAction.GetInstance().ApplyClaimReward((byte)day);
    }

    // 购买奖励
    public void BuyReward(int day)
    {
        // Like ApplyClaimReward, this narrows the day to a byte, but it plays no sound.
        ActivityAction.GetInstance().BuyReward((byte)day);
    }

    public void ApplyDrinkingTime()
    {
        ActivityAction.GetInstance().ApplyDrinkingTime();
    }

    /// <summary>
    /// Does nothing unless the last OnApplyDrinkingTime reported that energy can be claimed.
    /// </summary>
    public void ApplyDrinking()
    {
        if (isCanClaimEnergy)
        {
            // The area is tested before the channel, so a matching area decides the sound even on
            // the WP_Mivolor channel. Only the final else branch plays AudioConfig.cheers.
            if (AccountControl.GetInstance().GetAreaType() == AreaType.America)
            {
                MusicManager.instance.Play("", null);
            }
            else if (AccountControl.GetInstance().GetAreaType() == AreaType.Korea)
            {
                MusicManager.instance.Play("", null);
            }
            else if (AccountControl.GetInstance().GetAreaType() == AreaType.Russian)
            {
                MusicManager.instance.Play(AudioConfig.Russ_Cheers, null);
            }
            else if (AccountControl.GetInstance().GetAreaType() == AreaType.Europe)
            {
                MusicManager.instance.Play("", null);
            }
            else if (AccountControl.Channel == ChannelType.WP_Mivolor)//台湾不要原来的声音
            {
                MusicManager.instance.Play("", null);
            }
            else
            {
                MusicManager.instance.Play(AudioConfig.cheers, null);
            }
            // The request goes out after the sound in every branch.
            ActivityAction.GetInstance().ApplyDrinking();
        }
    }

    /// <summary>
    /// A single open always asks for one box and leaves the box and key counts to the server.
    /// Open-all asks for as many as both the boxes and the keys allow, capped at 10 per request.
    /// </summary>
    public void ApplyOpenBox(bool isOpenAll, BoxData boxData)
    {
        byte count = 1;
        if (isOpenAll)
        {
            // If both counts are at least 10, the result is 10; otherwise it is the smaller count.
            // For example, 7 boxes and 12 keys give 7, 15 and 15 give 10, and 20 boxes with 0 keys
            // give 0.
            count = (boxData.boxCount >= 10 && boxData.keyCount >= 10) ? (byte)10 : (boxData.keyCount < boxData.boxCount) ? (byte)boxData.keyCount : (byte)boxData.boxCount;
            count = (count > 10) ? (byte)10 : count;
        }

        // Only open-all can reach zero. The box count is tested first, so with no boxes and no
        // keys the missing-box tip shows. Either way, no request is sent.
        if (count == 0)
        {
            if (boxData.boxCount == 0)
            {
                TipManager.GetInstance().ShowTip(30301, null, null, null, null);
            }
            else if (boxData.keyCount == 0)
            {
                TipManager.GetInstance().ShowTip(30302, null, null, null, null);
            }
            return;
        }
        ActivityAction.GetInstance().ApplyOpenBox(count, boxData.boxType);
    }

    public void ApplyCanAwardMedal()
    {
        ActivityAction.GetInstance().ApplyCanAwardMedal();
    }

    // 声望领取
    public void ApplyAwardMedal(byte awardMedalId)
    {
        ActivityAction.GetInstance().ApplyAwardMedal(awardMedalId);
    }

    public List<ActivityInfo> GetActivityInfoList()
    {
        return activityInfoList;
    }

    public List<SevenDayRewardData> GetSevenDayRewardList()
    {
        return sevenDayRewardList;
    }

    public RewardDataGroup GetMonthlyPackage()
    {
        return MonthlyPackageGroup;
    }

    public Dictionary<UInt16, List<RewardData>> GetBoxRewardTable()
    {
        return boxRewardTable;
    }

    public List<byte> GetOpenActivityList()
    {
        return openActivityList;
    }

    /// <summary>
    /// Builds a new list on each call, so callers can change it without touching openActivityList.
    /// Slot machine, month check and give-diamond ids are kept out of the visible list.
    /// </summary>
    public List<byte> GetShowOpenActivityList()
    {
        List<byte> openActList = new List<byte>();
        foreach (var actId in openActivityList)
        {
            if (actId == (byte)ActivityType.SLOT_MACHINE || actId == (byte)ActivityType.MONTH_CHECK || actId == (byte)ActivityType.GIVE_DIAMOND)
            {
                continue;
            }
            openActList.Add(actId);
        }

        // On the Android_Sj channel, the energy claim moves to the ZCG list instead. Remove drops
        // only the first CLAIM_ENERGY entry.
        if (AccountControl.Channel == ChannelType.Android_Sj)
        {
            openActList.Remove((byte)ActivityType.CLAIM_ENERGY);
            
        }
        return openActList;
    }

	/// <summary>
	/// The counterpart of GetShowOpenActivityList: it holds CLAIM_ENERGY entries, and only on the
	/// Android_Sj channel. On any other channel it returns an empty list.
	/// </summary>
	public List<byte> GetShowOpenZCGActivityList()
	{
		List<byte> openActList = new List<byte>();
		foreach (var actId in openActivityList)
		{
			if (AccountControl.Channel == ChannelType.Android_Sj && actId == (byte)ActivityType.CLAIM_ENERGY)
			{
				openActList.Add(actId);
			}
		}
		return openActList;
	}

    public List<byte> GetOpenGrowUpActivityList()
    {
        return openGrowUpActivityList;
    }

    public void ApplySlotsInfo()
    {
        ActivityAction.GetInstance().ApplySlotsInfo();
    }

    public void ApplyMonthInfo()
    {
        ActivityAction.GetInstance().ApplyMonthInfo();
    }

    public void ApplyBingo()
    {
        ActivityAction.GetInstance().ApplyBingo();
    }

    public void ApplyOpenActivityList()
    {
        ActivityAction.GetInstance().ApplyOpenActivityList();
    }

    public void ApplyNewReward()
    {
        ActivityAction.GetInstance().ApplyNewReward();
    }

    public void ApplyPlayerLvUpReward()
    {
        ActivityAction.GetInstance().ApplyPlayerLvUpReward();
    }

    public void ApplyBuildLvUpReward()
    {
        ActivityAction.GetInstance().ApplyBuildLvUpReward();
    }

    public void ApplyGuanKaStarReward()
    {
        ActivityAction.GetInstance().ApplyGuanKaStarReward();
    }

    public void ApplyArenaRankReward()
    {
        ActivityAction.GetInstance().ApplyArenaRankReward();
    }

    public void ApplyClaimPlayerLvReward(UInt16 id)
    {
        ActivityAction.GetInstance().ApplyClaimPlayerLvReward(id);
    }

    public void ApplyClaimBuildLvReward(UInt16 id)
    {
        ActivityAction.GetInstance().ApplyClaimBuildLvReward(id);
    }

    public void ApplyClaimGuanQiaStarReward(UInt16 id)
    {
        ActivityAction.GetInstance().ApplyClaimGuanQiaStarReward(id);
    }

    public void ApplyClaimArenaRankReward(UInt16 id)
    {
        ActivityAction.GetInstance().ApplyClaimArenaRankReward(id);
    }
    //发送领取登录7天(包括签到)奖励
    public void ApplyRegressionReward(int day)
    {
        MusicManager.instance.Play(AudioConfig.UI_Award_BT, null);
        ActivityAction.GetInstance().OnApplyRegressionReward((byte)day);
    }
    //发送请求获取登录7天(包括签到)奖励数据
    public void ApplyRegressionReward()
    {
        ActivityAction.GetInstance().ApplyRegression_SEVEN_DAYData();     
    }

    /// <summary>
    /// Replaces the contents of the existing list instead of swapping in a new one, so a list
    /// earlier returned by getApplyRreressionList shows the new data.
    /// </summary>
    public void getApplyRegressionRewardList(List<RegressionRewardDataInfo> list)
    {
        regressionRewardInfo.Clear();
        regressionRewardInfo.AddRange(list);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public List<RegressionRewardDataInfo> getApplyRreressionList()
    {
        return regressionRewardInfo;
    }

    public void ApplyVIPExp()
    {
        ActivityAction.GetInstance().ApplyVIPExp();
    }

    public void ApplyClaimVipExp()
    {
        ActivityAction.GetInstance().ApplyClaimVipExp();
    }

	/// <summary>
	/// Resets the turntable animation state to accelerate from speed 0.4 and step 0. The start
	/// button's collider is disabled so it cannot be pressed during the spin; it is not re-enabled
	/// here.
	/// </summary>
	public void StartTurn()
	{
		TurntableItemGroup.GetInstance().SpeedUp = true;
		TurntableItemGroup.GetInstance().SpeedDown = false;
		TurntableItemGroup.GetInstance().NowSpeed = 0.4f;
		TurntableItemGroup.GetInstance().Loop_Now = 0;
		TurntableItemGroup.GetInstance().StepCount = 0;
		TurntableItemGroup.GetInstance().CanStart = true;
		TurntableItemGroup.GetInstance().Btn_Start.GetComponent<BoxCollider>().enabled = false;
	}

    #endregion
    #region Recv

    //4.9
    public void OnApplyActivityList(List<ActivityInfo> list)
    {
        activityInfoList.Clear();

        // Sort works in place, so the caller's list is reordered as well as this copy.
        list.Sort();
        activityInfoList.AddRange(list);
        PanelManager.GetInstance().ShowPanel(Config.OptionNoticePanel, true, false);

    }

    public void OnApplySevenDayRewardList(List<SevenDayRewardData> list)
    {
        sevenDayRewardList.Clear();
        sevenDayRewardList.AddRange(list);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void OnApplyClaimReward()
    {
        MusicManager.instance.Play(AudioConfig.UI_Award_BT, null);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// Any canClaim value other than 1 counts as not claimable.
    /// </summary>
    public void OnApplyDrinkingTime(byte canClaim, byte startTime, byte endTime, byte energy)
    {
        if (canClaim == 1)
        {
            isCanClaimEnergy = true;
        }
        else
        {
            isCanClaimEnergy = false;
        }
        claimEnergyStartTime = startTime;
        claimEnergyEndTime = endTime;
        claimEnergyValue = energy;

        // The panel refresh comes before the event report, so the report does not delay the UI
        // update.
        PanelManager.GetInstance().RefrushCurrentPanel();

        if (AccountControl.GetInstance().GetAreaType() == AreaType.America && isChickGetDrink)
        {
            
            DraviTraGameSDK.submitExtendData("getEnergy", GameManager.GetInstance().GetPlayer().level, GameManager.GetInstance().GetPlayer().LastExp, 0, 0, 0, 0, 0);
            isChickGetDrink = false;

        }
    }

    //4.9
    public void OnApplyOpenBox(Dictionary<UInt16, List<RewardData>> dic)
    {
        boxRewardTable.Clear();
        // dic's keys are unique and boxRewardTable was just cleared, so Add cannot meet a
        // duplicate key here.
        foreach (var key in dic.Keys)
        {
            boxRewardTable.Add(key, dic[key]);
        }

        // Both the activity panel and the grow-up panel reuse ActivityPanel, and each one that
        // exists is told about the new box results.
        ActivityPanel panel = PanelManager.GetInstance().GetPanel(Config.ActivityPanel) as ActivityPanel;
        if (panel != null)
        {
            panel.OnApplyOpenBox();
        }
        ActivityPanel activityPanel = PanelManager.GetInstance().GetPanel(Config.ActivityGrowUpPanel) as ActivityPanel;
        // Tested through its implicit bool conversion, not the explicit null check used for the
        // first panel.
        if (activityPanel)
        {
            activityPanel.OnApplyOpenBox();
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void OnApplyCanAwardMedal(bool isCanAwardMedal)
    {
        isCanRewardMedal = isCanAwardMedal;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// Replaces all slot state with the server's values. slotsFadeTime must already exist, so Init
    /// has to run first.
    /// </summary>
    public void OnApplySlotsInfo(byte useCount, int fadeTime, int costDiamond, int maxReward, int minReward)
    {
        slotsUseCount = useCount;
        slotsFadeTime.currentTimeByDouble = fadeTime;
        useSlotsCost = costDiamond;
        slotsMaxRewardCount = maxReward;
        slotsMinRewardCount = minReward;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void OnApplyMonthInfo()
    {
        isHaveMonthData = true;
    }

    /// <summary>
    /// Applies a slot spin result. For example, with useSlotsCost 20 and 100 diamonds the player
    /// drops to 80, and only then is the cost replaced by costDiamond. getDiamond is stored for
    /// display and not added to the player's diamonds here.
    /// </summary>
    public void OnApplyBingo(int getDiamond, byte useCount, int fadeTime, int costDiamond, int maxReward, int minReward)
    {
        GameManager.GetInstance().GetPlayer().Diamond -= useSlotsCost;
        slotsUseCount = useCount;
        slotsFadeTime.currentTimeByDouble = fadeTime;
        useSlotsCost = costDiamond;
        slotsMaxRewardCount = maxReward;
        slotsMinRewardCount = minReward;
        slotsBingoRewardCount = getDiamond;
        isLockJoy = true;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// Copies the server's list, then inserts client-only entries into it before requesting VIP
    /// gift data.
    /// </summary>
    public void OnApplyOpenActivityList(List<byte> list)
    {
        openActivityList.Clear();
        openActivityList.AddRange(list);

        //5.24 修改 增加补给站和月卡
        int index = openActivityList.IndexOf((byte)ActivityType.CLAIM_ENERGY);
        if (index != -1)
        {
            openActivityList.Insert(index, (byte)ActivityType.MONTH_ITEM_CARD);
        }

        // VIP_GIFT goes at index 3, or at the end of a shorter list. Continuing the example, the
        // result is [A, MONTH_ITEM_CARD, CLAIM_ENERGY, VIP_GIFT, B], and an empty reply gives
        // [VIP_GIFT]. So IsOpenActivity(VIP_GIFT) is true after every reply.
        openActivityList.Insert(Math.Min(3, openActivityList.Count), (byte)ActivityType.VIP_GIFT);

        VipAction.GetInstance().ApplyVipGiftData();

        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void OnApplyOpenGrowUpActivityList(List<byte> list)
    {
        openGrowUpActivityList.Clear();
        openGrowUpActivityList.AddRange(list);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// Any value other than 1 clears the flag.
    /// </summary>
    public void OnApplyNewReward(byte newReward)
    {
        if (newReward == 1)
        {
            isNewReward = true;
        }
        else
        {
            isNewReward = false;
        }
    }

    /// <summary>
    /// The received list is stored by reference, so later claim handlers remove entries from this
    /// same list object.
    /// </summary>
    public void OnApplyPlayerLvUpReward(List<ActivityRewardData> dataLis)
    {
        if (activityDic.ContainsKey((byte)ActivityType.PLAYER_LEVEL))
        {
            activityDic[(byte)ActivityType.PLAYER_LEVEL] = dataLis;
        }
        else
        {
            activityDic.Add((byte)ActivityType.PLAYER_LEVEL, dataLis);
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void OnApplyBuildLvUpReward(List<ActivityRewardData> dataLis)
    {
        if (activityDic.ContainsKey((byte)ActivityType.BUILD_LEVEL_UP))
        {
            activityDic[(byte)ActivityType.BUILD_LEVEL_UP] = dataLis;
        }
        else
        {
            activityDic.Add((byte)ActivityType.BUILD_LEVEL_UP, dataLis);
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// Stores the list for GUANKA_STAR and keeps the player's own star count for the panel to read.
    /// </summary>
    public void OnApplyGuanKaStarReward(List<ActivityRewardData> dataList, int selfStars)
    {
        if (activityDic.ContainsKey((byte)ActivityType.GUANKA_STAR))
        {
            activityDic[(byte)ActivityType.GUANKA_STAR] = dataList;
        }
        else
        {
            activityDic.Add((byte)ActivityType.GUANKA_STAR, dataList);
        }
        this.selfStars = selfStars;
        PanelManager.GetInstance().RefrushCurrentPanel();

    }

    /// <summary>
    /// Stores the list for ARENA_RANK and keeps the player's own arena rank for the panel to read.
    /// </summary>
    public void OnApplyArenaRankReward(List<ActivityRewardData> dataList, int selfArenaRank)
    {
        if (activityDic.ContainsKey((byte)ActivityType.ARENA_RANK))
        {
            activityDic[(byte)ActivityType.ARENA_RANK] = dataList;
        }
        else
        {
            activityDic.Add((byte)ActivityType.ARENA_RANK, dataList);
        }
        this.selfArenaRank = selfArenaRank;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// Removes the first PLAYER_LEVEL entry with the claimed id. Entries that are not PlayerLvData
    /// are skipped by the null check. The sound and refresh happen even if no entry matched.
    /// </summary>
    public void OnApplyClaimPlayerLvReward(UInt16 id)
    {
        List<ActivityRewardData> dataList = activityDic[(byte)ActivityType.PLAYER_LEVEL];
        for (int i = 0; i < dataList.Count; i++)
        {
            PlayerLvData data = dataList[i] as PlayerLvData;
            if (data != null && data.id == id)
            {
                dataList.RemoveAt(i);
                break;
            }
        }

        MusicManager.instance.Play(AudioConfig.UI_Award_BT, null);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// Same removal as the player-level handler, here for BuildLvData entries under BUILD_LEVEL_UP.
    /// </summary>
    public void OnApplyClaimBuildLvReward(UInt16 id)
    {
        List<ActivityRewardData> dataList = activityDic[(byte)ActivityType.BUILD_LEVEL_UP];
        for (int i = 0; i < dataList.Count; i++)
        {
            BuildLvData data = dataList[i] as BuildLvData;
            if (data != null && data.id == id)
            {
                dataList.RemoveAt(i);
                break;
            }
        }
        MusicManager.instance.Play(AudioConfig.UI_Award_BT, null);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// Same removal, here for GuanQiaStarsData entries under GUANKA_STAR.
    /// </summary>
    public void OnApplyClaimGuanQiaStarReward(UInt16 id)
    {
        List<ActivityRewardData> dataList = activityDic[(byte)ActivityType.GUANKA_STAR];
        for (int i = 0; i < dataList.Count; i++)
        {
            GuanQiaStarsData data = dataList[i] as GuanQiaStarsData;
            if (data != null && data.id == id)
            {
                dataList.RemoveAt(i);
                break;
            }
        }
        MusicManager.instance.Play(AudioConfig.UI_Award_BT, null);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// Same removal, here for ArenaRankData entries under ARENA_RANK.
    /// </summary>
    public void OnApplyClaimArenaRankReward(UInt16 id)
    {
        List<ActivityRewardData> dataList = activityDic[(byte)ActivityType.ARENA_RANK];
        for (int i = 0; i < dataList.Count; i++)
        {
            ArenaRankData data = dataList[i] as ArenaRankData;
            if (data != null && data.id == id)
            {
                dataList.RemoveAt(i);
                break;
            }
        }
        MusicManager.instance.Play(AudioConfig.UI_Award_BT, null);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void OnApplyVIPExp(VipExpData data)
    {
        vipExpData = data;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
    #endregion
    public void OnTurnForTen()
    {
        TurntableItemGroup.GetInstance().OnStartForTen();
    }

    /// <summary>
    /// Applies one turntable reward to local state. The runtime type of data.GetRewardInfo() picks
    /// the branch. A currency adds its count to the matching player field and queues a floating
    /// label, backpack items go into the backpack, and sailors or officers only show a tip built
    /// from Reward_Sailor or Reward_Captain. A currency type not listed in the switch changes
    /// nothing.
    /// </summary>
    public void AddTurnReward(RewardData data)
    {
        //2.10更改 添加所有抽中物品的飘字
        BackpackController backpack = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Backpack) as BackpackController;
        WarshipController warship = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController;
        OfficerHandler captain = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Officer) as OfficerHandler;
        Player player = GameManager.GetInstance().GetPlayer();
        // If this is null, none of the type tests below match, and only IsPlayTurn is reset.
        object obj = data.GetRewardInfo();
        if (obj is Currency)
        {
            Currency oCurrency = obj as Currency;
            switch (oCurrency.type)
            {
                case Currency.CURRENCY_TYPE.SailorSoul:
                    // Each label is a configured text followed by the count, and the currency
                    // object is queued in the tip manager's currency list for display.
                    oCurrency.context = Config.ConfigString[2705] + data.rewardCount.ToString();
                    TipManager.GetInstance().GetCurrencyList().Add(oCurrency);
                    player.SailorSoul += data.rewardCount;
                    break;
                case Currency.CURRENCY_TYPE.DIAMOND:
                    oCurrency.context = Config.ConfigString[168] + data.rewardCount.ToString();
                    TipManager.GetInstance().GetCurrencyList().Add(oCurrency);
                    player.Diamond += data.rewardCount;
                    break;
                case Currency.CURRENCY_TYPE.GOLD:
                    oCurrency.context = Config.ConfigString[169] + data.rewardCount.ToString();
                    TipManager.GetInstance().GetCurrencyList().Add(oCurrency);
                    player.gold += data.rewardCount;
                    break;
                case Currency.CURRENCY_TYPE.STEEL:
                    oCurrency.context = Config.ConfigString[170] + data.rewardCount.ToString();
                    TipManager.GetInstance().GetCurrencyList().Add(oCurrency);
                    player.Iron += data.rewardCount;
                    break;
                case Currency.CURRENCY_TYPE.OIL:
                    oCurrency.context = Config.ConfigString[171] + data.rewardCount.ToString();
                    TipManager.GetInstance().GetCurrencyList().Add(oCurrency);
                    player.Oil += data.rewardCount;
                    break;
                case Currency.CURRENCY_TYPE.COLORMETAL:
                    oCurrency.context = Config.ConfigString[172] + data.rewardCount.ToString();
                    TipManager.GetInstance().GetCurrencyList().Add(oCurrency);
                    player.ColorMetal += data.rewardCount;
                    break;
                case Currency.CURRENCY_TYPE.PRECISIONPART:
                    oCurrency.context = Config.ConfigString[173] + data.rewardCount.ToString();
                    TipManager.GetInstance().GetCurrencyList().Add(oCurrency);
                    player.PartsSpare += data.rewardCount;
                    break;
                case Currency.CURRENCY_TYPE.EXP:
                    oCurrency.context = Config.ConfigString[174] + data.rewardCount.ToString();
                    TipManager.GetInstance().GetCurrencyList().Add(oCurrency);
                    player.exp += data.rewardCount;
                    break;
                case Currency.CURRENCY_TYPE.PRESTIGE:
                    oCurrency.context = Config.ConfigString[175] + data.rewardCount.ToString();
                    TipManager.GetInstance().GetCurrencyList().Add(oCurrency);
                    player.prestige += data.rewardCount;
                    break;
                case Currency.CURRENCY_TYPE.SCORE:
                    // Score differs from the other currencies: its label gets an explicit "+" and
                    // is shown at once through ShowPropertyTextItem instead of being queued.
                    oCurrency.context = Config.ConfigString[2681] + "+" + data.rewardCount.ToString();
                    TipManager.GetInstance().ShowPropertyTextItem(oCurrency.context);
                    player.Score += data.rewardCount;
                    break;
                case Currency.CURRENCY_TYPE.PVP_POINT:
                    oCurrency.context = Config.ConfigString[185] + data.rewardCount.ToString();
                    TipManager.GetInstance().GetCurrencyList().Add(oCurrency);
                    player.pvpPoint += data.rewardCount;
                    break;
                case Currency.CURRENCY_TYPE.GUILD_POINT:
                    oCurrency.context = Config.ConfigString[2504] + data.rewardCount.ToString();
                    TipManager.GetInstance().GetCurrencyList().Add(oCurrency);
                    player.guildPoint += data.rewardCount;
                    break;
                case Currency.CURRENCY_TYPE.CAPTAIN_POINT:
                    oCurrency.context = Config.ConfigString[2505] + data.rewardCount.ToString();
                    TipManager.GetInstance().GetCurrencyList().Add(oCurrency);
                    player.captainPoint += data.rewardCount;
                    break;
                case Currency.CURRENCY_TYPE.FRIENDPOINT:
                    oCurrency.context = Config.ConfigString[2691] + data.rewardCount.ToString();
                    TipManager.GetInstance().GetCurrencyList().Add(oCurrency);
                    player.FriendPiont += data.rewardCount;
                    break;
                case Currency.CURRENCY_TYPE.FEAT:
                    // The FEAT label uses the currency's own name. The amount is added only when
                    // the military rank data is already loaded; the controller lookup itself is
                    // not null-checked.
                    oCurrency.context = oCurrency.ChineseName + data.rewardCount.ToString();
                    TipManager.GetInstance().GetCurrencyList().Add(oCurrency);
                    MilitaryRankController controller = player.GetHandler(HandlerType.MILITARY_RANK) as MilitaryRankController;
                    if (controller.militaryRankData != null)
                    {
                        controller.militaryRankData.selfExploit += data.rewardCount;
                    }
                    break;
            }
        }
        else if (obj is BackpackInfo)
        {
            // Items go through the backpack handler by reward id and count instead of a player
            // field.
            backpack.AddItem(data.rewardId, data.rewardCount, true);
        }
        else if (obj is SailorInfo)
        {
            TipManager.GetInstance().ShowAddSailorTip(Reward_Sailor);
        }
        else if (obj is OfficerInfo)
        {
            TipManager.GetInstance().ShowAddCaptain(Reward_Captain, false);
        }
        else if (obj is WarshipInfo)
        {
        }
        IsPlayTurn = false;
    }

    /// <summary>
    /// Starts ShowActivityPanel on the GameManager and ends at once, so a caller that yields on
    /// this does not wait for the panel to open. On Android_Sj the energy tab lives in the ZCG
    /// variant.
    /// </summary>
    public IEnumerator ShowDrink()
    {
		if(AccountControl.Channel == ChannelType.Android_Sj)
		{
			GameManager.GetInstance().StartCoroutine(ShowActivityPanel(ActivityPanelType.ZCG, ActivityType.CLAIM_ENERGY));
		}
		else
		{
			GameManager.GetInstance().StartCoroutine(ShowActivityPanel(ActivityPanelType.Activity, ActivityType.CLAIM_ENERGY));
		}
        yield break;
    }

    /// <summary>
    /// Like ShowDrink, this and the next three starters hand a ShowActivityPanel coroutine to
    /// GameManager and return at once, each preselecting its own activity tab.
    /// </summary>
    public IEnumerator ShowTurn()
    {
        GameManager.GetInstance().StartCoroutine(ShowActivityPanel(ActivityPanelType.Activity, ActivityType.FRUIT_MACHINE));
        yield break;
    }

    public IEnumerator ShowHonours()
    {
        GameManager.GetInstance().StartCoroutine(ShowActivityPanel(ActivityPanelType.Activity, ActivityType.CLAIM_PRESTIGE));
        yield break;
    }

    public IEnumerator ShowOpenBox()
    {
        GameManager.GetInstance().StartCoroutine(ShowActivityPanel(ActivityPanelType.Activity, ActivityType.OPEN_BOXES));
        yield break;
    }

    public IEnumerator ShowFund()
    {
        GameManager.GetInstance().StartCoroutine(ShowActivityPanel(ActivityPanelType.Activity, ActivityType.GROWTH_FUND));
        yield break;
    }

    /// <summary>
    /// Requests the open list, then sends each follow-up request whose activity is open.
    /// IsOpenActivity reads the lists as they stand during this call; they change only when the
    /// open-list handlers run.
    /// </summary>
    public void ApplyAllActivityInfo()
    {
        ApplyOpenActivityList();//拿开启状态判定是否请求

        if (IsOpenActivity(ActivityType.CLAIM_ENERGY))
        {
            ApplyDrinkingTime();
        }

        if (IsOpenActivity(ActivityType.CLAIM_PRESTIGE))
        {
            ApplyCanAwardMedal();
        }

        if (IsOpenActivity(ActivityType.SEVEN_DAY))
        {
            ApplySevenDayRewardList();
        }

        if (IsOpenActivity(ActivityType.SLOT_MACHINE))
        {
            ApplySlotsInfo();
        }

		if (IsOpenActivity(ActivityType.FRUIT_MACHINE))
		{
			ActivityAction.GetInstance().ApplyTurn();
		}

        if (IsOpenActivity(ActivityType.GROWTH_FUND))
        {
            FundAction.GetInstance().ApplyFundList();
        }

        if (IsOpenActivity(ActivityType.MONTH_CARD))
        {
            FundAction.GetInstance().ApplyYueKa(6);
        }

        if (IsOpenActivity(ActivityType.Diamond_Weekly_Cared))
        {
            FundAction.GetInstance().ApplyYueKa(100);
        }

        if (IsOpenActivity(ActivityType.PURCHASE_FRIST))
        {
            ActivityAction.GetInstance().ApplyRurchaseFristData();
        }

        if (IsOpenActivity(ActivityType.PLAYER_LEVEL))
        {
            ApplyPlayerLvUpReward();
        }

        if (IsOpenActivity(ActivityType.BUILD_LEVEL_UP))
        {
            ApplyBuildLvUpReward();
        }

        if (IsOpenActivity(ActivityType.GUANKA_STAR))
        {
            ApplyGuanKaStarReward();
        }

        if (IsOpenActivity(ActivityType.ARENA_RANK))
        {
            ApplyArenaRankReward();
        }

        if (IsOpenActivity(ActivityType.VIP_EXP))
        {
            ApplyVIPExp();
        }

        if (IsOpenActivity(ActivityType.Regression_SEVEN_DAY))
        {
            ApplyRegressionReward();
        } 

        //5.24 修改 增加补给站
        if (IsOpenActivity(ActivityType.MONTH_ITEM_CARD))
        {
            FundAction.GetInstance().ApplyGoodsYueKa(ActivityType.MONTH_ITEM_CARD);
        }

        //6.4 增加周卡
        if (IsOpenActivity(ActivityType.WEEK_ITEM_CARD))
        {
            FundAction.GetInstance().ApplyGoodsYueKa(ActivityType.WEEK_ITEM_CARD);
        }

        //7.18 增加限时军官
        if (IsOpenActivity(ActivityType.CAPTAIN_RECORD))
        {
            ActivityAction.GetInstance().ApplyCaptainRecordData();
        }

        // Clears the new-reward shortcut, so IsNewClaim goes back to checking each visible
        // activity.
        isNewReward = false;
    }

    /// <summary>
    /// Refreshes only the four level, star, arena and building reward lists used by the grow-up
    /// panel, with the same open checks as ApplyAllActivityInfo.
    /// </summary>
    public void ApplyGrowUpActivityInfo()
    {
        if (IsOpenActivity(ActivityType.PLAYER_LEVEL))
        {
            ApplyPlayerLvUpReward();
        }

        if (IsOpenActivity(ActivityType.GUANKA_STAR))
        {
            ApplyGuanKaStarReward();
        }

        if (IsOpenActivity(ActivityType.ARENA_RANK))
        {
            ApplyArenaRankReward();
        }

        if (IsOpenActivity(ActivityType.BUILD_LEVEL_UP))
        {
            ApplyBuildLvUpReward();
        }
    }

    /// <summary>
    /// An activity counts as open if it is in either the main list or the grow-up list.
    /// </summary>
    public bool IsOpenActivity(ActivityType type)
    {
        bool isContain = openActivityList.Contains((byte)type);
        if (!isContain)
        {
            isContain = openGrowUpActivityList.Contains((byte)type);
        }
        return isContain;
    }

    /// <summary>
    /// Returns the stored list itself, not a copy, or null when nothing has been received for that
    /// type.
    /// </summary>
    public List<ActivityRewardData> GetActivityRewardData(byte activityType)
    {
        if (activityDic.ContainsKey(activityType))
        {
            return activityDic[activityType];
        }
        return null;
    }

    /// <summary>
    /// Decides the badge for one activity from cached state only; types without a case return
    /// false. The four reward-list types show a badge when any stored entry reports IsNewClaim, and
    /// they return false when no list has arrived yet.
    /// </summary>
    public bool IsNewClaimByType(ActivityType type)
    {
        switch (type)
        {
            case ActivityType.ARENA_RANK:
                {
                    List<ActivityRewardData> rewardLis = GetActivityRewardData((byte)ActivityType.ARENA_RANK);
                    if (rewardLis != null)
                    {
                        foreach (var data in rewardLis)
                        {
                            if (data.IsNewClaim)
                            {
                                return true;
                            }
                        }
                    }
                    return false;
                }
            case ActivityType.PLAYER_LEVEL:
                {
                    List<ActivityRewardData> rewardLis = GetActivityRewardData((byte)ActivityType.PLAYER_LEVEL);
                    if (rewardLis != null)
                    {
                        foreach (var data in rewardLis)
                        {
                            if (data.IsNewClaim)
                            {
                                return true;
                            }
                        }
                    }
                    return false;
                }
            case ActivityType.BUILD_LEVEL_UP:
                {
                    List<ActivityRewardData> rewardLis = GetActivityRewardData((byte)ActivityType.BUILD_LEVEL_UP);
                    if (rewardLis != null)
                    {
                        foreach (var data in rewardLis)
                        {
                            if (data.IsNewClaim)
                            {
                                return true;
                            }
                        }
                    }
                    return false;
                }
            case ActivityType.GUANKA_STAR:
                {
                    List<ActivityRewardData> rewardLis = GetActivityRewardData((byte)ActivityType.GUANKA_STAR);
                    if (rewardLis != null)
                    {
                        foreach (var data in rewardLis)
                        {
                            if (data.IsNewClaim)
                            {
                                return true;
                            }
                        }
                    }
                    return false;
                }
            case ActivityType.CLAIM_PRESTIGE:
                {
                    return isCanRewardMedal;
                }
            case ActivityType.OPEN_BOXES:
                {
                    // Below player level 16 this returns false before any box is checked.
                    if (GameManager.GetInstance().GetPlayer().level < 16)
                    {
                        return false;
                    }

                    // Each probe BoxData is new and gets only its boxType, so IsCanOpen works from
                    // the type alone. The gold box is asked first, then silver, then bronze.
                    BoxData glodBox = new BoxData();
                    BoxData silverBox = new BoxData();
                    BoxData bronzeBox = new BoxData();

                    glodBox.boxType = (byte)BoxData.BOX_TYPE.GOLD;
                    silverBox.boxType = (byte)BoxData.BOX_TYPE.SILVER;
                    bronzeBox.boxType = (byte)BoxData.BOX_TYPE.BRONZE;

                    if (glodBox != null && glodBox.IsCanOpen())
                    {
                        return true;
                    }
                    if (silverBox != null && silverBox.IsCanOpen())
                    {
                        return true;
                    }
                    if (bronzeBox != null && bronzeBox.IsCanOpen())
                    {
                        return true;
                    }
                    return false;
                }
            case ActivityType.CLAIM_ENERGY:
                {
                    return isCanClaimEnergy;
                }
            case ActivityType.FRUIT_MACHINE:
                {
                    if (isTurnTableClosed == false && Turn_FreeCount > 0)
                    {
                        return true;
                    }
                    return false;
                }
            case ActivityType.PURCHASE_FRIST:
                {
                    RurchaseFrishData rData = rurchaseFristData;
                    if (rData != null)
                    {
                        // A badge shows once the purchase reward is marked as got and not yet
                        // finished.
                        return rData.isGet && (!rData.isFinish);
                    }
                    return false;
                }
            case ActivityType.SEVEN_DAY:
                {
                    // No null check is needed because the seven-day list field is never null.
                    List<SevenDayRewardData> rewardLis = GetSevenDayRewardList();
                    foreach (var data in rewardLis)
                    {
                        if (data.IsNewClaim())
                        {
                            return true;
                        }
                    }
                    return false;
                }

            case ActivityType.Regression_SEVEN_DAY:
                {
                    List<RegressionRewardDataInfo> rewardLis = getApplyRreressionList();
                    foreach (var data in rewardLis)
                    {
                        if (data.IsNewClaim())
                        {
                            return true;
                        }
                    }
                    return false;
                }

            case ActivityType.SLOT_MACHINE:
                {
                    if (slotsUseCount > 0 && GameManager.GetInstance().GetPlayer().Diamond >= useSlotsCost)
                    {
                        return true;
                    }
                    return false;
                }
            case ActivityType.MONTH_CARD:
                {
                    // The MONTH_CARD badge and the two goods-card badges below each need remaining
                    // days above zero and no claim made today on the fund controller.
                    if (fundController.yueKaDay > 0 && !fundController.isGetYueKaToday)
                    {
                        return true;
                    }
                    return false;
                }

            case ActivityType.MONTH_ITEM_CARD:
                {
                    if (fundController.MoneyGoodsCardData.goodsYueKaDay > 0 && !fundController.MoneyGoodsCardData.isGetGoodsYueKaToday)
                    {
                        return true;
                    }
                    return false;
                }
            case ActivityType.WEEK_ITEM_CARD:
                {
                    if (fundController.WeekGoodsCardData.goodsYueKaDay > 0 && !fundController.WeekGoodsCardData.isGetGoodsYueKaToday)
                    {
                        return true;
                    }
                    return false;
                }

            case ActivityType.GROWTH_FUND:
                {
                    if (fundController.IsFundNewClaim(ActivityType.GROWTH_FUND))
                    {
                        return true;
                    }

                    return false;
                }
            case ActivityType.MONTH_CHECK:
                {
                    if (isHaveMonthData && !IsMonthChecked)
                    {
                        return true;
                    }
                    return false;
                }
            case ActivityType.VIP_EXP:
                {
                    if (vipExpData.IsClaimEnable)
                    {
                        return true;
                    }

                    return false;
                }
            case ActivityType.CAPTAIN_RECORD:
                {
                    if (captainRecordData.goldRecruitNum > 0)
                    {
                        return true;
                    }

                    return false;
                }
            case ActivityType.VIP_GIFT:
                {
                    // VIP level 0 is checked as level 1, so a player at level 0 gets the level-1
                    // gift state.
                    curVipLevel = GameManager.GetInstance().GetPlayer().vipLevel;
                    if (curVipLevel == 0) curVipLevel = 1;
                    var vipData = VipController.GetVipDataByVipLv((byte)curVipLevel);
                    if (vipData.IsCanBuyGift)
                        return true;
                    return false;
                }
        }
        return false;
    }

    /// <summary>
    /// The isNewReward flag wins first. Otherwise only visible activities are checked, so slot
    /// machine, month check and give-diamond never raise this badge, and neither does the energy
    /// claim on Android_Sj.
    /// </summary>
    public bool IsNewClaim()
    {
        if (isNewReward)
        {
            return isNewReward;
        }

        List<byte> actList = GetShowOpenActivityList();
        for (int i = 0; i < actList.Count; i++)
        {
            if (IsNewClaimByType((ActivityType)actList[i]))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Scans the grow-up list with the same per-type checks and ignores isNewReward.
    /// </summary>
    public bool IsGrowUpNewClaim()
    {
        List<byte> actList = GetOpenGrowUpActivityList();
        for (int i = 0; i < actList.Count; i++)
        {
            if (IsNewClaimByType((ActivityType)actList[i]))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Records the panel type, waits until the chosen panel is shown, and selects a tab. When
    /// activityType is 0, it falls back to the first entry of the matching list. If the panel has
    /// no item for the chosen type, the view type is still set but no click is simulated.
    /// </summary>
    public IEnumerator ShowActivityPanel(ActivityPanelType type, ActivityType activityType = 0)
    {
        curActivityPanelType = type;
        if (type == ActivityPanelType.Activity)
        {
            yield return PanelManager.GetInstance().StartCoroutine(PanelManager.GetInstance().ShowPanelCoroutine(Config.ActivityPanel, true, false));
            ActivityPanel panel = PanelManager.GetInstance().GetPanel(Config.ActivityPanel) as ActivityPanel;

            // The fallback picks from the filtered visible list, not the raw open list.
            if (activityType == 0 && GetOpenActivityList().Count > 0)
            {
                activityType = (ActivityType)GetShowOpenActivityList()[0];
            }
            panel.SetViewActivityType(activityType);
            if (panel.GetActivityOpenItem(activityType) != null)
            {
                panel.OnClickActivity(panel.GetActivityOpenItem(activityType));
            }
        }
		else if (type == ActivityPanelType.ZCG)
		{
			// ZCG opens the same ActivityPanel as Activity, but its fallback tab comes from the
			// ZCG list.
			yield return PanelManager.GetInstance().StartCoroutine(PanelManager.GetInstance().ShowPanelCoroutine(Config.ActivityPanel, true, false));
			ActivityPanel panel = PanelManager.GetInstance().GetPanel(Config.ActivityPanel) as ActivityPanel;

			if (activityType == 0 && GetShowOpenZCGActivityList().Count > 0)
			{
				activityType = (ActivityType)GetShowOpenZCGActivityList()[0];
			}
			panel.SetViewActivityType(activityType);
			if (panel.GetActivityOpenItem(activityType) != null)
			{
				panel.OnClickActivity(panel.GetActivityOpenItem(activityType));
			}
		}
        else
        {//表示类型是成长基金
            // Every type other than Activity and ZCG lands here; the fallback tab comes from the
            // grow-up list.
            yield return PanelManager.GetInstance().StartCoroutine(PanelManager.GetInstance().ShowPanelCoroutine(Config.ActivityGrowUpPanel, true, false));
            ActivityPanel activityGroupUpPanel = PanelManager.GetInstance().GetPanel(Config.ActivityGrowUpPanel) as ActivityPanel;

            if (activityType == 0 && GetOpenGrowUpActivityList().Count > 0)
            {
                activityType = (ActivityType)GetOpenGrowUpActivityList()[0];
            }
            activityGroupUpPanel.SetViewActivityType(activityType);
            if (activityGroupUpPanel.GetActivityOpenItem(activityType) != null)
            {
                activityGroupUpPanel.OnClickActivity(activityGroupUpPanel.GetActivityOpenItem(activityType));
            }
        }

    }

    /// <summary>
    /// Looks up the month-check entries in MonthCheckPool using the current MonthId.
    /// </summary>
    public List<MonthCheckData> GetMonthData()
    {
        return MonthCheckPool.GetInfo(MonthId).DataList;
    }
}
