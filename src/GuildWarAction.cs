/*
 * Client side of the guild war network protocol. The public request methods write their fields
 * into a ByteBuffer and send it through NetMsg. ProcessMessage routes each reply id to an On…
 * handler, which reads fields in a fixed wire order into the shared GuildWarManager and then asks
 * PanelManager to redraw. In the pairs shown, the request id is odd and its reply is dispatched on
 * the next even id, such as 6301 and 6302. The controllers are looked up from GameManager's
 * current player on every access. Each handler must consume the reply's fields in exactly the
 * server's order, because every read starts where the previous one stopped.
 */
using System;
using System.Collections.Generic;
using GameClientNet;
using Util;

public class GuildWarAction : IAction
{
    /// <summary>
    /// Created lazily by GetInstance on first use and returned to every caller that goes through
    /// it.
    /// </summary>
    static GuildWarAction instance;

    public GuildWarAction()
    {
        
    }

    public static GuildWarAction GetInstance()
    {
        if (instance == null)
        {
            instance = new GuildWarAction();
        }
        return instance;
    }

    GuildController guildController
    {
        // Resolved from the current player on each access rather than cached, so every handler
        // works on whichever player GameManager holds at that moment; the explicit cast throws if
        // the Guild handler is of another type.
        get { return (GuildController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Guild); }
    }

    GuildWarManager guildWarManager
    {
        get { return guildController.guildWarManager; }
    }

    /// <summary>
    /// Reply ids not listed here fall through the switch, and their buffers are left unread.
    /// </summary>
    public void ProcessMessage(ushort msgId, ByteBuffer readBytes)
    {
        switch (msgId)
        {
            case 6302:
                OnApplyGuildWarInfo(readBytes);
                break;
            case 6304:
                OnApplyGuildInfo(readBytes);
                break;
            case 6306:
                OnSetGuildAttackIndex(readBytes);
                break;
            case 6308:
                OnApplyGuildPlayerList(readBytes);
                break;
            case 6310:
                OnApplyGuildPlayerTeam(readBytes);
                break;
            case 6312:
                OnStartFight(readBytes);
                break;
            case 6316:
                OnSetShipTeam(readBytes);
                break;
            case 6318:
                OnGetRepairInfo(readBytes);
                break;
            case 6320:
                OnRepairShip(readBytes);
                break;
            case 6322:
                OnApplyGuildDefenseRecord(readBytes);
                break;
            case 6324:
                OnApplyGuildPlayerDefenseRecord(readBytes);
                break;
            case 6326:
                OnApplyGuildRecordDerail(readBytes);
                break;
            case 6328:
                OnApplyGuildPlayerRank(readBytes);
                break;
            case 6330:
                OnApplyGuildRank(readBytes);
                break;
        }
    }

    /// <summary>
    /// 拉取公会战军团数据
    /// </summary>
    public void ApplyGuildWarInfo()
    {
        // This request has no body, so the payload is null.
        NetMsg.SendMsg(6301, null, true);
    }

    /// <summary>
    /// 拉取公会战军团数据回复
    /// </summary>
    public void OnApplyGuildWarInfo(ByteBuffer readBytes)
    {
        // The count is a signed 16-bit value. If it is zero or negative, no guild is read and the
        // list is left empty.
        short count;
        readBytes.ReadInt16(out count);
        // The list is cleared before it is rebuilt, so any guild absent from this reply disappears
        // from guildWarManager. The ids collected alongside are used later to request nation data.
        guildWarManager.guildList.Clear();
        List<int> ids = new List<int>();
        for (int i = 0; i < count; i++)
        {
            Guild guild = new Guild();
            readBytes.ReadInt32(out guild.id);
            readBytes.ReadStringByInt16(out guild.Name);
            short rank;
            readBytes.ReadInt16(out rank);
            guild.Rank = rank;
            byte guildWarState;
            readBytes.ReadByte(out guildWarState);
            guild.guildWarState = (GuildWarGuildState)guildWarState;
            byte guildLevel;
            readBytes.ReadByte(out guildLevel);
            guild.Level = guildLevel;
            readBytes.ReadInt32(out guild.Combat);
            guildWarManager.guildList.Add(guild);
            ids.Add(guild.id);
        }
        // Attack-index pairs follow the whole guild list. A pair whose guild id was not in the
        // list just rebuilt is still read, but it is discarded so the stream stays aligned.
        byte guildAttackCount;
        readBytes.ReadByte(out guildAttackCount);
        for (int i = 0; i < guildAttackCount; i++)
        {
            int id;
            readBytes.ReadInt32(out id);
            byte index;
            readBytes.ReadByte(out index);
            Guild guild = guildWarManager.GetGuild(id);
            if (guild != null)
            {
                guild.attackIndex = index;
            }
        }
        int leftTime;
        readBytes.ReadInt32(out leftTime);
        // The timer is created and RefreshPanel is subscribed only on the first reply. Later
        // replies only reset currentTime, which keeps the finish handler from being attached
        // twice.
        if (guildWarManager.leftTime == null)
        {
            guildWarManager.leftTime = TimeManager.GetInstance().AddTime(leftTime);
            guildWarManager.leftTime.onFinish += guildWarManager.RefreshPanel;
        }
        else
        {
            guildWarManager.leftTime.currentTime = leftTime;
        }
        // Nation data is requested for exactly the guild ids in this reply, in the order they
        // arrived.
        NationAction.GetInstance().ApplyGuildNationList(ids);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// 拉取公会信息
    /// </summary>
    public void ApplyGuildInfo(int id)
    {
        ByteBuffer data = new ByteBuffer();
        data.WriteInt32(id);
        NetMsg.SendMsg(6303, data, true);
    }

    /// <summary>
    /// 拉取公会信息回复
    /// </summary>
    public void OnApplyGuildInfo(ByteBuffer readBytes)
    {
        int id;
        readBytes.ReadInt32(out id);
        // The result is used without a null check, so the id must already be in guildList, which
        // OnApplyGuildWarInfo fills.
        Guild guild = guildWarManager.GetGuild(id);
        readBytes.ReadStringByInt16(out guild.Name);
        byte level;
        readBytes.ReadByte(out level);
        guild.Level = level;
        readBytes.ReadInt32(out guild.Combat);
        readBytes.ReadInt32(out guild.score);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// 发送人工设置目标行业请求
    /// </summary>
    public void SetGuildAttackIndex(int id, byte index)
    {
        ByteBuffer data = new ByteBuffer();
        data.WriteInt32(id);
        data.WriteByte(index);
        NetMsg.SendMsg(6305, data, true);
    }

    /// <summary>
    /// 回复人工设置目标行业请求
    /// </summary>
    public void OnSetGuildAttackIndex(ByteBuffer readBytes)
    {
        int id;
        readBytes.ReadInt32(out id);
        // The guild that now holds the index is dereferenced directly, so it must already be in
        // guildList.
        Guild guild = guildWarManager.GetGuild(id);
        byte index;
        readBytes.ReadByte(out index);
        guild.attackIndex = index;
        // After the new holder, the reply carries the id of a guild whose attack index is reset to
        // 0. An id not found in guildList is skipped.
        int removeId;
        readBytes.ReadInt32(out removeId);
        Guild removeGuild = guildWarManager.GetGuild(removeId);
        if (removeGuild != null)
        {
            removeGuild.attackIndex = 0;
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// 拉取公会玩家列表
    /// </summary>
    public void ApplyGuildPlayerList(int id, byte page)
    {
        ByteBuffer data = new ByteBuffer();
        data.WriteInt32(id);
        data.WriteByte(page);
        NetMsg.SendMsg(6307, data, true);
    }

    /// <summary>
    /// 拉取公会玩家列表回复
    /// </summary>
    public void OnApplyGuildPlayerList(ByteBuffer readBytes)
    {
        int id;
        readBytes.ReadInt32(out id);
        Guild guild = guildWarManager.GetGuild(id);
        readBytes.ReadStringByInt16(out guild.Name);
        short rank;
        readBytes.ReadInt16(out rank);
        guild.Rank = rank;
        readBytes.ReadInt32(out guild.score);
        readBytes.ReadStringByInt16(out guild.PresidentName);
        byte guildLevel;
        readBytes.ReadByte(out guildLevel);
        guild.Level = guildLevel;
        short maxNumber;
        readBytes.ReadInt16(out maxNumber);
        guild.MaxNumber = maxNumber;
        short nowNumber;
        readBytes.ReadInt16(out nowNumber);
        guild.NowNumber = nowNumber;
        // Only the requested page is kept, because the player list is emptied before that page's
        // players are added.
        guild.GetPlayerList().Clear();
        byte page;
        readBytes.ReadByte(out page);
        // Pages hold 5 players, and the loop stops at nowNumber so the last page reads fewer. For
        // example, with nowNumber 12, page 2 gives startIndex 10 and reads i = 10 and 11 (two
        // players), while page 3 gives 15 and reads none.
        int startIndex = page * 5;
        for (int i = startIndex; i < Math.Min(startIndex + 5, nowNumber); i++)
        {
            GuildPlayer guildPlayer = new GuildPlayer();
            readBytes.ReadInt32(out guildPlayer.id);
            readBytes.ReadStringByInt16(out guildPlayer.Name);
            byte guildPosition;
            readBytes.ReadByte(out guildPosition);
            guildPlayer.Position = (GuildPosition)guildPosition;
            byte guildPlayerLevel;
            readBytes.ReadByte(out guildPlayerLevel);
            guildPlayer.Level = guildPlayerLevel;
            readBytes.ReadInt32(out guildPlayer.Combat);
            readBytes.ReadInt32(out guildPlayer.hp);
            byte isFighting;
            readBytes.ReadByte(out isFighting);
            // Death takes precedence over the fighting flag: hp 0 with isFighting 1 still yields
            // Dead. Only a flag value of exactly 1 means Fighting.
            if (guildPlayer.hp <= 0)
            {
                guildPlayer.guildWarPlayerState = GuildWarPlayerState.Dead;
            }
            else if (isFighting == 1)
            {
                guildPlayer.guildWarPlayerState = GuildWarPlayerState.Fighting;
            }
            else
            {
                guildPlayer.guildWarPlayerState = GuildWarPlayerState.Normal;
            }
            guild.GetPlayerList().Add(guildPlayer);
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// 公会玩家军团数据
    /// </summary>
    public void ApplyGuildPlayerTeam(int id, int playerId)
    {
        ByteBuffer data = new ByteBuffer();
        data.WriteInt32(id);
        data.WriteInt32(playerId);
        NetMsg.SendMsg(6309, data, true);
    }

    /// <summary>
    /// 公会玩家军团数据回复
    /// </summary>
    public void OnApplyGuildPlayerTeam(ByteBuffer readBytes)
    {
        byte count;
        readBytes.ReadByte(out count);
        // The player's own team is created once and reused afterwards. Its id, player and name are
        // filled from the current player only at creation.
        if (guildWarManager.myGuildWarTeam == null)
        {
            guildWarManager.myGuildWarTeam = new GuildWarTeam();
            guildWarManager.myGuildWarTeam.id = (int)GameManager.GetInstance().GetPlayer().id;
            guildWarManager.myGuildWarTeam.player = GameManager.GetInstance().GetPlayer();
            guildWarManager.myGuildWarTeam.name = GameManager.GetInstance().GetPlayer().name;
        }
        // Own ships are rebuilt from the reply. Each ship's index keeps the server's order, and
        // ship links to the player's own warship looked up by infoId.
        guildWarManager.myGuildWarTeam.shipList.Clear();
        for (int i = 0; i < count; i++)
        {
            short infoId;
            readBytes.ReadInt16(out infoId);
            int hp;
            readBytes.ReadInt32(out hp);
            GuildWarShip guildWarShip = new GuildWarShip();
            guildWarShip.infoId = infoId;
            guildWarShip.hp = hp;
            guildWarShip.index = i;
            guildWarShip.ship = warshipController.GetWarship(infoId);
            guildWarManager.myGuildWarTeam.shipList.Add(guildWarShip);
        }
        // Spell buffs are refreshed after the ship list is replaced, passing the team's
        // fightShipList as both arguments.
        WarshipController.RefreshSpellBuff(guildWarManager.myGuildWarTeam.fightShipList, guildWarManager.myGuildWarTeam.fightShipList);
        int magicId;
        // The value of magicId is read only to move past its bytes; nothing stores it.
        readBytes.ReadInt32(out magicId);
        int playerId;
        readBytes.ReadInt32(out playerId);
        string playerName;
        readBytes.ReadStringByInt16(out playerName);
        byte enemyCount;
        readBytes.ReadByte(out enemyCount);
        // An enemyCount of 0 means the reply names no opponent, and the else branch drops any
        // stored enemy team.
        if (enemyCount > 0)
        {
            // A new enemy team and Player are built only when there is none yet or the opponent id
            // changed. For the same playerId, the existing objects are reused and their lists
            // refilled.
            if (guildWarManager.enemyGuildWarTeam == null || guildWarManager.enemyGuildWarTeam.id != playerId)
            {
                guildWarManager.enemyGuildWarTeam = new GuildWarTeam();
                Player player = WarshipAction.GetInstance().CreateFightPlayer();
                player.id = (uint)playerId;
                guildWarManager.enemyGuildWarTeam.player = player;
            }
            guildWarManager.enemyGuildWarTeam.id = playerId;
            guildWarManager.enemyGuildWarTeam.name = playerName;
            guildWarManager.enemyGuildWarTeam.player.name = playerName;
            guildWarManager.enemyGuildWarTeam.shipList.Clear();
            // The enemy player's GodBless ship data is cleared before the enemy ship records are
            // parsed, so entries from an earlier opponent are not kept.
            GodBlessController godBlessController = guildWarManager.enemyGuildWarTeam.player.GetHandler(HandlerType.GodBless) as GodBlessController;
            godBlessController.shipDataList.Clear();
            // The enemy section has a fixed order: enemyCount ship records parsed by
            // WarshipAction, then one enemy player record, then a second pass of enemyCount
            // (infoId, hp) pairs. The second pass is matched to shipList by position, and any
            // other order would misread every later field.
            for (int i = 0; i < enemyCount; i++)
            {
                GuildWarShip guildWarShip = new GuildWarShip();
                AbsWarship ship = WarshipAction.GetInstance().OnApplyEnemyShipData(readBytes, guildWarManager.enemyGuildWarTeam.player);
                guildWarShip.ship = ship;
                guildWarManager.enemyGuildWarTeam.shipList.Add(guildWarShip);
            }
            if (guildWarManager.enemyGuildWarTeam.player != null)
            {
                WarshipAction.GetInstance().OnApplyEnemyPlayer(readBytes, guildWarManager.enemyGuildWarTeam.player);
            }
            for (int i = 0; i < enemyCount; i++)
            {
                GuildWarShip guildWarShip = guildWarManager.enemyGuildWarTeam.shipList[i];
                short infoId;
                readBytes.ReadInt16(out infoId);
                int hp;
                readBytes.ReadInt32(out hp);
                guildWarShip.infoId = infoId;
                guildWarShip.hp = hp;
                guildWarShip.index = i;
            }
            guildWarManager.myGuildWarTeam.name = GameManager.GetInstance().GetPlayer().name;
            WarshipController.RefreshSpellBuff(guildWarManager.enemyGuildWarTeam.fightShipList, guildWarManager.enemyGuildWarTeam.fightShipList);
        }
        else
        {
            guildWarManager.enemyGuildWarTeam = null;
        }
        // The ready panel is shown on every reply, including when no enemy was sent.
        PanelManager.GetInstance().ShowPanel(Config.GuildWarReadyPanel, false, false);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// Sends the guild id and the player id to attack. The matching reply is handled by
    /// OnStartFight.
    /// </summary>
    public void StartFight(int id, int playerId)
    {
        ByteBuffer data = new ByteBuffer();
        data.WriteInt32(id);
        data.WriteInt32(playerId);
        NetMsg.SendMsg(6311, data, true);
    }


    /// <summary>
    /// 回复进攻敌军
    /// </summary>
    public void OnStartFight(ByteBuffer readBytes)
    {
        byte myCount;
        readBytes.ReadByte(out myCount);
        // Own ships get their hp updated in place by infoId. Pairs for ships not in the team are
        // still read, then discarded.
        for (int i = 0; i < myCount; i++)
        {
            short infoId;
            readBytes.ReadInt16(out infoId);
            int hp;
            readBytes.ReadInt32(out hp);
            GuildWarShip ship = guildWarManager.myGuildWarTeam.GetShip(infoId);
            if (ship != null)
            {
                ship.hp = hp;
            }
        }
        byte enemyCount;
        readBytes.ReadByte(out enemyCount);

        // The enemy team is dereferenced whenever enemyCount is above zero, so
        // OnApplyGuildPlayerTeam must have set it by then.
        for (int i = 0; i < enemyCount; i++)
        {
            short infoId;
            readBytes.ReadInt16(out infoId);
            int hp;
            readBytes.ReadInt32(out hp);
            GuildWarShip ship = guildWarManager.enemyGuildWarTeam.GetShip(infoId);
            if (ship != null)
            {
                ship.hp = hp;
            }
        }
        // The start time is stored in battleController and later written back unchanged by
        // FightEnd. battleMode is set before StartBattle is called.
        readBytes.ReadInt64(out battleController.curBattleStartTime);
        battleController.battleMode = BattleMode.GuildWar;
        battleController.StartBattle();
    }

    /// <summary>
    /// 打仗结束时调用，通知服务器打仗结果
    /// </summary>
    public void FightEnd(bool isWin, List<GuildWarShip> shipList, List<GuildWarShip> shipEnemyList)
    {
        // Null entries and entries with infoId 0 are skipped, so the id and hp lists stay the same
        // length and match the count byte written below.
        List<short> shipInfoIds = new List<short>();
        List<int> shipHps = new List<int>();
        for (int i = 0; i < shipList.Count; i++)
        {
            if (shipList[i] != null && shipList[i].infoId != 0)
            {
                shipInfoIds.Add((short)shipList[i].infoId);
                shipHps.Add(shipList[i].hp);
            }
        }
        List<short> shipEnemyInfoIds = new List<short>();
        List<int> shipEnemyHps = new List<int>();
        // For enemies, the list named for fight power is filled with each ship's hp, and that hp
        // is what goes on the wire.
        List<int> shipEnemyFPowers = new List<int>();
        for (int i = 0; i < shipEnemyList.Count; i++)
        {
            if (shipEnemyList[i] != null && shipEnemyList[i].infoId != 0)
            {
                shipEnemyInfoIds.Add((short)shipEnemyList[i].infoId);
                shipEnemyFPowers.Add(shipEnemyList[i].hp);
            }
        }
        ByteBuffer data = new ByteBuffer();
        if (isWin)
        {
            data.WriteByte(1);
        }
        else
        {
            data.WriteByte(0);
        }
        // Counts are sent as single bytes, and the byte cast keeps only the low 8 bits, so a list
        // of 256 entries would be sent as 0.
        data.WriteByte((byte)shipInfoIds.Count);
        for (int i = 0; i < shipInfoIds.Count; i++)
        {
            data.WriteInt16(shipInfoIds[i]);
            data.WriteInt32(shipHps[i]);
        }
        data.WriteByte((byte)shipEnemyInfoIds.Count);
        for (int i = 0; i < shipEnemyInfoIds.Count; i++)
        {
            data.WriteInt16(shipEnemyInfoIds[i]);
            data.WriteInt32(shipEnemyFPowers[i]);
        }
        //历史伤害总和
        float savedDamage = 0;
        // Damage is summed as a float over every non-null own ship that has a ship object,
        // including entries skipped above for infoId 0. The total is truncated when written:
        // 1200.7 plus 300.6 is sent as 1501.
        for (int i = 0; i < shipList.Count; i++)
        {
            if (shipList[i] != null && shipList[i].ship != null)
            {
                savedDamage += shipList[i].ship.allDamage;
            }
        }
        data.WriteInt32((int)savedDamage);
        //单兵最大伤害
        AbsWarship warship = battleController.GetMyOnceMaxDamageShip();
        // When no max-damage ship is recorded, two zero ints are written so the message layout
        // keeps the same length.
        if (warship != null)
        {
            data.WriteInt32(warship.id);
            data.WriteInt32(warship.onceMaxDamage);
        }
        else
        {
            data.WriteInt32(0);
            data.WriteInt32(0);
        }
        data.WriteInt64(battleController.curBattleStartTime);
        // Battle time is sent as whole milliseconds, truncated. For example, 75.4321 becomes
        // 75432.
        data.WriteInt32((int)(battleController.battleTime.currentTime * 1000d));
        // The hash bytes come from the buffer as it stands at this point and are appended last.
        // Any field written after this call would not be part of the data passed in.
        byte[] md5Buffer = Config.GetMd5Buffer(data);
        data.WriteByteArray(md5Buffer);
        NetMsg.SendMsg(6313, data, true);
        // The scene change happens only after the result has been handed to SendMsg.
        battleController.ChangeScene();
    }

    /// <summary>
    /// 发送调整舰队信息
    /// </summary>
    public void SetShipTeam(List<AbsWarship> shipList)
    {
        // Null slots are dropped, so the server receives only filled slots, in their list order,
        // with each id cast to short.
        List<AbsWarship> list = new List<AbsWarship>();
        for (int i = 0; i < shipList.Count; i++)
        {
            if (shipList[i] != null)
            {
                list.Add(shipList[i]);
            }
        }
        ByteBuffer data = new ByteBuffer();
        data.WriteByte((byte)list.Count);
        for (int i = 0; i < list.Count; i++)
        {
            data.WriteInt16((short)list[i].id);
        }
        NetMsg.SendMsg(6315, data, true);
    }

    /// <summary>
    /// 收到调整舰队信息
    /// </summary>
    public void OnSetShipTeam(ByteBuffer readBytes)
    {
        byte count;
        readBytes.ReadByte(out count);
        // The team's ships are replaced by the order the server confirmed. myGuildWarTeam must
        // already exist, and OnApplyGuildPlayerTeam creates it.
        guildWarManager.myGuildWarTeam.shipList.Clear();
        for (int i = 0; i < count; i++)
        {
            short infoId;
            readBytes.ReadInt16(out infoId);
            int hp;
            readBytes.ReadInt32(out hp);
            GuildWarShip guildWarShip = new GuildWarShip();
            guildWarShip.infoId = infoId;
            guildWarShip.hp = hp;
            guildWarShip.index = i;
            guildWarShip.ship = warshipController.GetWarship(infoId);
            guildWarManager.myGuildWarTeam.shipList.Add(guildWarShip);
        }
        WarshipController.RefreshSpellBuff(guildWarManager.myGuildWarTeam.fightShipList, guildWarManager.myGuildWarTeam.fightShipList);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// 获取修理军舰信息
    /// </summary>
    public void GetRepairInfo()
    {
        NetMsg.SendMsg(6317, null, true);
    }

    /// <summary>
    /// 收到修理军舰信息
    /// </summary>
    public void OnGetRepairInfo(ByteBuffer readBytes)
    {
        byte shipCount;
        readBytes.ReadByte(out shipCount);
        for (int i = 0; i < shipCount; i++)
        {
            short infoId;
            readBytes.ReadInt16(out infoId);
            byte currencyCount;
            readBytes.ReadByte(out currencyCount);
            // Currency entries are read even when the ship is not in the team, which keeps the
            // stream aligned. The list is attached only when the ship exists.
            GuildWarShip guildWarShip = guildWarManager.myGuildWarTeam.GetShip(infoId);
            List<Currency> currencyList = new List<Currency>();
            for (int j = 0; j < currencyCount; j++)
            {
                short currencyType;
                readBytes.ReadInt16(out currencyType);
                int restAmount;
                readBytes.ReadInt32(out restAmount);
                Currency currency = new Currency();
                // The 16-bit type is narrowed to a byte before the enum cast, so only its low 8
                // bits count; for example, 257 becomes 1.
                currency.type = (Currency.CURRENCY_TYPE)((byte)currencyType);
                currency.restAmount = restAmount;
                currencyList.Add(currency);
            }
            if (guildWarShip != null)
            {
                guildWarShip.currencyList = currencyList;
            }
        }
        // The remaining repair count comes after all ship entries.
        byte repairCount;
        readBytes.ReadByte(out repairCount);
        guildWarManager.repairCount = repairCount;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// 维修舰艇
    /// </summary>
    public void RepairShip(List<GuildWarShip> list, byte isUseDim)
    {
        ByteBuffer data = new ByteBuffer();
        // Every entry in the list is dereferenced to read its infoId, so no entry may be null.
        // isUseDim is sent unchanged after the ids.
        data.WriteByte((byte)list.Count);
        for (int i = 0; i < list.Count; i++)
        {
            data.WriteInt16((short)list[i].infoId);
        }
        data.WriteByte(isUseDim);
        NetMsg.SendMsg(6319, data, true);
    }

    /// <summary>
    /// 回复返回维修
    /// </summary>
    public void OnRepairShip(ByteBuffer readBytes)
    {
        byte shipCount;
        readBytes.ReadByte(out shipCount);
        // Hp values are applied in place by infoId. Ships not in the team are read and skipped.
        for (int i = 0; i < shipCount; i++)
        {
            short infoId;
            readBytes.ReadInt16(out infoId);
            int hp;
            readBytes.ReadInt32(out hp);
            GuildWarShip guildWarShip = guildWarManager.myGuildWarTeam.GetShip(infoId);
            if (guildWarShip != null)
            {
                guildWarShip.hp = hp;
            }
        }
        byte repairCount;
        readBytes.ReadByte(out repairCount);
        guildWarManager.repairCount = repairCount;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// 公会防守战报
    /// </summary>
    public void ApplyGuildDefenseRecord(int id, byte page)
    {
        ByteBuffer data = new ByteBuffer();
        data.WriteInt32(id);
        data.WriteByte(page);
        NetMsg.SendMsg(6321, data, true);
    }

    /// <summary>
    /// 公会防守战报回复
    /// </summary>
    public void OnApplyGuildDefenseRecord(ByteBuffer readBytes)
    {
        int id;
        readBytes.ReadInt32(out id);
        string name;
        readBytes.ReadStringByInt16(out name);
        // The guild is used without a null check, so its id must be in guildList. This reply
        // updates only its name and its defense records.
        Guild guild = guildWarManager.GetGuild(id);
        guild.Name = name;
        guild.guildWarGDefenseRecord.guildWarGTGRecordList.Clear();
        short count;
        readBytes.ReadInt16(out count);
        guild.guildWarGDefenseRecord.guildCount = count;
        byte page;
        readBytes.ReadByte(out page);
        // Records are paged 7 at a time, and count is the total across all pages. For example,
        // count 10 with page 1 reads i = 7, 8 and 9.
        int startIndex = page * 7;

        for (int i = startIndex; i < Math.Min(startIndex + 7, count); i++)
        {
            GuildWarGTGRecord guildWarGTGRecord = new GuildWarGTGRecord();
            readBytes.ReadStringByInt16(out guildWarGTGRecord.time);
            int attackGuildId;
            readBytes.ReadInt32(out attackGuildId);
            string attackGuildName;
            readBytes.ReadStringByInt16(out attackGuildName);
            // The attacker is a fresh Guild holding only an id and a name, not the entry in
            // guildList. DefenseGuild, by contrast, points at the shared guild object.
            guildWarGTGRecord.attackGuild = new Guild();
            guildWarGTGRecord.attackGuild.id = attackGuildId;
            guildWarGTGRecord.attackGuild.Name = attackGuildName;
            guildWarGTGRecord.DefenseGuild = guild;
            byte success;
            readBytes.ReadByte(out success);
            // Only a byte value of 1 counts as a win.
            guildWarGTGRecord.isWin = (success == 1);
            guild.guildWarGDefenseRecord.guildWarGTGRecordList.Add(guildWarGTGRecord);
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// 公会玩家防守战报
    /// </summary>
    /// <param name="attackId">进攻公会ID</param>
    /// <param name="defenseId">防守公会ID</param>
    public void ApplyGuildPlayerDefenseRecord(int attackId, int defenseId, byte page)
    {
        ByteBuffer data = new ByteBuffer();
        data.WriteInt32(attackId);
        data.WriteInt32(defenseId);
        data.WriteByte(page);
        NetMsg.SendMsg(6323, data, true);
    }

    /// <summary>
    /// 公会玩家防守战报回复
    /// </summary>
    public void OnApplyGuildPlayerDefenseRecord(ByteBuffer readBytes)
    {
        int attackId;
        readBytes.ReadInt32(out attackId);
        int defenseId;
        readBytes.ReadInt32(out defenseId);
        string defenseName;
        readBytes.ReadStringByInt16(out defenseName);
        Guild defenseGuild = guildWarManager.GetGuild(defenseId);
        defenseGuild.Name = defenseName;
        // The caller must already have set curGuildWarGTGRecord, and the defending guild id must
        // be in guildList. The record's player list holds only the current page.
        guildWarManager.curGuildWarGTGRecord.guildWarPDefenseRecordList.Clear();
        short count;
        readBytes.ReadInt16(out count);
        guildWarManager.curGuildWarGTGRecord.playerCount = count;
        byte page;
        readBytes.ReadByte(out page);
        int startIndex = page * 7;

        // Same 7-per-page window as the guild defense records, with count as the overall total.
        for (int i = startIndex; i < Math.Min(startIndex + 7, count); i++)
        {
            GuildWarPDefenseRecord guildWarPDefenseRecord = new GuildWarPDefenseRecord();
            guildWarPDefenseRecord.defensePlayer = new GuildPlayer();
            readBytes.ReadInt32(out guildWarPDefenseRecord.defensePlayer.id);
            readBytes.ReadStringByInt16(out guildWarPDefenseRecord.defensePlayer.Name);
            byte playerPosition;
            readBytes.ReadByte(out playerPosition);
            guildWarPDefenseRecord.defensePlayer.Position = (GuildPosition)playerPosition;
            readBytes.ReadInt32(out guildWarPDefenseRecord.defensePlayer.Combat);
            readBytes.ReadInt16(out guildWarPDefenseRecord.defenseCount);
            // The killer is known only by name; every other GuildPlayer field keeps its default.
            guildWarPDefenseRecord.killPlayer = new GuildPlayer();
            readBytes.ReadStringByInt16(out guildWarPDefenseRecord.killPlayer.Name);
            guildWarManager.curGuildWarGTGRecord.guildWarPDefenseRecordList.Add(guildWarPDefenseRecord);
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// 玩家战报详情
    /// </summary>
    public void ApplyGuildRecordDerail(int attackId, int defenseId, int playerId)
    {
        ByteBuffer data = new ByteBuffer();
        data.WriteInt32(attackId);
        data.WriteInt32(defenseId);
        data.WriteInt32(playerId);
        NetMsg.SendMsg(6325, data, true);
    }

    /// <summary>
    /// 玩家战报详情回复
    /// </summary>
    public void OnApplyGuildRecordDerail(ByteBuffer readBytes)
    {
        int enemyId;
        readBytes.ReadInt32(out enemyId);
        string enemyName;
        readBytes.ReadStringByInt16(out enemyName);
        // The record is looked up by the reply's enemy id inside curGuildWarGTGRecord and used
        // without a null check. That player must therefore be on the page loaded by
        // OnApplyGuildPlayerDefenseRecord. Its recordList is replaced, not merged.
        GuildWarPDefenseRecord guildWarPDefenseRecord = guildWarManager.curGuildWarGTGRecord.GetGuildWarPDefenseRecord(enemyId);
        guildWarPDefenseRecord.recordList.Clear();
        short count;
        readBytes.ReadInt16(out count);
        // Each entry is one fight: a result byte, the enemy ships, then the own team's name and
        // ships. Unlike the list handlers, this count is not paged.
        for (int i = 0; i < count; i++)
        {
            GuildWarPTPRecord guildWarPTPRecord = new GuildWarPTPRecord();
            guildWarPTPRecord.enemyTeam = new GuildWarTeam();
            guildWarPTPRecord.enemyTeam.id = enemyId;
            guildWarPTPRecord.enemyTeam.name = enemyName;
            byte isSuccess;
            readBytes.ReadByte(out isSuccess);
            guildWarPTPRecord.isWin = isSuccess;
            byte enemyCount;
            readBytes.ReadByte(out enemyCount);
            guildWarPTPRecord.enemyTeam.shipList.Clear();
            for (int j = 0; j < enemyCount; j++)
            {
                short infoId;
                readBytes.ReadInt16(out infoId);
                int hp1;
                int hp2;
                int hpVolume;
                int fPower;
                // The per-ship wire order is fight power, hp capacity, first hp, second hp. The
                // sequence of reads, not the order of the variable declarations, matches the
                // stream.
                readBytes.ReadInt32(out fPower);
                readBytes.ReadInt32(out hpVolume);
                readBytes.ReadInt32(out hp1);
                readBytes.ReadInt32(out hp2);
                GuildWarShip guildWarShip = new GuildWarShip();
                guildWarShip.infoId = infoId;
                guildWarShip.hpVolume = hpVolume;
                guildWarShip.hp = hp1;
                guildWarShip.hp2 = hp2;
                guildWarShip.mFightPower = fPower;
                guildWarShip.index = j;
                guildWarPTPRecord.enemyTeam.shipList.Add(guildWarShip);
            }
            string myName;
            readBytes.ReadStringByInt16(out myName);
            byte myCount;
            readBytes.ReadByte(out myCount);
            guildWarPTPRecord.myTeam = new GuildWarTeam();
            guildWarPTPRecord.myTeam.name = myName;
            guildWarPTPRecord.myTeam.shipList.Clear();
            // Own ships use the same per-ship layout as the enemy ships above.
            for (int j = 0; j < myCount; j++)
            {
                short infoId;
                readBytes.ReadInt16(out infoId);
                int hp1;
                int hp2;
                int hpVolume;
                int fPower;
                readBytes.ReadInt32(out fPower);
                readBytes.ReadInt32(out hpVolume);
                readBytes.ReadInt32(out hp1);
                readBytes.ReadInt32(out hp2);
                GuildWarShip guildWarShip = new GuildWarShip();
                guildWarShip.infoId = infoId;
                guildWarShip.hpVolume = hpVolume;
                guildWarShip.hp = hp1;
                guildWarShip.hp2 = hp2;
                guildWarShip.mFightPower = fPower;
                guildWarShip.index = j;
                guildWarPTPRecord.myTeam.shipList.Add(guildWarShip);
            }
            guildWarPDefenseRecord.recordList.Add(guildWarPTPRecord);
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// 排行排行申请
    /// </summary>
    public void ApplyGuildPlayerRank(Int16 page)
    {
        ByteBuffer data = new ByteBuffer();
        data.WriteInt16(page);
        NetMsg.SendMsg(6327, data, true);
    }

    /// <summary>
    /// 排行排行回复
    /// </summary>
    public void OnApplyGuildPlayerRank(ByteBuffer readBytes)
    {
        guildWarManager.guildPlayerRankList.Clear();
        short count;
        readBytes.ReadInt16(out count);
        guildWarManager.playerRankCount = count;
        short page;
        readBytes.ReadInt16(out page);
        // Five entries per page, and rank is the absolute position, so entries on page 1 get ranks
        // 6 to 10.
        int startIndex = page * 5;
        for (int i = startIndex; i < Math.Min(startIndex + 5, count); i++)
        {
            GuildPlayer guildPlayer = new GuildPlayer();
            readBytes.ReadStringByInt16(out guildPlayer.guildName);
            readBytes.ReadInt32(out guildPlayer.id);
            readBytes.ReadStringByInt16(out guildPlayer.Name);
            byte level;
            readBytes.ReadByte(out level);
            guildPlayer.Level = level;
            byte icon;
            readBytes.ReadByte(out icon);
            guildPlayer.iconIndex = icon;
            byte unionLeader;
            // The unionLeader byte is read only so the damage field that follows is read from the
            // right position.
            readBytes.ReadByte(out unionLeader);
            readBytes.ReadInt32(out guildPlayer.damage);
            guildPlayer.rank = i + 1;
            guildWarManager.guildPlayerRankList.Add(guildPlayer);
        }

        // The player's own entry is built from local player data. Only rank and damage come from
        // the reply, where the zero-based selfIndex becomes a one-based rank (0 gives 1, and -1
        // gives 0).
        guildWarManager.selfRankGuildPlayer = new GuildPlayer();
        guildWarManager.selfRankGuildPlayer.id = (int)selfPlayer.id;
        guildWarManager.selfRankGuildPlayer.iconIndex = selfPlayer.iconId;
        guildWarManager.selfRankGuildPlayer.Name = selfPlayer.name;
        guildWarManager.selfRankGuildPlayer.Level = selfPlayer.level;
        guildWarManager.selfRankGuildPlayer.guildName = selfPlayer.unionName;
        int selfIndex;
        readBytes.ReadInt32(out selfIndex);
        guildWarManager.selfRankGuildPlayer.rank = selfIndex + 1;
        readBytes.ReadInt32(out guildWarManager.selfRankGuildPlayer.damage);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// 排行公会排行申请
    /// </summary>
    public void ApplyGuildRank(Int16 page)
    {
        ByteBuffer data = new ByteBuffer();
        data.WriteInt16((short)page);
        NetMsg.SendMsg(6329, data, true);
    }

    /// <summary>
    /// 排行公会排行回复
    /// </summary>
    public void OnApplyGuildRank(ByteBuffer readBytes)
    {
        guildWarManager.guildRankList.Clear();
        short count;
        readBytes.ReadInt16(out count);
        guildWarManager.guildRankCount = count;
        short page;
        readBytes.ReadInt16(out page);
        // Uses the same five-per-page window as the player ranking, numbered from startIndex + 1.
        int startIndex = page * 5;
        for (int i = startIndex; i < Math.Min(startIndex + 5, count); i++)
        {
            Guild guild = new Guild();
            readBytes.ReadInt32(out guild.id);
            readBytes.ReadStringByInt16(out guild.Name);
            byte guildLevel;
            readBytes.ReadByte(out guildLevel);
            guild.Level = guildLevel;
            readBytes.ReadInt32(out guild.score);
            guild.Rank = i + 1;
            guildWarManager.guildRankList.Add(guild);
        }

        // The guild's id and name come from guildController.MyGuild, which is dereferenced here,
        // so it must be set. Rank and score come from the reply.
        guildWarManager.selfRankGuild = new Guild();
        guildWarManager.selfRankGuild.id = guildController.MyGuild.id;
        guildWarManager.selfRankGuild.Name = guildController.MyGuild.Name;
        int selfIndex;
        readBytes.ReadInt32(out selfIndex);
        guildWarManager.selfRankGuild.Rank = selfIndex + 1;
        readBytes.ReadInt32(out guildWarManager.selfRankGuild.score);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// Like guildController, these three properties are resolved from the current player on every
    /// access.
    /// </summary>
    WarshipController warshipController
    {
        get { return (WarshipController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP); }
    }

    BattleController battleController
    {
        get { return (BattleController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE); }
    }

    Player selfPlayer
    {
        get { return GameManager.GetInstance().GetPlayer(); }
    }
}
