/*
 * Holds one side of a battle: its ships and, for the local player's side, the captains of the
 * added ships. The battle controller owns both corps, and GetEnemyFightCorps finds the opposite
 * one by matching fightCorpsId.
 */
using System.Collections.Generic;


public class FightCorps 
{
    public const int CommaderShipSpellID = 1502;

    public int fightCorpsId = 0;
    private List<AbsWarship> shipList = new List<AbsWarship>();

    /// <summary>
    /// 获得战斗中船位
    /// </summary>
    /// <returns></returns>
    public List<AbsWarship> GetShipList()
    {
        return shipList;
    }

    private List<Officer> captainList = new List<Officer>();

    public void AddShip(AbsWarship ship)
    {
        ship.SetFightCorps(this);

        // Captains are recorded only when this corps' id equals the player's id and the ship has a
        // captain.
        if (fightCorpsId == (int)GameManager.GetInstance().GetPlayer().id && ship.GetCaptain() != null)
        {
            captainList.Add(ship.GetCaptain());
        }

        shipList.Add(ship);
    }

    /// <summary>
    /// Detaches and removes every ship but keeps the captain list; ResetFightCaptain clears that
    /// list separately.
    /// </summary>
    public void Clear()
    {
        foreach (AbsWarship ship in shipList)
        {
            ship.SetFightCorps(null);
        }
        shipList.Clear();
    }

    public void ResetFightCaptain()
    {
        captainList.Clear();
    }

     /// <summary>
     /// Returns null when this corps' id matches neither of the battle controller's corps.
     /// </summary>
     public FightCorps GetEnemyFightCorps()
    {
        BattleController battleController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController;
        if (battleController.selfFightCorps.fightCorpsId == fightCorpsId)
        {
            return battleController.enemyFightCorps;
        }
        if (battleController.enemyFightCorps.fightCorpsId == fightCorpsId)
        {
            return battleController.selfFightCorps;
        }
        return null;
    }

    public List<AbsWarship> GetAliveWarshipList()
    {
        List<AbsWarship> ships = new List<AbsWarship>();
        foreach (AbsWarship ship in shipList)
        {
            if (!ship.isDead)
            {
                ships.Add(ship);
            }
        }
        return ships;
    }

    /// <summary>
    /// Casts spell CommaderShipSpellID from the given ship on this side's living ships and the
    /// enemy side's living ships; both lists are fresh copies taken at the moment of the call.
    /// </summary>
    public void AddDestoryShipBuff(AbsWarship CommaderShip)
    {
        SpellForPlayer spell = SpellFactory.CreatSpell(CommaderShipSpellID);
        GameManager.GetInstance().StartCoroutine(spell.UseSpell(CommaderShip, GetAliveWarshipList(), GetEnemyFightCorps().GetAliveWarshipList()));
    }

    public List<Officer> GetFightCaptainList()
    {
        return captainList;
    }
    /// <summary>
    /// 获得核心船
    /// </summary>
    /// <returns></returns>
    public AbsWarship CommaderShip()
    {
        // The first ship at team position 0 counts as the core ship; returns null if there is
        // none.
        foreach (AbsWarship ship in shipList)
        {
            if (ship !=null && ship.posInTeam == 0)
            {
                return ship;
            }
        }
        return null;
    }
    /// <summary>
    /// Sums the fight power of all non-null ships.
    /// </summary>
    public int GetFightPower()
    {
        int num = 0;
        for(int i= 0; i < shipList.Count; i++)
        {
            if(shipList[i]!=null)
            {
                num = num + shipList[i].GetFightPower();
            }
        }
        return num;
    }
}
