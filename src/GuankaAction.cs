/*
 * Converts the Guanka network messages to and from client state. The singleton receives each
 * message through ProcessMessage, which sends it by id to a handler. Each handler reads fields
 * from the ByteBuffer in a fixed order and writes them into the player's GuankaController,
 * BattleController, officer or sailor handler, then refreshes panels or shows tips. The Apply
 * methods work the other way: they pack ids and counts into a new ByteBuffer and send them with
 * NetMsg. Every reader must consume its fields exactly in wire order, or each later field is read
 * from the wrong bytes.
 */
using System;
using System.Collections.Generic;
using Util;
using GameClientNet;
using UnityEngine;

public class GuankaAction:IAction
{
	
	/// <summary>
	/// Created on the first GetInstance call and reused by every later call.
	/// </summary>
	private static GuankaAction instance;
	public static GuankaAction GetInstance()
	{
		if (instance == null)
		{
			instance = new GuankaAction();
		}
		return instance;
	}

	//消息派发中心
	public void ProcessMessage(UInt16 msgId, ByteBuffer readBytes)
	{

		// An id with no case here is logged and then throws, so each message id the server routes
		// to this action needs a case.
		switch (msgId)
		{
			case 1602:
				this.OnApplyGuanka(readBytes);
				break;
			case 1604:
				this.NewScene(readBytes);
				break;
			case 1606:
				this.NewGuanka(readBytes);
				break;
			case 1608:
				this.OnApplyStartBattle(readBytes);
				break;
			case 1610:
				this.GuankaEndResult(readBytes);
				break;
			case 1612:
				this.OnApplyGuankaInfo(readBytes);
                break;
            case 1614:
                this.OnApplyMopUp(readBytes);
                break;
            case 1616:
                this.OnReSetGuankaCount(readBytes);
                break;
            case 1620:
                this.OnApplyOpenBox(readBytes);
                break;
            case 1622:
                OnCatchCapOrSailor(readBytes);
                break;
            default:
				Debug.LogError("未定义的消息号");
				throw new Exception("Not Find Receive Function,ID = " + msgId);
		}
	}
	public void ApplyGuanka()
	{

	}
	public void OnApplyGuanka(ByteBuffer readBytes)
	{
		// The message holds an Int16 that is read past, the sweep count, a byte-counted list of
		// scenes, and then an Int16-counted list of maps.
		GuankaController controller = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUANKA) as GuankaController;
		short scenenum;
		readBytes.ReadInt16(out scenenum);
		short sweepCount;
		readBytes.ReadInt16(out sweepCount);
		controller.CurrentSweepCount = sweepCount;
		byte sencenum;
		readBytes.ReadByte(out sencenum);
		for (int i = 0; i < sencenum; i++)
		{
			short sceneid;
			readBytes.ReadInt16(out sceneid);
			GuankaSceneInfo scene = controller.GetSceneInfo(sceneid);
			if (scene != null)
			{
				scene.State = GuankaState.OPEN;
			}
			else
			{
				Debug.LogError("场景ID不存在. ID=" + sceneid);
			}

			// The state and the three box bytes are read even for an unknown scene, so the buffer
			// stays aligned for the next entry.
			byte state;
			readBytes.ReadByte(out state);
			byte box1; byte box2; byte box3;
			readBytes.ReadByte(out box1);
			readBytes.ReadByte(out box2);
			readBytes.ReadByte(out box3);
			if (scene == null)
			{
				continue;
			}
			scene.State = (GuankaState)state;
			scene.BoxStateList[0] = box1;
			scene.BoxStateList[1] = box2;
			scene.BoxStateList[2] = box3;
			// CurrentSceneInfo ends up as the last scene in wire order whose state is not CLOSE.
			// For example, scenes A OPEN, B PASS and C CLOSE leave B.
			if (scene.State != GuankaState.CLOSE)
			{
				controller.CurrentSceneInfo = scene;
			}
		}

		short mapCount;
		readBytes.ReadInt16(out mapCount);
		for (int j = 0; j < mapCount; j++)
		{
			short mapid;
			readBytes.ReadInt16(out mapid);
			GuankaMapInfo map = GuankaPool.GetInstance().GetGuankaInfo(mapid);
			ushort chanllegeNum;
			readBytes.ReadUInt16(out chanllegeNum);
			byte state;
			readBytes.ReadByte(out state);
			byte startCount; byte reSetCount;
			readBytes.ReadByte(out startCount);
			readBytes.ReadByte(out reSetCount);
			// An unknown map id is skipped only after all its fields are consumed. Known maps are
			// appended to MapList, and the map whose level equals CurrentGuankaLevel becomes
			// CurShowMapInfo.
			if (map != null)
			{
				map.challengeNum = chanllegeNum;
				map.State = (GuankaState)state;
				map.StarNums = startCount;
				map.reSetCount = reSetCount;
				controller.MapList.Add(map);
				if (controller.CurrentGuankaLevel == map.GetLevel())
				{
					controller.CurShowMapInfo = map;
                }
			}
		}
		// Set last, so code that waits on isFinish sees scenes and maps already filled.
		controller.isFinish = true;
	}

	/// <summary>
	/// Sends a finished map's id and score. When IsShaoDang is 1, the battle is marked as won
	/// first. StarNums is only raised: a stored 2 with score 3 becomes 3, while score 1 keeps 2.
	/// GetMapInfo must find GuankaID.
	/// </summary>
	public void GuankaEnd(Int16 GuankaID, byte Score,byte IsShaoDang)
	{
		ByteBuffer buff = new ByteBuffer();
		buff.WriteInt16(GuankaID);
		buff.WriteByte(Score);
		if (IsShaoDang == 1) {
			BattleController controller = GameManager.GetInstance ().GetPlayer ().GetHandler (HandlerType.BATTLE) as BattleController;
			controller.IsWin = true;
		}

		GuankaController gController = GameManager.GetInstance ().GetPlayer ().GetHandler (HandlerType.GUANKA) as GuankaController;
		if (gController.GetMapInfo (GuankaID).StarNums < Score) 
		{
			gController.GetMapInfo (GuankaID).StarNums = Score;
		}
		// The encrypted send passes 1610, the same id that ProcessMessage uses for
		// GuankaEndResult.
		NetMsg.SendMsgNeedCatchEncrypted (1609, new UInt16[] { 1610 }, buff, false);
	}

	/// <summary>
	/// The unlocked map comes from the shared GuankaPool and is used without a null check, so the
	/// id must exist there. It is marked OPEN, appended to MapList and stored as newGuankaInfo, and
	/// the shown map moves to GetNowLastMap.
	/// </summary>
	public void NewGuanka(ByteBuffer readBytes)
	{
		short mapId;
		readBytes.ReadInt16(out mapId);
		GuankaController guankaController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUANKA) as GuankaController;
		// 通过mapId找到map信息,加入map列表
		GuankaMapInfo map = GuankaPool.GetInstance().GetGuankaInfo(mapId);
		//解锁新关卡
		map.State = GuankaState.OPEN;
		guankaController.MapList.Add(map);
		guankaController.newGuankaInfo = map;
		guankaController.CurShowMapInfo = guankaController.GetNowLastMap();
		// In the America area only, maps of level 1 and level 2 also submit an extended-data event
		// with the player's level, last exp, the map id and fight power.
		if(AccountControl.GetInstance().GetAreaType() == AreaType.America)
		{
			if(map.level == 1)
			{
				DraviTraGameSDK.submitExtendData("dungeonp0", GameManager.GetInstance().GetPlayer().level, GameManager.GetInstance().GetPlayer().LastExp, mapId, GameManager.GetInstance().GetPlayer().fightPower, 0, 0, 0);
			}
			else if(map.level == 2)
			{
				DraviTraGameSDK.submitExtendData("dungeonp1", GameManager.GetInstance().GetPlayer().level, GameManager.GetInstance().GetPlayer().LastExp, mapId, GameManager.GetInstance().GetPlayer().fightPower, 0, 0, 0);
			}
		}
	}
	/// <summary>
	/// An unknown scene id still sets NeedShowWorldMap but leaves newSceneInfo unchanged.
	/// </summary>
	public void NewScene(ByteBuffer readBytes)
	{
		short sceneId;
		readBytes.ReadInt16(out sceneId);
        GuankaController guankaController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUANKA) as GuankaController;
		GuankaSceneInfo scene = guankaController.GetSceneInfo(sceneId);
		if (scene != null)
		{
			scene.State = GuankaState.OPEN;
            guankaController.newSceneInfo = scene;
        }
        guankaController.NeedShowWorldMap = true;
		
	}
	/// <summary>
	/// Writes the byte count onto the pooled map, so the id must exist in GuankaPool.
	/// </summary>
	public void GuankaChallengeNum(ByteBuffer readBytes)
	{
		short id;
		readBytes.ReadInt16(out id);
		byte num;
		readBytes.ReadByte(out num);
		GuankaPool.GetInstance().GetGuankaInfo(id).challengeNum = num;
	}
	/// <summary>
	/// Wire order is: map id, challenge count, first drops, exp, currencies, goods, then captain
	/// exp and a level and exp for each officer. The report panel is shown partway through, before
	/// the officer section is read.
	/// </summary>
	public void GuankaEndResult(ByteBuffer readBytes)
	{
		//胜利界面回调  显示奖励
		BattleController controller = (BattleController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE);
        GuankaController guankaController = (GuankaController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUANKA);
		short id; 
		readBytes.ReadInt16(out id);
		ushort num = 0;
		readBytes.ReadUInt16(out num);
        GuankaMapInfo info = guankaController.GetMapInfo(id);
        info.challengeNum = num;
		#region 通过添加到列表的方式读取掉落的道具数据
        info.State = GuankaState.PASS;
		byte goodsNums;
		readBytes.ReadByte(out goodsNums);
		for (int i = 0; i < goodsNums; i++)
		{
			UInt16 dropgoodID = 0;
			UInt16 droppedGoodsAmount = 0;
			readBytes.ReadUInt16(out dropgoodID);
			readBytes.ReadUInt16(out droppedGoodsAmount);
            // Drops add to any existing entry instead of replacing it. For example, drops (7,2)
            // and (7,3) leave firstRewardGoods[7] at 5.
            if (controller.firstRewardGoods.ContainsKey(dropgoodID))
            {
                controller.firstRewardGoods[dropgoodID] = controller.firstRewardGoods[dropgoodID] + droppedGoodsAmount;
            }
            else
            {
                controller.firstRewardGoods.Add(dropgoodID, droppedGoodsAmount);
            }
		}
		int expnum;
		readBytes.ReadInt32(out expnum);
		controller.ExpNum = expnum;

		//添加关卡货币奖励
		byte tp;
		readBytes.ReadByte(out tp);
		for (int i = 0; i < tp; i++)
		{
			byte goodsType;
			int amount;
			readBytes.ReadByte(out goodsType);
			readBytes.ReadInt32(out amount);
			Currency currency = new Currency();
			currency.type = (Currency.CURRENCY_TYPE)goodsType;
			currency.restAmount = amount;
			// Currencies are appended, so the list also holds whatever it held before this
			// message.
			controller.Reward_Currency.Add(currency);
		}

		//添加关卡道具奖励
		byte goodsCount;
		readBytes.ReadByte(out goodsCount);
		for (int i = 0; i < goodsCount; i++)
		{
			short goodsId;
			short goodsAmount;
			readBytes.ReadInt16(out goodsId);
			readBytes.ReadInt16(out goodsAmount);
			// Same summing rule as the drops: a goods id that repeats adds its amounts together.
			if (controller.Goods.ContainsKey(goodsId))
			{
				controller.Goods[goodsId] = controller.Goods[goodsId] + goodsAmount;
			}
			else
			{
				controller.Goods.Add(goodsId, goodsAmount);
			}
		}

        // CaptainPoint comes from the map's winPractice, not from the buffer.
        controller.CaptainPoint = info.winPractice;
		
        PanelManager.GetInstance().ShowPanel(Config.BattleReportPanel, false, true);
		GuideController gc = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUIDE) as GuideController;
		// The active guide step is finished on the server only when a guide is running.
		if (gc.CurGuide != null)
		{
			gc.FinishCurGuideOnServer();
		}
		#endregion
		#region 更改卡牌等级和经验
		int captainExp;
		readBytes.ReadInt32(out captainExp);
        byte num1=0;
		readBytes.ReadByte(out num1);
		for (int i = 0; i < num1; i++)
		{
			int captainid;
			readBytes.ReadInt32(out captainid);
			byte level;
			readBytes.ReadByte(out level);
			int currentExp;
			readBytes.ReadInt32(out currentExp);

			// Each officer id must be known to the officer handler. The old level and exp are
			// saved before they are overwritten. isUpgraded is set only for a strictly higher
			// level: 4 to 5 sets it, while 5 to 5 clears it.
			Officer officer = captainController.GetOfficer(captainid);
			officer.SetLastLVandExp(officer.level, officer.currentExp);
			if (level > officer.level)
			{
				officer.isUpgraded = true;
			}
			else
			{
				officer.isUpgraded = false;
			}
			officer.level = level;
			officer.currentExp = currentExp;
			

		}
		
        // Stored only after the loop has read every officer entry.
        guankaController.captainExp = captainExp;
		#endregion
	}

    /// <summary>
    /// Requests a sweep of CurrentMapInfo, which must already be set, for example by
    /// OnApplyStartBattle. The count is 1 for a single sweep and 10 otherwise.
    /// </summary>
    public void ApplyMopUp( bool isMopUpOnce)
    {
        byte num = 0;
        if (isMopUpOnce)
        {
            num = 1;
        }
        else
        {
            num = 10;
        }
        ByteBuffer buff = new ByteBuffer();
        buff.WriteInt16((short)guankaController.CurrentMapInfo.id);
        buff.WriteByte(num);
        NetMsg.SendMsg(1613,buff,true);
    }

    /// <summary>
    /// Reads the map id, then a UInt16 stored as the map's challengeNum, the new sweep count and
    /// the number of rounds. Each round becomes a MopUpFight numbered from 1, holding its exp,
    /// currencies and items. The full list goes to GuankaController.OnApplyMopUp.
    /// </summary>
    public void OnApplyMopUp(ByteBuffer readBytes)
    {
        ushort gid = 0;
        byte rewardTime = 0;
        ushort goodsType = 0;
        ushort goodsNum = 0;
        List<MopUpFight> mopUpFightList = new List<MopUpFight>();

        readBytes.ReadUInt16(out gid);
        readBytes.ReadUInt16(out goodsType);
        readBytes.ReadUInt16(out goodsNum);
        readBytes.ReadByte(out rewardTime);
        GuankaMapInfo mapInfo = guankaController.GetMapInfo(gid);
        mapInfo.challengeNum = goodsType;
        guankaController.CurrentSweepCount = goodsNum;
        for (int j = 0; j < rewardTime; j++)
        {
            byte itemCount = 0;
            int num2 = 0;
            MopUpFight mopUpFight = new MopUpFight();
            readBytes.ReadInt32(out num2);
            mopUpFight.exp = num2;
            byte currencyNum;
            readBytes.ReadByte(out currencyNum);

            for (int k = 0; k < currencyNum; k++)
            {
                byte goodsType1;
                int amount;
                readBytes.ReadByte(out goodsType1);
                readBytes.ReadInt32(out amount);
                Currency currency = new Currency();
                currency.type = (Currency.CURRENCY_TYPE)goodsType1;
                currency.restAmount = amount;
                // Currencies with a zero amount are read but kept out of the round.
                if (currency.restAmount != 0)
                {
                    mopUpFight.currencyList.Add(currency);
                }

            }

            readBytes.ReadByte(out itemCount);
            mopUpFight.fightNum = j + 1;
            for (int i = 0; i < itemCount; i++)
            {
                ushort goodsID;
                readBytes.ReadUInt16(out goodsID);
                ushort goodsNum1;
                readBytes.ReadUInt16(out goodsNum1);

                MopUpGoodsInfo good = new MopUpGoodsInfo();
                good.goodId = goodsID;
                good.goodCount = goodsNum1;

                mopUpFight.GetMopUpGoodsInfoList().Add(good);
            }

            mopUpFightList.Add(mopUpFight);
        }

        guankaController.OnApplyMopUp(mopUpFightList);

    }

	public void ApplyStartBattle(ushort mapId)
	{
		ByteBuffer buff = new ByteBuffer();
		buff.WriteUInt16(mapId);
		NetMsg.SendMsg(1607, buff, true);
	}
	/// <summary>
	/// Makes the started map both the current and the shown map, then hands its id to
	/// BattleController.
	/// </summary>
	public void OnApplyStartBattle(ByteBuffer readBytes)
	{
		ushort mapId;
		readBytes.ReadUInt16(out mapId);
		guankaController.CurrentMapInfo = guankaController.GetMapInfo(mapId);
        guankaController.CurShowMapInfo = guankaController.CurrentMapInfo;
        battleController.OnApplyStartBattle(mapId);
	}

    public void ReSetGuankaCount(short guankaId)
    {

        ByteBuffer buff = new ByteBuffer();
        buff.WriteInt16(guankaId);
        NetMsg.SendMsg(1615, buff, true);

    }

    /// <summary>
    /// A reset refills challengeNum to challengeMaxNum and stores the reset count and the Int16
    /// cost. The panel refreshes even when the id is unknown.
    /// </summary>
    public void OnReSetGuankaCount(ByteBuffer readBytes)
    {
        short guankaId = 0;
        readBytes.ReadInt16(out guankaId);
        byte resetcount = 0;
        readBytes.ReadByte(out resetcount);
        short needdim;
        readBytes.ReadInt16(out needdim);
        GuankaMapInfo info = guankaController.GetMapInfo(guankaId);
        if (info != null)
        {
            info.challengeNum = info.challengeMaxNum;
            info.reSetCount = resetcount;
            info.reSetNeedDim = needdim;
        }
       

        PanelManager.GetInstance().RefrushCurrentPanel();
    }
	public void ApplyGuankaInfo(short guankaId)
	{
		ByteBuffer buff = new ByteBuffer();
		buff.WriteInt16(guankaId);
		NetMsg.SendMsg(1611, buff, true);
	}
	
	/// <summary>
	/// Overwrites one map's counters. Each field is read before the lookup, so an unknown id still
	/// consumes the whole message.
	/// </summary>
	public void OnApplyGuankaInfo(ByteBuffer readBytes)
	{
		short id = 0;
		readBytes.ReadInt16(out id);
		short challengNum;
		readBytes.ReadInt16(out challengNum);
        
		byte state = 0;
		readBytes.ReadByte(out state);
		byte starNum = 0;
		readBytes.ReadByte(out starNum);
		byte reSetCount = 0;
		readBytes.ReadByte(out reSetCount);
		short needdim = 0;
		readBytes.ReadInt16(out needdim);
		GuankaMapInfo guankaMapInfo = guankaController.GetMapInfo(id);
      
		if (guankaMapInfo != null)
		{
			guankaMapInfo.challengeNum = challengNum;
			guankaMapInfo.State = (GuankaState)state;
			guankaMapInfo.StarNums = starNum;
			guankaMapInfo.reSetCount = reSetCount;
			guankaMapInfo.reSetNeedDim = needdim;
		}
		//觸發GUANKADETAIL再刷新
		if (GuankaMapPanel.GetInstance() != null)
		{
			GuankaMapPanel.GetInstance().ShowGuankaDetail();
		}
		PanelManager.GetInstance().RefrushCurrentPanel();
	}

    public void ApplyGuankaFail(short id)
    {
        ByteBuffer buff = new ByteBuffer();
        buff.WriteInt16(id);
        NetMsg.SendMsg(1617,buff,true); 
        // Loading ends as soon as the request is sent, without waiting for a reply.
        LoadingControl.GetInstance().EndLoading(0);
    }

    /// <summary>
    /// pos is 1-based, as sent by GuankaBoxItem.OpenBox.
    /// </summary>
    public void ApplyOpenBox(GuankaSceneInfo info, byte pos)
    {
        ByteBuffer buff = new ByteBuffer();
        buff.WriteInt16((short)info.id);
        buff.WriteByte(pos);
        NetMsg.SendMsg(1619,buff,true);
    }

    public void OnApplyOpenBox(ByteBuffer buffer)
    {
        UInt16 id;
        buffer.ReadUInt16(out id);
        byte index;
        buffer.ReadByte(out index);
        GuankaSceneInfo info = guankaController.GetSceneInfo(id);
        // The index is 1-based, so box 1 maps to BoxStateList[0]. The box is marked as taken and
        // the panel refreshed before the matching reward tip is shown.
        info.BoxStateList[index - 1] = (byte)GuankaSceneInfo.SceneBoxState.BOX_HAS_GET;
        PanelManager.GetInstance().RefrushCurrentPanel();
        SceneRewardInfo rewardInfo = GuankaPool.GetInstance().GetRewardInfo(info.id);
        switch (index)
        {
            case 1:
                TipManager.GetInstance().ShowAddItem(rewardInfo.firstReward);
                break;
            case 2:
                TipManager.GetInstance().ShowAddItem(rewardInfo.secondReward);
                break;
            case 3:
                TipManager.GetInstance().ShowAddItem(rewardInfo.thirdReward);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Type 5 creates an officer through the officer handler and turns off the school captain tip.
    /// Type 6 builds a SailorData and adds it to the sailor handler. Any other type still shows a
    /// tip that carries only the type and info id.
    /// </summary>
    public void OnCatchCapOrSailor(ByteBuffer buffer)
    {
        byte type;  //5 船长 6 船员
        buffer.ReadByte(out type);
        int Id;
        buffer.ReadInt32(out Id);
        UInt16 infoId;
        buffer.ReadUInt16(out infoId);
        Debug.LogError("TYPE+++" + type + "ID+++" + Id + "Info+++" + infoId);
        RewardData data = new RewardData();
        data.rewardType = type;
        data.rewardId = infoId;
        if (type == 5)
        {
            SchoolHandler shandler = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.School) as SchoolHandler;
            Officer officer=captainController.NewOfficer(Id, infoId);
            data.SetOfficer(officer);
            shandler.IsNeedShowCapTips = false;
            // In the America area, PURPLE quality submits one event and any quality above it
            // submits the other.
            if(AccountControl.GetInstance().GetAreaType() == AreaType.America && officer.officerInfo.quality>=(int)(Quality.PURPLE))
            {
                if(officer.officerInfo.quality == (int)(Quality.PURPLE))
                {
                    DraviTraGameSDK.submitExtendData("herocardA", GameManager.GetInstance().GetPlayer().level, GameManager.GetInstance().GetPlayer().LastExp, infoId, 0, officer.level, 0, 0);
                }
                else
                {
                    DraviTraGameSDK.submitExtendData("herocardS", GameManager.GetInstance().GetPlayer().level, GameManager.GetInstance().GetPlayer().LastExp, infoId, 0, officer.level, 0, 0);
                }
            }
        }
        else if (type == 6)
        {
            SailorData sailor = new SailorData();
            sailor.id = Id;
            sailor.infoId = infoId;
            sailorController.AddNewSailor(sailor);
            data.SetSailor(sailor);
            if(AccountControl.GetInstance().GetAreaType() == AreaType.America && sailor.sailorInfo.quality >= (int)(Quality.PURPLE))
            {
               // Only PURPLE and YELLOW qualities submit an event on this branch.
               if(sailor.sailorInfo.quality == (int)(Quality.PURPLE))
                {
                    DraviTraGameSDK.submitExtendData("crewcardA", GameManager.GetInstance().GetPlayer().level, GameManager.GetInstance().GetPlayer().LastExp, sailor.infoId, 0, sailor.currentLv ,0, 0);
                }
                else if(sailor.sailorInfo.quality == (int)(Quality.YELLOW))
                {
                    DraviTraGameSDK.submitExtendData("crewcardS", GameManager.GetInstance().GetPlayer().level, GameManager.GetInstance().GetPlayer().LastExp, sailor.infoId, 0, sailor.currentLv,sailor.sailorInfo.tinyTypeId, 0);
                }
            }
        }

        TipManager.GetInstance().ShowCatchCapOrSailor(data);
    }

    /// <summary>
    /// These properties look up the handler on each access, so they always follow the player
    /// GameManager currently holds.
    /// </summary>
    private GuankaController guankaController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUANKA) as GuankaController; }
    }
    
    private BattleController battleController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController; }
    }

    private OfficerHandler captainController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Officer) as OfficerHandler; }
    }
    private SailorController sailorController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Sailor) as SailorController; }
    }


}
