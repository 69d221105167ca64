/*
 * Keeps one player's fleet and builds warship objects from the warship table. Init starts a
 * coroutine that waits for officers, sailors and the backpack before asking the server for the
 * fleet. IsEnd stays false until OnApplyWarships stores the reply, while fight players, demo and
 * test skip the request and report ready at once. NewWarShip builds a ship without storing it, and
 * AddWarship stores it. RefreshSpellBuff rebuilds passive spell buffs across any given ship lists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 玩家拥有的战船（HandlerType.WARSHIP）：战船列表、创建战船、编队中的战船、技能 BUFF 刷新
/// </summary>
public class WarshipController : IHandler
{
    private Player player;
    private List<AbsWarship> warshipList = new List<AbsWarship>();
    private bool isEnd = false;

    public HandlerType GetHanderType()
    {
        return HandlerType.WARSHIP;
    }

    public void Init(Player oPlayer)
    {
        player = oPlayer;
        warshipList.Clear();
        if (WarshipAction.creatingFightPlayer || GameManager.GetInstance().IsDemo || GameManager.GetInstance().IsTest)
        {
            isEnd = true;
            return;
        }
        isEnd = false;
        GameManager.GetInstance().StartCoroutine(InitEnumerator());
    }

    /// <summary>
    /// 船长、水手、背包到齐后再申请战船（战船数据里引用船长、水手、装备 id）
    /// </summary>
    private IEnumerator InitEnumerator()
    {
        float wait = 0;
        IHandler officer = player.GetHandler(HandlerType.Officer);
        IHandler sailor = player.GetHandler(HandlerType.Sailor);
        IHandler backpack = player.GetHandler(HandlerType.Backpack);
        // Waits at most about 5 seconds of frame time while any present handler is still loading.
        // A missing handler does not block, and the request is sent after the wait whether or not
        // loading finished.
        while (wait < 5f && ((officer != null && !officer.IsEnd()) || (sailor != null && !sailor.IsEnd()) || (backpack != null && !backpack.IsEnd())))
        {
            wait += Time.deltaTime;
            yield return null;
        }
        WarshipAction.GetInstance().ApplyWarships();
    }

    public bool IsEnd()
    {
        return isEnd;
    }

    public Player GetPlayer() { return player; }

    /// <summary>
    /// 收到全部战船
    /// </summary>
    public void OnApplyWarships(List<AbsWarship> list)
    {
        warshipList.Clear();
        warshipList.AddRange(list);
        // Every stored ship's properties are recomputed before the controller reports ready.
        ResetAllShipFightProperty();
        isEnd = true;
    }

    /// <summary>
    /// 创建一艘战船数据（不加入玩家船队），id 即战船表 id
    /// </summary>
    public AbsWarship NewWarShip(int id, Officer captain = null, WarshipInfo info = null)
    {
        if (info == null)
        {
            info = WarshipPool.GetWarshipInfo(id);
        }
        // A missing table entry is logged and yields null.
        if (info == null)
        {
            Debug.LogError("WarshipController.NewWarShip: no warship info " + id);
            return null;
        }
        // The concrete ship class comes from the table's typeId; id becomes the ship's id and the
        // table level its level.
        AbsWarship ship = WarshipFactory.CreateWarship(info.typeId);
        ship.id = id;
        ship.level = info.lv;
        ship.player = player;
        ship.warshipInfo = info;
        if (captain != null)
        {
            ship.SetCaptain(captain);
        }
        ship.ReSetFightProperty();
        return ship;
    }

    /// <summary>
    /// 玩家获得一艘战船
    /// </summary>
    public AbsWarship AddWarship(int id)
    {
        // An id already owned returns the existing ship, so this method never adds a second ship
        // with the same id.
        AbsWarship ship = GetWarship(id);
        if (ship != null)
        {
            return ship;
        }
        ship = NewWarShip(id);
        if (ship != null)
        {
            warshipList.Add(ship);
            ship.ReSetFightProperty();
        }
        return ship;
    }

    public void DeleteWarship(int id)
    {
        AbsWarship ship = GetWarship(id);
        if (ship != null)
        {
            // The captain's link back to the ship is cleared before the ship leaves the list.
            if (ship.GetCaptain() != null)
            {
                ship.GetCaptain().ship = null;
            }
            warshipList.Remove(ship);
        }
    }

    public void ClearAllShip()
    {
        warshipList.Clear();
    }

    public AbsWarship GetWarship(int id)
    {
        foreach (AbsWarship ship in warshipList)
        {
            if (ship.id == id)
            {
                return ship;
            }
        }
        return null;
    }

    /// <summary>
    /// isSort 为 true 时按战斗力从高到低排序后的新列表
    /// </summary>
    public List<AbsWarship> GetWarshipList(bool isSort)
    {
        if (!isSort)
        {
            // The unsorted call returns the stored list itself, so changes made by the caller
            // alter the fleet.
            return warshipList;
        }
        List<AbsWarship> list = new List<AbsWarship>(warshipList);
        // The sort key is static on AbsWarship, so it is switched to fight power only for this
        // sort and then restored.
        AbsWarship.SortType old = AbsWarship.sortType;
        AbsWarship.sortType = AbsWarship.SortType.FightPwoer;
        list.Sort();
        AbsWarship.sortType = old;
        return list;
    }

    public AbsWarship GetFirstShip()
    {
        List<AbsWarship> list = GetWarshipList(true);
        return list.Count > 0 ? list[0] : null;
    }

    public AbsWarship GetNextWarship(int id)
    {
        List<AbsWarship> list = GetWarshipList(true);
        if (list.Count == 0)
        {
            return null;
        }
        int index = list.FindIndex(s => s.id == id);
        // Wraps from the last ship back to the first. An id not in the list gives index -1, so the
        // first ship is returned.
        return list[(index + 1) % list.Count];
    }

    public List<AbsWarship> GetShipListByCountry(NationType nation)
    {
        // Filtering the sorted list keeps the fight-power order.
        return GetWarshipList(true).FindAll(s => s.warshipInfo.nationality == (byte)nation);
    }

    /// <summary>
    /// 出战舰队中的战船
    /// </summary>
    public List<AbsWarship> GetInTeamWarShip()
    {
        List<AbsWarship> list = new List<AbsWarship>();
        ShipHouseController shipHouseController = player.GetHandler(HandlerType.ShipHouse) as ShipHouseController;
        if (shipHouseController != null && shipHouseController.WarShipTeam != null)
        {
            foreach (ShipTeamPos pos in shipHouseController.WarShipTeam.TeamList)
            {
                if (pos.ship != null)
                {
                    list.Add(pos.ship);
                }
            }
        }
        return list;
    }

    public void ResetAllShipFightProperty()
    {
        foreach (AbsWarship ship in warshipList)
        {
            ship.ReSetFightProperty();
        }
    }

    /// <summary>
    /// 重新计算技能 BUFF：清掉 allList 所有船的 BUFF，再由 teamList 中各船的常驻技能（NONE 阶段）作用于队伍
    /// </summary>
    public static void RefreshSpellBuff(List<AbsWarship> allList, List<AbsWarship> teamList)
    {
        if (allList == null || teamList == null)
        {
            return;
        }
        // All buffs are cleared first so earlier results do not stack with the new ones.
        foreach (AbsWarship ship in allList)
        {
            if (ship != null)
            {
                ship.fightBuffController.Clear();
            }
        }
        // Null entries are dropped, and each team ship applies its NONE-phase spells to this same
        // filtered team.
        List<AbsWarship> team = teamList.FindAll(s => s != null);
        foreach (AbsWarship ship in team)
        {
            ship.UseSpellByFightPhasic(SpellFightPhasic.NONE, team);
        }
        // Properties are recomputed only after every spell has run, so each ship reflects all
        // buffs aimed at it.
        foreach (AbsWarship ship in allList)
        {
            if (ship != null)
            {
                ship.ReSetFightProperty();
            }
        }
    }
}
