/*
 * Builds rank requests for the game server and decodes the replies. ProcessMessage sends each
 * reply id to a reader that takes fields from the ByteBuffer in the exact order they were written.
 * The readers either store lists and self ranks in RankController and refresh the current panel,
 * or pass lookup results to TipManager. Requests return at once, and results arrive later through
 * ProcessMessage.
 */
using System;
using System.Collections.Generic;
using Util;
using GameClientNet;
using UnityEngine;

public class RankAction : IAction
{
  public static RankAction instance;

  /// <summary>
  /// 单例
  /// </summary>
  public static RankAction GetInstance()
  {
    // Created on first call and reused afterwards.
    if (instance == null)
    {
      instance = new RankAction();
    }
    return instance;
  }

  RankController rankController
  {
    get
    {
      return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Rank) as RankController;
    }
  }

  /// <summary>
  /// 消息处理器
  /// </summary>
  /// <param name="msgId"></param>
  /// <param name="readBytes"></param>
  public void ProcessMessage(UInt16 msgId, ByteBuffer readBytes)
  {
    // Unknown ids are logged and their bytes are left unread.
    switch (msgId)
    {
      case (UInt16)MsgId.RankListResult:
        OnApplyRankList(readBytes);
        break;
      case (UInt16)MsgId.GuankaRankListResult:
        OnApplyGuankaRankList(readBytes);
        break;
      case (UInt16)MsgId.CheckPlayerResult:
        OnApplyCheckPlayer(readBytes);
        break;
      case (UInt16)MsgId.CheckCaptianOrSailorResult:
        OnCheckCaptianOrSailor(readBytes);
        break;
      case (UInt16)MsgId.SurpassStarResult:
        OnApplySurpassStar(readBytes);
        break;
      case (UInt16)MsgId.SurpassFightPowerResult:
        OnApplySurpassFightPower(readBytes);
        break;
      default:
        Debug.LogError("This message untreated");
        break;
    }
  }

  /// <summary>
  /// 申请排行榜
  /// </summary>
  public void ApplyRankList(RankType rankType)
  {
    ByteBuffer buffer = new ByteBuffer();
    // The body is a single byte holding the rank type.
    buffer.WriteByte((byte)rankType);
    NetMsg.SendMsg((ushort)MsgId.RankList, buffer);
  }

  /// <summary>
  /// 申请排行榜的返回
  /// </summary>
  public void OnApplyRankList(ByteBuffer readBytes)
  {
    // Reads a type byte and a count byte, then for each entry: id, name, level, fight power, icon
    // id and union name. Rank comes from list position, so entry i = 0 gets rank 1. The count is a
    // byte, so at most 255 entries are read.
    byte rankType;
    readBytes.ReadByte(out rankType);
    RankType type = (RankType)rankType;

    byte rankCount;
    readBytes.ReadByte(out rankCount);

    List<RankData> list = rankController.GetRankList(type);
    // Clearing and refilling the controller's own list means each reply replaces the previous one
    // rather than adding to it.
    list.Clear();
    for (int i = 0; i < rankCount; i++)
    {
      RankData info = new RankData();
      info.rank = i + 1;
      readBytes.ReadInt32(out info.id);
      readBytes.ReadStringByInt16(out info.playerName);
      readBytes.ReadByte(out info.playerLevel);
      readBytes.ReadInt32(out info.fightPower);
      readBytes.ReadByte(out info.playerIconId);
      readBytes.ReadStringByInt16(out info.unionName);
      info.rankType = type;
      list.Add(info);
    }
    // The player's own rank and fight power follow the entries, so they are read only after the
    // loop.
    readBytes.ReadInt32(out rankController.selfFightPowerRank);
    readBytes.ReadInt32(out rankController.selfFightPower);
    PanelManager.GetInstance().RefrushCurrentPanel();
  }

  /// <summary>
  /// 申请章节排行榜的返回
  /// </summary>
  public void OnApplyGuankaRankList(ByteBuffer readBytes)
  {
    // Same layout as the fight power list, except a star total replaces fight power and a 16-bit
    // stage count replaces the union name. Only the player's own star rank follows the entries.
    byte rankType;
    readBytes.ReadByte(out rankType);
    RankType type = (RankType)rankType;

    byte rankCount;
    readBytes.ReadByte(out rankCount);

    List<RankData> list = rankController.GetRankList(type);
    list.Clear();
    for (int i = 0; i < rankCount; i++)
    {
      RankData info = new RankData();
      info.rank = i + 1;
      readBytes.ReadInt32(out info.id);
      readBytes.ReadStringByInt16(out info.playerName);
      readBytes.ReadByte(out info.playerLevel);
      readBytes.ReadInt32(out info.guankaStar);
      readBytes.ReadByte(out info.playerIconId);
      readBytes.ReadInt16(out info.guankaCount);
      info.rankType = type;
      list.Add(info);
    }
    readBytes.ReadInt32(out rankController.selfGuanKaStarRank);
    PanelManager.GetInstance().RefrushCurrentPanel();
  }

  /// <summary>
  /// 申请查看玩家
  /// </summary>
  public void ApplyCheckPlayer(byte type, int id)
  {
    ByteBuffer buffer = new ByteBuffer();
    // The id is written before the type, the reverse of the parameter order.
    buffer.WriteInt32(id);
    buffer.WriteByte(type);
    NetMsg.SendMsg((ushort)MsgId.CheckPlayer, buffer);
  }

  /// <summary>
  /// 申请查看玩家（服务器返回）
  /// </summary>
  public void OnApplyCheckPlayer(ByteBuffer buffer)
  {
    //战船信息
    byte shipCount;
    // The reply has three blocks: ships with an id and combat power each, then medals, then one
    // reform and awaken pair per ship in the first block's order.
    buffer.ReadByte(out shipCount);
    List<AbsWarship> tempwarshipList = new List<AbsWarship>();
    // CombatList is refilled in the same index order as the ship list.
    rankController.CombatList.Clear();
    for (int i = 0; i < shipCount; i++)
    {
      ushort warshipId;
      buffer.ReadUInt16(out warshipId);
      int zhandouli;
      buffer.ReadInt32(out zhandouli);
      WarshipInfo info = WarshipPool.GetWarshipInfo(warshipId);
      // Each ship is created from its pool type, then given the id read from the reply.
      AbsWarship m_warship = WarshipFactory.CreateWarship(info.typeId);
      m_warship.id = warshipId;
      rankController.CombatList.Add(zhandouli);
      tempwarshipList.Add(m_warship);
    }

    byte medalCount;
    buffer.ReadByte(out medalCount);
    List<MedalInfo> tempMedalList = new List<MedalInfo>();
    for (int i = 0; i < medalCount; i++)
    {
      ushort medalId;
      buffer.ReadUInt16(out medalId);
      MedalInfo info = MedalPool.GetMedalInfo(medalId);
      // Unknown medal ids are skipped, but their bytes are already read, so the stream stays
      // aligned.
      if (info != null)
        tempMedalList.Add(info);
    }

    // The pairs are matched to ships by index, so their order must follow the first block.
    for (int i = 0; i < tempwarshipList.Count; i++)
    {
      int tempRankLv;
      buffer.ReadInt32(out tempRankLv);
      int tempawakenLevel;
      buffer.ReadInt32(out tempawakenLevel);
      tempwarshipList[i].reformId = tempRankLv;
      tempwarshipList[i].awakenLevel = tempawakenLevel;
    }
    TipManager.GetInstance().ShowCheckPlayerShip(tempwarshipList,tempMedalList);
  }

  /// <summary>
  /// 查看玩家船长或者水手
  /// </summary>
  public void CheckCaptianOrSailor(int id, UInt16 sid)
  {
    ByteBuffer buffer = new ByteBuffer();
    buffer.WriteInt32(id);
    buffer.WriteUInt16(sid);
    NetMsg.SendMsg((ushort)MsgId.CheckCaptianOrSailor, buffer);
  }

  /// <summary>
  /// 收到查看玩家信息
  /// </summary>
  public void OnCheckCaptianOrSailor(ByteBuffer buffer)
  {
    //船长信息
    ushort captianId;
    // Layout: captain id, captain level, sailor count and sailor ids, then promotion star, learn
    // and rank levels.
    buffer.ReadUInt16(out captianId);
    byte clv;
    buffer.ReadByte(out clv);
    //水手信息
    byte shipCount;
    buffer.ReadByte(out shipCount);

    List<SailorData> sailorList = new List<SailorData>();
    for (int i = 0; i < shipCount; i++)
    {
      SailorData sailordata = new SailorData();
      ushort sailorId;
      buffer.ReadUInt16(out sailorId);
      sailordata.infoId = sailorId;
      sailorList.Add(sailordata);
    }
    byte tempPromotionStarlv;
    buffer.ReadByte(out tempPromotionStarlv);
    byte tempLearnLv;
    buffer.ReadByte(out tempLearnLv);
    byte tempRankLv;
    buffer.ReadByte(out tempRankLv);
    // The three trailing bytes are always read. A captain id of 0 sends a null officer to
    // TipManager along with the sailor list.
    if (captianId != 0)
    {
      Officer officer = new Officer();
      officer.infoId = captianId;
      officer.level = clv;
      officer.promotionStarlv = tempPromotionStarlv;
      officer.learnLv = tempLearnLv;
      officer.rankLv = tempRankLv;
      TipManager.GetInstance().ShowCheckPlayerCaptianorSailor(officer, sailorList);
    }
    else
      TipManager.GetInstance().ShowCheckPlayerCaptianorSailor(null, sailorList);
  }

  /// <summary>
  /// 申请超越一个玩家的星级排名
  /// </summary>
  public void ApplySurpassStar()
  {
    // The request carries no body.
    NetMsg.SendMsg((ushort)MsgId.SurpassStar, null);
  }

  /// <summary>
  /// 申请超越一个玩家的星级排名的返回
  /// </summary>
  public void OnApplySurpassStar(ByteBuffer readBytes)
  {
    // The star value is read before the ranking, but the two are passed to the controller as
    // (ranking, stars).
    int surpassGuankaStar;
    readBytes.ReadInt32(out surpassGuankaStar);
    int ranking;
    readBytes.ReadInt32(out ranking);
    rankController.OnApplySurpassStar(ranking, surpassGuankaStar);
  }

  /// <summary>
  /// 申请超越一个玩家的战力排名
  /// </summary>
  public void ApplySurpassFightPower()
  {
    NetMsg.SendMsg((ushort)MsgId.SurpassFightPower, null);
  }

  /// <summary>
  /// 申请超越一个玩家的战力排名的返回
  /// </summary>
  public void OnApplySurpassFightPower(ByteBuffer readBytes)
  {
    // Reads fight power, then ranking, then a 16-bit player value, and passes them on in the order
    // ranking, power, player.
    int surpassFightPower;
    readBytes.ReadInt32(out surpassFightPower);
    int ranking;
    readBytes.ReadInt32(out ranking);
    UInt16 surpassPlayer;
    readBytes.ReadUInt16(out surpassPlayer);
    rankController.OnApplySurpassFightPower(ranking, surpassFightPower, surpassPlayer);
  }

  WarshipController warshipController
  {
    get
    {
      return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController;
    }
  }
}
