/*
 * Encodes the climbing tower requests (odd ids 5501 to 5523) and decodes their replies (even ids)
 * for two towers, writing results into the ClimbingController handler. Most requests start from
 * TowerBuffer, a buffer with the tower byte first, and then append their arguments. ProcessMessage
 * routes each reply to a reader that must consume fields in the exact order the server writes
 * them. Several replies share readers: 5506 and 5508 both carry the self-ship list, and 5520
 * reuses the full tower data layout. Readers either store data on the controller and refresh the
 * current panel, or hand lists to controller callbacks that start a battle or show a panel.
 */
using System.Collections.Generic;
using Util;
using GameClientNet;

/// <summary>
/// 爬塔协议 5501..5524
/// </summary>
public class ClimbingAction : IAction
{
    static ClimbingAction instance;

    ClimbingController climbingController
    {
        // The controller is resolved on every access, so it always refers to the current player's
        // handler.
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CLIMBING_TOWER) as ClimbingController; }
    }

    public static ClimbingAction GetInstance()
    {
        if (instance == null)
        {
            instance = new ClimbingAction();
        }
        return instance;
    }

    public void ProcessMessage(ushort msgId, ByteBuffer readBytes)
    {
        // Ids not listed here fall through the switch and are ignored without any log.
        switch (msgId)
        {
            case 5502: OnApplyClimbingData(readBytes); break;
            case 5504: OnApplyClimbingEnemy(readBytes); break;
            case 5506:
            case 5508: OnApplySelfClimbingShip(readBytes); break;
            case 5510: OnApplyFight(readBytes); break;
            // 5512 is the normal end-of-fight reply and 5514 is the skip reply. They share one
            // layout and differ only in the follow-up chosen by the flag.
            case 5512: OnApplyEndFight(readBytes, false); break;
            case 5514: OnApplyEndFight(readBytes, true); break;
            case 5516: OnApplyChampionInfo(readBytes); break;
            case 5518: OnApplyRecruitChampion(readBytes); break;
            case 5520: OnApplyCheckBuffItem(readBytes); break;
            case 5522: OnApplyRanking(readBytes, false); break;
            case 5524: OnApplyRanking(readBytes, true); break;
        }
    }

    /// <summary>
    /// Every tower-scoped request begins with this byte. ClimbingController passes checkTower here,
    /// 1 for ally and 2 for axis.
    /// </summary>
    ByteBuffer TowerBuffer(byte tower)
    {
        ByteBuffer bb = new ByteBuffer();
        bb.WriteByte(tower);
        return bb;
    }

    /// <summary>
    /// 两座塔的数据 5501
    /// </summary>
    public void ApplyClimbingData()
    {
        NetMsg.SendMsg(5501, null, true);
    }

    //每座塔：类型，是否开启，剩余次数，通关数，总星，当前星，冠军名，冠军头像，已援助，通关标志，5项加成；然后福将与奖励
    void OnApplyClimbingData(ByteBuffer readBytes)
    {
        // The reply always holds exactly two tower blocks, and each identifies itself by its type
        // byte. Type 2 fills the axis data; any other value fills the ally data.
        for (int i = 0; i < 2; i++)
        {
            byte type;
            readBytes.ReadByte(out type);
            // Values are written into the controller's existing ClimbingData objects rather than
            // new ones, so any holder of those objects sees the update.
            ClimbingData data = type == 2 ? climbingController.GetAxisClimbingData() : climbingController.GetAllyClimbingData();
            byte isOpen;
            byte surplusCount;
            short clearStageNum;
            byte iconId;
            readBytes.ReadByte(out isOpen);
            readBytes.ReadByte(out surplusCount);
            readBytes.ReadInt16(out clearStageNum);
            // These reads follow the wire order exactly. Moving any read shifts every later field
            // in the message.
            readBytes.ReadInt32(out data.gotStar);
            readBytes.ReadInt32(out data.currentStars);
            readBytes.ReadStringByInt16(out data.championName);
            readBytes.ReadByte(out iconId);
            readBytes.ReadByte(out data.alreadyHelp);
            readBytes.ReadByte(out data.endFlag);
            data.IsOpen = isOpen == 1;
            data.surplusCount = surplusCount;
            data.clearStageNum = clearStageNum;
            data.championIconId = iconId;
            int atk, hp, hit, crit, resistCrit;
            readBytes.ReadInt32(out atk);
            readBytes.ReadInt32(out hp);
            readBytes.ReadInt32(out hit);
            readBytes.ReadInt32(out crit);
            readBytes.ReadInt32(out resistCrit);
            // The five bonus values arrive in this order and are stored as the tower's property
            // percents: atk, hp, hit, crit, resistCrit.
            data.fightPropertyTable.atkPercent = atk;
            data.fightPropertyTable.hpVolumePercent = hp;
            data.fightPropertyTable.hitPercent = hit;
            data.fightPropertyTable.critPercent = crit;
            data.fightPropertyTable.resistCritPercent = resistCrit;
        }
        // The buff and reward section follows both tower blocks and appears once for the whole
        // message.
        ReadReward(readBytes);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    //福将：数量，[花费星星，属性，万分比]；奖励：数量，[类型，id，数量]
    void ReadReward(ByteBuffer readBytes)
    {
        byte buffCount;
        readBytes.ReadByte(out buffCount);
        List<ClimbingBuffInfo> buffList = new List<ClimbingBuffInfo>();
        for (int i = 0; i < buffCount; i++)
        {
            ClimbingBuffInfo info = new ClimbingBuffInfo();
            // The index is the entry's 1-based list position, so the third entry gets 3.
            // ClimbingController.ApplyCheckBuffItem sends this same value back to the server.
            info.index = i + 1;
            readBytes.ReadInt32(out info.costStar);
            readBytes.ReadByte(out info.propertyType);
            readBytes.ReadInt32(out info.value);
            buffList.Add(info);
        }
        // The reward list is read after the buffs, with its own count byte. SetReward raises
        // isRewardBuff or isBalanceReward when the matching list is non-empty.
        climbingController.SetReward(buffList, ReadRewardList(readBytes));
    }

    List<RewardData> ReadRewardList(ByteBuffer readBytes)
    {
        byte count;
        readBytes.ReadByte(out count);
        List<RewardData> list = new List<RewardData>();
        for (int i = 0; i < count; i++)
        {
            RewardData data = new RewardData();
            readBytes.ReadByte(out data.rewardType);
            // Each reward is 7 bytes: type byte, UInt16 id, Int32 count.
            readBytes.ReadUInt16(out data.rewardId);
            readBytes.ReadInt32(out data.rewardCount);
            list.Add(data);
        }
        return list;
    }

    /// <summary>
    /// 可挑战的敌人 5503
    /// </summary>
    public void ApplyClimbingEnemy(byte tower)
    {
        NetMsg.SendMsg(5503, TowerBuffer(tower), true);
    }

    void OnApplyClimbingEnemy(ByteBuffer readBytes)
    {
        byte count;
        readBytes.ReadByte(out count);
        List<ClimbingEnemyData> list = new List<ClimbingEnemyData>();
        for (int i = 0; i < count; i++)
        {
            ClimbingEnemyData data = new ClimbingEnemyData();
            byte avatarId;
            byte countryId;
            // Each enemy entry is 8 bytes: fightGroup, selfShipLimit, enemyShipLimit, dropItemId
            // (UInt16), CanJumpFight, avatarId and countryId.
            readBytes.ReadByte(out data.enemyInfo.fightGroup);
            readBytes.ReadByte(out data.selfShipLimit);
            readBytes.ReadByte(out data.enemyShipLimit);
            readBytes.ReadUInt16(out data.dropItemId);
            readBytes.ReadByte(out data.CanJumpFight);
            readBytes.ReadByte(out avatarId);
            readBytes.ReadByte(out countryId);
            data.enemyInfo.avatarId = avatarId;
            data.enemyInfo.countryId = countryId;
            list.Add(data);
        }
        climbingController.OnApplyClimbingEnemy(list);
    }

    /// <summary>
    /// 自己的出战战舰 5505
    /// </summary>
    public void ApplySelfClimbingShip(byte tower)
    {
        NetMsg.SendMsg(5505, TowerBuffer(tower), true);
    }

    /// <summary>
    /// 保存出战战舰 5507
    /// </summary>
    public void ApplySaveSelfClimbingShips(byte tower, List<ushort> ids)
    {
        ByteBuffer bb = TowerBuffer(tower);
        // Layout: tower byte, then a count byte, then one UInt16 per ship id.
        bb.WriteByte((byte)ids.Count);
        foreach (ushort id in ids)
        {
            bb.WriteUInt16(id);
        }
        NetMsg.SendMsg(5507, bb, true);
    }

    //战舰：数量，[id]；福将战舰id，援助次数，福将战力
    void OnApplySelfClimbingShip(ByteBuffer readBytes)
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
        // After the ids comes a trailer: champion ship id (UInt16), help count (byte) and champion
        // power (Int32). The power is read straight into the controller field.
        ushort championShipId;
        byte canHelpCount;
        readBytes.ReadUInt16(out championShipId);
        readBytes.ReadByte(out canHelpCount);
        readBytes.ReadInt32(out climbingController.championFightPower);
        climbingController.championShipId = championShipId;
        climbingController.championCanHelpCount = canHelpCount;
        // The ids are applied only after championShipId and championCanHelpCount are set, because
        // SetSelfClimbingShipList uses those two fields to decide whether the champion ship is
        // created new or looked up.
        climbingController.SetSelfClimbingShipList(ids);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// 挑战 5509
    /// </summary>
    public void ApplyFight(byte tower, byte fightGroup)
    {
        ByteBuffer bb = TowerBuffer(tower);
        bb.WriteByte(fightGroup);
        NetMsg.SendMsg(5509, bb, true);
    }

    //敌舰：数量，[舰船id]
    void OnApplyFight(ByteBuffer readBytes)
    {
        WarshipController warshipController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController;
        OfficerHandler captainController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Officer) as OfficerHandler;
        byte count;
        readBytes.ReadByte(out count);
        List<AbsWarship> list = new List<AbsWarship>();
        for (int i = 0; i < count; i++)
        {
            ushort shipId;
            readBytes.ReadUInt16(out shipId);
            // Each enemy id becomes a freshly created ship with default units and, where the
            // officer handler returns one, a captain built from the ship's info.
            AbsWarship ship = warshipController.NewWarShip(shipId);
            ship.GetUnitCollection().InitDefaultUnit();
            Officer captain = captainController.NewOfficerByInfo(ship.warshipInfo);
            if (captain != null)
            {
                ship.SetCaptain(captain);
            }
            list.Add(ship);
        }
        // Buffs are refreshed on the finished enemy list before climbingController.OnApplyFight
        // starts the battle.
        WarshipController.RefreshSpellBuff(list, list);
        climbingController.OnApplyFight(list);
    }

    /// <summary>
    /// 战斗结束 5511：塔，胜负，星数，是否跳过
    /// </summary>
    public void ApplyEndFight(byte tower, bool isWin, byte stars, bool isJumpFight)
    {
        ByteBuffer bb = TowerBuffer(tower);
        // Booleans are sent as 1 or 0 bytes. The layout is tower, win, stars, jump.
        bb.WriteByte((byte)(isWin ? 1 : 0));
        bb.WriteByte(stars);
        bb.WriteByte((byte)(isJumpFight ? 1 : 0));
        NetMsg.SendMsg(5511, bb, true);
    }

    /// <summary>
    /// 跳过战斗（扫荡） 5513
    /// </summary>
    public void ApplyJumpFight(int tower, byte fightGroup)
    {
        // This uses the same layout as ApplyFight; only the message id differs.
        ByteBuffer bb = TowerBuffer((byte)tower);
        bb.WriteByte(fightGroup);
        NetMsg.SendMsg(5513, bb, true);
    }

    //胜负，星数，是否塔顶，然后福将与奖励，本次战斗奖励
    void OnApplyEndFight(ByteBuffer readBytes, bool isJump)
    {
        ClimbingFightResult result = new ClimbingFightResult();
        byte isWin;
        byte isTop;
        readBytes.ReadByte(out isWin);
        readBytes.ReadByte(out result.stars);
        readBytes.ReadByte(out isTop);
        result.isWin = isWin == 1;
        result.isTowerTop = isTop == 1;
        // The shared buff and reward section comes before this fight's own reward list, so
        // ReadReward must run before ReadRewardList.
        ReadReward(readBytes);
        result.rewardList = ReadRewardList(readBytes);
        // A skip reply does not open the balance panel. It stores the result and re-requests the
        // tower data and the enemy list. A normal reply goes to OnApplyEndFight, which opens the
        // panel.
        if (isJump)
        {
            climbingController.fightResult = result;
            ApplyClimbingData();
            climbingController.ApplyClimbingEnemy();
        }
        else
        {
            climbingController.OnApplyEndFight(result);
        }
    }

    /// <summary>
    /// 福将详情 5515
    /// </summary>
    public void ApplyChampionInfo(byte tower)
    {
        NetMsg.SendMsg(5515, TowerBuffer(tower), true);
    }

    void OnApplyChampionInfo(ByteBuffer readBytes)
    {
        ClimbingChampionInfo info = new ClimbingChampionInfo();
        ushort captainId;
        byte promotionLv, goldBox, silverBox, copperBox, goldKey, silverKey, copperKey, shipCount, sailorCount;
        // Header: captainId (UInt16), rank byte, promotion byte, stars Int32, gold Int32, then six
        // count bytes for boxes and keys, each in gold, silver, copper order.
        readBytes.ReadUInt16(out captainId);
        readBytes.ReadByte(out info.captainRankLv);
        readBytes.ReadByte(out promotionLv);
        readBytes.ReadInt32(out info.gotStarNum);
        readBytes.ReadInt32(out info.gotGoldNum);
        readBytes.ReadByte(out goldBox);
        readBytes.ReadByte(out silverBox);
        readBytes.ReadByte(out copperBox);
        readBytes.ReadByte(out goldKey);
        readBytes.ReadByte(out silverKey);
        readBytes.ReadByte(out copperKey);
        info.captainId = captainId;
        info.captainPromotionLv = promotionLv;
        info.goldBoxCount = goldBox;
        info.silverBoxCount = silverBox;
        info.copperBoxCount = copperBox;
        info.goldKeyCount = goldKey;
        info.silverKeyCount = silverKey;
        info.copperKeyCount = copperKey;
        WarshipController warshipController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController;
        // Ships arrive as (id, power) pairs. Both lists are appended together, so the power at
        // index i belongs to the ship at index i.
        readBytes.ReadByte(out shipCount);
        for (int i = 0; i < shipCount; i++)
        {
            ushort shipId;
            int fightPower;
            readBytes.ReadUInt16(out shipId);
            readBytes.ReadInt32(out fightPower);
            // Ships are created new from their ids, not taken from the player's own fleet.
            info.GetShipList().Add(warshipController.NewWarShip(shipId));
            info.GetFightPowerList().Add(fightPower);
        }
        readBytes.ReadByte(out sailorCount);
        for (int i = 0; i < sailorCount; i++)
        {
            ushort sailorId;
            readBytes.ReadUInt16(out sailorId);
            info.GetSailorIdList().Add(sailorId);
        }
        // Each reply replaces the whole info object.
        climbingController.climbingChampionInfo = info;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// 招募福将 5517：塔，酒的档次
    /// </summary>
    public void ApplyRecruitChampion(byte tower, byte drinkingIndex)
    {
        ByteBuffer bb = TowerBuffer(tower);
        bb.WriteByte(drinkingIndex);
        NetMsg.SendMsg(5517, bb, true);
    }

    //福将战舰id，援助次数，战力
    void OnApplyRecruitChampion(ByteBuffer readBytes)
    {
        ushort shipId;
        byte canHelpCount;
        readBytes.ReadUInt16(out shipId);
        readBytes.ReadByte(out canHelpCount);
        // This uses the same trailer layout as the self-ship reply, without the id list in front.
        readBytes.ReadInt32(out climbingController.championFightPower);
        climbingController.championShipId = shipId;
        climbingController.championCanHelpCount = canHelpCount;
        // After recruiting, the self-ship list is requested again so it reflects the new champion.
        climbingController.ApplySelfClimbingShip();
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// 选择福将加成 5519：塔，序号
    /// </summary>
    public void ApplyCheckBuffItem(byte tower, byte index)
    {
        ByteBuffer bb = TowerBuffer(tower);
        bb.WriteByte(index);
        NetMsg.SendMsg(5519, bb, true);
    }

    void OnApplyCheckBuffItem(ByteBuffer readBytes)
    {
        // The buff-choice reply carries the full tower data layout, so it is decoded by the same
        // reader.
        OnApplyClimbingData(readBytes);
    }

    /// <summary>
    /// 通关排行 5521
    /// </summary>
    public void ApplyClearStageRanking(byte tower)
    {
        NetMsg.SendMsg(5521, TowerBuffer(tower), true);
    }

    /// <summary>
    /// 功勋排行 5523
    /// </summary>
    public void ApplyExploitRanking()
    {
        // checkRanking is set to 0 before the request is sent.
        climbingController.checkRanking = 0;
        NetMsg.SendMsg(5523, null, true);
    }

    //数量，[id，名字，等级，头像，通关数或功勋，总星或称号]；自己的排名与通关数或功勋
    void OnApplyRanking(ByteBuffer readBytes, bool isExploit)
    {
        byte count;
        readBytes.ReadByte(out count);
        List<ClimbingPlayerInfo> list = new List<ClimbingPlayerInfo>();
        for (int i = 0; i < count; i++)
        {
            ClimbingPlayerInfo info = new ClimbingPlayerInfo();
            readBytes.ReadInt32(out info.playerId);
            readBytes.ReadStringByInt16(out info.playerName);
            readBytes.ReadByte(out info.playerLevel);
            readBytes.ReadByte(out info.playerIconId);
            // isExploit selects the last two fields of each entry: exploit Int32 plus a title
            // string, or clearStageNum and gotStarNum as two Int32 values.
            if (isExploit)
            {
                string title;
                readBytes.ReadInt32(out info.exploit);
                readBytes.ReadStringByInt16(out title);
                info.title.SetTip(title);
            }
            else
            {
                readBytes.ReadInt32(out info.clearStageNum);
                readBytes.ReadInt32(out info.gotStarNum);
            }
            // Ranking comes from the 1-based list position, not from the wire.
            info.playerRanking = i + 1;
            list.Add(info);
        }
        Player player = GameManager.GetInstance().GetPlayer();
        // The player's own entry is built from local player data. Only the ranking and one score
        // come from the message.
        ClimbingPlayerInfo self = new ClimbingPlayerInfo();
        self.isSelfInfo = true;
        self.playerId = (int)player.id;
        self.playerName = player.name;
        self.playerLevel = (byte)player.level;
        self.playerIconId = player.iconId;
        readBytes.ReadInt32(out self.playerRanking);
        readBytes.ReadInt32(out self.exploit);
        // The single score Int32 is copied into both exploit and clearStageNum, so either kind of
        // ranking can read it from its own field.
        self.clearStageNum = self.exploit;
        climbingController.OnApplyRanking(list, self);
    }
}
