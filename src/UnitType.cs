/// <summary>
/// 战舰单元（部件）类型，与服务器以 byte 交换
/// </summary>
public enum UnitType : byte
{
    MAINGUN = 1,                // 主炮
    ASSISTGUN,                  // 副炮
    ARCHIBALDGUN,               // 高射炮
    COFFERDAM,                  // 防雷舱
    MAINARMOR,                  // 主装甲
    WATERLINEARMOR,             // 水线装甲带
    DECK,                       // 甲板
    FLYDECK,                    // 飞行甲板
    MAINGUNTOWER,               // 主炮塔
    COMMANDERTOWER,             // 指挥塔
    WARSHIPISLAND,              // 通信舰岛
    HANGAR,                     // 机库甲板
    BOILER,                     // 蒸汽锅炉
    STEAMTURBINE,               // 蒸汽轮机
    RADAR,                      // 雷达
    RANGEFINDER,                // 测距仪
    SHOOTDIRECTINSTRUMENT,      // 射击方向仪
    TOAIRFIRECONTROLSTATION,    // 对空火力控制站
    FLYCONTROLSTATION,          // 飞行控制站
    WARSHIPBOARDPLANE,          // 舰载机
    TORPEDOLAUNCHER,            // 鱼雷发射器
    RADARINTERFERENCE,          // 雷达干扰仪
}
