/*
 * Holds the rank state that RankAction's reply readers fill in: both top lists, the player's own
 * ranks and fight power, and the per-ship combat values from a player lookup. Panels read this
 * state after a refresh. Surpass requests go out through RankAction, and star replies come back
 * here to be shown as a tip.
 */
using System;
using System.Collections.Generic;
using GameClientNet;

public class RankController : IHandler
{
  /// <summary>
  /// 自身战力排行
  /// </summary>
  public int selfFightPowerRank = 0;
  /// <summary>
  /// 自身战力
  /// </summary>
  public int selfFightPower = 0;
  /// <summary>
  /// 自身关卡排行
  /// </summary>
  public int selfGuanKaStarRank = 0;
  public int CheckPlayerId = 0;
  public RankData Curdata;
  /// <summary>
  /// 战力排行榜前20
  /// </summary>
  List<RankData> fightPowerRankList = new List<RankData>();
  /// <summary>
  /// 关卡排行榜前20
  /// </summary>
  List<RankData> guanKaStarRankList = new List<RankData>();

  public List<int> CombatList = new List<int>();

  Player player;
  bool isInitFinish;

  public RankController()
  {
  }
  public HandlerType GetHanderType()
  {
    return HandlerType.Rank;
  }

  public void Init(Player oPlayer)
  {
    this.player = oPlayer;
    isInitFinish = true;
  }

  public bool IsEnd()
  {
    return true;
  }

  /// <summary>
  /// Returns the live list objects, so RankAction's clear and refill is visible to every holder.
  /// Any other type returns null.
  /// </summary>
  public List<RankData> GetRankList(RankType type)
  {
    switch (type)
    {
      case RankType.FightPower:
        return fightPowerRankList;
      case RankType.GuanKaStar:
        return guanKaStarRankList;
      default:
        return null;
    }
  }

  /// <summary>
  /// 申请超越一个玩家的星级排名
  /// </summary>
  public void ApplySurpassStar()
  {
    RankAction.GetInstance().ApplySurpassStar();
  }

  /// <summary>
  /// 申请超越一个玩家的星级排名的返回
  /// </summary>
  public void OnApplySurpassStar(int ranking, int surpassPlayer)
  {
    // The second argument carries the star value read by RankAction, despite its name.
    TipManager.GetInstance().ShowSurpassRankingTip(ranking, surpassPlayer);
  }

  /// <summary>
  /// 申请超越一个玩家的战力排名
  /// </summary>
  public void ApplySurpassFightPower()
  {
    RankAction.GetInstance().ApplySurpassFightPower();
  }

  /// <summary>
  /// 申请超越一个玩家的战力排名返回
  /// </summary>
  public void OnApplySurpassFightPower(int ranking, int fightPower, UInt16 surpassPlayer)
  {
    TipManager.GetInstance().ShowFightPowerRankingTip(ranking, fightPower, surpassPlayer);
  }
}

/// <summary>
/// One row of either board. Only the fields for its rankType are filled: fightPower and unionName
/// for fight power, guankaStar and guankaCount for stars.
/// </summary>
public class RankData
{
  public int id = 0;
  public int rank = 0;
  public string playerName;
  public byte playerLevel = 0;
  public int fightPower = 0;
  public Int16 guankaCount = 0;
  public int guankaStar = 0;
  public byte playerIconId = 0;
  public RankType rankType;
  public string unionName;
}
