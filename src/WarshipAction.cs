/*
 * Encodes and decodes warship messages: the player's full fleet, equip and unequip, and enemy ship
 * and enemy player data read from other messages' buffers. ProcessMessage routes replies by id.
 * OnApplyWarships builds every ship, links officers, sailors and backpack equipment by id, and
 * hands the list to WarshipController. Reading is strictly sequential, so every field of a record
 * is read even when the ship cannot be built; this keeps the buffer aligned for the next record.
 * CreateFightPlayer sets the static creatingFightPlayer flag so that a new player's warship
 * controller skips its own server request.
 */
using System.Collections.Generic;
using UnityEngine;
using GameClientNet;
using Util;

/// <summary>
/// 战船协议：申请玩家全部战船（1101 → 1102），并解析其他协议中的敌方战船、敌方玩家数据
/// </summary>
public class WarshipAction : IAction
{
    public const ushort ApplyWarshipsId = 1101;
    public const ushort OnApplyWarshipsId = 1102;
    public const ushort ApplyEquipId = 1103;
    public const ushort OnApplyEquipId = 1104;
    public const ushort ApplyUnEquipId = 1105;
    public const ushort OnApplyUnEquipId = 1106;

    /// <summary>
    /// 正在创建战斗用的玩家（其战船控制器不向服务器申请数据）
    /// </summary>
    public static bool creatingFightPlayer = false;

    private static WarshipAction instance;

    public static WarshipAction GetInstance()
    {
        if (instance == null)
        {
            instance = new WarshipAction();
        }
        return instance;
    }

    public void ProcessMessage(ushort msgId, ByteBuffer readBytes)
    {
        switch (msgId)
        {
            case OnApplyWarshipsId:
                OnApplyWarships(readBytes);
                break;
            case OnApplyEquipId:
            case OnApplyUnEquipId:
                // Both replies share one layout, and the message id alone decides equip versus
                // unequip.
                OnApplyEquip(msgId == OnApplyEquipId, readBytes);
                break;
        }
    }

    /// <summary>
    /// Always the local player's controller, looked up again on each access.
    /// </summary>
    private WarshipController warshipController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController; }
    }

    public void ApplyWarships()
    {
        // The fleet request carries an empty body.
        NetMsg.SendMsg(ApplyWarshipsId, new ByteBuffer(), true);
    }

    /// <summary>
    /// 穿戴装备：ushort 战船id，int 装备id
    /// </summary>
    public void ApplyEquip(int shipId, int equipId)
    {
        ByteBuffer buffer = new ByteBuffer();
        // The ship id goes out as 16 bits, matching the ushort read in the reply.
        buffer.WriteUInt16((ushort)shipId);
        buffer.WriteInt32(equipId);
        NetMsg.SendMsg(ApplyEquipId, buffer, true);
    }

    public void ApplyUnEquip(int shipId, int equipId)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteUInt16((ushort)shipId);
        buffer.WriteInt32(equipId);
        NetMsg.SendMsg(ApplyUnEquipId, buffer, true);
    }

    /// <summary>
    /// 回应：ushort 战船id，int 装备id，byte 结果（1 成功）
    /// </summary>
    public void OnApplyEquip(bool isEquip, ByteBuffer readBytes)
    {
        ushort shipId;
        int equipId;
        byte result;
        readBytes.ReadUInt16(out shipId);
        readBytes.ReadInt32(out equipId);
        readBytes.ReadByte(out result);
        // Any result other than 1 leaves local state unchanged.
        if (result != 1)
        {
            return;
        }
        EquipmentController equipmentController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.EQUIPMENT) as EquipmentController;
        // Ship may be null when the id is not in the local fleet; it is passed on as is.
        AbsWarship ship = warshipController.GetWarship(shipId);
        if (isEquip)
        {
            equipmentController.OnEquip(ship, equipId);
        }
        else
        {
            equipmentController.OnUnEquip(ship, equipId);
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// byte 数量，然后每艘：ushort 战船id，int 改装id，byte 改装成功点，byte 觉醒等级，int 船长id(0 无)，
    /// 部件（byte 数量；byte 类型，byte 序号，ushort 部件id，byte 升级状态，int 剩余秒数），
    /// 战魂（byte 数量；byte 序号，byte 等级），炮手舱与水手舱（各 byte 位置数；byte 位置状态，int 船员id），
    /// 装备（byte 数量；int 装备id）
    /// </summary>
    public void OnApplyWarships(ByteBuffer readBytes)
    {
        Player player = GameManager.GetInstance().GetPlayer();
        OfficerHandler officerHandler = player.GetHandler(HandlerType.Officer) as OfficerHandler;
        SailorController sailorController = player.GetHandler(HandlerType.Sailor) as SailorController;
        ShipHouseController shipHouseController = player.GetHandler(HandlerType.ShipHouse) as ShipHouseController;
        BackpackController backpackController = player.GetHandler(HandlerType.Backpack) as BackpackController;
        // Ships are collected here and passed to WarshipController only after the whole buffer is
        // read, so the controller's list is replaced in one step.
        List<AbsWarship> list = new List<AbsWarship>();
        byte count;
        readBytes.ReadByte(out count);
        for (int i = 0; i < count; i++)
        {
            ushort warshipId;
            readBytes.ReadUInt16(out warshipId);
            // NewWarShip returns null when the table has no info for this id; the record is still
            // read in full below.
            AbsWarship ship = warshipController.NewWarShip(warshipId);
            int reformId;
            readBytes.ReadInt32(out reformId);
            byte sucessPoint;
            readBytes.ReadByte(out sucessPoint);
            byte awakenLevel;
            readBytes.ReadByte(out awakenLevel);
            int captainId;
            readBytes.ReadInt32(out captainId);
            byte unitCount;
            readBytes.ReadByte(out unitCount);
            List<UnitDecorator> upList = new List<UnitDecorator>();
            List<UnitState> upStateList = new List<UnitState>();
            for (int j = 0; j < unitCount; j++)
            {
                byte type, unitId, state;
                ushort infoId;
                int remainTime;
                readBytes.ReadByte(out type);
                readBytes.ReadByte(out unitId);
                readBytes.ReadUInt16(out infoId);
                readBytes.ReadByte(out state);
                readBytes.ReadInt32(out remainTime);
                // The unit fields are read before this check so that a null ship does not shift
                // the read position.
                if (ship == null)
                {
                    continue;
                }
                UnitDecorator unit = ship.GetUnitCollection().AddUnit((UnitType)type, infoId, unitId);
                if (unit == null)
                {
                    continue;
                }
                unit.InitHp();
                // Units that are upgrading or waiting are kept with their state in two parallel
                // lists. They are registered with the ship house timers only once the ship is
                // complete.
                if ((UnitState)state == UnitState.UPLEVELING)
                {
                    unit.StartLevelUp(remainTime);
                    upList.Add(unit);
                    upStateList.Add(UnitState.UPLEVELING);
                }
                else if ((UnitState)state == UnitState.WAITING)
                {
                    unit.StartWaiting();
                    upList.Add(unit);
                    upStateList.Add(UnitState.WAITING);
                }
            }
            ReadSouls(readBytes, ship);
            // Pass 0 builds the gunner cabin and pass 1 the seaman cabin, in the same order as in
            // the message.
            for (int c = 0; c < 2; c++)
            {
                WarshipCabin cabin = new WarshipCabin();
                cabin.cabinType = c == 0 ? SailorType.GUNNER : SailorType.SEAMAN;
                byte posCount;
                readBytes.ReadByte(out posCount);
                for (int j = 0; j < posCount; j++)
                {
                    byte state;
                    int sailorId;
                    readBytes.ReadByte(out state);
                    readBytes.ReadInt32(out sailorId);
                    // Sailor id 0 means an empty post; sailors are looked up in the player's own
                    // sailor data and tagged with this ship's id.
                    SailorData sailor = sailorId != 0 && sailorController != null ? sailorController.GetSailorData(sailorId) : null;
                    if (sailor != null)
                    {
                        sailor.shipId = warshipId;
                    }
                    // State and sailor are appended together so both cabin lists share one index
                    // per position.
                    cabin.AddPositionState(state);
                    cabin.AddSailor(sailor);
                }
                if (ship != null)
                {
                    if (c == 0) ship.gunnerCabin = cabin; else ship.seamanCabin = cabin;
                }
            }
            byte equipCount;
            readBytes.ReadByte(out equipCount);
            for (int j = 0; j < equipCount; j++)
            {
                int equipId;
                readBytes.ReadInt32(out equipId);
                // Equipment ids are resolved against the backpack, and ids not found there are
                // skipped.
                WarshipEquipData equip = backpackController != null ? backpackController.GetWarshipEquipData(equipId) : null;
                if (equip != null && ship != null)
                {
                    equip.ship = ship;
                    ship.equipList.Add(equip);
                }
            }
            // A ship that could not be built is dropped here, after all its bytes have been read.
            if (ship == null)
            {
                continue;
            }
            // A ship sent without units gets the default unit set.
            if (ship.GetUnitCollection().GetUnitList().Count == 0)
            {
                ship.GetUnitCollection().InitDefaultUnit();
            }
            ship.reformId = reformId;
            ship.reformSucessPoint = sucessPoint;
            ship.awakenLevel = awakenLevel;
            Officer captain = captainId != 0 && officerHandler != null ? officerHandler.GetOfficer(captainId) : null;
            if (captain != null)
            {
                ship.SetCaptain(captain);
            }
            // Properties and HP are recomputed after reform, awaken level and captain are set, so
            // the result includes all of them.
            ship.ReSetFightProperty();
            ship.ReSetHp();
            list.Add(ship);
            // Index j pairs each unit with its recorded state. The whole loop is skipped when
            // there is no ship house controller.
            for (int j = 0; j < upList.Count && shipHouseController != null; j++)
            {
                UnitTimeCountData timeData = new UnitTimeCountData();
                timeData.unit = upList[j];
                if (upStateList[j] == UnitState.UPLEVELING)
                {
                    shipHouseController.AddRuningUnit(timeData);
                }
                else
                {
                    shipHouseController.AddWaitingUnit(timeData);
                }
            }
        }
        // Replaces the local fleet with the parsed ships and marks the controller as finished
        // loading.
        warshipController.OnApplyWarships(list);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    private void ReadSouls(ByteBuffer readBytes, AbsWarship ship)
    {
        byte soulCount;
        readBytes.ReadByte(out soulCount);
        for (int j = 0; j < soulCount; j++)
        {
            byte index, level;
            readBytes.ReadByte(out index);
            readBytes.ReadByte(out level);
            // Soul bytes are read even without a ship, and a soul index the ship does not have is
            // ignored.
            WarShipSoulData soul = ship != null ? ship.GetSoul(index) : null;
            if (soul != null)
            {
                soul.level = level;
            }
        }
    }

    /// <summary>
    /// 战斗用的玩家（敌方），其控制器只保存解析到的数据
    /// </summary>
    public Player CreateFightPlayer()
    {
        // WarshipController.Init reads this flag during player.Init, so it must be set before Init
        // and cleared right after.
        creatingFightPlayer = true;
        Player player = new Player();
        player.Init();
        creatingFightPlayer = false;
        return player;
    }

    /// <summary>
    /// 敌方战船：ushort 战船id，int 改装id，byte 觉醒等级，
    /// 部件（byte 数量；byte 类型，byte 序号，ushort 部件id），战魂（byte 数量；byte 序号，byte 等级），
    /// 船长 int id（0 无；否则 short 船长表id，byte 晋升星级，byte 学习等级，byte 军衔，byte 星级，技能列表，byte 等级），
    /// 炮手舱与水手舱（各 byte 位置数；byte 位置状态，ushort 水手表id(0 空)，byte 等级）
    /// </summary>
    public AbsWarship OnApplyEnemyShipData(ByteBuffer readBytes, Player player)
    {
        // Falls back to the local player's controller when player is null or has no warship
        // controller.
        WarshipController controller = player != null ? player.GetHandler(HandlerType.WARSHIP) as WarshipController : null;
        if (controller == null)
        {
            controller = warshipController;
        }
        ushort warshipId;
        readBytes.ReadUInt16(out warshipId);
        int reformId;
        readBytes.ReadInt32(out reformId);
        byte awakenLevel;
        readBytes.ReadByte(out awakenLevel);
        AbsWarship ship;
        // When the controller belongs to the given player, any old ship with this id is removed
        // and a fresh one is added to that fleet. Otherwise the ship is built without joining any
        // fleet.
        if (player != null && controller.GetPlayer() == player)
        {
            controller.DeleteWarship(warshipId);
            ship = controller.AddWarship(warshipId);
        }
        else
        {
            ship = controller.NewWarShip(warshipId);
        }
        if (ship != null)
        {
            ship.player = player;
            ship.reformId = reformId;
            ship.awakenLevel = awakenLevel;
        }
        byte unitCount;
        readBytes.ReadByte(out unitCount);
        for (int j = 0; j < unitCount; j++)
        {
            byte type, unitId;
            ushort infoId;
            readBytes.ReadByte(out type);
            readBytes.ReadByte(out unitId);
            readBytes.ReadUInt16(out infoId);
            if (ship != null)
            {
                ship.GetUnitCollection().AddUnit((UnitType)type, infoId, unitId);
            }
        }
        ReadSouls(readBytes, ship);
        int captainId;
        readBytes.ReadInt32(out captainId);
        // Captain id 0 means no captain, and no further captain bytes follow.
        if (captainId != 0)
        {
            short infoId;
            readBytes.ReadInt16(out infoId);
            OfficerHandler officerHandler = player != null ? player.GetHandler(HandlerType.Officer) as OfficerHandler : null;
            // Without an officer handler, a bare Officer is filled in and used only as this ship's
            // captain.
            Officer officer = officerHandler != null ? officerHandler.NewOfficer(captainId, infoId) : new Officer();
            officer.id = captainId;
            officer.infoId = infoId;
            readBytes.ReadByte(out officer.promotionStarlv);
            readBytes.ReadByte(out officer.learnLv);
            readBytes.ReadByte(out officer.rankLv);
            byte star;
            readBytes.ReadByte(out star);
            officer.star = star;
            // Reads the captain's skill list from the buffer between the star byte and the level
            // byte, so the call must stay in this position.
            officer.AddReceiveSkill(readBytes);
            readBytes.ReadByte(out officer.level);
            if (officerHandler != null)
            {
                officerHandler.GetOfficerList().Add(officer);
            }
            if (ship != null)
            {
                ship.SetCaptain(officer);
            }
        }
        for (int c = 0; c < 2; c++)
        {
            WarshipCabin cabin = new WarshipCabin();
            cabin.cabinType = c == 0 ? SailorType.GUNNER : SailorType.SEAMAN;
            byte posCount;
            readBytes.ReadByte(out posCount);
            for (int j = 0; j < posCount; j++)
            {
                byte state, level;
                ushort sailorInfoId;
                readBytes.ReadByte(out state);
                readBytes.ReadUInt16(out sailorInfoId);
                readBytes.ReadByte(out level);
                SailorData sailor = null;
                // Sailor table id 0 leaves the post empty; otherwise a sailor is built from the
                // sent table id and level alone.
                if (sailorInfoId != 0)
                {
                    sailor = new SailorData();
                    sailor.infoId = sailorInfoId;
                    sailor.level = level;
                    sailor.currentLv = level;
                    sailor.shipId = warshipId;
                }
                cabin.AddPositionState(state);
                cabin.AddSailor(sailor);
            }
            if (ship != null)
            {
                if (c == 0) ship.gunnerCabin = cabin; else ship.seamanCabin = cabin;
            }
        }
        if (ship != null)
        {
            if (ship.GetUnitCollection().GetUnitList().Count == 0)
            {
                ship.GetUnitCollection().InitDefaultUnit();
            }
            // Fight properties and HP are recomputed once units, souls, captain and cabins are all
            // in place.
            ship.ReSetFightProperty();
            ship.ReSetHp();
        }
        return ship;
    }

    /// <summary>
    /// 敌方玩家：byte 等级，byte 出战战船数；用于重新计算该玩家战船的属性
    /// </summary>
    public void OnApplyEnemyPlayer(ByteBuffer readBytes, Player player)
    {
        byte level;
        // The level byte is read before the null check, so the buffer moves on even when player is
        // null.
        readBytes.ReadByte(out level);
        if (player == null)
        {
            return;
        }
        player.level = level;
        WarshipController controller = player.GetHandler(HandlerType.WARSHIP) as WarshipController;
        if (controller != null)
        {
            // Recomputes every ship of that player after the new level is set.
            controller.ResetAllShipFightProperty();
        }
    }
}
