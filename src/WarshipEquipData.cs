/// <summary>
/// 玩家背包中的一件战舰装备（id 为装备实例 id，infoId 为装备表 id）
/// </summary>
public class WarshipEquipData : BackpackData
{
    /// <summary>
    /// 背包排序：已装备在前，其次评级、星级、等级从高到低
    /// </summary>
    public static bool BACKPACK_SORT = false;

    public int infoId;
    public byte level = 1;
    public byte star;
    public int exp;
    public int starExp;
    public AbsWarship ship;         //装备在哪艘船上

    /// <summary>
    /// Looked up in the equipment table on every access, so it is null when infoId has no entry.
    /// </summary>
    public WarshipEquipInfo equipInfo { get { return WarshipEquipPool.GetWarshipEquipInfo(infoId); } }

    public bool IsEquip { get { return ship != null; } }

    /// <summary>
    /// 未强化、未升星、未装备
    /// </summary>
    public bool IsBare { get { return !IsEquip && level <= 1 && star == 0 && exp == 0 && starExp == 0; } }

    public override PropType GetPropType()
    {
        return PropType.WARSHIP_EQUIPMENT;
    }

    public override BackpackInfo GetInfo()
    {
        return equipInfo;
    }

    public FightProperty GetFightProperty()
    {
        WarshipEquipInfo info = equipInfo;
        // An empty FightProperty is returned when the table row is missing.
        return info != null ? info.GetFightProperty(level, star) : new FightProperty();
    }

    public override int CompareTo(object obj)
    {
        WarshipEquipData other = obj as WarshipEquipData;
        if (other == null || equipInfo == null || other.equipInfo == null)
        {
            // Falls back to the base ordering when the other item is not equipment or either item
            // lacks table data.
            return base.CompareTo(obj);
        }
        // Equipped items come first only while BACKPACK_SORT is set.
        if (BACKPACK_SORT && IsEquip != other.IsEquip)
        {
            return IsEquip ? -1 : 1;
        }
        if (equipInfo.tinyType != other.equipInfo.tinyType)
        {
            // The arguments are reversed so higher values sort first, for example star 3 before
            // star 1. Level decides only when rating and star are both equal.
            return other.equipInfo.tinyType.CompareTo(equipInfo.tinyType);
        }
        if (star != other.star)
        {
            return other.star.CompareTo(star);
        }
        return other.level.CompareTo(level);
    }
}
