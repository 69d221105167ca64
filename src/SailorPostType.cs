/// <summary>水手职业 (SailorInfo.tinyTypeId)</summary>
public enum SailorPostType
{
    /// <summary>
    /// Values run from 1 to 12 without gaps; the gunner officer posts and the boatswain posts each
    /// come in three suffixed variants.
    /// </summary>
    PIERCING_GUNNER = 1,
    PRECISION_GUNNER = 2,
    MAIN_GUNNER = 3,
    GUNNER_OFFICER_NOR = 4,
    GUNNER_OFFICER_ATK = 5,
    GUNNER_OFFICER_CRIT = 6,
    SEAMAN = 7,
    HELMSMAN = 8,
    MECHANIC = 9,
    BOATSWAIN_NOR = 10,
    BOATSWAIN_HP = 11,
    BOATSWAIN_DOGE = 12,
}
