/*
 * Shows the ship house's selected fleet and sends requests to load or unload the selected ship.
 * Refresh copies each team position into the ShipTeamPosItem at the same index and shows fighting
 * power and cost. OnShipOnTeam and OnShipUnLoad only send requests through ShipHouseAction and do
 * not redraw the view themselves.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 船坞中的舰队编成：显示选中舰队各位置的战船，上阵/下阵/换位
/// </summary>
public class ShipTeam : MonoBehaviour
{
    public List<ShipTeamPosItem> ShipTeamPosItemList = new List<ShipTeamPosItem>();
    public UILabel label_fightPower;
    public UILabel label_cost;
    private ShipHousePanel shipHousePanel;

    /// <summary>
    /// Looked up on every access, not cached.
    /// </summary>
    private ShipHouseController shipHouseController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse) as ShipHouseController; }
    }

    public void Init(ShipHousePanel panel)
    {
        shipHousePanel = panel;
        Refresh();
    }

    public void Refresh()
    {
        ShipTeamList team = shipHouseController.SelectShipTeam;
        if (team == null)
        {
            return;
        }
        for (int i = 0; i < ShipTeamPosItemList.Count; i++)
        {
            ShipTeamPosItem item = ShipTeamPosItemList[i];
            // Null slots, and slots beyond the team's position count, keep whatever they showed
            // before.
            if (item != null && i < team.TeamList.Count)
            {
                item.SetItemValue(team.TeamList[i]);
            }
        }
        label_fightPower.text = team.fightPower.ToString();
        label_cost.text = shipHouseController.GetCost().ToString();
    }

    /// <summary>
    /// 当前选中的船上阵到第一个空位
    /// </summary>
    public void OnShipOnTeam()
    {
        AbsWarship ship = shipHouseController.curSelectShip;
        ShipTeamList team = shipHouseController.SelectShipTeam;
        // Does nothing when no ship or team is selected, or when the ship already holds a fleet
        // position.
        if (ship == null || team == null || shipHouseController.GetShipTeamPosByShipId(ship.id) != null)
        {
            return;
        }
        // Takes the first position in list order with no ship. If none is free, string 12040 is
        // shown and no request is sent.
        ShipTeamPos empty = team.TeamList.Find(p => p.ship == null);
        if (empty == null)
        {
            TipManager.GetInstance().ShowOperationResultTip(Config.ConfigString[12040]);
            return;
        }
        ShipHouseAction.GetInstance().ApplyShipOnTeam(empty.pos, ship.id);
    }

    /// <summary>
    /// 当前选中的船下阵
    /// </summary>
    public void OnShipUnLoad()
    {
        AbsWarship ship = shipHouseController.curSelectShip;
        ShipTeamPos teamPos = ship != null ? shipHouseController.GetShipTeamPosByShipId(ship.id) : null;
        if (teamPos != null)
        {
            ShipHouseAction.GetInstance().ApplyShiUnLoad(teamPos.pos, ship.id);
        }
    }
}
