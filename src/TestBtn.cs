/*
 * Holds a panel of debug buttons that inject game state or send raw network messages, plus the
 * timer and time-formatting support used elsewhere. TestBtn reads its UIInput fields, parses them,
 * and either calls game controllers and actions directly or builds Util.ByteBuffer payloads for
 * GameClientNet.NetMsg.SendMsg. TimeManager owns two timer lists and advances them each
 * FixedUpdate: MyTime and MyTimeByDouble count down and call onFinish at zero, while ADDTime
 * counts up. While the component is disabled, SetLastTime and ReStartAllTime catch countdowns up
 * on wall-clock time, and the static helpers turn second counts into text. TimeNum shows such
 * counts as digit sprites.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Diagnostics;


public class TestBtn : MonoBehaviour 
{    
	/// <summary>
	/// Root object that Show and Hide switch on and off.
	/// </summary>
	public GameObject obj;
    public UIInput btn2Id;
    public UIInput btn2Num;
    public UIInput btn3Id;
    public UIInput btn31Id;
    public UIInput btn6Id;
    public UIInput btn7Id;
    public UIInput btn9Id;
    public UIInput btn91Id;
    public UIInput btn10Id;
    public UIInput btn11Id;
    public UIInput btn12Id;
    public UIInput awardType;
    public UIInput awardTypeValue;
    public UIInput goods;
    public UIInput title;
    public UIInput context;
    public UIInput day;
    /// <summary>
    /// Warship id read by ADDShip.
    /// </summary>
    public UIInput IdText;
    public UIInput GuideText;
    public UIInput Guide2Text;
    public UIInput guideText2;
    public UIInput guideTex3;
    public UIInput MsgText;
    public UIInput moneyIndexInput;
    public UILabel testlabel;
    public UIInput numId;
    public UIInput GetId;
    public UIInput InputNum;
    public GameObject Btn_Hide;
    public GameObject Btn_Show;


    /// <summary>
    /// Assigned in Start, so it stays null until this component's first frame.
    /// </summary>
    public static TestBtn instance;
    void Start()
    {
        instance = this;
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.M)) 
        { 

         }
    }
    bool Ishow;
	public void Show()
	{
        obj.SetActive(true);
        
    }
	public void Hide()
	{
        obj.SetActive(false);
        
    }
    /// <summary>
    /// Page of the warship table used by TestFight; each page is five consecutive entries.
    /// </summary>
    public int index;
    public void Btn1()
    {
        GuideController g = (GuideController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUIDE);
        g.FinishAll();
        
       
        
    }
    public void Btn2()
    {

        // Both values are parsed with the numeric type's Parse, so empty or non-numeric text
        // throws a FormatException before any item is added; counts above 255 throw an
        // OverflowException.
        BackpackAction.GetInstance().AddItem(short.Parse(btn2Id.value), byte.Parse(btn2Num.value));
    }
    public void Btn3()
    {
        // btn3Id holds the item id and btn31Id holds how many times to send the message pair.
        int backpackItemId = int.Parse(btn3Id.value);
        int id = int.Parse(btn31Id.value);
        // Each pass sends message 1607 with the id as a 16-bit value, then message 1609 with the
        // same id and a trailing byte 3; a count of zero or less sends nothing.
        for (int i = 0; i < id; i++)
        {
            Util.ByteBuffer data = new Util.ByteBuffer();
            // The cast keeps only the low 16 bits, so ids above 32767 arrive changed.
            data.WriteInt16((short)backpackItemId);
            GameClientNet.NetMsg.SendMsg(1607, data, true);
            Util.ByteBuffer d2 = new Util.ByteBuffer();
            d2.WriteInt16((short)backpackItemId);
            d2.WriteByte(3);
            GameClientNet.NetMsg.SendMsg(1609, d2, true);
        }
        
    }

    public void Btn6()
    {
        int id = int.Parse(btn6Id.value);
        Util.ByteBuffer data = new Util.ByteBuffer();
        data.WriteInt16((short)id);
        // The buffer is reset after writing and before it is passed to NewGuanka as that call's
        // input.
        data.Reset();
        
        GuankaAction.GetInstance().NewGuanka(data);
    }

    public void Btn7()
    {
        int id = int.Parse(btn7Id.value);
        Util.ByteBuffer data = new Util.ByteBuffer();
        data.WriteInt16((short)id);
        data.Reset();
        GuankaAction.GetInstance().NewScene(data);
    }
    public void Btn4()
    {
        Util.ByteBuffer data = new Util.ByteBuffer();

        // Three strings, each written with a 16-bit prefix, and the player id goes in the middle
        // slot.
        data.WriteStringByInt16("123");
        data.WriteStringByInt16(GameManager.GetInstance().GetPlayer().id.ToString());
        data.WriteStringByInt16("88");
        GameClientNet.NetMsg.SendMsg(3323, data, true);
    }

    
    public void Btn10()
    {

        int startIndex = int.Parse(btn10Id.value);

        MilitaryRankController me = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.MILITARY_RANK) as MilitaryRankController;
        
        
        
        
        Util.ByteBuffer data = new Util.ByteBuffer();

        data.WriteInt32(startIndex);

        // Only the parsed index reaches the controller; ApplyFight is called on the military rank
        // handler directly.
        me.ApplyFight(startIndex);

    }

    
    public void ADDShip()
    {
        WarshipController me = (WarshipController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP);
        AbsWarship w = me.AddWarship(int.Parse( IdText.value));
        // The new warship's unit collection is filled with default units before anything else uses
        // it.
        w.GetUnitCollection().InitDefaultUnit();
    }

    public void LvUp()
    {
        // Run as a coroutine so the half-second pauses between ships don't block the frame.
        StartCoroutine(LvUpAllShip());
    }

    public IEnumerator LvUpAllShip()
    {
        WarshipController warshipController  = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP)as WarshipController;

        // The list is fetched once, so ships added while the coroutine runs are not levelled.
        List<AbsWarship> warshipList =  warshipController.GetWarshipList(true);

        for (int i = 0; i < warshipList.Count; i++ )
        {
            // The level-up of each ship's main gun is requested, then finished half a second
            // later, one ship at a time; four ships take about two seconds of scaled time.
            ShipHouseAction.GetInstance().ApplyLevelUp(warshipList[i].id, UnitType.MAINGUN, 0);

            yield return new WaitForSeconds(0.5f);

            ShipHouseAction.GetInstance().FinishLevelUp(warshipList[i].id, UnitType.MAINGUN, 1);

        }
    }
    public void Btn8()
    {
        // Sends the same 1607/1609 pair as Btn3 for two fixed id ranges: 8001 to 8150, then 8501
        // to 8650, 300 pairs in all.
        for (int i = 0; i < 150; i++)
        {
            int id = 8001 + i;
            Util.ByteBuffer data = new Util.ByteBuffer();
            data.WriteInt16((short)id);
            GameClientNet.NetMsg.SendMsg(1607, data, true);
            Util.ByteBuffer d2 = new Util.ByteBuffer();
            d2.WriteInt16((short)id);
            d2.WriteByte(3);
            GameClientNet.NetMsg.SendMsg(1609, d2, true);
        }
        for (int i = 0; i < 150; i++)
        {
            int id = 8501 + i;
            Util.ByteBuffer data = new Util.ByteBuffer();
            data.WriteInt16((short)id);
            GameClientNet.NetMsg.SendMsg(1607, data, true);
            Util.ByteBuffer d2 = new Util.ByteBuffer();
            d2.WriteInt16((short)id);
            d2.WriteByte(3);
            GameClientNet.NetMsg.SendMsg(1609, d2, true);

        }
    }




	public void Btn9()
	{
        // btn91Id is the repeat count; btn9Id is parsed again on each pass and sent with a 32-bit
        // zero after it in message 1703.
        int num = int.Parse(btn91Id.value);
        for (int i = 0; i < num; i++ )
        {
           
            int treasureId = int.Parse(btn9Id.value);

            Util.ByteBuffer data = new Util.ByteBuffer();
            data.WriteInt16((short)treasureId);
            data.WriteInt32(0);

            GameClientNet.NetMsg.SendMsg(1703, data, true);


        }
        
        
        
	}


    public void ChangeGuide()
    {
        GuideController g = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUIDE) as GuideController;
        int i = int.Parse(GuideText.value);

        // Clears bit i of the guide progress data, marking that guide as not done, then sends the
        // whole updated value to the server; FinishOneGuide does the same with the bit set.
        g.SetGuideData(FillBitElementHelper.SetInt32Element(g.GetGuideData(), i, false));
        GuideAction.GetInstance().SendGuidStep(g.GetGuideData());

    }

    public void AddGuide()
    {
        GuideController g = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUIDE) as GuideController;
        // CanGuide is set so the guide queued here may run; StartGuide later runs the first queued
        // entry.
        g.CanGuide = true;
        AbsGuide t1 = g.GetGuideFromType((GuideType)int.Parse(guideText2.value));
        g.Temp_GuideList.Add(t1);
    }

    public void StartGuide()
    {
        GuideController g = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUIDE) as GuideController;
        // Requires at least one earlier AddGuide call; with an empty Temp_GuideList the index
        // throws an ArgumentOutOfRangeException.
        g.DoGuide(g.Temp_GuideList[0].GetGuideType());
    }

    public void FinishOneGuide()
    {
        GuideController g = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUIDE) as GuideController;
        int i = int.Parse(Guide2Text.value);

        g.SetGuideData(FillBitElementHelper.SetInt32Element(g.GetGuideData(), i, true));
        GuideAction.GetInstance().SendGuidStep(g.GetGuideData());

    }

    public void ToStep()
    {
        GuideController g = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUIDE) as GuideController;
        // The step coroutine is started on GameManager, so it keeps running when this panel is
        // hidden.
        GameManager.GetInstance().StartCoroutine(g.DoStep(int.Parse(guideTex3.value)));

    }

    
	

    public void OpenBox()
    {
        BackpackAction.GetInstance().AddItem(2072, 10);
    }



    public void NeedMoney()
    {
        int money = int.Parse(moneyIndexInput.value);

        // The parsed value is narrowed to a byte, so 256 becomes 0 and 300 becomes 44.
        ChongZhiController.BuyMoneySelf((byte)money);
    }
    public void Roll()
    {
        ChatAction.GetInstance().ApplyRollMsg(MsgText.value);
    }
    public void Btn11()
    {
        Util.ByteBuffer data = new Util.ByteBuffer();
        // Message 7103 carries a byte 1 followed by the 16-bit unsigned id from btn11Id.
        data.WriteByte(1);
        data.WriteUInt16(ushort.Parse(btn11Id.value));
        GameClientNet.NetMsg.SendMsg(7103, data, true);
    }
   
    public void Btn12()
    {
        string url = btn12Id.value;
        // Started on ResManager so the download coroutine runs on that object's lifetime.
        ResManager.GetInstance().StartCoroutine(ResManager.GetInstance().VersionDownTest(url));
    }
    public void Bao1()
    {
        Util.ByteBuffer data = new Util.ByteBuffer();
        data.WriteInt16(2);
        data.WriteInt16(1607);
        data.WriteByte(0);
        data.WriteUInt16(8001);

        data.WriteInt16(3);

        data.WriteInt16(1609);
        data.WriteByte(0);
        data.WriteInt16(8001);
        data.WriteByte(3);

    }
    public void Bao2()
    {
        Util.ByteBuffer data = new Util.ByteBuffer();
        data.WriteInt16(2);
        data.WriteInt16(1607);
        data.WriteByte(0);
        data.WriteUInt16(8001);

        Util.ByteBuffer tempC = new Util.ByteBuffer();

        data.WriteInt16(3);

        data.WriteInt16(1609);
        tempC.WriteByte(0);
        tempC.WriteInt16(8001);
        tempC.WriteByte(3);

    }
    public void SetPos()
    {
        // The direct cast throws an InvalidCastException unless the current panel is a
        // WarCenterPanel.
        WarCenterPanel p = (WarCenterPanel)PanelManager.GetInstance().GetCurrentPanel();
        p.SetPosByIndex(p.index);
    }
    public void TongCiGuanka()
    {
        GuankaController c = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUANKA) as GuankaController;
        BattleController b = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController;
        // IsWin is set before GuankaEnd so that the end of the current map is handled as a win,
        // with arguments 3 and 0.
        b.IsWin = true;
        GuankaAction.GetInstance().GuankaEnd((short)c.CurrentMapInfo.id, 3, 0);
    }


    public void Catch()
    {
        WarshipController c = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController;
        // Looks up warship 10210 among the player's ships and shows the capture tip for it.
        AbsWarship w = c.GetWarship(10210);
        TipManager.GetInstance().ShowAddCatchShipTip(w);
    }

    public void CatchCap()
    {
        RewardData r = new RewardData();
        r.rewardType = 5;
        OfficerHandler o = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Officer) as OfficerHandler;
        // Builds a reward of type 5 that carries a new officer, adds that officer to the player's
        // list, shows the capture tip and hides this panel.
        Officer c = o.NewOfficer(10, 6611);
        r.rewardId = 6611;
        r.SetOfficer(c);
        o.GetOfficerList().Add(c);
        TipManager.GetInstance().ShowCatchCapOrSailor(r);
        gameObject.SetActive(false);
    }

    public void CatchSailor()
    {
        // Same flow as CatchCap with reward type 6 and a sailor built by hand; nothing is added to
        // any player list.
        RewardData r = new RewardData();
        r.rewardType = 6;
        SailorData s = new SailorData();
        s.id = 1234;
        s.infoId = 8002;
        r.SetSailor(s);
        r.rewardId = 8002;
        

        TipManager.GetInstance().ShowCatchCapOrSailor(r);
        gameObject.SetActive(false);
    }



    public void ChampionOpenBox()
    {
        ChampionGameController c = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ChampionGame)as ChampionGameController;

        // The list is cleared first so the report shows exactly these six rewards: two currencies
        // of 10000 each, one prop 2060 and three props 2058.
        c.rewardList.Clear();

        Currency c1 = new Currency();
        c1.type = Currency.CURRENCY_TYPE.COLORMETAL;
        c1.restAmount = 10000;
        Currency c2 = new Currency();
        c2.type = Currency.CURRENCY_TYPE.DIAMOND;
        c2.restAmount = 10000; 

        BackpackData data = BackpackDataFactory.CreatProp(2060);
        BackpackData data2 = BackpackDataFactory.CreatProp(2058);
        BackpackData data3 = BackpackDataFactory.CreatProp(2058);
        BackpackData data4 = BackpackDataFactory.CreatProp(2058);


        c.rewardList.Add(c1);
        c.rewardList.Add(c2);
        c.rewardList.Add(data);
        c.rewardList.Add(data2);
        c.rewardList.Add(data3);
        c.rewardList.Add(data4);

        PanelManager.GetInstance().ShowPanel(Config.ChampionGameReport2Panel, false, false);
    }
    public void WinForGuildGuank()
    {
        GuildGuankaController p = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GuildGuanka) as GuildGuankaController;


        BattleController b = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController;
        b.IsWin = true;

        // Every enemy ship's RestHp is set to zero before the end-of-battle request, so the report
        // lists the whole enemy fleet as destroyed.
        List<GuildGuankaShip> l = p.EnemyShipList;
            for (int i = 0; i < l.Count; i++)
            {
                l[i].RestHp = 0;

            }

        GuildGuankaAction.GetInstance().ApplyEndBattle((short)p.curGuankaData.id, l);
    }



    public void SetGuildGuankaPos()
    {
        GuildGuankaController p = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GuildGuanka) as GuildGuankaController;
        int pos = int.Parse(numId.value);
        // pos must be a valid index into GuankaList; that entry's State is set to 0 before the
        // panel recalculates its position.
        p.GuankaList[pos].State = 0;
        GuildGuankaPanel.GetInstance().SetPos();

    }




    public void TestFight()
    {
        short[] myship = new short[] { 1, 2, 3, 4, 5 };

        int j = 0;

        List<int> tableId = WarshipPool.GetTable();

        // Copies page index of the warship table into five slots, repeating the last table entry
        // once the table runs out. Example: 12 entries and index 2 read entries 10 and 11, then
        // entry 11 three more times. An empty table throws.
        for (int i = index * 5; i < index * 5 + 5; i++)
        {
            if (i < tableId.Count)
            {
                myship[j] = (short)tableId[i];
            }
            else
            {
                myship[j] = (short)tableId[tableId.Count - 1];
            }

            j++;
        }
        FightDemoManger.GetInstance().MyShipIDs = myship;
        // Both sides get the same array, so the demo fight is a mirror match with captain 6002 in
        // every slot.
        FightDemoManger.GetInstance().EnemyShipIDs = myship;
        FightDemoManger.GetInstance().MyCaptainIDs = new short[] { 6002, 6002, 6002, 6002, 6002 };
        FightDemoManger.GetInstance().EnemyCaptainIDs = new short[] { 6002,6002,6002,6002,6002 };
    }
    public void Vectory()
    {
        BattleController b = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController;
        ShipHouseController s = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse) as ShipHouseController;
        
        // Only arena and military rank fights are ended here, as wins; any other battle mode does
        // nothing.
        if (b.battleMode == BattleMode.ArenaFight)
        {
            ArenaController a = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Arena) as ArenaController;
            a.ApplyEndChallenge(true);
        }
        else if (b.battleMode == BattleMode.MilitaryRank)
        {
            MilitaryRankController m = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.MILITARY_RANK) as MilitaryRankController;
            m.ApplyEndFight(true,false);
        }

    }

    public void GetNumID()
    {
            int num = int.Parse(numId.value);

            int id = FriendController.GetID(num);

            GetId.value = id.ToString();

        // Logged at error level so the converted id stands out in the log.
        UnityEngine.Debug.LogError("RealId-------" + id);

    }
     
    public void ReSetGuilder()
    {
            int num = int.Parse(numId.value);

            GuildAction.GetInstance().SetGuilder(num);
    }


	public void SaoDang()
	{
		
		BattleShipFactoryPanel p = PanelManager.GetInstance().GetPanel(Config.BattleShipFactoryPanel) as BattleShipFactoryPanel;
		ShipFactoryController f = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipFactory)as ShipFactoryController;
		List<FactoryFightResult> resultList = new List<FactoryFightResult>();
		// Builds two sweep results, numbered 1 and 2, each holding three rewards with id 2202, and
		// stores them on the factory controller before the panel starts its sweep.
		for(int i = 0;i<2;i++)
		{
			FactoryFightResult r1 = new FactoryFightResult();
			r1.FightTimes = i + 1;
			for(int j = 0;j<3;j++)
			{
				RewardData d1 = new RewardData();
				d1.rewardId = 2202;
				r1.AddReward(d1);
			}
			
			resultList.Add(r1);
		}
		f.ResultList = resultList;
		
		p.StartSaoDang();
	}

    public void AddBox()
    {
        List<RewardData> l = new List<RewardData>();

        for (int i = 0; i < 5;i++ )
        {
            RewardData data = new RewardData();
            // Five identical rewards of type 1 and id 1 are shown together in one tip.
            data.rewardType = 1;
            data.rewardId = 1;
            l.Add(data);
        }
        TipManager.GetInstance().ShowAddItem(l);
    }








    public void JoinToGuild()
    {

        string name = "asgggg";

        TipInfo t = TipPool.GetTipInfo(1644);
        // The wildcard in tip 1644's text is replaced with a fixed name and the result is shown as
        // a floating tip.
        t.description = TipInfo.ReplaceWildcard(t.description, name);

        TipManager.GetInstance().ShowFloatTip(t.description);

    }

	public void GetFirst()
	{
		ActivityAction.GetInstance().GetRurchaseFristReward(); 
	}

    public void DebugNetCodeLog()
    {
    }

    public void BatteleEndInLastSecond()
    {
        BattleController b = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController;
        b.IsWin = true;
        b.EndBattle();
    }

    //--分享
    //转发消息或链接到你的页面

    public void FbShare()
    {


        // Sharing happens only on the Facebook Android channel; the VK branch is empty.
        if (AccountControl.Channel == ChannelType.Android_FaceBook)
        {
            FaceBookSdk.ShareApp("battle ship", "Let's Fight together!");
        }
        else if (AccountControl.Channel == ChannelType.Android_VK)
        {
        }
            

    }

    //---应用请求 invite
    //--要求用户玩、使用或明确参加游戏和应用程序
     public void FbInvite()
     {
         
             // Called on every channel, with no check like the one in FbShare.
             FaceBookSdk.Invite();
        
     }






     public void VkShare()
     {

     }

}

/// <summary>
/// Counts upward in real seconds while TimeManager drives it; created by PushTime and stopped by
/// RemoveAddTime.
/// </summary>
public class ADDTime
{
    /// <summary>
    /// 增加时间，用与比较一段时间的时间差
    /// </summary>
    public double currentTime;
    public void UpdateTime()
    {
        // Dividing by timeScale undoes Unity's time scaling, so slow motion does not slow the
        // count.
        currentTime += Time.deltaTime / Time.timeScale;
    }

}

/// <summary>
/// A countdown driven by TimeManager: currentTime falls each fixed step, is clamped at zero and
/// then raises onFinish once, after which the timer is left in place and stays idle.
/// </summary>
public class MyTime
{
    /// <summary>
    /// When true the countdown follows scaled game time; when false it is divided by timeScale to
    /// follow real time.
    /// </summary>
    public bool isInTimeScale;
    public delegate void OnFinish();

    public OnFinish onFinish;


    public float currentTime;

    /// <summary>
    /// Pauses the countdown without removing the timer.
    /// </summary>
    public bool Stop;

    /// <summary>
    /// Only read by TimeManager.SetTimeDiff; false keeps this timer from being caught up with the
    /// time spent while the manager was disabled.
    /// </summary>
    public bool NeedMinus = true;

    public virtual void UpdateTime()
    {
        // A timer already at zero is skipped, so onFinish cannot fire twice.
        if (currentTime > 0 && !Stop)
        {
            if (isInTimeScale)
            {
                currentTime -=  Time.deltaTime;
            }
            else
            {
                currentTime -= Time.deltaTime / Time.timeScale;
            }
            if (currentTime <= 0)
            {
                currentTime = 0;
                if (onFinish != null)
                {
                    onFinish();

                }

            }


        }


    }
}

/// <summary>
/// A countdown that keeps its remaining time in the double field currentTimeByDouble and always
/// follows real time; the inherited currentTime and isInTimeScale are not used.
/// </summary>
public class MyTimeByDouble : MyTime
{
    public override void UpdateTime()
    {
        if (currentTimeByDouble > 0 && !Stop)
        {
            

            currentTimeByDouble -= Time.deltaTime / Time.timeScale;
            
            if (currentTimeByDouble <= 0)
            {
                currentTimeByDouble = 0;
                if (onFinish != null)
                {
                    onFinish();

                }

            }


        }
    }
    public double currentTimeByDouble;
}


/// <summary>
/// Owns every timer and advances them once per FixedUpdate. MyTime and MyTimeByDouble share
/// timeList and are told apart by the virtual UpdateTime.
/// </summary>
public class TimeManager : MonoBehaviour
{
	private static TimeManager instance;

    /// <summary>
    /// Holds both countdown kinds; AddTimeByDouble also adds to this list.
    /// </summary>
    List<MyTime> timeList = new List<MyTime>();
    List<MyTimeByDouble> timeListByDouble = new List<MyTimeByDouble>();

	/// <summary>
	/// Returns null until Start has run on the scene's TimeManager.
	/// </summary>
	public static TimeManager GetInstance()
	{
		return instance;
	}
	// Use this for initialization
	void Start()
	{
		instance = this;
	}
	
	// Update is called once per frame
	void FixedUpdate()
	{
		// Inside FixedUpdate, Time.deltaTime is the fixed step. onFinish callbacks run during this
		// foreach, so they must not add or remove timers, or the enumeration throws an
		// InvalidOperationException.
		foreach (MyTime time in timeList)
		{
			time.UpdateTime();
        }

        foreach (ADDTime time in AddtimeList)
        {
            time.UpdateTime();
        }
	}

	public MyTime AddTime(float time)
	{
		MyTime t = new MyTime();
		t.currentTime = time;
		timeList.Add(t);
		return t;
    }

    public MyTimeByDouble AddTimeByDouble(double time)
    {
        MyTimeByDouble t = new MyTimeByDouble();
        t.currentTimeByDouble = time;
        // Stored in timeList as a MyTime; the override makes FixedUpdate and SetTimeDiff handle
        // the double field.
        timeList.Add(t);
        return t;
    }

	public void RemoveTime(MyTime time)
	{
		timeList.Remove(time);
    }


    List<ADDTime> AddtimeList = new List<ADDTime>();

    public ADDTime PushTime(float time)
    {
        ADDTime t = new ADDTime();
        t.currentTime = time;
        AddtimeList.Add(t);
        return t;
    }

    public void RemoveAddTime(ADDTime time)
    {
        AddtimeList.Remove(time);
    }




    /// <summary>
    /// 格式00:00
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    public static string TimeToStringHourAndMin(int time)
    {
        string s = string.Empty;

        // Whole hours and leftover minutes, each padded to two digits; seconds are dropped.
        // Example: 3725 gives "01:02". Hours above 99 print all their digits.
        int h = time  / 3600;
        int m = (time % 3600) / 60;
        s = (h > 9?h.ToString():"0"+h) + ":" + (m > 9 ? m.ToString() : "0" + m);
        return s;
    }




    public static string TimeToString(int time)
    {
        string s = string.Empty;

        int h = time / 3600;
        int m = (time % 3600) / 60;
        // Example: 3725 gives h = 1, m = 125 / 60 = 2, s1 = 5, so the result is "01:02:05".
        int s1 = (time % 3600) % 60;
        s = (h > 9?h.ToString(): "0" + h) + ":" + (m > 9 ? m.ToString() : "0" + m) + ":" + (s1 > 9 ? s1.ToString() : "0" + s1);
        return s;
    }

    public static string TimeToDayString(int time,bool isdtime = true)
    {
        string s = string.Empty;
        // Under one day this falls back to the h:m:s form of TimeToString.
        int day = time / 3600 / 24;

        if (day == 0)
        {
            return TimeToString(time);
        }

        // Hours wrap at 24 here, because whole days are printed on their own. Example: 90061 gives
        // day 1, h 1, m 1, s1 1.
        int h = time / 3600 % 24;
        int m = (time % 3600) / 60;
        int s1 = (time % 3600) % 60;
        if (isdtime)
        {
            // Day, hour and minute, each followed by its unit text from ConfigString; seconds are
            // left out.
            s = day + Config.ConfigString[617] + h + Config.ConfigString[618] + m + Config.ConfigString[619];  
        }
        else
        {
            // Compact form, for example "1d 01:01:01" for 90061.
            s = day +"d "+h.ToString("00") + ":" + m.ToString("00") + ":" + s1.ToString("00");
        }

        return s;
    }
    public static string TimeToChinese(int time)
    {
        string s = string.Empty;

        int h = time / 3600;
        int m = (time % 3600) / 60;
        int s1 = (time % 3600) % 60;
        s = (h > 9 ? h.ToString() : "0" + h) +"小时"+ (m > 9 ? m.ToString() : "0" + m)+"分"+ (s1 > 9 ? s1.ToString() : "0" + s1)+"秒";
        return s;
    }

    public static string TimeToHoursForChinese(int time)
    {
        string s = string.Empty;
        float h = (float)time;
        // Whole hours print without a decimal (7200 gives "2"), anything else with one decimal
        // (5400 gives "1.5"), followed by the unit text from ConfigString.
        if (h % 3600 == 0)
        {
            h /= 3600;
            s = ((int)h).ToString() + Config.ConfigString[627];
        }
        else
        {
            h /= 3600;
            s = h.ToString("0.0") + Config.ConfigString[627];
        }
        return s;
    }
    public static string TimeToStringMin(int time )
    {
        string s = string.Empty;

       

        // Hours are discarded, so only minutes and seconds within the current hour show; 3725
        // gives "02:05".
        int m = (time % 3600) / 60;
        int s1 = (time % 3600) % 60;
        s =  (m > 9 ? m.ToString() : "0" + m) + ":" + (s1 > 9 ? s1.ToString() : "0" + s1);
        return s;
    }
	public static string ToStringDateAndTime(long tTime)
	{
		 // tTime is milliseconds since the Unix epoch; the integer division drops the milliseconds
		 // before conversion.
		 TimeSpan toNow = TimeSpan.FromSeconds((double)(tTime / 1000));
		 // A fixed offset of eight hours is added, with no lookup of the device's time zone.
		 TimeSpan  timeSpan= TimeSpan.FromHours(8);
		 DateTime targetTime2 =new DateTime(1970,1,1,0,0,0);
		 targetTime2=targetTime2.Add(toNow);
		 targetTime2=targetTime2.Add(timeSpan);
		// Year formatted with "D2" and then cut after two characters, so a four-digit year keeps
		// its last two digits, giving "yy-MM-dd HH:mm:ss".
		return targetTime2.Year.ToString("D2").Substring(2)+"-"+targetTime2.Month.ToString("D2")+"-"+ targetTime2.Day.ToString("D2")+" "+targetTime2.Hour.ToString("D2")+":"+targetTime2.Minute.ToString("D2")+":"+targetTime2.Second.ToString("D2")+string.Empty;
	}
	
	public static string ToStringCurTime(long tTime)
	{
		// Same conversion as ToStringDateAndTime but with no eight-hour offset, returning only
		// HH:mm:ss.
		TimeSpan toNow = TimeSpan.FromSeconds((double)(tTime / 1000));
		DateTime targetTime2 =new DateTime(1970,1,1,0,0,0);
		targetTime2=targetTime2.Add(toNow);
		return targetTime2.Hour.ToString("D2")+":"+targetTime2.Minute.ToString("D2")+":"+targetTime2.Second.ToString("D2")+string.Empty;
	}

    public static string ToStringTime(int time)
    {

        string s = string.Empty;

        int h = time / 3600;
        int m = (time % 3600) / 60;
        int s1 = (time % 3600) % 60;
        s = (h > 9 ? h.ToString() : "0" + h) + ":" + (m > 9 ? m.ToString() : "0" + m) + ":" + (s1 > 9 ? s1.ToString() : "0" + s1);
        return s;
    }  

    public static string GetNowDateFromDevice()
    {
        string str = string.Empty;
        // The device's local time as digits only, with no separators.
        str = System.DateTime.Now.ToString("yyyMMddHHmmss");  
        return str;
    }

    //********************************
    //得到时间差
    public bool IsRecord = false;
    /// <summary>
    /// Wall-clock moment recorded by SetLastTime; SetTimeDiff measures elapsed time from it.
    /// </summary>
    public DateTime LastTime;
    DateTime NowTime;
    public float GetTimespanTime()
    {
        // Uses the NowTime stored by the latest SetTimeDiff, so it means nothing before that call.
        return (float)(NowTime - LastTime).TotalSeconds;
    }
    public void ReStartAllTime()
    {
        // Countdowns are caught up before the component is enabled again, so the next FixedUpdate
        // starts from the corrected values.
        SetTimeDiff();
        gameObject.GetComponent<TimeManager>().enabled = true;
        IsRecord = false;
    }
    public void StopAllTime()
    {
        // Disabling the component stops FixedUpdate, which freezes every timer; SetLastTime should
        // be called first so ReStartAllTime can measure the gap.
        gameObject.GetComponent<TimeManager>().enabled = false;
    }
    public void SetLastTime()
    {
        LastTime = System.DateTime.Now;
        IsRecord = true;
    }



    public void SetTimeDiff()
    {
        NowTime = System.DateTime.Now;

        // Example: LastTime 30 seconds back gives time = 30, so a countdown with 50 left drops to
        // 20 and one with 10 left is clamped at 0 and finishes.
        float time = GetTimespanTime();

        // Only timeList is caught up; ADDTime counters in AddtimeList do not gain the missing
        // time.
        foreach (MyTime t in timeList)
        {
            if (t is MyTimeByDouble)
            {
                MyTimeByDouble tb = (MyTimeByDouble)t;

                if (tb.NeedMinus && tb.currentTimeByDouble > 0)
                {
                    tb.currentTimeByDouble -= time;

                    if (tb.currentTimeByDouble <= 0)
                    {
                        tb.currentTimeByDouble = 0;
                        if (tb.onFinish != null)
                        {
                            tb.onFinish();
                        }
                    }
                }      
            }
            else
            {


                if (t.NeedMinus && t.currentTime > 0)
                {
                    t.currentTime -= time;

                    if (t.currentTime <= 0)
                    {
                        t.currentTime = 0;
                        if (t.onFinish != null)
                        {
                            t.onFinish();
                        }
                    }
                }
            }
        }
    }
}


/// <summary>
/// Shows a count of seconds as digit sprites whose names are startStr followed by a single digit.
/// </summary>
public class TimeNum : MonoBehaviour 
{
    public UISprite[] spriteList;
    public string startStr = string.Empty;
    void Start()
    { 
    }
	void Update()
	{
	}
    public void SetTime(float time)
    {
        // Example: 125 seconds gives m 2 and s 5, so the four sprites are named startStr plus 0,
        // 2, 0 and 5.
        int m = (int)time / 60;
        int s = (int)time % 60;


        spriteList[0].spriteName = startStr + (m / 10);

        spriteList[1].spriteName = startStr + (m % 10);

        spriteList[2].spriteName = startStr + (s / 10);

        spriteList[3].spriteName = startStr + (s % 10);
    }



    public void SetTimeHour(float time)
    {
        int h = (int)(time / 3600);
        int m = (int)(time % 3600 / 60);
        int s = (int)(time % 3600 % 60);

        // With seven or more sprites the first one holds a hundreds digit of hours and is hidden
        // below 100 hours. Example: 102 hours shows 1, 0, 2; 12 hours hides sprite 0 and shows 1,
        // 2.
        if (spriteList.Length > 6)
        {

            if (h / 100 > 0)
            {
                spriteList[0].gameObject.SetActive(true);
                spriteList[0].spriteName = startStr + (h / 100);
            }
            else
            {
                spriteList[0].gameObject.SetActive(false);
            }
            spriteList[1].spriteName = startStr + (h % 100 / 10);
            spriteList[2].spriteName = startStr + (h % 100 % 10);


            spriteList[3].spriteName = startStr + (m / 10);
            spriteList[4].spriteName = startStr + (m % 10);


            spriteList[5].spriteName = startStr + (s / 10);
            spriteList[6].spriteName = startStr + (s % 10);
        }
        else
        {

            // With fewer sprites at least six are expected: two digits each for hours, minutes and
            // seconds.
            spriteList[0].spriteName = startStr + (h / 10);
            spriteList[1].spriteName = startStr + (h % 10);


            spriteList[2].spriteName = startStr + (m / 10);
            spriteList[3].spriteName = startStr + (m % 10);


            spriteList[4].spriteName = startStr + (s / 10);
            spriteList[5].spriteName = startStr + (s % 10);
        }
    }
}
