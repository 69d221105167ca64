/*
 * Handles dropping a ship card in the guild-war team editor. It edits the fight ship list held by
 * the guild war manager and sends the result through GuildWarAction.SetShipTeam. The dragged card
 * comes from orgGameObject and the target from the surface it lands on. Dropping on a ship slot
 * swaps, replaces, clears or appends. Dropping on the separate list of spare ships takes the ship
 * out of the team. Any removal that would leave no ship shows tip 27205 instead, and the base
 * release runs last in every case.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuildWarChangeShipItemDragDrop : CommonDragDropItem {

	GuildController guildController
    {
        get
        {
            return (GuildController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Guild);
        }
    }

    GuildWarManager guildWarManager
    {
        get
        {
            return guildController.guildWarManager;
        }
    }

    WarshipController warshipController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController;
        }
    }

    protected override void OnDragDropRelease(GameObject surface)
    {
        Debug.Log("surface: " + surface);

        if (surface != null)
        {
            GuildWarChangeShipItem shipItem = orgGameObject.GetComponent<GuildWarChangeShipItem>();
            GuildWarChangeShipItem toShipItem = surface.GetComponent<GuildWarChangeShipItem>();
            if (shipItem != null)
            {
                // The is check also fails when the card holds no ship, so dropping an empty card
                // changes nothing.
                if(shipItem.GetItem() is AbsWarship)
                {
                    if (toShipItem != null)
                    {
                        AbsWarship ship = shipItem.GetItem();
                        AbsWarship toShip = toShipItem.GetItem();
                        // toShip is null for an empty slot, and the panel pads the list with nulls
                        // up to five, so Contains(null) can be true and steer the drop into the
                        // branches below.
                        if (ship != null && ship != toShip)
                        {
                            List<AbsWarship> shipList = guildWarManager.myGuildWarTeam.fightShipList;
                            if (shipItem.GetIndex() < shipList.Count)
                            {
                                // Covers two ships already in the team, and also a team ship
                                // dropped on an empty padded slot. For example, the ship at 0 and
                                // null at 3 end as null at 0 and the ship at 3.
                                if (shipList.Contains(ship) && shipList.Contains(toShip))
                                {
                                    shipList[shipItem.GetIndex()] = toShip;
                                    shipList[toShipItem.GetIndex()] = ship;
                                }
                                else
                                {
                                    if (shipList.Contains(ship) && !shipList.Contains(toShip))
                                    {
                                        // Counts only real ships, so the last remaining ship can't
                                        // be removed this way.
                                        if (shipList.FindAll(s => s != null).Count > 1)
                                        {
                                            shipList[shipItem.GetIndex()] = null;
                                        }
                                        else
                                        {
                                            TipManager.GetInstance().ShowTip(27205, null, null, null, null);
                                        }
                                    }
                                    else if (!shipList.Contains(ship) && shipList.Contains(toShip))
                                    {
                                        // A ship from outside the team takes the target slot, and
                                        // the ship it replaces goes back to the spare ships.
                                        shipList[toShipItem.GetIndex()] = ship;
                                    }
                                    else if (shipList.Count < 5)
                                    {
                                        // Reached when neither ship is in the list; five matches
                                        // the slots the panel builds.
                                        shipList.Add(ship);
                                    }
                                }
                                GuildWarAction.GetInstance().SetShipTeam(shipList);
                            }
                            else
                            {
                                // When the source index is at or past the list end, the ship is
                                // added only if the team list is empty.
                                if (shipList.Count == 0)
                                {
                                    shipList.Add(ship);
                                    GuildWarAction.GetInstance().SetShipTeam(shipList);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Dropping a team ship onto the spare-ship list clears its slot to null,
                        // so the other slots keep their positions.
                        GuildWarChangeMyShipListItem myListitem = surface.GetComponent<GuildWarChangeMyShipListItem>();
                        if(myListitem != null)
                        {
                            List<AbsWarship> shipList = guildWarManager.myGuildWarTeam.fightShipList;
                            if (shipItem.GetIndex() < shipList.Count)
                            {
                                AbsWarship ship = shipItem.GetItem();
                                if (ship != null && shipList.Contains(ship))
                                {
                                    if (shipList.FindAll(s => s != null).Count > 1)
                                    {
                                        shipList[shipItem.GetIndex()] = null;
                                        GuildWarAction.GetInstance().SetShipTeam(shipList);
                                    }
                                    else
                                    {
                                        TipManager.GetInstance().ShowTip(27205, null, null, null, null);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            
        }

        base.OnDragDropRelease(surface);
    }
}
