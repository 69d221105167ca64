/*
 * Encodes arena requests to the server and decodes its replies, handing the decoded results to
 * ArenaController. Each request method sends an odd message ID through NetMsg. ProcessMessage
 * routes the matching even reply ID to its On handler, which reads fields from the ByteBuffer in a
 * fixed order and passes plain values or lists to the controller. Reply handlers must read in
 * exactly the order the server wrote, since every read advances the buffer. Some replies also
 * write the player's arenaRanking directly, and the challenge reply builds enemy warships through
 * WarshipAction, WarshipController and OfficerHandler.
 */
using UnityEngine;
using System.Collections.Generic;
using Util;
using GameClientNet;
/// <summary>
/// 竞技场协议
/// </summary>
public class ArenaAction:IAction
{
	/// <summary>
	/// Single shared instance, created on the first GetInstance call and reused after that.
	/// </summary>
	static  ArenaAction instance;
    /// <summary>
    /// Looks up the arena handler from the current player on every access, so it follows whichever
    /// player GameManager holds at that moment; the other handler properties below work the same
    /// way.
    /// </summary>
    ArenaController arenaController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Arena) as ArenaController; }
    }

    WarshipController warshipController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController; }
    }
    OfficerHandler captainController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Officer) as OfficerHandler; }
    }

    BattleController battleController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController; }
    }

    public static ArenaAction GetInstance()
    {
        if (instance == null)
        {
            instance = new ArenaAction();
        }
        return instance;
    }

    /// <summary>
    /// Dispatches a server reply by its ID to the decoding method for that reply. Each handled ID
    /// is one above the request ID its sender uses, and IDs not listed here are ignored.
    /// </summary>
    public void ProcessMessage(ushort msgId,ByteBuffer readBytes)
    {
        switch (msgId)
        {
            case 5302://请求搜索玩家 
                OnApplySeachPlayer(readBytes);
                break;
            case 5304://请求获取机队
                OnApplySelfFleet(readBytes);
                break;
            case 5308://请求查看机队
                OnApplyCheckEnemyFleet(readBytes);
                break;
            case 5310://请求挑战 
                OnApplyChallenge(readBytes);
                break;
            case 5312://请求花钻石买挑战次数所需钻石
                OnApplyChallegeTimeDiamond(readBytes);
                break;
            case 5314://请求花钻石买挑战次数
                OnApplyBuyingChallegeTime(readBytes);
                break;
            case 5316://请求查看全服竞技场排行榜
                OnApplyArenaPlayerRanking(readBytes);
                break;
            case 5318://请求花钻石获得挑战CD
                OnApplyBuyingChallengeCdTime(readBytes);
                break;
            case 5320://完成狩猎
                OnApplyEndChallenge(readBytes);
                break;
        }
    }

    #region 请求搜索玩家
    /// <summary>
    /// 请求搜索玩家  5301
    /// </summary>
    public void ApplySeachPlayer()
    {
        NetMsg.SendMsg(5301, null, true);
    }
    /// <summary>
    /// 请求搜索玩家  5302
    /// </summary>
    public void OnApplySeachPlayer(ByteBuffer readBytes)
    {
        int playerRanking = 0;
        byte challengeTime = 0;
        byte playerCount = 0;
        ushort challengeCdTime = 0;

        Player p = GameManager.GetInstance().GetPlayer();

        List<ArenaPlayerInfo> arenaPlayerList = new List<ArenaPlayerInfo>();

        // The header is read in this order: own ranking (int32), remaining challenges (byte), CD
        // time (uint16), then the count of opponent entries that follow.
        readBytes.ReadInt32(out playerRanking);
        readBytes.ReadByte(out challengeTime);
        readBytes.ReadUInt16(out challengeCdTime);
        readBytes.ReadByte(out playerCount);
        // Each opponent entry is read field by field, and the name is a string prefixed by a
        // 16-bit length.
        for (int i = 0; i < playerCount; i++)
        {
            ArenaPlayerInfo playerInfo = new ArenaPlayerInfo();
            readBytes.ReadInt32(out playerInfo.playerId);
            readBytes.ReadByte(out playerInfo.playerIcon);
            readBytes.ReadByte(out playerInfo.playerLevel);
            readBytes.ReadInt32(out playerInfo.playerRanking);
            readBytes.ReadInt32(out playerInfo.playerFightPower);
            readBytes.ReadStringByInt16(out playerInfo.playerName);
            arenaPlayerList.Add(playerInfo);
        }
        // The player's own ranking is stored on the Player rather than the controller; the
        // controller gets the challenge count, the CD and the opponent list.
        p.arenaRanking = playerRanking;
        arenaController.OnApplySeachPlayer(challengeTime, challengeCdTime, arenaPlayerList);
    }
    #endregion

    #region 请求获取机队
    /// <summary>
    /// 请求获取机队  5303
    /// </summary>
    public void ApplySelfFleet()
    {
        NetMsg.SendMsg(5303, null, true);
    }
    /// <summary>
    /// 请求获取机队  5304
    /// </summary>
    public void OnApplySelfFleet(ByteBuffer readBytes)
    {
        byte warshipCount = 0;
        List<ushort> warshipIdlist = new List<ushort>();
        readBytes.ReadByte(out warshipCount);

        // Five slots are pre-filled with 0 so that positions the server leaves out stay 0. The
        // reads below overwrite from slot 0 upward; for example, a count of 3 gives [a, b, c, 0,
        // 0].
        for (int i = 0; i < 5; i++)
        {
            ushort shipId = 0;
            warshipIdlist.Add(shipId);
        }
        for (int i = 0; i < warshipCount; i++)
        {
            ushort shipId = 0;
            readBytes.ReadUInt16(out shipId);
            warshipIdlist[i] = shipId;
        }
        arenaController.OnApplySelfFleet(warshipIdlist);
    }
    #endregion

    #region 请求改变机队
    /// <summary>
    /// 请求改变机队  5305
    /// </summary>
    public void ApplyChangeSelfFleet(List<ushort> selfWarshipList)
    {
        ByteBuffer bb = new ByteBuffer();
        // The count is written as a single byte, followed by one uint16 ship ID per entry in list
        // order.
        bb.WriteByte((byte)selfWarshipList.Count);
        for (int i = 0; i < selfWarshipList.Count; i++)
        {
            bb.WriteUInt16(selfWarshipList[i]);
        }
        NetMsg.SendMsg(5305, bb, true);
    }
    #endregion

    #region 请求查看机队
    /// <summary>
    /// 请求查看机队  5307
    /// </summary>
    public void ApplyCheckEnemyFleet(int playerRanking)
    {
        ByteBuffer bb = new ByteBuffer();
        bb.WriteInt32(playerRanking);
        NetMsg.SendMsg(5307, bb, true);
    }
    /// <summary>
    /// 请求查看机队  5308
    /// </summary>
    public void OnApplyCheckEnemyFleet(ByteBuffer readBytes)
    {
        byte warshipCount = 0;
        List<ushort> warshipIdlist = new List<ushort>();
        List<int> fightPowerList = new List<int>();
        List<int> reformIdList = new List<int>();
        List<int> awakenLevelList = new List<int>();
        readBytes.ReadByte(out warshipCount);
        // Each ship record is an ID (uint16) followed by fight power, reform ID and awaken level
        // (int32 each). The four lists are filled in step, so index i describes the same ship in
        // all of them.
        for (int i = 0; i < warshipCount; i++)
        {
            ushort shipId = 0;
            int fightPower = 0;
            int reformId = 0;
            int awakenLevel=0;
            readBytes.ReadUInt16(out shipId);
            readBytes.ReadInt32(out fightPower);
            readBytes.ReadInt32(out reformId);
            readBytes.ReadInt32(out awakenLevel);
            warshipIdlist.Add(shipId);
            fightPowerList.Add(fightPower);
            reformIdList.Add(reformId);
            awakenLevelList.Add(awakenLevel);
        }
        arenaController.OnApplyCheckEnemyFleet(warshipIdlist, fightPowerList, reformIdList, awakenLevelList);
    }
    #endregion

    #region 请求挑战
    /// <summary>
    /// 请求挑战  5309
    /// </summary>
    public void ApplyChallenge(int playerRanking)
    {
        ByteBuffer bb = new ByteBuffer();
        bb.WriteInt32(playerRanking);
        NetMsg.SendMsg(5309, bb, true);
        LoadingControl.GetInstance().EndLoading(0);
        LoadingControl.GetInstance().StartLoading(0, false, 0);
    }
    /// <summary>
    /// 请求挑战  5310
    /// </summary>
    public void OnApplyChallenge(ByteBuffer readBytes)
    {
        int playerId = 0;
        byte warshipCount = 0;
        byte isRobot=0;
        bool isPeakRobot = false;
        List<AbsWarship> shipList = new List<AbsWarship>();

        readBytes.ReadInt32(out playerId);
        // A robot flag of 1 selects the robot branch; any other value is treated as a real player
        // whose full ship data and player data follow.
        readBytes.ReadByte(out isRobot);
        readBytes.ReadByte(out warshipCount);

        Player emenyPlayer = null;
        if (isRobot == 1)
        {
            isPeakRobot = true;
        }
        else
        {
            // Only real opponents get a fight Player object, and each ship read and the trailing
            // player data are attached to it.
            emenyPlayer = WarshipAction.GetInstance().CreateFightPlayer();
        }

        for (int i = 0; i < warshipCount; i++)
        {
            AbsWarship w = null;

            if (!isPeakRobot)
            {
                w = WarshipAction.GetInstance().OnApplyEnemyShipData(readBytes, emenyPlayer);
            }
            else
            {
                // Robot ships carry only their ID. The ship is built locally with default units,
                // and a captain is attached only when one can be created from its warship info.
                ushort warshipid = 0;
                readBytes.ReadUInt16(out warshipid);
                w = warshipController.NewWarShip(warshipid);
                w.GetUnitCollection().InitDefaultUnit();
                Officer captain = captainController.NewOfficerByInfo(w.warshipInfo);
                if (captain != null)
                {
                    w.SetCaptain(captain);
                }
            }
            
            // The first ship becomes the flagship, and posInTeam follows the read order. A null
            // ship is still added, which keeps list positions aligned with the reply.
            if (w != null)
            {
                w.posInTeam = i;
                if (i == 0)
                {
                    w.SetFlagShip(true);
                }
            }
            shipList.Add(w);
        }
        // For real players the player record comes after all ship records, so it has to be read
        // after the loop.
        if (!isPeakRobot)
        {
            WarshipAction.GetInstance().OnApplyEnemyPlayer(readBytes, emenyPlayer);
        }
        // Spell buffs are refreshed with the enemy list passed as both arguments before the
        // controller starts the battle.
        WarshipController.RefreshSpellBuff(shipList, shipList);
        arenaController.OnApplyChallenge(shipList, isPeakRobot);
    }
    #endregion

    #region 完成一场战斗,将战报和战斗结果发给服务器
    /// <summary>
    /// 完成一场战斗,将战报和战斗结果发给服务器(5319)
    /// </summary>
    public void ApplyEndChallenge(int playerId, bool isPlayerWin)
    {
        ByteBuffer bb = new ByteBuffer();
        if (isPlayerWin)
            bb.WriteByte(1);
        else
        	bb.WriteByte(0);
			// This write sits outside the if/else and runs for both results. The body is the win
			// byte, the opponent player ID, then a ship ID and its single-hit max damage, or two
			// zeros when no ship is returned.
			bb.WriteInt32(playerId);
        
        AbsWarship w=battleController.GetMyOnceMaxDamageShip();
        if (w != null)
        {
            bb.WriteInt32(w.id);
            bb.WriteInt32(w.onceMaxDamage);
        }
        else
        {
            bb.WriteInt32(0);
            bb.WriteInt32(0);
        }
        // Reply ID 5320 is passed along with the request; that reply is handled by
        // OnApplyEndChallenge.
        NetMsg.SendMsgNeedCatchEncrypted(5319, new ushort[] { 5320 }, bb, true);
    }
    /// <summary>
    /// 完成一场战斗,将战报和战斗结果发给服务器(5320)
    /// </summary>
    public void OnApplyEndChallenge(ByteBuffer readBytes)
    {
        byte isPlayerWin = 0;
        ushort kill = 0;
        ushort diamond = 0;
        int bestRanking = 0;
        int gold = 0;
        bool ret = false;

        // The read order is win byte, diamonds, best ranking, gold, kill count. The controller's
        // argument order differs, and it stores the kill count as its PvP point value.
        readBytes.ReadByte(out isPlayerWin);
        readBytes.ReadUInt16(out diamond);
        readBytes.ReadInt32(out bestRanking);
        readBytes.ReadInt32(out gold);
        readBytes.ReadUInt16(out kill);

        // Only a value of exactly 1 counts as a win; 0 or any other byte is a loss.
        if (isPlayerWin == 1)
        {
            ret = true;
        }
        else
        {
            ret = false;
        }
        arenaController.OnApplyEndChallenge(ret, diamond, bestRanking, kill,gold);
    }
    #endregion

    #region 请求花钻石买挑战次数所需钻石
    /// <summary>
    /// 请求花钻石买挑战次数  5311
    /// </summary>
    public void ApplyChallegeTimeDiamond()
    {
        NetMsg.SendMsg(5311, null, true);
    }
    /// <summary>
    /// 请求花钻石买挑战次数  5312
    /// </summary>
    public void OnApplyChallegeTimeDiamond(ByteBuffer readBytes)
    {
        ushort diamond = 0;
        readBytes.ReadUInt16(out diamond);
        arenaController.OnApplyChallegeTimeDiamond(diamond);
    }
    #endregion

    #region 请求花钻石买挑战次数
    /// <summary>
    /// 请求花钻石买挑战次数  5313
    /// </summary>
    public void ApplyBuyingChallegeTime()
    {
        NetMsg.SendMsg(5313, null, true);
    }
    /// <summary>
    /// 请求花钻石买挑战次数  5314
    /// </summary>
    public void OnApplyBuyingChallegeTime(ByteBuffer readBytes)
    {
        byte count = 0;
        readBytes.ReadByte(out count);
        arenaController.OnApplyBuyingChallegeTime(count);
    }
    #endregion

    #region 请求查看全服竞技场排行榜
    /// <summary>
    /// 请求查看全服竞技场排行榜  5315
    /// </summary>
    public void ApplyArenaPlayerRanking()
    {
        NetMsg.SendMsg(5315, null, true);
    }
    /// <summary>
    /// 请求查看全服竞技场排行榜  5316
    /// </summary>
    public void OnApplyArenaPlayerRanking(ByteBuffer readBytes)
    {
        ushort playerCount = 0;
        List<ArenaPlayerInfo> arenaPlayerRankingList = new List<ArenaPlayerInfo>();

        readBytes.ReadUInt16(out playerCount);
        for (int i = 0; i < playerCount; i++)
        {
            ArenaPlayerInfo playerInfo = new ArenaPlayerInfo();
            readBytes.ReadByte(out playerInfo.playerIcon);
            readBytes.ReadStringByInt16(out playerInfo.playerName);
            readBytes.ReadByte(out playerInfo.playerLevel);
            readBytes.ReadStringByInt16(out playerInfo.playerAllianceName);
            readBytes.ReadInt32(out playerInfo.playerFightPower);
            readBytes.ReadInt32(out playerInfo.playerId);
            // Rankings are not sent per entry but come from list position, so the first entry is
            // rank 1.
            playerInfo.playerRanking = i + 1;
            arenaPlayerRankingList.Add(playerInfo);
        }

        Player p = GameManager.GetInstance().GetPlayer();
        // The player's own ranking follows the whole list in the buffer and is written straight
        // into the Player.
        readBytes.ReadInt32(out p.arenaRanking);

        arenaController.OnApplyArenaPlayerRanking(arenaPlayerRankingList);
    }
    #endregion

    #region 请求花钻石获得挑战CD
    /// <summary>
    /// 请求花钻石获得挑战CD  5317
    /// </summary>
    public void ApplyBuyingChallengeCdTime()
    {
        NetMsg.SendMsg(5317, null, true);
    }

    /// <summary>
    /// 请求花钻石获得挑战CD  5318
    /// </summary>
    public void OnApplyBuyingChallengeCdTime(ByteBuffer readBytes)
    {
        byte ret = 0;
        readBytes.ReadByte(out ret);
        // The raw result byte is passed on, and the controller stores it as the new challenge CD
        // time.
        arenaController.OnApplyBuyingChallengeCdTime(ret);
    }
    #endregion
}
