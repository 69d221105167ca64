/*
 * Sends and parses the champion-game network messages: each Apply method writes an odd-numbered
 * request, and ProcessMessage routes the even-numbered reply to its handler. Replies are read
 * field by field from the ByteBuffer in a fixed order and written into the shared
 * ChampionGameController, after which the current panel is refreshed. Ship lists for both teams go
 * through ReadTeamShips, which fills GuildWarShip entries from the player's own warships or from
 * newly built ones. Reply ids outside the switch are ignored.
 */
using System.Collections.Generic;
using Util;
using GameClientNet;

/// <summary>
/// 战神赛协议 6401..6416
/// </summary>
public class ChampionGameAction : IAction
{
    static ChampionGameAction instance;

    ChampionGameController championGameController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ChampionGame) as ChampionGameController; }
    }

    WarshipController warshipController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController; }
    }

    public static ChampionGameAction GetInstance()
    {
        if (instance == null)
        {
            instance = new ChampionGameAction();
        }
        return instance;
    }

    public void ProcessMessage(ushort msgId, ByteBuffer readBytes)
    {
        // Each reply id is its request id plus one; unknown ids fall through with no effect.
        switch (msgId)
        {
            case 6402: OnApplyChampionGameInfo(readBytes); break;
            case 6404: OnApplyGuildRank(readBytes); break;
            case 6406: OnApplyPlayerRank(readBytes); break;
            case 6408: OnApplyGuildPlayer(readBytes); break;
            case 6410: OnApplyPlayerFightRecord(readBytes); break;
            case 6412: OnApplyFightInfo(readBytes); break;
            case 6414: OnSetShipTeam(readBytes); break;
            case 6416: OnFightEnd(readBytes); break;
        }
    }

    /// <summary>
    /// 战神赛信息 6401
    /// </summary>
    public void ApplyChampionGameInfo()
    {
        NetMsg.SendMsg(6401, null, true);
    }

    //开战倒计时，当前连胜，能否用血清，能否用buff，三种血清价格
    void OnApplyChampionGameInfo(ByteBuffer readBytes)
    {
        int leftTime;
        readBytes.ReadInt32(out leftTime);
        // The countdown timer is created once and then reused; later replies only reset its
        // current time, so RefreshPanel is subscribed to onFinish a single time.
        if (championGameController.leftTime == null)
        {
            championGameController.leftTime = TimeManager.GetInstance().AddTime(leftTime);
            championGameController.leftTime.onFinish += championGameController.RefreshPanel;
        }
        else
        {
            championGameController.leftTime.currentTime = leftTime;
        }
        readBytes.ReadInt16(out championGameController.myCurWinCount);
        readBytes.ReadByte(out championGameController.isCanUseItem);
        readBytes.ReadByte(out championGameController.isCanUseBuff);
        // Prices are read one per entry already in recoveryHPList, in list order; the list is not
        // built here, so its length decides how many Int32 values are consumed.
        foreach (ChampionGameRecoveryHP item in championGameController.recoveryHPList)
        {
            readBytes.ReadInt32(out item.currency.restAmount);
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// 公会排行 6403
    /// </summary>
    public void ApplyGuildRank(byte count)
    {
        ByteBuffer bb = new ByteBuffer();
        // count is how many ranked entries to request, at most 255 since it is sent as a byte.
        bb.WriteByte(count);
        NetMsg.SendMsg(6403, bb, true);
    }

    void OnApplyGuildRank(ByteBuffer readBytes)
    {
        byte count;
        readBytes.ReadByte(out count);
        // The list is cleared before reading, so each reply replaces the ranking; rank follows
        // read order, e.g. the third guild read gets rank 3.
        championGameController.guildList.Clear();
        for (int i = 0; i < count; i++)
        {
            ChampionGameGuild guild = new ChampionGameGuild();
            readBytes.ReadInt32(out guild.id);
            readBytes.ReadStringByInt16(out guild.name);
            readBytes.ReadByte(out guild.level);
            readBytes.ReadInt32(out guild.winCount);
            guild.rank = i + 1;
            championGameController.guildList.Add(guild);
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// 玩家排行 6405
    /// </summary>
    public void ApplyPlayerRank(byte count)
    {
        ByteBuffer bb = new ByteBuffer();
        bb.WriteByte(count);
        NetMsg.SendMsg(6405, bb, true);
    }

    void OnApplyPlayerRank(ByteBuffer readBytes)
    {
        byte count;
        readBytes.ReadByte(out count);
        // Same replace-and-number scheme as the guild ranking, with each player also carrying a
        // guild name.
        championGameController.playerList.Clear();
        for (int i = 0; i < count; i++)
        {
            ChampionGamePlayer player = new ChampionGamePlayer();
            readBytes.ReadInt32(out player.id);
            readBytes.ReadStringByInt16(out player.name);
            readBytes.ReadByte(out player.iconIndex);
            readBytes.ReadByte(out player.level);
            readBytes.ReadStringByInt16(out player.guildName);
            readBytes.ReadInt32(out player.winCount);
            player.rank = i + 1;
            championGameController.playerList.Add(player);
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// 公会成员 6407
    /// </summary>
    public void ApplyGuildPlayer(int guildId)
    {
        ByteBuffer bb = new ByteBuffer();
        bb.WriteInt32(guildId);
        NetMsg.SendMsg(6407, bb, true);
    }

    void OnApplyGuildPlayer(ByteBuffer readBytes)
    {
        int guildId;
        byte count;
        readBytes.ReadInt32(out guildId);
        readBytes.ReadByte(out count);
        // If the guild is not known, its members are still read from the buffer but then dropped.
        ChampionGameGuild guild = championGameController.GetChampionGameGuild(guildId);
        List<ChampionGamePlayer> list = new List<ChampionGamePlayer>();
        for (int i = 0; i < count; i++)
        {
            ChampionGamePlayer player = new ChampionGamePlayer();
            byte pos;
            readBytes.ReadInt32(out player.id);
            readBytes.ReadStringByInt16(out player.name);
            readBytes.ReadByte(out player.iconIndex);
            readBytes.ReadByte(out player.level);
            readBytes.ReadByte(out pos);
            readBytes.ReadInt32(out player.winCount);
            player.guildPostType = (GuildPosition)pos;
            player.rank = i + 1;
            list.Add(player);
        }
        if (guild != null)
        {
            guild.playerList = list;
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// 玩家第page场战斗记录 6409
    /// </summary>
    public void ApplyPlayerFightRecord(int playerId, short page)
    {
        ByteBuffer bb = new ByteBuffer();
        bb.WriteInt32(playerId);
        // page is sent as Int16 and echoed back in the reply.
        bb.WriteInt16(page);
        NetMsg.SendMsg(6409, bb, true);
    }

    //玩家id，场次，胜负，使用的血清，我方队名与战舰，敌方队名（空为轮空）与战舰
    void OnApplyPlayerFightRecord(ByteBuffer readBytes)
    {
        int playerId;
        short page;
        readBytes.ReadInt32(out playerId);
        readBytes.ReadInt16(out page);
        ChampionGameRecord record = new ChampionGameRecord();
        record.index = page;
        readBytes.ReadByte(out record.isWin);
        readBytes.ReadByte(out record.useItemType);
        record.myTeam = ReadRecordTeam(readBytes);
        record.enemyTeam = ReadRecordTeam(readBytes);
        // An empty enemy name marks a bye, so the record keeps no enemy team; that team's ship
        // list has already been read by then.
        if (record.enemyTeam.name == string.Empty)
        {
            record.enemyTeam = null;
        }
        // Records for players not found in the controller go to curPlayer, and
        // recordDictionary[page] overwrites any earlier record for that page.
        ChampionGamePlayer player = championGameController.GetChampionGamePlayer(playerId);
        if (player == null)
        {
            player = championGameController.curPlayer;
        }
        player.recordDictionary[page] = record;
        // The static page tells the record panel which page was just loaded.
        ChampionGameFightRecordPanel.page = page;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    ChampionGameTeam ReadRecordTeam(ByteBuffer readBytes)
    {
        ChampionGameTeam team = new ChampionGameTeam();
        readBytes.ReadStringByInt16(out team.name);
        // Record teams are read with isMine false, so their ships are built fresh from the info id
        // rather than taken from the player's fleet.
        ReadTeamShips(readBytes, team, false);
        return team;
    }

    //数量，[舰船id，血量万分比]
    void ReadTeamShips(ByteBuffer readBytes, ChampionGameTeam team, bool isMine)
    {
        byte count;
        readBytes.ReadByte(out count);
        // The list is cleared first, so every call replaces it; hp is in ten-thousandths of full
        // health, e.g. 7500 means 75%.
        team.shipList.Clear();
        for (int i = 0; i < count; i++)
        {
            short infoId;
            GuildWarShip ship = new GuildWarShip();
            readBytes.ReadInt16(out infoId);
            readBytes.ReadInt32(out ship.hp);
            ship.infoId = infoId;
            // index is the ship's order in the reply, starting from 0.
            ship.index = i;
            // With isMine the entry wraps the player's existing warship for that id; otherwise a
            // new warship is built from the id.
            ship.ship = isMine ? warshipController.GetWarship(infoId) : warshipController.NewWarShip((ushort)infoId);
            team.shipList.Add(ship);
        }
    }

    /// <summary>
    /// 开战信息（双方舰队） 6411
    /// </summary>
    public void ApplyFightInfo()
    {
        NetMsg.SendMsg(6411, null, true);
    }

    void OnApplyFightInfo(ByteBuffer readBytes)
    {
        Player self = GameManager.GetInstance().GetPlayer();
        // Our team object is created once and kept, taking id and player from the current player;
        // its name is refreshed on each reply.
        if (championGameController.myChampionGameTeam == null)
        {
            championGameController.myChampionGameTeam = new ChampionGameTeam();
            championGameController.myChampionGameTeam.id = (int)self.id;
            championGameController.myChampionGameTeam.player = self;
        }
        championGameController.myChampionGameTeam.name = self.name;
        // The reply lists our ships first, then the enemy's id, name and ships, so the reads must
        // keep this order.
        ReadTeamShips(readBytes, championGameController.myChampionGameTeam, true);
        ChampionGameTeam enemy = new ChampionGameTeam();
        readBytes.ReadInt32(out enemy.id);
        readBytes.ReadStringByInt16(out enemy.name);
        ReadTeamShips(readBytes, enemy, false);
        foreach (GuildWarShip ship in enemy.shipList)
        {
            // Enemy ships are newly built, so each gets its default units set up before spell
            // buffs are computed.
            ship.ship.GetUnitCollection().InitDefaultUnit();
        }
        championGameController.enemyChampionGameTeam = enemy;
        WarshipController.RefreshSpellBuff(enemy.fightShipList, enemy.fightShipList);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// 调整舰队 6413
    /// </summary>
    public void SetShipTeam(List<AbsWarship> shipList)
    {
        ByteBuffer bb = new ByteBuffer();
        // Empty slots are dropped before counting, e.g. [A, null, B] sends count 2 followed by the
        // ids of A and B.
        List<AbsWarship> list = shipList.FindAll(s => s != null);
        bb.WriteByte((byte)list.Count);
        foreach (AbsWarship ship in list)
        {
            bb.WriteInt16((short)ship.id);
        }
        NetMsg.SendMsg(6413, bb, true);
    }

    void OnSetShipTeam(ByteBuffer readBytes)
    {
        // The reply carries the confirmed fleet in ReadTeamShips' format and replaces our team's
        // ship list.
        ReadTeamShips(readBytes, championGameController.myChampionGameTeam, true);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// 战斗结束 6415：胜负，[舰船id，剩余血量万分比]
    /// </summary>
    public void FightEnd(bool isWin, List<GuildWarShip> shipList)
    {
        ByteBuffer bb = new ByteBuffer();
        bb.WriteByte((byte)(isWin ? 1 : 0));
        bb.WriteByte((byte)shipList.Count);
        foreach (GuildWarShip ship in shipList)
        {
            bb.WriteInt16((short)ship.infoId);
            bb.WriteInt32(ship.hp);
        }
        NetMsg.SendMsg(6415, bb, true);
        // The scene change starts right after sending, without waiting for the 6416 reply.
        BattleController battleController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController;
        battleController.ChangeScene();
    }

    //胜负，当前连胜，奖励
    void OnFightEnd(ByteBuffer readBytes)
    {
        byte isWin;
        byte count;
        readBytes.ReadByte(out isWin);
        readBytes.ReadInt16(out championGameController.myCurWinCount);
        readBytes.ReadByte(out count);
        // Only a byte value of 1 counts as a win.
        championGameController.isWin = isWin == 1;
        // Rewards from the previous fight are cleared first, so rewardList holds only this reply's
        // entries.
        championGameController.rewardList.Clear();
        for (int i = 0; i < count; i++)
        {
            RewardData data = new RewardData();
            readBytes.ReadByte(out data.rewardType);
            readBytes.ReadUInt16(out data.rewardId);
            readBytes.ReadInt32(out data.rewardCount);
            championGameController.rewardList.Add(data);
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
}
