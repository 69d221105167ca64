/*
 * Turns a UnitType into a new decorator built with no inner unit, so the caller must link it into
 * a chain with SetComponent before use. Types without a case leave the result null. An exception
 * thrown by a constructor is logged, and null is returned as well.
 */
using UnityEngine;
/// <summary>
/// 单位的工厂
/// </summary>
public class UnitFactory
{
    /// <summary>
    /// 创建单位
    /// </summary>
    /// <param name="unitType">单位类型ID</param>
    /// <returns></returns>
    public static IUnit CreateUnit(UnitType unitType)
    {
        IUnit unit = null;
        try
        {
            // There is no default case, so any type not listed here returns null without a log
            // line.
            switch (unitType)
            {
                case UnitType.MAINGUN:             // 主炮
                    unit = new MainGunDecorator();
                    break;
                case UnitType.ASSISTGUN:           // 副炮
                    unit = new AssistGunDecorator();
                    break;
                case UnitType.ARCHIBALDGUN:        // 曾装炮
                    unit = new ArchibaldGunDecorator();
                    break;
                case UnitType.COFFERDAM:           // 防雷舱
                    unit = new CofferdamDecorator();
                    break;
                case UnitType.MAINARMOR:           // 主装甲
                    unit = new MainArmorDecorator();
                    break;
                case UnitType.WATERLINEARMOR:      // 水线装甲带
                    unit = new WaterlineArmorDecorator();
                    break;
                case UnitType.DECK:                // 甲板
                    unit = new DeckDecorator();
                    break;
                case UnitType.FLYDECK:             // 飞行甲板
                    unit = new FlyDeckDecorator();
                    break;
                // The main gun tower gets the same MainGunDecorator class as the main gun, so the
                // two differ only in the type set on them later.
                case UnitType.MAINGUNTOWER:        // 主炮塔
                    unit = new MainGunDecorator();
                    break;
                case UnitType.COMMANDERTOWER:      // 指挥塔
                    unit = new CommanderTowerDecorator();
                    break;
                case UnitType.WARSHIPISLAND:       // 通信舰岛
                    unit = new WarshipIslandDecorator();
                    break;
                case UnitType.HANGAR:              // 机库甲板
                    unit = new HangarDecorator();
                    break;
                case UnitType.BOILER:              // 蒸汽锅炉
                    unit = new BoilerDecorator();
                    break;
                case UnitType.STEAMTURBINE:        // 蒸汽轮机
                    unit = new SteamTurbineDecorator();
                    break;
                case UnitType.RADAR:               // 雷达
                    unit = new RadarDecorator();
                    break;
                case UnitType.RANGEFINDER:         // 测距仪
                    unit = new RangefinderDecorator();
                    break;
                case UnitType.SHOOTDIRECTINSTRUMENT: // 射击方向仪
                    unit = new ShootDirectInstrumentDecorator();
                    break;
                case UnitType.TOAIRFIRECONTROLSTATION: // 对空火力控制站
                    unit = new ToAirFireControlStationDecorator();
                    break;
                // The flight control station is built as a FlyDeckDecorator, the same class as the
                // flight deck.
                case UnitType.FLYCONTROLSTATION:        // 飞行控制站
                    unit = new FlyDeckDecorator();
                    break;
                case UnitType.WARSHIPBOARDPLANE:       // 战舰舰载机
                    unit = new WarshipBoardPlaneDecorator();
                    break;
                case UnitType.TORPEDOLAUNCHER:         // 鱼雷发射器
                    unit = new TorpedoLauncherDecorator();
                    break;
                case UnitType.RADARINTERFERENCE:       // 雷达干扰仪
                    unit = new RadarInterferenceDecorator();
                    break;

            }

        }
        catch (System.Exception)
        {
            // Only exceptions thrown by the constructors reach this point; the message is logged
            // and the method still returns null.
            Debug.Log("[UnitFactory] [createUnit] [unitType:" + unitType + "] [找不到此类型的部件]");
        }
        return unit;
    }


}
