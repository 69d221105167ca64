/*
 * Drives a panel with three reward blocks: the monthly check-in item, limit activity 23 with its
 * remaining time, and the next online-time reward list. Init prepares the two reward pools and
 * requests persist-time data. Show hides the player title, requests the limit activity list and
 * sends a network message. Refresh rebuilds the blocks from ActivityController and
 * LimitActivityController state. Update rewrites the countdown labels each frame and shows the
 * claim button once the online timer reaches zero; getRewards asks PersistTimeAction for the
 * reward only in that state.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class AttendancePanel : BasePanel
{
    /// <summary>
    /// Filled by GetInstance from the first FindObjectOfType hit. While no AttendancePanel exists
    /// it stays null, and every call searches again.
    /// </summary>
    private static AttendancePanel instance;
    //累计签到
    public UITable allTable;
    public UITable AttendanceTable;
    public UIButton AttendanceButton;
    public MonthCheckItem monthCheckItem;
    //累计每日获取资源
    public GameObject aggregateMoney;
    public UITable MoneyTable;
    public UILabel MoneyLabel;
    public UIButton AggregateButton;
    /// <summary>
    /// Limit activity 23 as of the last Refresh. When it is null the block is hidden, Update skips
    /// its countdown and goLimitActivityPanel does nothing.
    /// </summary>
    LimitActivityData data;
    
    /// <summary>
    /// Set in Refresh to needTime minus formerlyTime. getTime counts down from it against
    /// Time.time.
    /// </summary>
    public float mytime;

    //在线奖励


    public UILabel TimeLabel;
    public UIGrid TimeTable;
    public  UIButton TimeButton;

    /// <summary>
    /// When true, Update hides the timer label and reward grid every frame and shows the button,
    /// and getTime returns an empty string.
    /// </summary>
    public bool AfterReceiving;

    float formerlyTime;

    float needTime;

    public GameObject curShowObj;

    public UILabel showTitle;

    /// <summary>
    /// Both pools build Config.RewardItem entries under their table in Init, so Refresh needs Init
    /// to have run first.
    /// </summary>
    private UIItemListPool addUpActivityPool = new UIItemListPool();
    public UIItemListPool continuousTimeActivityPool =new UIItemListPool();

    public static AttendancePanel GetInstance()
    {
        if (null == instance)
        {
            instance = FindObjectOfType<AttendancePanel>();
        }
        return instance;
    }

    LimitActivityController limitActivityController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.LIMIT_ACTIVITY) as LimitActivityController; }
    }

    ActivityController activityController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ACTIVITY) as ActivityController;
        }
    }

    public override IEnumerator Init()
    {
        addUpActivityPool.Init(Config.RewardItem, 1, MoneyTable.gameObject);
        continuousTimeActivityPool.Init(Config.RewardItem, 1, TimeTable.gameObject);
        //活动时间
        PersistTimeAction.GetInstance().GetPersistTimeData();
       
        return base.Init();
    }

     public override IEnumerator Show()
    {
        PlayerTitle.GetInstance().ShowPlayerTitle(false);
        limitActivityController.ApplyLimitActivityList();
        GameClientNet.NetMsg.SendMsg(8901);
        return base.Show();
    }


        

    //刷新
    public override void Refresh()
    {
        base.Refresh();
        monthCheckItem.gameObject.SetActive(false);
        ActivityController ac = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ACTIVITY) as ActivityController;
        MonthCheckInfo tInfo = MonthCheckPool.GetInfo(ac.MonthId);
        if (tInfo != null)
        {
            monthCheckItem.gameObject.SetActive(true);
            List<MonthCheckData> dataList = new List<MonthCheckData>();
            MonthCheckData info;
            // Once checked, the entry just claimed (MonthCheckCount - 1) is shown and the button
            // hidden; otherwise the next entry is shown. Example: a count of 5 shows DataList[4]
            // when checked and DataList[5] when not. A checked state therefore needs a count of at
            // least 1.
            if (ac.IsMonthChecked)
            {
                info = tInfo.DataList[(int)ac.MonthCheckCount - 1];
                AttendanceButton.gameObject.SetActive(false);
            }
            else
            {
                info = tInfo.DataList[(int)ac.MonthCheckCount];
                AttendanceButton.gameObject.SetActive(true);
            }
            // Set before SetItemValue so the item draws the claimed state.
            info.IsCheck = ac.IsMonthChecked;
            monthCheckItem.SetItemValue(info);
        }
        
        data = (limitActivityController.GetLimitActivityData(23));

        if (data != null)
        {
            
            aggregateMoney.SetActive(true);
            addUpActivityPool.Refresh(data.GetRewardList(), "SetItemValue",string.Empty);
            // The remaining time is truncated to an int before formatting.
            MoneyLabel.text = TimeManager.TimeToDayString((int)data.leftTime.currentTimeByDouble);
        }
        else
        {
            aggregateMoney.SetActive(false);
        }


        {
            List<RewardData> rewardDataList = new List<RewardData>();
            rewardDataList = lastOnLine();
            // An empty list means no tier is left; lastOnLine has already swapped the block for
            // the title in that case.
            if (rewardDataList.Count != 0)
            {
                continuousTimeActivityPool.Refresh(lastOnLine(),"SetItemValue", string.Empty);
            }
        }


        mytime =  needTime - formerlyTime;

    }

    public void getRewards()
    {
		// The truncating cast makes a remaining 0.5 count as 0, so the reward is requested then
		// too.
		if ((int)activityController.onlineReward.currentTimeByDouble <= 0)
        {
            PersistTimeAction.GetInstance().GetRewards();
        }
    }
 
    public void goLimitActivityPanel()
    {
        if (data != null)
        {
              // Leaves this panel first, then opens the limit panel, selects PURCHASE_DIAMOND and
              // refreshes so that tab is drawn.
              ReturnBack();
            PanelManager.GetInstance().ShowPanel(Config.LimitActivityPanel);
            limitActivityController.currentLimitActivityType = ActivityType.PURCHASE_DIAMOND;
           
            PanelManager.GetInstance().RefrushCurrentPanel();
        }

      
    }
    public override void ReturnBack()
    {
        PanelManager.GetInstance().ShowPreviousWindow();
    }
	
    public void GetMytime()
    {
        
    }

    /// <summary>
    /// Reads the tier after the claimed count: with 2 claimed it looks up tier 3. Award keys are
    /// read as 0 to Count-1, so they must run consecutively from 0. With no tier it hides the
    /// reward block, shows the title and returns an empty list.
    /// </summary>
    List<RewardData> lastOnLine()
    {
        List<RewardData> rewardData = new List<RewardData>();

        int receiveRewardItem = activityController.alreadyGetTheNumber + 1;
        LineRewardInfo lineRewardInfo = PersistTimePool.GetlineRewardInfo(receiveRewardItem);
        if (lineRewardInfo != null)
        {
            curShowObj.SetActive(true);
            showTitle.gameObject.SetActive(false);
            
            Dictionary<int, rewarData> award = lineRewardInfo.award;
            
            for (int i =  0 ;i <  award.Count ;i ++)
            {
                RewardData rewardItem = new RewardData();
                rewardItem.rewardType = award[i].rewardType;
                rewardItem.rewardId = award[i].rewardId;
                rewardItem.rewardCount = award[i].rewardCount;
                rewardData.Add(rewardItem);
            }
            
        }
        else if (lineRewardInfo == null)
        {
            curShowObj.SetActive(false);
            showTitle.gameObject.SetActive(true);
        }
        return rewardData;
    }
   

    void Update()
    {
        if (data != null)
        {
            MoneyLabel.text = TimeManager.TimeToDayString((int)data.leftTime.currentTimeByDouble);
        }

        //时间倒计时
        if (activityController.onlineReward.currentTimeByDouble <= 0)
        {
            // Both branches write the same label text and differ only in the button. The button
            // shows at zero or below and hides while time remains.
            TimeLabel.text = TimeManager.TimeToDayString((int)activityController.onlineReward.currentTimeByDouble);
            if (TimeButton.gameObject.activeSelf == false)
            {
                TimeButton.gameObject.SetActive(true);
            }
        }
        else
        {
            TimeLabel.text = TimeManager.TimeToDayString((int)activityController.onlineReward.currentTimeByDouble);
            if (TimeButton.gameObject.activeSelf == true)
            {
                TimeButton.gameObject.SetActive(false);
            }

        }
        //判断是否进行了领取
        if (AfterReceiving == true)
        {
            TimeLabel.gameObject.SetActive(false);
            TimeButton.gameObject.SetActive(true);
            TimeTable.gameObject.SetActive(false);
        }


    }

    public string getTime()
    {
        // Example: mytime 100 at Time.time 40 gives 60, which is formatted. At 0 or below the
        // ready-to-claim config string is returned instead.
        int  newTime = (int)(mytime - Time.time );

        if (AfterReceiving == true)
        {
            return string.Empty;
        }
        else
        {
            if (newTime > 0)
            {
                return TimeManager.TimeToDayString(newTime, true);
            }
            else
            {
                //领取后，时间归为零，变成可以领取的状态。
                return Config.ConfigString[0x1F4C];
            }
        }

    }

}
