/*
 * Network side of the military rank feature. Apply methods build request buffers under odd message
 * ids and send them. ProcessMessage routes the even-numbered replies to On handlers, and each
 * handler parses its buffer in the exact field order the server writes before passing a result to
 * MilitaryRankController. Unknown ids are forwarded to NationAction, so this action sits ahead of
 * it in the dispatch chain. The controller and the other handlers are looked up from the current
 * player on every access rather than cached.
 */
using UnityEngine;
using System.Collections.Generic;

public class MilitaryRankAction : IAction {
	
	/// <summary>
	/// Created lazily on the first GetInstance call and kept from then on.
	/// </summary>
	private static MilitaryRankAction instance;
	
	public static MilitaryRankAction GetInstance()
	{
		if(instance == null)
		{
			instance = new MilitaryRankAction();
		}
		return instance;
	}
	
	public void ProcessMessage(ushort msgId, Util.ByteBuffer readBytes)
	{
		switch(msgId)
		{
		case 4902:
			OnApplyMilitaryRankData(readBytes);
			break;
		case 4904:
			OnApplyMilitaryRankEnemyList(readBytes);
			break;
		case 4906:
			OnApplyFight(readBytes);
			break;
		case 4908:
			OnApplyEndFightFailed(readBytes);
			break;
		case 4910:
			OnApplyEndFightSucess(readBytes);
			break;
		case 4912:
			OnApplyPromoteFight(readBytes);
			break;
		case 4914:
			OnApplyEndPromoteFightFailed(readBytes);
			break;
		case 4916:
			OnApplyEndPromoteFightSucess(readBytes);
			break;
		case 4920:
			OnApplyAvoidWar(readBytes);
			break;
		case 4922:
			OnApplyMilitaryRanking(readBytes);
			break;
		case 4924:
			OnApplyPlayerResource(readBytes);
			break;
		default:
			NationAction.GetInstance().ProcessMessage(msgId,readBytes);
			break;
		}
	}
	
	#region 申请战功数据
	public void ApplyMilitaryRankData()
	{
		// No body is sent; the reply arrives as 4902 and is parsed by OnApplyMilitaryRankData.
		GameClientNet.NetMsg.SendMsg(4901,null,true);
	}
	
	public void OnApplyMilitaryRankData(Util.ByteBuffer readBytes)
	{
		MilitaryRankData militaryRankData = new MilitaryRankData();
		
		// Fields are read back to back, so the order and widths here must match the server layout
		// exactly; swapping two reads shifts every later value.
		readBytes.ReadByte(out militaryRankData.militaryRankType);
		readBytes.ReadInt32(out militaryRankData.selfExploit);
		
		// Exploit is copied to the player object as soon as it is read, before the rest of the
		// message is parsed.
		GameManager.GetInstance().GetPlayer().jungong = militaryRankData.selfExploit;
		
		readBytes.ReadUInt16(out militaryRankData.currentOrders);
		readBytes.ReadByte(out militaryRankData.fightCostOrders);
		readBytes.ReadInt32(out militaryRankData.plunderGold);
		readBytes.ReadInt32(out militaryRankData.plunderOil);
		readBytes.ReadInt32(out militaryRankData.plunderIron);
		readBytes.ReadInt32(out militaryRankData.plunderMetals);
		readBytes.ReadInt32(out militaryRankData.plunderParts);
		readBytes.ReadInt32(out militaryRankData.protectSecond);
		
		readBytes.ReadByte(out militaryRankData.examineTime);
		readBytes.ReadByte(out militaryRankData.flatterTime);
		readBytes.ReadByte(out militaryRankData.allyTime);
		readBytes.ReadByte(out militaryRankData.rewardTime);
		readBytes.ReadByte(out militaryRankData.celebrateTime);
		readBytes.ReadByte(out militaryRankData.recommendTime);
		readBytes.ReadByte(out militaryRankData.promoteTime);
		readBytes.ReadByte(out militaryRankData.pointingTime);
		
		byte num;
		// The option count is a single byte, so there are at most 255 entries.
		readBytes.ReadByte(out num);
		
		for(int i = 0;i < num;i++)
		{
			AvoidWarData avoidWarData = new AvoidWarData();
			readBytes.ReadByte(out avoidWarData.avoidWarHour);
			readBytes.ReadUInt16(out avoidWarData.costDiamond);
			// Options are numbered from 1 in arrival order, so the first entry gets index 1; this
			// is the index AvoidWarItem passes to the panels.
			avoidWarData.index = (byte)(i + 1);
			
			militaryRankData.AddAvoidWarData(avoidWarData);
		}
		
		militaryRankController.OnApplyMilitaryRankData(militaryRankData);
		
	}
	#endregion
	
	#region 申请军衔可挑战敌人列表
	public void ApplyMilitaryRankEnemyList(byte militaryRankType)
	{
		Util.ByteBuffer stream = new Util.ByteBuffer();
		// Asks for the enemies of one rank; the reply carries a rank that the controller adopts as
		// current.
		stream.WriteByte(militaryRankType);
		
		GameClientNet.NetMsg.SendMsg(4903,stream,true);
	}
	
	public void OnApplyMilitaryRankEnemyList(Util.ByteBuffer readBytes)
	{
		byte militaryRankType;
		byte num;
		List<MilitaryPlayerData> enemyDataList = new List<MilitaryPlayerData>();
		List<int> playerIds = new List<int>();
		
		readBytes.ReadByte(out militaryRankType);
		readBytes.ReadByte(out num);
		
		for(int i = 0;i < num;i++)
		{
			MilitaryPlayerData militaryRankEnemyData = new MilitaryPlayerData();
			// The rank arrives once for the whole list, so each entry gets it here;
			// MilitaryPlayerItem compares it with the player's own rank.
			militaryRankEnemyData.militaryRank = militaryRankType;
			readBytes.ReadInt32(out militaryRankEnemyData.playerRanking);
			readBytes.ReadInt32(out militaryRankEnemyData.playerId);
			readBytes.ReadStringByInt16(out militaryRankEnemyData.playerName);
			readBytes.ReadInt32(out militaryRankEnemyData.currentExploit);
			readBytes.ReadInt32(out militaryRankEnemyData.canGetExploit);
			readBytes.ReadByte(out militaryRankEnemyData.canGetExploitPro);
			readBytes.ReadInt32(out militaryRankEnemyData.fightPower);
			readBytes.ReadByte(out militaryRankEnemyData.playerIcon);
			readBytes.ReadByte(out militaryRankEnemyData.playerLv);
			readBytes.ReadStringByInt16(out militaryRankEnemyData.unionName);
			readBytes.ReadByte(out militaryRankEnemyData.protectedSign);
			enemyDataList.Add(militaryRankEnemyData);
			
			playerIds.Add(militaryRankEnemyData.playerId);
		}
		
		// Nation data for all listed players is requested before the controller refreshes the
		// panel, because MilitaryPlayerItem reads each flag from NationManager.
		NationAction.GetInstance().ApplyPlayerNationList(playerIds);
		
		militaryRankController.OnApplyMilitaryRankEnemyList(militaryRankType,enemyDataList);
	}
	#endregion
	
	#region 申请战功攻打
	public void ApplyFight(int enemyId)
	{
		Util.ByteBuffer stream = new Util.ByteBuffer();
		stream.WriteInt32(enemyId);
		
		GameClientNet.NetMsg.SendMsg(4905,stream,true);
	}
	
	public void OnApplyFight(Util.ByteBuffer readBytes)
	{
		int maxOnceHp = 0;
		byte enemyShipNum = 0;
		byte isNpc = 0;
		ushort enemyAttackOrders;
		bool tIsRobot = false;
		
		List<AbsWarship> enemyShipData = new List<AbsWarship>();
		
		// Reply header: the player's remaining orders, a hp value, an NPC flag and the ship count,
		// in that order.
		readBytes.ReadUInt16(out enemyAttackOrders);
		readBytes.ReadInt32(out maxOnceHp);
		readBytes.ReadByte(out isNpc);
		readBytes.ReadByte(out enemyShipNum);
		
		Player fightPlayer = null;
		
		// An NPC flag of 1 marks a robot opponent whose ships are sent as bare info ids. Any other
		// value means a real player, whose ships and player data WarshipAction parses against a
		// fresh fight player.
		if(isNpc == 1)
		{
			tIsRobot = true;
		}
		else
		{
			fightPlayer = WarshipAction.GetInstance().CreateFightPlayer();
		}
		
		for(int i = 0; i < enemyShipNum; i++)
		{
			AbsWarship warship = null;
			if(!tIsRobot)
			{
				warship = WarshipAction.GetInstance().OnApplyEnemyShipData(readBytes,fightPlayer);
			}
			else
			{
				//机器人只有战舰ID
				ushort warshipInfoId;
				readBytes.ReadUInt16(out warshipInfoId);
				// Robot ships get default units and, when one can be built from the ship info, a
				// captain.
				warship = warshipController.NewWarShip(warshipInfoId,null,null);
				//机器人的装备是默认初始化的；
				warship.GetUnitCollection().InitDefaultUnit();
				Officer officer = captainController.NewOfficerByInfo(warship.warshipInfo);
				if(officer != null)
				{
					warship.SetCaptain(officer);
				}
			}

			// Each ship keeps its list position as posInTeam, and the first becomes flagship; a
			// null warship is still added to the list, so later positions stay unchanged.
			if (warship != null)
			{
				warship.posInTeam = i;
				if (i == 0)
					warship.SetFlagShip(true);
			}
			
			enemyShipData.Add(warship);
		}
		
		if(isNpc != 1)
		{
			// Player data follows the ship records in the buffer, so it can only be read after the
			// loop.
			WarshipAction.GetInstance().OnApplyEnemyPlayer(readBytes,fightPlayer);
		}
		
		
		// Spell buffs are recalculated over the enemy ships before the controller starts the
		// battle.
		WarshipController.RefreshSpellBuff(enemyShipData,enemyShipData);
		
		militaryRankController.OnApplyFight(enemyShipData,enemyAttackOrders,tIsRobot);
	}
	#endregion
	
	#region 申请结束战斗
	public void ApplyEndFight(int enemyId, byte result)
	{
		Util.ByteBuffer stream = new Util.ByteBuffer();
		// Payload order: result byte (1 win, 0 loss, as the controller sets it), enemy id, then
		// the id and single-hit damage of the player's highest-damage ship, or two zeros when
		// there is none.
		stream.WriteByte(result);
		stream.WriteInt32(enemyId);
		
		AbsWarship WarShip = battleController.GetMyOnceMaxDamageShip();
		if (WarShip != null) 
		{
			stream.WriteInt32(WarShip.id);
			stream.WriteInt32(WarShip.onceMaxDamage);
		}
		else
		{
			stream.WriteInt32(0);
			stream.WriteInt32(0);
		}

		// Sent through the encrypted path with 4908 and 4910, the failure and success handlers,
		// listed as expected replies.
		GameClientNet.NetMsg.SendMsgNeedCatchEncrypted(4907,new ushort[]{4908,4910},stream,true);
	}

	public void ApplyJumpFight(int enemyId)
	{
		Util.ByteBuffer stream = new Util.ByteBuffer();
		stream.WriteInt32(enemyId);
		// Skipping a fight sends only the enemy id and awaits the same two replies as a normal
		// end.
		GameClientNet.NetMsg.SendMsgNeedCatchEncrypted(4923, new ushort[]{4908,4910} ,stream,false);
	}

	public void OnApplyEndFightFailed(Util.ByteBuffer readBytes)
	{
		MilitaryRankFightResult militaryRankFightResult = new MilitaryRankFightResult();
		// Failure replies carry only the result byte.
		readBytes.ReadByte(out militaryRankFightResult.result);
		
		militaryRankController.OnApplyEndFight(militaryRankFightResult);
	}
	
	public void OnApplyEndFightSucess(Util.ByteBuffer readBytes)
	{
		MilitaryRankFightResult militaryRankFightResult = new MilitaryRankFightResult();
		// Success replies carry no result byte, so 1 is set here. Next come exploit, five resource
		// amounts and a byte count of reward props, each a ushort id and a byte quantity.
		militaryRankFightResult.result = 1;
		readBytes.ReadUInt16(out militaryRankFightResult.getExploit);
		readBytes.ReadInt32(out militaryRankFightResult.getGold);
		readBytes.ReadInt32(out militaryRankFightResult.getOil);
		readBytes.ReadInt32(out militaryRankFightResult.getIron);
		readBytes.ReadInt32(out militaryRankFightResult.getMetal);
		readBytes.ReadInt32(out militaryRankFightResult.getPart);
		
		byte num = 0;
		readBytes.ReadByte(out num);
		
		for(int i=0;i<num;i++)
		{
			ushort propId = 0;
			byte propNum = 0;
			
			readBytes.ReadUInt16(out propId);
			readBytes.ReadByte(out propNum);
			
			// Each reward is built from its prop id, then its id and count are set on it.
			BackpackData propData = BackpackDataFactory.CreatProp(propId);
			propData.id = propId;
			propData.num = propNum;
			
			militaryRankFightResult.AddRewardItem(propData);
		}
		
		militaryRankController.OnApplyEndFight(militaryRankFightResult);
	}
	
	#endregion
	
	#region 申请晋升战斗
	public void ApplyPromoteFight()
	{
		GameClientNet.NetMsg.SendMsg(4911,null,true);
	}
	
	/// <summary>
	/// Promotion opponents arrive as bare warship info ids and are built like robot ships with
	/// default units, but no captain is assigned.
	/// </summary>
	public void OnApplyPromoteFight(Util.ByteBuffer readBytes)
	{
		List<AbsWarship> enemyWarshipList = new List<AbsWarship>();
		
		byte num;
		readBytes.ReadByte(out num);
		
		for(int i =0 ;i< num; i++)
		{
			ushort warshipInfoId;
			readBytes.ReadUInt16(out warshipInfoId);
			
			//机器人只有战舰ID
			AbsWarship warship = warshipController.NewWarShip(warshipInfoId,null,null);
			//机器人的装备是默认初始化的；
			warship.GetUnitCollection().InitDefaultUnit();
			
			warship.posInTeam = i;
			if (i == 0)
				warship.SetFlagShip(true);
			
			enemyWarshipList.Add(warship);
		}
		
		militaryRankController.OnApplyPromoteFight(enemyWarshipList);
	}
	
	#endregion
	
	#region 申请结束晋升战斗
	public void ApplyEndPromoteFight(byte result)
	{
		Util.ByteBuffer stream = new Util.ByteBuffer();
		stream.WriteByte(result);
		GameClientNet.NetMsg.SendMsgNeedCatchEncrypted(4913,new ushort[]{4914,4916},stream,false);
	}
	
	public void OnApplyEndPromoteFightFailed(Util.ByteBuffer readBytes)
	{
		MilitaryRankFightResult militaryRankFightResult = new MilitaryRankFightResult();
		readBytes.ReadByte(out militaryRankFightResult.result);
		// A failed promotion still reports a rank type, which the controller makes current.
		readBytes.ReadByte(out militaryRankFightResult.militaryRankType);
		
		militaryRankController.OnApplyEndPromoteFight(militaryRankFightResult);
	}
	
	public void OnApplyEndPromoteFightSucess(Util.ByteBuffer readBytes)
	{
		MilitaryRankFightResult militaryRankFightResult = new MilitaryRankFightResult();
		militaryRankFightResult.result = 1;
		// Same layout as a normal win, with the new rank type read first.
		readBytes.ReadByte(out militaryRankFightResult.militaryRankType);
		readBytes.ReadUInt16(out militaryRankFightResult.getExploit);
		readBytes.ReadInt32(out militaryRankFightResult.getGold);
		readBytes.ReadInt32(out militaryRankFightResult.getOil);
		readBytes.ReadInt32(out militaryRankFightResult.getIron);
		readBytes.ReadInt32(out militaryRankFightResult.getMetal);
		readBytes.ReadInt32(out militaryRankFightResult.getPart);
		
		byte num = 0;
		readBytes.ReadByte(out num);
		
		for(int i=0;i<num;i++)
		{
			ushort propId = 0;
			byte propNum = 0;
			
			readBytes.ReadUInt16(out propId);
			readBytes.ReadByte(out propNum);
			
			BackpackData propData = BackpackDataFactory.CreatProp(propId);
			propData.id = propId;
			propData.num = propNum;
			
			militaryRankFightResult.AddRewardItem(propData);
		}
		
		militaryRankController.OnApplyEndPromoteFight(militaryRankFightResult);
	}
	
	#endregion
	
	#region 申请逃跑
	public void ApplyAvoidWar(byte index)
	{
		Util.ByteBuffer stream = new Util.ByteBuffer();
		stream.WriteByte(index);
		GameClientNet.NetMsg.SendMsg(4919,stream,true);
	}
	
	public void OnApplyAvoidWar(Util.ByteBuffer readBytes)
	{
		int protectSecond = 0;
		// The reply holds only the new protection time in seconds.
		readBytes.ReadInt32(out protectSecond);
		
		militaryRankController.OnApplyAvoidWar(protectSecond);
	}
	#endregion
	
	#region 申请军衔光荣榜
	public void ApplyMilitaryRanking()
	{
		GameClientNet.NetMsg.SendMsg(4921,null,true);
	}
	
	public void OnApplyMilitaryRanking(Util.ByteBuffer readBytes)
	{
		List<MilitaryPlayerData> listRanking = new List<MilitaryPlayerData>();
		
		byte num = 0;
		readBytes.ReadByte(out num);
		
		for(int i=0;i<num;i++)
		{
			MilitaryPlayerData militaryPlayerData = new MilitaryPlayerData();
			readBytes.ReadByte(out militaryPlayerData.playerIcon);
			readBytes.ReadInt32(out militaryPlayerData.playerId);
			readBytes.ReadStringByInt16(out militaryPlayerData.playerName);
			readBytes.ReadByte(out militaryPlayerData.playerLv);
			readBytes.ReadStringByInt16(out militaryPlayerData.unionName);
			readBytes.ReadByte(out militaryPlayerData.militaryRank);
			readBytes.ReadInt32(out militaryPlayerData.currentExploit);
			// Ranking comes from list order, so the first entry is ranked 1; no per-entry ranking
			// is read.
			militaryPlayerData.playerRanking = i+1;
			
			listRanking.Add(militaryPlayerData);
		}
		
		// The player's own row follows the list. The server supplies ranking, rank, exploit and
		// union name, while icon, name and level come from the local player.
		MilitaryPlayerData selfData = new MilitaryPlayerData();
		readBytes.ReadInt32(out selfData.playerRanking);
		readBytes.ReadByte(out selfData.militaryRank);
		readBytes.ReadInt32(out selfData.currentExploit);
		readBytes.ReadStringByInt16(out selfData.unionName);
		
		selfData.playerIcon = GameManager.GetInstance().GetPlayer().iconId;
		selfData.playerName = GameManager.GetInstance().GetPlayer().name;
		selfData.playerLv = GameManager.GetInstance().GetPlayer().level;
		
		militaryRankController.OnApplyMilitaryRanking(listRanking,selfData);
	}
	#endregion
	
	#region 申请查看玩家资源
	public void ApplyPlayerResource(int playerId,byte militaryRankId)
	{
		Util.ByteBuffer stream = new Util.ByteBuffer();
		stream.WriteInt32(playerId);
		// Asks for a player's resources at a given rank; the reply is 4924.
		stream.WriteByte(militaryRankId);
		GameClientNet.NetMsg.SendMsg(4923,stream,true);
	}
	
	public void OnApplyPlayerResource(Util.ByteBuffer readBytes)
	{
		List<Currency> currencyList = new List<Currency>();
		
		byte num = 0;
		readBytes.ReadByte(out num);
		
		for(int i = 0;i < num;i ++)
		{
			Currency currency = new Currency();
			byte type;
			int restAmount;
			
			readBytes.ReadByte(out type);
			readBytes.ReadInt32(out restAmount);
			
			// The type byte is cast straight to Currency.CURRENCY_TYPE.
			currency.type = (Currency.CURRENCY_TYPE)type;
			currency.restAmount = restAmount;
			
			currencyList.Add(currency);
		}
		
		militaryRankController.OnApplyPlayerResource(currencyList);
	}
	#endregion
	
	private MilitaryRankController militaryRankController
	{
		get
		{
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.MILITARY_RANK) as MilitaryRankController;
		}
	}
	
	private WarshipController warshipController
	{
		get
		{
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController;
		}
	}
	
	private OfficerHandler captainController
	{
		get
		{
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Officer) as OfficerHandler;
		}
	}
	
	private BattleController battleController
	{
		get
		{
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController;
		}
	}
	
}
