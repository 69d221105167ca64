/*
 * Client side of the cross-nation union war protocol. Each Apply method writes a request with
 * NetMsg.SendMsg. ProcessMessage routes the matching reply id to a handler that reads the
 * ByteBuffer in fixed field order. Handlers write directly into the CrossNationUnionWarController,
 * and some also into Player, ShopController or RankController, then most call RefrushCurrentPanel.
 * Fights take two steps: an attack, capture or plunder request returns enemy ships built by
 * ReadEnemyShips, and the matching result request writes ships back through WriteResult; all three
 * results return through OnApplyFightResult.
 */
using System.Collections.Generic;
using Util;
using GameClientNet;

/// <summary>
/// 跨国联盟战协议 8101..8136
/// </summary>
public class CrossNationUnionWarAction : IAction
{
    static CrossNationUnionWarAction instance;

    CrossNationUnionWarController controller
    {
        // Fetched from the player on every access, never cached.
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CrossNationUnionWar) as CrossNationUnionWarController; }
    }

    public static CrossNationUnionWarAction GetInstance()
    {
        if (instance == null)
        {
            instance = new CrossNationUnionWarAction();
        }
        return instance;
    }

    public void ProcessMessage(ushort msgId, ByteBuffer readBytes)
    {
        switch (msgId)
        {
            // Only the listed reply ids are handled; any other id is ignored.
            case 8102: OnApplyWarState(readBytes); break;
            case 8104: OnApplyCrossNationUnionWarData(readBytes); break;
            case 8106: OnApplyCrossNationMission(readBytes); break;
            case 8108: OnApplyClaimMissionReward(readBytes); break;
            case 8110: OnApplyCrossNationStore(readBytes); break;
            // The 8112 reply body is not read; it only triggers a fresh store request.
            case 8112: ApplyCrossNationStore(); break;
            case 8114: OnApplyCrossNationUnionRank(readBytes); break;
            case 8116: OnApplyCheckUnionDetail(readBytes); break;
            case 8118: OnApplyAttackUnionPlayer(readBytes); break;
            // Attack, capture and plunder results share one reply layout and one handler.
            case 8120:
            case 8122:
            case 8124: OnApplyFightResult(readBytes); break;
            case 8126: OnApplyCheckPlunderConsume(readBytes); break;
            case 8128: OnApplyCheckIslandDefenderDetail(readBytes); break;
            case 8130: OnApplyAvoidWar(readBytes); break;
            case 8132: OnApplyCaptureIsland(readBytes); break;
            case 8134: OnApplyPlunderUnionPlayer(readBytes); break;
        }
    }

    /// <summary>
    /// Writes the id as a string with an Int16 length prefix; every request here that starts with a
    /// union or player id begins this way.
    /// </summary>
    ByteBuffer IdBuffer(string id)
    {
        ByteBuffer bb = new ByteBuffer();
        bb.WriteStringByInt16(id);
        return bb;
    }

    /// <summary>
    /// 本联盟的参战状态 8101
    /// </summary>
    public void ApplyWarState()
    {
        NetMsg.SendMsg(8101, null, true);
    }

    //参战状态，商店开启
    void OnApplyWarState(ByteBuffer readBytes)
    {
        byte state;
        // The state byte must be read before storeSign; it is then cast to the controller's
        // WarState.
        readBytes.ReadByte(out state);
        readBytes.ReadByte(out controller.storeSign);
        controller.warState = (CrossNationUnionWarController.WarState)state;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// 战场数据 8103
    /// </summary>
    public void ApplyCrossNationUnionWarData()
    {
        NetMsg.SendMsg(8103, null, true);
    }

    //石油产量，加成产量，联盟石油，保护时间；联盟：数量，[id，名字，国家，岛：数量，[占领联盟id，占领联盟名，岛id，等级]]；规避：数量，[序号，小时，钻石]
    void OnApplyCrossNationUnionWarData(ByteBuffer readBytes)
    {
        CrossNationUnionWarController c = controller;
        int protectTime;
        byte unionCount;
        // Field order matters: base output, bonus output, union oil (stored on Player), then
        // protection seconds.
        readBytes.ReadInt32(out c.oilOutput);
        readBytes.ReadInt32(out c.oilPlusOutput);
        readBytes.ReadInt32(out GameManager.GetInstance().GetPlayer().unionOil);
        readBytes.ReadInt32(out protectTime);
        // The protection seconds are passed to the controller's timer as a double.
        c.protectTime.currentTimeByDouble = protectTime;
        readBytes.ReadByte(out unionCount);
        // The union list is rebuilt from scratch on every reply.
        c.crossNationUnionIslandsList.Clear();
        for (int i = 0; i < unionCount; i++)
        {
            CrossNationUnionIslands union = new CrossNationUnionIslands();
            byte islandCount;
            readBytes.ReadStringByInt16(out union.unionId);
            readBytes.ReadStringByInt16(out union.unionName);
            readBytes.ReadByte(out union.nationId);
            readBytes.ReadByte(out islandCount);
            for (int j = 0; j < islandCount; j++)
            {
                CrossNationIsland island = new CrossNationIsland();
                readBytes.ReadStringByInt16(out island.unionId);
                readBytes.ReadStringByInt16(out island.unionName);
                readBytes.ReadByte(out island.islandId);
                readBytes.ReadByte(out island.level);
                // Islands are added directly to the live list behind GetCrossNationIslandList.
                union.GetCrossNationIslandList().Add(island);
            }
            CrossNationUnionIslands old = c.GetCrossNationUnionIslands(union.unionId);
            if (old != null)
            {
                union.playerList = old.playerList;
            }
            c.crossNationUnionIslandsList.Add(union);
        }
        byte avoidCount;
        readBytes.ReadByte(out avoidCount);
        List<AvoidWarData> avoidList = new List<AvoidWarData>();
        for (int i = 0; i < avoidCount; i++)
        {
            AvoidWarData data = new AvoidWarData();
            readBytes.ReadByte(out data.index);
            readBytes.ReadByte(out data.avoidWarHour);
            readBytes.ReadUInt16(out data.costDiamond);
            avoidList.Add(data);
        }
        // Avoid-war options are collected into a new list and handed over whole.
        c.SetAvoidWarDataList(avoidList);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// 历练任务 8105
    /// </summary>
    public void ApplyCrossNationMission()
    {
        NetMsg.SendMsg(8105, null, true);
    }

    //数量，[任务id，进度，状态]
    void OnApplyCrossNationMission(ByteBuffer readBytes)
    {
        byte count;
        readBytes.ReadByte(out count);
        // The mission list is replaced entirely by the reply contents.
        controller.missionList.Clear();
        for (int i = 0; i < count; i++)
        {
            CrossNationUnionWarMission mission = new CrossNationUnionWarMission();
            readBytes.ReadInt32(out mission.infoId);
            readBytes.ReadInt32(out mission.progressNum);
            readBytes.ReadByte(out mission.sign);
            controller.missionList.Add(mission);
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// 领取任务奖励 8107
    /// </summary>
    public void ApplyClaimMissionReward(int missionId)
    {
        ByteBuffer bb = new ByteBuffer();
        bb.WriteInt32(missionId);
        NetMsg.SendMsg(8107, bb, true);
    }

    void OnApplyClaimMissionReward(ByteBuffer readBytes)
    {
        int missionId;
        readBytes.ReadInt32(out missionId);
        // Only the mission id comes back; the controller applies the claim.
        controller.OnApplyClaimMissionReward(missionId);
    }

    /// <summary>
    /// 联盟商店 8109
    /// </summary>
    public void ApplyCrossNationStore()
    {
        NetMsg.SendMsg(8109, null, true);
    }

    //数量，[位置，奖励类型，物品id，数量，联盟石油价格，剩余购买次数]
    void OnApplyCrossNationStore(ByteBuffer readBytes)
    {
        byte count;
        readBytes.ReadByte(out count);
        // Writes into the shop controller's shared wares list and replaces whatever shop it held
        // before.
        List<ShopWares> list = (GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Shop) as ShopController).shopWaresList;
        list.Clear();
        for (int i = 0; i < count; i++)
        {
            ShopWares wares = new ShopWares();
            byte pos, buyLimit;
            readBytes.ReadByte(out pos);
            readBytes.ReadByte(out wares.rewardType);
            readBytes.ReadUInt16(out wares.rewardId);
            readBytes.ReadInt32(out wares.waresCount);
            readBytes.ReadInt32(out wares.needCurrency.restAmount);
            readBytes.ReadByte(out buyLimit);
            // Position and buy limit are read as bytes and assigned afterwards; the id mirrors the
            // reward id, and every price is in union oil.
            wares.positionIndex = pos;
            wares.id = wares.rewardId;
            wares.buyLimit = buyLimit;
            wares.needCurrency.type = Currency.CURRENCY_TYPE.UNION_OIL;
            list.Add(wares);
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// 购买联盟商店物品 8111：位置，物品id（回复8112后再请求商店）
    /// </summary>
    public void ApplyBuyStoreGood(int positionIndex, int goodsId)
    {
        ByteBuffer bb = new ByteBuffer();
        // The position is narrowed to a byte, so values above 255 wrap.
        bb.WriteByte((byte)positionIndex);
        bb.WriteInt32(goodsId);
        NetMsg.SendMsg(8111, bb, true);
    }

    /// <summary>
    /// 排行 8113：类型（1联盟 0个人），起始，数量
    /// </summary>
    public void ApplyCrossNationUnionRank(byte rankType, int startIndex, int count)
    {
        ByteBuffer bb = new ByteBuffer();
        bb.WriteByte(rankType);
        bb.WriteInt32(startIndex);
        // The count is narrowed to a byte; for example, 300 would be sent as 44.
        bb.WriteByte((byte)count);
        NetMsg.SendMsg(8113, bb, true);
    }

    //类型，总数，数量，[名次，联盟名，头像，玩家名，数值]；自己的名次与数值
    void OnApplyCrossNationUnionRank(ByteBuffer readBytes)
    {
        byte rankType;
        int total;
        byte count;
        readBytes.ReadByte(out rankType);
        readBytes.ReadInt32(out total);
        readBytes.ReadByte(out count);
        List<CrossNationIslandRankData> list = new List<CrossNationIslandRankData>();
        for (int i = 0; i < count; i++)
        {
            CrossNationIslandRankData data = new CrossNationIslandRankData();
            readBytes.ReadInt32(out data.rank);
            readBytes.ReadStringByInt16(out data.unionName);
            readBytes.ReadByte(out data.playerIconId);
            readBytes.ReadStringByInt16(out data.playerName);
            readBytes.ReadInt32(out data.value);
            list.Add(data);
        }
        // The player's own rank and value follow the list, so they must be read after it.
        readBytes.ReadInt32(out controller.selfIslandRankData.rank);
        readBytes.ReadInt32(out controller.selfIslandRankData.value);
        // The controller receives the page, its rank type and the server's total.
        controller.OnApplyCrossNationUnionRank(list, rankType, total);
    }

    /// <summary>
    /// 联盟成员 8115
    /// </summary>
    public void ApplyCheckUnionDetail(string unionId)
    {
        NetMsg.SendMsg(8115, IdBuffer(unionId), true);
    }

    //联盟id，数量，[联盟id，玩家id，名字，联盟名，国家，职位，npc，战力，血量万分比，保护，死亡]
    void OnApplyCheckUnionDetail(ByteBuffer readBytes)
    {
        string unionId;
        byte count;
        readBytes.ReadStringByInt16(out unionId);
        readBytes.ReadByte(out count);
        List<CrossNationUnionPlayer> list = new List<CrossNationUnionPlayer>();
        for (int i = 0; i < count; i++)
        {
            list.Add(ReadUnionPlayer(readBytes));
        }
        // The members go to the union whose id the reply names; if the controller has no such
        // union, the list is dropped.
        CrossNationUnionIslands union = controller.GetCrossNationUnionIslands(unionId);
        if (union != null)
        {
            union.playerList = list;
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// Reads one member in fixed field order. Both the member list reply (8116) and the capture
    /// reply (8132) use it, so both layouts must stay the same.
    /// </summary>
    CrossNationUnionPlayer ReadUnionPlayer(ByteBuffer readBytes)
    {
        CrossNationUnionPlayer player = new CrossNationUnionPlayer();
        readBytes.ReadStringByInt16(out player.playerUnionId);
        readBytes.ReadStringByInt16(out player.playerId);
        readBytes.ReadStringByInt16(out player.playerName);
        readBytes.ReadStringByInt16(out player.playerUnionName);
        readBytes.ReadByte(out player.playerNationId);
        readBytes.ReadByte(out player.playerUnionDuty);
        readBytes.ReadByte(out player.npcSign);
        readBytes.ReadInt32(out player.fightPower);
        readBytes.ReadInt32(out player.hpPercent);
        readBytes.ReadByte(out player.protectSign);
        readBytes.ReadByte(out player.deadSign);
        return player;
    }

    /// <summary>
    /// 攻打玩家 8117
    /// </summary>
    public void ApplyAttackUnionPlayer(string playerId)
    {
        NetMsg.SendMsg(8117, IdBuffer(playerId), true);
    }

    void OnApplyAttackUnionPlayer(ByteBuffer readBytes)
    {
        List<int> hpList = new List<int>();
        List<AbsWarship> ships = ReadEnemyShips(readBytes, hpList);
        controller.OnApplyAttackUnionPlayer(ships, hpList);
    }

    //数量，[舰船id，血量万分比]
    List<AbsWarship> ReadEnemyShips(ByteBuffer readBytes, List<int> hpList)
    {
        WarshipController warshipController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController;
        OfficerHandler captainController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Officer) as OfficerHandler;
        byte count;
        readBytes.ReadByte(out count);
        List<AbsWarship> ships = new List<AbsWarship>();
        for (int i = 0; i < count; i++)
        {
            ushort shipId;
            int hp;
            readBytes.ReadUInt16(out shipId);
            readBytes.ReadInt32(out hp);
            // Ships are built from their ids alone with null extra arguments, then get default
            // units and, when one exists for the ship info, a captain.
            AbsWarship ship = warshipController.NewWarShip(shipId, null, null);
            ship.GetUnitCollection().InitDefaultUnit();
            Officer officer = captainController.NewOfficerByInfo(ship.warshipInfo);
            if (officer != null)
            {
                ship.SetCaptain(officer);
            }
            ships.Add(ship);
            // hpList runs parallel to the returned ships: index i holds the ten-thousandths hp of
            // ship i.
            hpList.Add(hp);
        }
        return ships;
    }

    //战斗结果：目标，双方剩余总血量，敌舰剩余血量万分比
    void WriteResult(ByteBuffer bb, int selfHp, int enemyHp, List<AbsWarship> enemyShips, List<int> hpPercentList)
    {
        bb.WriteInt32(selfHp);
        bb.WriteInt32(enemyHp);
        // The count comes from hpPercentList, so enemyShips needs at least as many entries; a null
        // ship is sent with id 0.
        bb.WriteByte((byte)hpPercentList.Count);
        for (int i = 0; i < hpPercentList.Count; i++)
        {
            // Ids are written as UInt16, the same width ReadEnemyShips reads them with.
            bb.WriteUInt16((ushort)(enemyShips[i] != null ? enemyShips[i].id : 0));
            bb.WriteInt32(hpPercentList[i]);
        }
    }

    /// <summary>
    /// 攻打玩家结果 8119
    /// </summary>
    public void ApplyAttackUnionPlayerResult(string playerId, int selfHp, int enemyHp, List<AbsWarship> enemyShips, List<int> hpPercentList)
    {
        // Layout: the player id string, then the WriteResult block.
        ByteBuffer bb = IdBuffer(playerId);
        WriteResult(bb, selfHp, enemyHp, enemyShips, hpPercentList);
        NetMsg.SendMsg(8119, bb, true);
    }

    /// <summary>
    /// 攻占岛屿结果 8121
    /// </summary>
    public void ApplyCaptureFightResult(string unionId, byte islandId, int selfHp, int enemyHp, List<AbsWarship> enemyShips, List<int> hpPercentList)
    {
        ByteBuffer bb = IdBuffer(unionId);
        // The island id sits between the union id and the result block.
        bb.WriteByte(islandId);
        WriteResult(bb, selfHp, enemyHp, enemyShips, hpPercentList);
        NetMsg.SendMsg(8121, bb, true);
    }

    /// <summary>
    /// 掠夺玩家结果 8123
    /// </summary>
    public void ApplyPlunderUnionPlayerResult(string playerId, int selfHp, int enemyHp, List<AbsWarship> enemyShips, List<int> hpPercentList)
    {
        ByteBuffer bb = IdBuffer(playerId);
        WriteResult(bb, selfHp, enemyHp, enemyShips, hpPercentList);
        NetMsg.SendMsg(8123, bb, true);
    }

    //胜负，掠夺石油，联盟石油，战争是否结束
    void OnApplyFightResult(ByteBuffer readBytes)
    {
        byte isWin;
        byte warEnd;
        readBytes.ReadByte(out isWin);
        // Plundered oil goes to the controller and union oil goes to Player.
        readBytes.ReadInt32(out controller.plunderUnionOil);
        readBytes.ReadInt32(out GameManager.GetInstance().GetPlayer().unionOil);
        readBytes.ReadByte(out warEnd);
        controller.isPlayerWin = isWin == 1;
        // The war-end flag is static on the controller, not per instance.
        CrossNationUnionWarController.isWarEnd = warEnd == 1;
        // Every result, whatever fight it came from, opens the battle report panel.
        PanelManager.GetInstance().ShowPanel(Config.CrossNationWarBattleReportPanel, false, true);
    }

    /// <summary>
    /// 掠夺消耗 8125
    /// </summary>
    public void ApplyCheckPlunderConsume(string playerId)
    {
        NetMsg.SendMsg(8125, IdBuffer(playerId), true);
    }

    //可掠夺石油，奖励石油，消耗：数量，[货币类型，数量]
    void OnApplyCheckPlunderConsume(ByteBuffer readBytes)
    {
        byte count;
        // These values and the cost list feed the plunder overlay of CrossNationIslandDetailPanel.
        readBytes.ReadInt32(out controller.mayPlunderOil);
        readBytes.ReadInt32(out controller.mayRewardPlunderOil);
        readBytes.ReadByte(out count);
        controller.plunderConsumeList.Clear();
        for (int i = 0; i < count; i++)
        {
            Currency currency = new Currency();
            byte type;
            readBytes.ReadByte(out type);
            readBytes.ReadInt32(out currency.restAmount);
            // Each currency type arrives as a byte and is cast to CURRENCY_TYPE.
            currency.type = (Currency.CURRENCY_TYPE)type;
            controller.plunderConsumeList.Add(currency);
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// 防守玩家舰队 8127
    /// </summary>
    public void ApplyCheckIslandDefenderDetail(string playerId)
    {
        NetMsg.SendMsg(8127, IdBuffer(playerId), true);
    }

    //战舰：数量，[舰船id，血量万分比]；勋章：数量，[勋章id]
    void OnApplyCheckIslandDefenderDetail(ByteBuffer readBytes)
    {
        CrossNationUnionWarController c = controller;
        RankController rankController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Rank) as RankController;
        List<int> hpList = new List<int>();
        // The defender's ships replace selectPlayerShipList, which the detail panel lists by name.
        c.selectPlayerShipList = ReadEnemyShips(readBytes, hpList);
        rankController.CombatList.Clear();
        foreach (AbsWarship ship in c.selectPlayerShipList)
        {
            // RankController.CombatList is rebuilt with one fight power per ship, in ship order.
            rankController.CombatList.Add(ship.GetFightPower());
        }
        byte medalCount;
        readBytes.ReadByte(out medalCount);
        c.selectPlayerMedalList.Clear();
        for (int i = 0; i < medalCount; i++)
        {
            ushort medalId;
            readBytes.ReadUInt16(out medalId);
            // Every medal id is read so the buffer stays in step, but ids with no MedalInfo are
            // skipped, so the list can be shorter than medalCount.
            MedalInfo info = MedalPool.GetMedalInfo(medalId);
            if (info != null)
            {
                c.selectPlayerMedalList.Add(info);
            }
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// 购买规避 8129
    /// </summary>
    public void ApplyAvoidWar(byte index)
    {
        ByteBuffer bb = new ByteBuffer();
        // A single byte picks the avoid-war option.
        bb.WriteByte(index);
        NetMsg.SendMsg(8129, bb, true);
    }

    //保护剩余秒数
    void OnApplyAvoidWar(ByteBuffer readBytes)
    {
        int protectTime;
        readBytes.ReadInt32(out protectTime);
        // The reply carries only the new protection seconds.
        controller.protectTime.currentTimeByDouble = protectTime;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// 攻占岛屿 8131：联盟id，岛id
    /// </summary>
    public void ApplyCaptureIsland(string unionId, byte islandId)
    {
        ByteBuffer bb = IdBuffer(unionId);
        bb.WriteByte(islandId);
        NetMsg.SendMsg(8131, bb, true);
    }

    //防守玩家，敌舰，npc标志
    void OnApplyCaptureIsland(ByteBuffer readBytes)
    {
        // The defending player comes first and becomes selectUnionPlayer, which the detail panel's
        // OnConfirmPlunder later uses; the ships follow, then the npc flag.
        controller.selectUnionPlayer = ReadUnionPlayer(readBytes);
        List<int> hpList = new List<int>();
        List<AbsWarship> ships = ReadEnemyShips(readBytes, hpList);
        byte npcSign;
        readBytes.ReadByte(out npcSign);
        controller.OnApplyCaptureIsland(ships, hpList, npcSign);
    }

    /// <summary>
    /// 掠夺玩家 8133
    /// </summary>
    public void ApplyPlunderUnionPlayer(string playerId)
    {
        NetMsg.SendMsg(8133, IdBuffer(playerId), true);
    }

    void OnApplyPlunderUnionPlayer(ByteBuffer readBytes)
    {
        List<int> hpList = new List<int>();
        List<AbsWarship> ships = ReadEnemyShips(readBytes, hpList);
        // The enemy ships and their parallel hp list go to the controller.
        controller.OnApplyPlunderUnionPlayer(ships, hpList);
    }
}
