/*
 * Keeps the equipment screen's state: the item being viewed and the slot being chosen. Equip and
 * unequip requests are turned into WarshipAction calls, and the server's answers are applied in
 * OnEquip and OnUnEquip. Those answers update each ship's equipList and each item's ship link,
 * then recalculate the ship's fight properties. Equip checks locally that the ship holds no other
 * item with the same infoId before it asks. GetPartList and GetDescribe are static helpers for
 * slot lists and item text.
 */
using System.Collections.Generic;

/// <summary>
/// 战舰装备（HandlerType.EQUIPMENT）：当前查看的装备、各部位的装备与穿戴
/// </summary>
public class EquipmentController : IHandler
{
    private Player player;
    public WarshipEquipData currentEquipment;   //当前查看/强化的装备
    public int currentPart;                     //选择装备时的部位

    public HandlerType GetHanderType()
    {
        return HandlerType.EQUIPMENT;
    }

    public void Init(Player oPlayer)
    {
        player = oPlayer;
    }

    public bool IsEnd()
    {
        return true;
    }

    /// <summary>
    /// Looks the backpack handler up on every access, so it needs Init to have run; before Init,
    /// player is null.
    /// </summary>
    private BackpackController backpackController
    {
        get { return player.GetHandler(HandlerType.Backpack) as BackpackController; }
    }

    /// <summary>
    /// 战船可穿戴的部位：通用 3 个，航母用航母部位，其他船用战舰部位
    /// </summary>
    public static List<int> GetPartList(AbsWarship ship)
    {
        List<int> parts = new List<int>() { (int)WarshipEquipPartType.PART_COMMON_1, (int)WarshipEquipPartType.PART_COMMON_2, (int)WarshipEquipPartType.PART_COMMON_3 };
        // A null ship falls into the else branch and gets the three common slots plus the two
        // warship slots, five in total.
        if (ship != null && ship.GetType() == WarshipType.LCARRIER)
        {
            parts.Add((int)WarshipEquipPartType.PART_CV_1);
            parts.Add((int)WarshipEquipPartType.PART_CV_2);
        }
        else
        {
            parts.Add((int)WarshipEquipPartType.PART_WARSHIP_1);
            parts.Add((int)WarshipEquipPartType.PART_WARSHIP_2);
        }
        return parts;
    }

    public WarshipEquipData GetShipEquip(AbsWarship ship, int part)
    {
        if (ship == null)
        {
            return null;
        }
        // Returns the first item whose info sits in this slot, or null; items with no info are
        // skipped.
        return ship.equipList.Find(e => e.equipInfo != null && e.equipInfo.part == part);
    }

    /// <summary>
    /// 给战船穿上装备：同一艘船不能穿两件相同的装备
    /// </summary>
    public bool Equip(AbsWarship ship, WarshipEquipData data)
    {
        if (ship == null || data == null || data.equipInfo == null)
        {
            return false;
        }
        // The e != data test lets an item already on this ship be sent again. Because infoId is
        // compared rather than slot, a second copy of the same equipment kind is refused even for
        // a different slot.
        if (ship.equipList.Exists(e => e != data && e.infoId == data.infoId))
        {
            TipManager.GetInstance().ShowSameEquipmentTip();
            return false;
        }
        // Nothing changes locally here; equipList and the item's ship link are only updated when
        // the server's answer reaches OnEquip.
        WarshipAction.GetInstance().ApplyEquip(ship.id, data.id);
        return true;
    }

    public void UnEquip(WarshipEquipData data)
    {
        if (data != null && data.ship != null)
        {
            WarshipAction.GetInstance().ApplyUnEquip(data.ship.id, data.id);
        }
    }

    /// <summary>
    /// 服务器确认穿戴：同部位旧装备卸下
    /// </summary>
    public void OnEquip(AbsWarship ship, int equipId)
    {
        WarshipEquipData data = backpackController.GetWarshipEquipData(equipId);
        if (ship == null || data == null || data.equipInfo == null)
        {
            return;
        }
        // An item moved from another ship is first detached there, and that ship's properties are
        // recalculated.
        if (data.ship != null)
        {
            data.ship.equipList.Remove(data);
            data.ship.ReSetFightProperty();
        }
        // Whatever already sits in the target slot is unlinked and removed, so each slot ends up
        // holding one item.
        WarshipEquipData old = GetShipEquip(ship, data.equipInfo.part);
        if (old != null)
        {
            old.ship = null;
            ship.equipList.Remove(old);
        }
        data.ship = ship;
        ship.equipList.Add(data);
        ship.ReSetFightProperty();
    }

    public void OnUnEquip(AbsWarship ship, int equipId)
    {
        WarshipEquipData data = backpackController.GetWarshipEquipData(equipId);
        // An unknown equipId or a null ship leaves everything unchanged.
        if (data != null && ship != null)
        {
            ship.equipList.Remove(data);
            data.ship = null;
            ship.ReSetFightProperty();
        }
    }

    /// <summary>
    /// 商店中查看装备：显示其 1 级属性
    /// </summary>
    public void ShowShopEquipmentDetail(WarshipEquipInfo info)
    {
        // Builds a temporary item with only infoId set and level left at its default;
        // currentEquipment then points to this item rather than to a backpack item.
        WarshipEquipData data = new WarshipEquipData();
        data.infoId = info.id;
        currentEquipment = data;
        TipManager.GetInstance().ShowStringTip(GetDescribe(data));
    }

    /// <summary>
    /// 装备名称与属性文字
    /// </summary>
    public static string GetDescribe(WarshipEquipData data)
    {
        WarshipEquipInfo info = data.equipInfo;
        if (info == null)
        {
            return string.Empty;
        }
        // The text is the name, " Lv" and the level, then one line per entry of propertyIds in the
        // form property name, " +" and value.
        string text = info.name + " Lv" + data.level;
        FightProperty property = data.GetFightProperty();
        foreach (int id in info.propertyIds)
        {
            // The id is cast to byte first, so ids above 255 wrap; the value is cast to int, which
            // drops any fraction.
            FightPropertyType type = (FightPropertyType)(byte)id;
            text += "\n" + FightProperty.GetFightProrertyName(type) + " +" + (int)property.GetFightPropertyValue(type);
        }
        return text;
    }
}
