using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 航母技能·群体：舰载机攻击全部目标并附加 BUFF
/// </summary>
public class AircraftCarrierQunTi : DrivingSpell
{
    /// <summary>
    /// Passes 1, true and true to AircraftAttack; it is the only carrier skill here that passes
    /// true as the last argument.
    /// </summary>
    public override IEnumerator UseSpell(AbsWarship myShip, List<AbsWarship> myWarshipList, List<AbsWarship> enemyWarshipList)
    {
        return AircraftAttack(myShip, myWarshipList, enemyWarshipList, 1, true, true);
    }
}
