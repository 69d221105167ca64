/*
 * Holds the client-side state of the cross-nation union war: islands, rankings, missions, timers,
 * the selected opponent and the enemy fleet for the next battle. Panels reach it through the
 * player's handler lookup for HandlerType.CrossNationUnionWar and read its public fields directly.
 * The On* callbacks take the results of requests sent through CrossNationUnionWarAction. They
 * store those results and then either start a battle through the BattleController or refresh the
 * current panel. Init must run before the timer fields are read, because it is where those timers
 * are created.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CrossNationUnionWarController: IHandler
{
    public CrossNationUnionWarController() { }

	public enum WarState:byte {
		LOCK = 0,
		NO_ACCESS = 1,
		MISS_APPLY = 2,
		OPEN = 3,
		NEW_MEMBER  = 4,
	}
	public int oilOutput = 0;
	public int oilPlusOutput = 0;
	public CrossNationIsland selectIsland;
	public CrossNationUnionPlayer selectUnionPlayer;
	/// <summary>
	/// The war panel shows one island item per entry, in this order, and GetCrossNationUnionIslands
	/// searches it by unionId.
	/// </summary>
	public List<CrossNationUnionIslands> crossNationUnionIslandsList = new List<CrossNationUnionIslands>();
	public CrossNationUnionIslands selectUnionIslands;
	public List<AbsWarship> selectPlayerShipList = new List<AbsWarship> ();
	public List<MedalInfo> selectPlayerMedalList = new List<MedalInfo> ();
    public List<Currency> plunderConsumeList = new List<Currency>();
	public int mayPlunderOil = 0;
	public int mayRewardPlunderOil = 0;
	public byte selectRankTypeId;
	public int totalRankPage;
	public List<CrossNationIslandRankData> rankList = new List<CrossNationIslandRankData> ();
	public bool isPlayerWin=false;
	/// <summary>
	/// Static, so it is shared by every instance; EndWar resets it to false.
	/// </summary>
	public static bool isWarEnd=false;
	public int plunderUnionOil=0;
	public List<CrossNationUnionWarMission> missionList = new List<CrossNationUnionWarMission> ();
	public MyTimeByDouble fightCdTime;
	public ushort resetCDTimeCost = 0;

	//商店结束时间
	public MyTimeByDouble storeTime;
	//商店开启状态 0未开 1开
	public byte storeSign = 0;

	public CrossNationIslandRankData selfIslandRankData = new CrossNationIslandRankData();

	public int currentPage = 0;
	public  WarState warState;
	public MyTimeByDouble plunderTokenRecoverTime;
    
	public byte plunderToken = 0;
	public ushort plunderTokenPrice = 0;
	public byte groupTokenNum = 0;
    public MyTimeByDouble protectTime;
    /// <summary>
    /// Each apply callback replaces this reference with the list it receives, so GetEnemyShipList
    /// returns the caller's own list object.
    /// </summary>
    private List<AbsWarship>enemyShipList= new List<AbsWarship>() ;
	private List<int> enemyShipHpPercentList = new List<int>();
	public static bool enemyPlayerIsOpenShipSoul= true;
	private bool isEnd;
	public int unionMemberNowNum = 1;
	private FightPropertyTable fightProperty = new FightPropertyTable();
	private List<AvoidWarData> avoidWarDataList = new List<AvoidWarData>();
	/// <summary>
	/// Page size for the rank list; the rank panel asks for entries starting at currentPage * 5,
	/// for example index 10 for page 2.
	/// </summary>
	public readonly int cellOfPage = 5;
	public HandlerType GetHanderType(){
		return HandlerType.CrossNationUnionWar;
	}

	/// <summary>
	/// Every timer starts at zero. Panels treat protectTime as active only while it is above zero,
	/// so protection shows as off until a server value arrives.
	/// </summary>
	public void Init(Player oPlayer){
		fightCdTime = TimeManager.GetInstance ().AddTimeByDouble(0);
		storeTime = TimeManager.GetInstance ().AddTimeByDouble(0);
		plunderTokenRecoverTime = TimeManager.GetInstance ().AddTimeByDouble(0);
        protectTime= TimeManager.GetInstance().AddTimeByDouble(0);
		isEnd = true;
	}

    public bool IsEnd() {
        return isEnd;
    }

	/// <summary>
	/// Linear search that returns the first entry whose unionId matches, or null when none does.
	/// </summary>
	public CrossNationUnionIslands GetCrossNationUnionIslands(string unionId){
		foreach (CrossNationUnionIslands islands in crossNationUnionIslandsList) {
			if (islands.unionId.Equals (unionId)) {
				return islands;
			}
		}
		return null;
	}

    //申请攻占岛屿结果
    public void OnApplyCaptureIsland(List<AbsWarship> shipList, List<int> hpPercentList, byte npcSign) {
		// The enemy fleet is stored before the battle starts, and the BattleController reads it
		// back through GetEnemyShipList and GetEnemyShipHpPercentList. npcSign is written onto
		// selectUnionPlayer, so selectUnionPlayer must already be set.
		enemyShipList.Clear ();
		enemyShipHpPercentList.Clear ();
		selectUnionPlayer.npcSign = npcSign;
        enemyShipList = shipList;
		enemyShipHpPercentList = hpPercentList;
		BattleController battleController=GameManager.GetInstance ().GetPlayer ().GetHandler (HandlerType.BATTLE) as BattleController;
		battleController.battleMode = BattleMode.CrossNationUnionWar_Capture;
        // With an empty fleet no battle runs: a tip is shown and the capture result is reported at
        // once for selectIsland.
        if (shipList.Count > 0) {
            battleController.StartBattle();
        }else{
			TipManager.GetInstance ().ShowTip (40010);
			CrossNationUnionWarAction.GetInstance ().ApplyCaptureFightResult (selectIsland.unionId, selectIsland.islandId, 1, 0, enemyShipList, hpPercentList);
		}
    }


    //申请攻打玩家结果
	public void OnApplyAttackUnionPlayer(List<AbsWarship> shipList, List<int> hpPercentList){
		// Same flow as the capture callback but in Attack mode, and without npcSign; the
		// empty-fleet result is reported for selectUnionPlayer.playerId.
		enemyShipList.Clear ();
		enemyShipHpPercentList.Clear ();
		enemyShipList = shipList;
		enemyShipHpPercentList = hpPercentList;
		BattleController battleController=GameManager.GetInstance ().GetPlayer ().GetHandler (HandlerType.BATTLE) as BattleController;
		battleController.battleMode = BattleMode.CrossNationUnionWar_Attack;
		if (shipList.Count > 0) {
			battleController.StartBattle();
		}else{
			TipManager.GetInstance ().ShowTip (40010);
			CrossNationUnionWarAction.GetInstance ().ApplyAttackUnionPlayerResult (selectUnionPlayer.playerId, 1, 0, enemyShipList, hpPercentList);
		}
	}

    //申请掠夺玩家结果
	public void OnApplyPlunderUnionPlayer(List<AbsWarship> shipList, List<int> hpPercentList){
		// Same flow as the attack callback but in Plunder mode.
		enemyShipList.Clear ();
		enemyShipHpPercentList.Clear ();
		enemyShipList = shipList;
		enemyShipHpPercentList = hpPercentList;
		BattleController battleController=GameManager.GetInstance ().GetPlayer ().GetHandler (HandlerType.BATTLE) as BattleController;
		battleController.battleMode = BattleMode.CrossNationUnionWar_Plunder;
		if (shipList.Count > 0) {
			battleController.StartBattle();
		}else{
			TipManager.GetInstance ().ShowTip (40010);
			CrossNationUnionWarAction.GetInstance ().ApplyPlunderUnionPlayerResult (selectUnionPlayer.playerId, 1, 0, enemyShipList, hpPercentList);
		}
	}

    //申请任务奖励
    public void OnApplyClaimMissionReward(int missionId) {
		// Removes at most one mission, the first whose infoId matches. If none matches, the list
		// is unchanged, but the panel is still refreshed.
		for (int i = 0; i < missionList.Count; i++) {
			if(missionList[i].infoId == missionId){
				missionList.RemoveAt(i);
				break;
			}
		}
		PanelManager.GetInstance().RefrushCurrentPanel();
	}


    //申请取消占领
    public void OnApplyCancelCaptureIsland(string unionId,byte islandId) {
		// Removes the first island that matches both unionId and islandId from selectUnionIslands.
		List<CrossNationIsland> islandList = selectUnionIslands.GetCrossNationIslandList();
		foreach (CrossNationIsland island in islandList) {
			if(island.unionId.Equals(unionId)&&island.islandId==islandId){
				selectUnionIslands.GetCrossNationIslandList().Remove(island);
				// Breaking right after Remove matters: the foreach would throw if it went on over
				// the modified list.
				break;
			}
		}
		PanelManager.GetInstance ().RefrushCurrentPanel ();
	}

    //申请跨服联盟排行榜
    public void OnApplyCrossNationUnionRank(List<CrossNationIslandRankData> list,byte rankSign,int totalRankCount){
		// The list holds only the current page. The self row gets the player's union name, icon
		// and name here; its other fields are not set by this method.
		rankList = list;
		selectRankTypeId = rankSign;
		// Ceiling division by cellOfPage: 12 entries give 2 + 1 = 3 pages, 10 give 2 + 0 = 2
		// pages, and 0 gives 0 pages.
		totalRankPage = totalRankCount / cellOfPage + (totalRankCount % cellOfPage > 0 ? 1 : 0);
        selfIslandRankData.unionName= GameManager.GetInstance().GetPlayer().unionName;
        selfIslandRankData.playerIconId = GameManager.GetInstance().GetPlayer().iconId;
        selfIslandRankData.playerName = GameManager.GetInstance().GetPlayer().name;
        PanelManager.GetInstance ().RefrushCurrentPanel ();
	}

    public List<AbsWarship> GetEnemyShipList(){
		return enemyShipList;
	}

	public  void  SetEnemyShipHpPercentList(List<int> tmpList){
		enemyShipHpPercentList=tmpList;
	}
	public List<int> GetEnemyShipHpPercentList(){
		return enemyShipHpPercentList;
	}

	/// <summary>
	/// True only when storeSign is exactly 1; any other value counts as closed.
	/// </summary>
	public bool IsStoreOpen{
		get{ 
			if(storeSign == 1){
				return true;
			}
			return false;
		}
	}

	/// <summary>
	/// 重置出战舰队列表
	/// </summary>
	public void ResetShipList(){
		// The two lists are cleared together so that CombatList keeps one fight-power entry per
		// ship in selectPlayerShipList.
		selectPlayerShipList.Clear ();
		rankController.CombatList.Clear ();
		// The selected player's playerId is split on '$', and each segment is tried as a ushort
		// ship info id.
		string[] tmpPlayerShipIds = selectUnionPlayer.playerId.Split (new char[]{'$'});
		for (int i = 0; i < tmpPlayerShipIds.Length; i++) {
			ushort tmpShipInfoId = 0;
			bool isSuccess = ushort.TryParse (tmpPlayerShipIds [i], out tmpShipInfoId);
			// Segments that do not parse as a ushort are skipped, so an id with no numeric
			// segments leaves both lists empty.
			if (!isSuccess) {
				continue;
			}
			AbsWarship oWarship = warshipController.NewWarShip (tmpShipInfoId, null, null);
			// Each new ship gets its default units, and a captain is attached only when
			// NewOfficerByInfo returns one for that ship's info.
			oWarship.GetUnitCollection ().InitDefaultUnit ();
			Officer officer = captainController.NewOfficerByInfo (oWarship.warshipInfo);
			if(officer != null){
				oWarship.SetCaptain (officer);
			}
			selectPlayerShipList.Add (oWarship);
			rankController.CombatList.Add(oWarship.GetFightPower());
		}
	}

	/// <summary>
	/// True as soon as any mission has sign 1; the war panel uses this to show its mission red
	/// point.
	/// </summary>
	public bool IsCanClaimMissionReward(){
		for (int i = 0; i < missionList.Count; i++) {
			if(missionList[i].IsClaimEnabled){
				return true;
			}
		}
		return false;
	}

	public void SetFightPropertyTable(FightPropertyTable fightProperty){
		this.fightProperty = fightProperty;
	}

	public FightPropertyTable GetFightPropertyTable(){
		return fightProperty;
	}

	/// <summary>
	/// Clears the war-end flag, then shows GuildPanel without recording it.
	/// </summary>
	public static void EndWar(){
		if (isWarEnd == true) {
			isWarEnd = false;
		}
		PanelManager.GetInstance ().ShowPanel (Config.GuildPanel, false, false);
		// The history is rebuilt as PlayerPanel followed by GuildPanel, so going back from the
		// guild leads to the player panel.
		PanelManager.GetInstance ().PanelHistory.Clear ();
		PanelManager.GetInstance ().PushPanel (Config.PlayerPanel);
		PanelManager.GetInstance ().PushPanel (Config.GuildPanel);
        TipManager.GetInstance().ShowTip(9013, null, null, null);
	}

	public void SetAvoidWarDataList(List<AvoidWarData> list){
		avoidWarDataList = list;
	}

	public List<AvoidWarData> GetAvoidWarDataList(){
		return avoidWarDataList;
	}

	/// <summary>
	/// These properties look up the handler on every access instead of caching it.
	/// </summary>
	private BattleController battleController{
		get{ return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController;}
	}
	private WarshipController warshipController{
		get{ return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController; }
	}
	private RankController rankController{
		get{ return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Rank) as RankController; }
	}
	private OfficerHandler captainController{
		get{ return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Officer) as OfficerHandler; }
	}
}

/// <summary>
/// 历练任务.
/// </summary>
public class CrossNationUnionWarMission {
    public int infoId=0;
    public int progressNum=0;
    public byte sign=0;

    /// <summary>
    /// Only sign 1 counts as claimable.
    /// </summary>
    public bool IsClaimEnabled {
		get{ 
			if(sign == 1){
				return true;
			}
			return false;
		}
	}

    /// <summary>
    /// Looked up in MissionPool on every access, using infoId.
    /// </summary>
    public MissionInfo missionInfo {
        get {
			return MissionPool.GetInfo (infoId);
		}
	}
}


public class  CrossNationUnionWarMissionInfo{

    public ushort id;
    public String icon;
    public String title;
    public String reward;
    //完成度
    public int completeNum;
    /// <summary>
    /// Filled one entry at a time through AddRewardDataList; GetRewardDataList returns this same
    /// list, not a copy.
    /// </summary>
    private List<RewardData> rewardDataList = new List<RewardData>();
    public void AddRewardDataList(RewardData data) {
        rewardDataList.Add(data);
    }

    /// <summary>
    /// 获取奖励列表
    /// </summary>
    /// <returns>The reward data list.</returns>
    public  List<RewardData> GetRewardDataList() {
        return rewardDataList;
    }


}
