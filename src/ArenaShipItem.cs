/*
 * Lists a warship that is not in the fleet. Clicking it places the ship in the arena fleet or the
 * selected peak-arena team and asks the server to save that fleet.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 不在舰队中的战舰，点击加入当前舰队
/// </summary>
public class ArenaShipItem : MonoBehaviour
{
    public UIIcon icon;
    public UILabel label_name;
    AbsWarship ship;

    public void SetItemValue(AbsWarship tShip)
    {
        ship = tShip;
        icon.SetIcon(ship);
        label_name.text = ship.shipName;
    }

    public void OnClick()
    {
        PeakArenaController peak = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.PeakArena) as PeakArenaController;
        ArenaController arena = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Arena) as ArenaController;
        List<ushort> fleet = !peak.enterPeakArena ? arena.GetSelfWarshipIdList()
            : peak.teamgroupid == 1 ? peak.getSelfWarShipidlistTeam1() : peak.getSelfWarShipidlistTeam2();
        // A slot holding 0 is empty and is filled first; for example, [12, 0, 7] puts the ship at
        // index 1. Otherwise the list grows to at most five ships, and when it is full the click
        // does nothing.
        int index = fleet.IndexOf(0);
        if (index >= 0)
        {
            fleet[index] = (ushort)ship.id;
        }
        else if (fleet.Count < 5)
        {
            fleet.Add((ushort)ship.id);
        }
        else
        {
            return;
        }
        if (peak.enterPeakArena)
        {
            peak.ApplySaveSelfFleet((byte)peak.teamgroupid);
        }
        else
        {
            arena.ApplySaveSelfFleet();
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
}
