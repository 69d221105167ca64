/// <summary>
/// 道具类型 (BackpackInfo.typeId in Data/item)
/// </summary>
public enum PropType
{
    /// <summary>
    /// NONE is 0, which is also the default value of a PropType variable.
    /// </summary>
    NONE = 0,
    EXP_BOOK = 1,
    SPEED_UP_CARD = 2,
    RANDOM_BOX = 3,
    NEW_BAG = 4,
    BLUE_MAP = 5,
    /// <summary>
    /// The seven blueprint clip types take the consecutive values 6 to 12.
    /// </summary>
    BLUE_MAP_CLIP_0 = 6,
    BLUE_MAP_CLIP_1 = 7,
    BLUE_MAP_CLIP_2 = 8,
    BLUE_MAP_CLIP_3 = 9,
    BLUE_MAP_CLIP_4 = 10,
    BLUE_MAP_CLIP_5 = 11,
    BLUE_MAP_CLIP_6 = 12,
    WARSHIP_EQUIPMENT = 13,
    EQUIPMENT_CLIP = 14,
    EQUIPMENT_EXP_ITEM_STAR = 15,
    /// <summary>延时生效道具(战斗中释放技能)</summary>
    DELAY_PROP = 16,
}
