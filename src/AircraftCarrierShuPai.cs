using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 航母技能·竖排：按编队位置依次攻击同列目标
/// </summary>
public class AircraftCarrierShuPai : DrivingSpell
{
    /// <summary>
    /// Passes 1, true and false to AircraftAttack, the same arguments as the row skill in
    /// AircraftCarrierHengPai.
    /// </summary>
    public override IEnumerator UseSpell(AbsWarship myShip, List<AbsWarship> myWarshipList, List<AbsWarship> enemyWarshipList)
    {
        return AircraftAttack(myShip, myWarshipList, enemyWarshipList, 1, true, false);
    }
}
