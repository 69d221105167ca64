/*
 * One fleet's id, state and positions. GetShipList collects the ships of occupied positions in
 * list order, and fightPower sums their GetFightPower, so an empty fleet has power 0.
 */
using System.Collections.Generic;

/// <summary>
/// 一支舰队：各位置与舰队状态
/// </summary>
public class ShipTeamList
{
    public int TeamId;
    public ShipTeamState TeamState;
    public List<ShipTeamPos> TeamList = new List<ShipTeamPos>();

    public List<AbsWarship> GetShipList()
    {
        List<AbsWarship> list = new List<AbsWarship>();
        foreach (ShipTeamPos pos in TeamList)
        {
            if (pos.ship != null)
            {
                list.Add(pos.ship);
            }
        }
        return list;
    }

    /// <summary>
    /// 舰队总战斗力
    /// </summary>
    public int fightPower
    {
        // Recomputed on every read.
        get
        {
            int power = 0;
            foreach (AbsWarship ship in GetShipList())
            {
                power += ship.GetFightPower();
            }
            return power;
        }
    }
}
