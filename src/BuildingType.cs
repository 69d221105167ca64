/// <summary>建筑类型 (the byte on the wire, also the building's open-info id)</summary>
public enum BuildingType
{
    MAINBASE = 1,
    CAPTAINSCHOOL = 2,
    SHOP = 3,
    FIGHTHOUSE = 4,
    ARENA = 4,
    SHIPHOUSE = 5,
    GOLDMINE = 6,
    STEELMINE = 7,
    OILMINE = 8,
    COLORMETALMINE = 9,
    PRECISIONPARTMINE = 10,
    BAR = 11,
    GRADUATESCHOOL = 12,
    BARRACKS = 13,
    ARCHIBALDGUN = 14,
    BANKGUN = 15,
    ROCKETGUN = 16,
    EMPTYGUN = 17,
    CLIMBING_TOWER = 20,
}
