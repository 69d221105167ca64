/*
 * Client-side state for the military rank feature, registered as the MILITARY_RANK handler. Each
 * Apply method forwards to MilitaryRankAction. The matching On method, called once the reply is
 * parsed, stores the result and may update curMilitaryType, the protection timer or the order
 * count. It then refreshes the current panel, starts a battle or shows the balance panel.
 * ApplyEndFight and GetFightMilitaryEnemyData use the fightEnemyId set in ApplyFight, so a fight
 * must be applied before it is ended.
 */
using UnityEngine;
using System.Collections.Generic;

public class MilitaryRankController : IHandler {

	public MilitaryRankData militaryRankData;
	public MilitaryRankFightResult fightResult;
	
	/// <summary>
	/// Rank used when requesting the enemy list; it starts at 1 and is replaced by rank data,
	/// enemy-list replies and promotion results.
	/// </summary>
	public byte curMilitaryType = 1;
	
	/// <summary>
	/// Timer created at 0 in Init and set from protection seconds later, so Init must run before
	/// rank data or avoid-war replies arrive.
	/// </summary>
	public MyTime protectedTime;
	
	public MilitaryPlayerData rankSelfData;
	
	//挑战玩家ID
	public int fightEnemyId;
	
	public MilitaryPlayerData selectPlayerData;
	
	public bool isRobot;
	
	private List<MilitaryTaskData> militaryTaskDataList = new List<MilitaryTaskData>();
	private List<MilitaryPlayerData> militaryEnemyDataList = new List<MilitaryPlayerData>();
	//战斗的对手的战舰列表
	private List<AbsWarship> enemyShipList = new List<AbsWarship>();
	//晋升战斗的对手的战舰列表
	private List<AbsWarship> prometeEnemyShipList = new List<AbsWarship>();
	
	private List<MilitaryPlayerData> militaryRankingPlayerList = new List<MilitaryPlayerData>();
	private List<Currency> playerCurrencyList = new List<Currency>();
	
	private bool isInitFinish;
	
	public HandlerType GetHanderType()
	{
		return HandlerType.MILITARY_RANK;
	}
	
	public void Init(Player oPlayer)
	{
		protectedTime = TimeManager.GetInstance().AddTime(0);
		
		isInitFinish = true;
	}
	
	public bool IsEnd()
	{
		return isInitFinish;
	}
	
	#region 申请战功数据
	public void ApplyMilitaryRankData()
	{
		MilitaryRankAction.GetInstance().ApplyMilitaryRankData();
	}
	
	public void OnApplyMilitaryRankData(MilitaryRankData data)
	{
		militaryRankData = data;
		curMilitaryType = data.militaryRankType;
		
		protectedTime.currentTime = data.protectSecond;
	}
	#endregion
	
	#region 申请军衔可挑战敌人数据
	public void ApplyMilitaryRankEnemyList()
	{
		MilitaryRankAction.GetInstance().ApplyMilitaryRankEnemyList(curMilitaryType);
	}
	
	public void OnApplyMilitaryRankEnemyList(byte militaryRankType, List<MilitaryPlayerData> list)
	{
		curMilitaryType = militaryRankType;
		militaryEnemyDataList = list;
		
		PanelManager.GetInstance().RefrushCurrentPanel();
	}
	#endregion
	
	#region 申请战斗
	public void ApplyFight(int enemyId)
	{
		fightEnemyId = enemyId;
		
		MilitaryRankAction.GetInstance().ApplyFight(enemyId);
	}
	
	public void OnApplyFight(List<AbsWarship> shipList,ushort selfOrders,bool tIsRobot)
	{
		
		// Rank data may not have arrived yet, so the order count is updated only when it has.
		if(militaryRankData != null)
		{
			militaryRankData.currentOrders = selfOrders;
		}
		
		isRobot = tIsRobot;
		enemyShipList = shipList;
		
		battleController.battleMode = BattleMode.MilitaryRank;
		battleController.StartBattle();
		
	}
	#endregion
	
	#region 申请结束战斗
	public void ApplyEndFight(bool isWin ,bool isJumpFight)
	{
		byte result = 0;
		if(isWin)
		{
			result = 1;
		}
		// A skipped fight ignores isWin and sends only the enemy id.
		if (isJumpFight) 
		{
			MilitaryRankAction.GetInstance().ApplyJumpFight(fightEnemyId);
		} 
		else 
		{
			MilitaryRankAction.GetInstance().ApplyEndFight(fightEnemyId,result);
		}
	}
	
	public void OnApplyEndFight(MilitaryRankFightResult fightResult)
	{
		this.fightResult = fightResult;
		PanelManager.GetInstance().ShowPanel(Config.MilitaryRankFightBalancePanel,false,true);
	}
	#endregion
	
	#region 申请晋升战斗
	public void ApplyPromoteFight()
	{
		MilitaryRankAction.GetInstance().ApplyPromoteFight();
	}
	
	public void OnApplyPromoteFight(List<AbsWarship> list)
	{
		prometeEnemyShipList = list;
		
		battleController.battleMode = BattleMode.PormeteMilitaryRank;
		battleController.StartBattle();
	}
	#endregion
	
	#region 申请结束晋升战斗
	public void ApplyEndPromoteFight(bool isWin)
	{
		byte result = 0;
		if(isWin)
		{
			result = 1;
		}
		
		MilitaryRankAction.GetInstance().ApplyEndPromoteFight(result);
	}
	
	public void OnApplyEndPromoteFight(MilitaryRankFightResult result)
	{
		// The flag separates this result from a normal fight result, which leaves it at its
		// default. militaryRankData must already be set, since its rank is overwritten here.
		result.prometeFight = 1;
		fightResult = result;
		militaryRankData.militaryRankType = result.militaryRankType;
		curMilitaryType = result.militaryRankType;
		
		PanelManager.GetInstance().ShowPanel(Config.MilitaryRankFightBalancePanel,false,true);
		
		if(AccountControl.GetInstance().GetAreaType() == AreaType.America)
		{
			// In the America area the new rank is submitted to the SDK, with protection passed as
			// 0 or 1 from GetProtectSecond rather than in seconds.
			DraviTraGameSDK.submitExtendData("rank",
				GameManager.GetInstance().GetPlayer().level,
				GameManager.GetInstance().GetPlayer().LastExp,
				militaryRankData.militaryRankType,0,
				GameManager.GetInstance().GetPlayer().fightPower,
				militaryRankData.GetProtectSecond(),
				0);
		}
	}
	#endregion
	
	#region 申请逃跑
	public void ApplyAvoidWar(int index)
	{
		MilitaryRankAction.GetInstance().ApplyAvoidWar((byte)index);
	}
	
	public void OnApplyAvoidWar(int second)
	{
		// Both the stored seconds and the timer are updated; militaryRankData must already be set.
		militaryRankData.protectSecond = second;
		protectedTime.currentTime = second;
		TipManager.GetInstance().ShowTip(41024,null,null,null,null);
		PanelManager.GetInstance().RefrushCurrentPanel();
	}
	#endregion
	
	#region 申请军衔光荣榜
	public void ApplyMilitaryRanking()
	{
		MilitaryRankAction.GetInstance().ApplyMilitaryRanking();
	}
	
	public void OnApplyMilitaryRanking(List<MilitaryPlayerData> list,MilitaryPlayerData data)
	{
		militaryRankingPlayerList = list;
		rankSelfData = data;
		
		PanelManager.GetInstance().RefrushCurrentPanel();
	}
	#endregion
	
	#region 申请玩家资源
	public void ApplyPlayerResource(int playerId,byte militaryRankId)
	{
		MilitaryRankAction.GetInstance().ApplyPlayerResource(playerId,militaryRankId);
	}
	
	public void OnApplyPlayerResource(List<Currency> currencyList)
	{
		playerCurrencyList = currencyList;
		TipManager.GetInstance().ShowMilitaryPlayerResourceTip(currencyList);
		PanelManager.GetInstance().RefrushCurrentPanel();
	}
	#endregion
	
	/// <summary>
	/// These getters return the stored list objects themselves, so changes made by callers show up
	/// in the controller.
	/// </summary>
	public List<MilitaryTaskData> GetMilitaryTaskDataList()
	{
		return militaryTaskDataList;
	}
	
	public List<MilitaryPlayerData> GetMilitaryEnemyDataList()
	{
		return militaryEnemyDataList;
	}
	
	public List<AbsWarship> GetEnemyShipList()
	{
		return enemyShipList;
	}
	
	public List<AbsWarship> GetPrometeEnemyShipList()
	{
		return prometeEnemyShipList;
	}
	
	public List<MilitaryPlayerData> GetMilitaryPlayerRankingList()
	{
		return militaryRankingPlayerList;
	}
	
	public  List<Currency> GetPlayerCurrencyList()
	{
		return playerCurrencyList;
	}
	
	public bool IsNeedRedPoint()
	{
		FunctionShieldState shieldState = GameManager.GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.MilitaryRank);
		// All four must hold: the function is open, the level reaches the configured opening
		// level, rank data is loaded and there are enough orders for one fight. For example, 5
		// orders against a cost of 5 shows the dot, while 4 does not.
		if(shieldState == FunctionShieldState.Open
			&& GameManager.GetInstance().GetPlayer().level >= ConstructionPool.GetOpenInfo(21).lv
			&&militaryRankData != null
			&&militaryRankData.currentOrders >= militaryRankData.fightCostOrders)
		{
			return true;
		}
		return false;
	}
	
	public MilitaryPlayerData GetFightMilitaryEnemyData()
	{
		// Linear search of the last enemy list for fightEnemyId; returns null if a newer list no
		// longer contains that player.
		foreach(MilitaryPlayerData data in militaryEnemyDataList)
		{
			if(data.playerId == fightEnemyId)
			{
				return data;
			}
		}
		return null;
	}
	
	private BattleController battleController
	{
		get
		{
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController;
		}
	}
}
