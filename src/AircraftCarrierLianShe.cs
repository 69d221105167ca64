using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 航母技能·连射：舰载机对一个目标连续出击 fireTimes 架次
/// </summary>
public class AircraftCarrierLianShe : DrivingSpell
{
    /// <summary>
    /// Takes its count from spellInfo.fireTimes and passes both flags as false, unlike the row,
    /// column and group skills.
    /// </summary>
    public override IEnumerator UseSpell(AbsWarship myShip, List<AbsWarship> myWarshipList, List<AbsWarship> enemyWarshipList)
    {
        return AircraftAttack(myShip, myWarshipList, enemyWarshipList, spellInfo.fireTimes, false, false);
    }
}
