/*
 * Sends the peak-arena requests and reads their replies. Each reply id is the request id plus one,
 * and ProcessMessage routes the reply to a handler that reads the fields in a fixed order and
 * passes the result to PeakArenaController. Fleets travel as a byte count followed by 16-bit ship
 * ids. Viewing an enemy fleet fills the controller's checkTeam lists and the rank controller's
 * CombatList. A challenge reply builds both enemy teams, either from the enemy player's ship data
 * or, for robots, from default ships.
 */
using System.Collections.Generic;
using Util;
using GameClientNet;

/// <summary>
/// 巅峰对决协议 5331..5344
/// </summary>
public class PeakArenaAction : IAction
{
    static PeakArenaAction instance;

    PeakArenaController peakArenaController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.PeakArena) as PeakArenaController; }
    }

    public static PeakArenaAction GetInstance()
    {
        if (instance == null)
        {
            instance = new PeakArenaAction();
        }
        return instance;
    }

    /// <summary>
    /// Only the seven reply ids are handled; any other id is ignored.
    /// </summary>
    public void ProcessMessage(ushort msgId, ByteBuffer readBytes)
    {
        switch (msgId)
        {
            case 5332: OnApplySeachPlayer(readBytes); break;
            case 5334: OnApplySelfFleet(readBytes); break;
            case 5336: OnApplySaveSelfFleet(readBytes); break;
            case 5338: OnApplyCheckEnemyFleet(readBytes); break;
            case 5340: OnApplyChallenge(readBytes); break;
            case 5342: OnApplyEndChallenge(readBytes); break;
            case 5344: OnApplyArenaPlayerRanking(readBytes); break;
        }
    }

    /// <summary>
    /// 搜索对手 5331
    /// </summary>
    public void ApplySeachPlayer()
    {
        NetMsg.SendMsg(5331, null, true);
    }

    void OnApplySeachPlayer(ByteBuffer readBytes)
    {
        int ranking;
        byte challengeTime;
        ushort cdTime;
        byte count;
        // The reply holds the player's own ranking, the challenge count, the cooldown, then a byte
        // count of opponents, each read as id, icon, level, ranking, fight power and a name with a
        // 16-bit length.
        readBytes.ReadInt32(out ranking);
        readBytes.ReadByte(out challengeTime);
        readBytes.ReadUInt16(out cdTime);
        readBytes.ReadByte(out count);
        List<PeakArenaPlayerInfo> list = new List<PeakArenaPlayerInfo>();
        for (int i = 0; i < count; i++)
        {
            PeakArenaPlayerInfo info = new PeakArenaPlayerInfo();
            readBytes.ReadInt32(out info.playerId);
            readBytes.ReadByte(out info.playerIcon);
            readBytes.ReadByte(out info.playerLevel);
            readBytes.ReadInt32(out info.playerRanking);
            readBytes.ReadInt32(out info.playerFightPower);
            readBytes.ReadStringByInt16(out info.playerName);
            list.Add(info);
        }
        // The ranking is stored on the player before the controller is told, so anything the
        // controller refreshes already shows it.
        GameManager.GetInstance().GetPlayer().peakArenaRanking = ranking;
        peakArenaController.OnApplySeachPlayer(challengeTime, cdTime, list);
    }

    /// <summary>
    /// 获取自己的两支舰队 5333
    /// </summary>
    public void ApplySelfFleet()
    {
        NetMsg.SendMsg(5333, null, true);
    }

    void OnApplySelfFleet(ByteBuffer readBytes)
    {
        // Both teams use the ReadIds layout, and team 1 is read first.
        List<ushort> team1 = ReadIds(readBytes);
        List<ushort> team2 = ReadIds(readBytes);
        peakArenaController.OnApplySelfFleet(team1, team2);
    }

    /// <summary>
    /// 保存舰队 5335：队伍号，舰船id列表
    /// </summary>
    public void ApplySaveSelfFleet(byte team, List<ushort> ids)
    {
        ByteBuffer bb = new ByteBuffer();
        bb.WriteByte(team);
        // The count is written as one byte, so a list can carry at most 255 ids.
        bb.WriteByte((byte)ids.Count);
        foreach (ushort id in ids)
        {
            bb.WriteUInt16(id);
        }
        NetMsg.SendMsg(5335, bb, true);
    }

    void OnApplySaveSelfFleet(ByteBuffer readBytes)
    {
        byte team;
        readBytes.ReadByte(out team);
        List<ushort> ids = ReadIds(readBytes);
        // The server echoes the team number and its ids. Team 1 replaces the first team and keeps
        // the stored second team; any other number replaces the second team.
        if (team == 1)
        {
            peakArenaController.OnApplySelfFleet(ids, peakArenaController.getSelfWarShipidlistTeam2());
        }
        else
        {
            peakArenaController.OnApplySelfFleet(peakArenaController.getSelfWarShipidlistTeam1(), ids);
        }
    }

    /// <summary>
    /// Reads a byte count, then that many 16-bit ids; a count of 0 returns an empty list.
    /// </summary>
    List<ushort> ReadIds(ByteBuffer readBytes)
    {
        byte count;
        readBytes.ReadByte(out count);
        List<ushort> ids = new List<ushort>();
        for (int i = 0; i < count; i++)
        {
            ushort id;
            readBytes.ReadUInt16(out id);
            ids.Add(id);
        }
        return ids;
    }

    /// <summary>
    /// 查看玩家的两支舰队 5337
    /// </summary>
    public void ApplyCheckEnemyFleet(int playerId)
    {
        ByteBuffer bb = new ByteBuffer();
        bb.WriteInt32(playerId);
        NetMsg.SendMsg(5337, bb, true);
    }

    void OnApplyCheckEnemyFleet(ByteBuffer readBytes)
    {
        RankController rankController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Rank) as RankController;
        // CombatList is cleared once and then filled by both teams, so it holds team 1's fight
        // powers followed by team 2's, one per ship.
        rankController.CombatList.Clear();
        ReadCheckTeam(readBytes, peakArenaController.checkTeam1, rankController);
        ReadCheckTeam(readBytes, peakArenaController.checkTeam2, rankController);
        byte medalCount;
        // After the two teams comes a byte count of medal ids. Ids missing from MedalPool are
        // skipped, so the list shown can be shorter than the count.
        readBytes.ReadByte(out medalCount);
        List<MedalInfo> medalList = new List<MedalInfo>();
        for (int i = 0; i < medalCount; i++)
        {
            ushort medalId;
            readBytes.ReadUInt16(out medalId);
            MedalInfo info = MedalPool.GetMedalInfo(medalId);
            if (info != null)
            {
                medalList.Add(info);
            }
        }
        TipManager.GetInstance().ShowCheckFleetTeam(medalList);
    }

    //每艘：舰船id，战力，改造id，觉醒等级
    void ReadCheckTeam(ByteBuffer readBytes, List<AbsWarship> team, RankController rankController)
    {
        team.Clear();
        byte count;
        readBytes.ReadByte(out count);
        for (int i = 0; i < count; i++)
        {
            ushort shipId;
            int fightPower;
            int reformId;
            int awakenLevel;
            readBytes.ReadUInt16(out shipId);
            readBytes.ReadInt32(out fightPower);
            readBytes.ReadInt32(out reformId);
            readBytes.ReadInt32(out awakenLevel);
            // The ship's type is looked up in WarshipPool and the factory builds a ship of that
            // type. Only its id, reform and awakening are set from the reply; its fight power goes
            // to CombatList.
            AbsWarship ship = WarshipFactory.CreateWarship(WarshipPool.GetWarshipInfo(shipId).typeId);
            ship.id = shipId;
            ship.reformId = reformId;
            ship.awakenLevel = awakenLevel;
            rankController.CombatList.Add(fightPower);
            team.Add(ship);
        }
    }

    /// <summary>
    /// 挑战 5339
    /// </summary>
    public void ApplyChallenge(int playerRanking)
    {
        ByteBuffer bb = new ByteBuffer();
        bb.WriteInt32(playerRanking);
        NetMsg.SendMsg(5339, bb, true);
    }

    void OnApplyChallenge(ByteBuffer readBytes)
    {
        int playerId;
        byte isRobot;
        readBytes.ReadInt32(out playerId);
        readBytes.ReadByte(out isRobot);
        // A robot opponent (isRobot 1) gets no Player, and its ships are built locally from their
        // ids. Otherwise a fight player is created, and WarshipAction reads each ship's data into
        // it.
        Player enemyPlayer = isRobot == 1 ? null : WarshipAction.GetInstance().CreateFightPlayer();
        List<AbsWarship> team1 = ReadEnemyTeam(readBytes, enemyPlayer);
        List<AbsWarship> team2 = ReadEnemyTeam(readBytes, enemyPlayer);
        // The enemy player's own data comes after both teams in the buffer, so it has to be read
        // last.
        if (enemyPlayer != null)
        {
            WarshipAction.GetInstance().OnApplyEnemyPlayer(readBytes, enemyPlayer);
        }
        // Each team is passed as both arguments, so buffs are worked out within that team only.
        WarshipController.RefreshSpellBuff(team1, team1);
        WarshipController.RefreshSpellBuff(team2, team2);
        peakArenaController.OnApplyChallenge(team1, team2);
    }

    List<AbsWarship> ReadEnemyTeam(ByteBuffer readBytes, Player enemyPlayer)
    {
        WarshipController warshipController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController;
        OfficerHandler captainController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Officer) as OfficerHandler;
        byte count;
        readBytes.ReadByte(out count);
        List<AbsWarship> list = new List<AbsWarship>();
        for (int i = 0; i < count; i++)
        {
            AbsWarship w;
            if (enemyPlayer != null)
            {
                w = WarshipAction.GetInstance().OnApplyEnemyShipData(readBytes, enemyPlayer);
            }
            else
            {
                ushort warshipId;
                readBytes.ReadUInt16(out warshipId);
                // The robot's ship starts with default units and, when the ship's info yields one,
                // a captain.
                w = warshipController.NewWarShip(warshipId);
                w.GetUnitCollection().InitDefaultUnit();
                Officer captain = captainController.NewOfficerByInfo(w.warshipInfo);
                if (captain != null)
                {
                    w.SetCaptain(captain);
                }
            }
            // posInTeam is the ship's read order within its team, counted from 0.
            w.posInTeam = i;
            list.Add(w);
        }
        return list;
    }

    /// <summary>
    /// 结束挑战 5341：胜负，对手id，单艘最大伤害
    /// </summary>
    public void ApplyEndChallenge(int playerId, bool isPlayerWin)
    {
        BattleController battleController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController;
        ByteBuffer bb = new ByteBuffer();
        // The request is one win byte, the opponent id, then the id and single-hit maximum damage
        // of the player's top-damage ship; both of the last two are 0 when there is no such ship.
        bb.WriteByte((byte)(isPlayerWin ? 1 : 0));
        bb.WriteInt32(playerId);
        AbsWarship w = battleController.GetMyOnceMaxDamageShip();
        bb.WriteInt32(w != null ? w.id : 0);
        bb.WriteInt32(w != null ? w.onceMaxDamage : 0);
        NetMsg.SendMsg(5341, bb, true);
    }

    void OnApplyEndChallenge(ByteBuffer readBytes)
    {
        byte isWin;
        ushort diamond;
        int bestRanking;
        int gold;
        ushort pvpPoint;
        // The fields arrive as win, diamonds, best ranking, gold, PVP points. The controller takes
        // PVP points before gold.
        readBytes.ReadByte(out isWin);
        readBytes.ReadUInt16(out diamond);
        readBytes.ReadInt32(out bestRanking);
        readBytes.ReadInt32(out gold);
        readBytes.ReadUInt16(out pvpPoint);
        peakArenaController.OnApplyEndChallenge(isWin == 1, diamond, bestRanking, pvpPoint, gold);
    }

    /// <summary>
    /// 全服排行 5343
    /// </summary>
    public void ApplyArenaPlayerRanking()
    {
        NetMsg.SendMsg(5343, null, true);
    }

    void OnApplyArenaPlayerRanking(ByteBuffer readBytes)
    {
        ushort count;
        // The list arrives already in rank order: each entry's ranking is its position plus one,
        // so the third entry is ranked 3.
        readBytes.ReadUInt16(out count);
        List<PeakArenaPlayerInfo> list = new List<PeakArenaPlayerInfo>();
        for (int i = 0; i < count; i++)
        {
            PeakArenaPlayerInfo info = new PeakArenaPlayerInfo();
            readBytes.ReadByte(out info.playerIcon);
            readBytes.ReadStringByInt16(out info.playerName);
            readBytes.ReadByte(out info.playerLevel);
            readBytes.ReadStringByInt16(out info.playerAllianceName);
            readBytes.ReadInt32(out info.playerFightPower);
            readBytes.ReadInt32(out info.playerId);
            info.playerRanking = i + 1;
            list.Add(info);
        }
        // The player's own ranking comes after the list and is written straight onto the player
        // before the controller is called.
        readBytes.ReadInt32(out GameManager.GetInstance().GetPlayer().peakArenaRanking);
        peakArenaController.OnApplyArenaPlayerRanking(list);
    }
}
