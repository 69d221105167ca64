/*
 * Handles the drop at the end of dragging a ship slot in the championship team editor. If the
 * dragged item holds a warship and lands on another ship slot, the code edits the team's
 * fightShipList in place: it swaps, clears, replaces or appends ships, then sends the list through
 * ChampionGameAction.SetShipTeam. If it lands on a my-ship list entry instead, the dragged ship is
 * taken off the team. Because the shared list is edited directly, the panel sees the change at
 * once. A removal that would leave no non-null ship shows tip 27205 instead, and the base release
 * handler runs after every drop.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ChampionGameChangeShipItemDragDrop : CommonDragDropItem
{
    protected override void OnDragDropRelease(GameObject surface)
    {
        Debug.Log("surface: " + surface);
        if (surface != null)
        {
            ChampionGameChangeShipItem orgItem =  orgGameObject.GetComponent<ChampionGameChangeShipItem>();
            ChampionGameChangeShipItem itemObj = surface.GetComponent<ChampionGameChangeShipItem>();
            
            
            // Nothing happens unless the dragged source holds a warship; a drop on empty space
            // also falls through to the base call.
            if (orgItem != null && orgItem.GetItem() as AbsWarship != null)//换组件
            {
                if (itemObj != null)
            	{
                    AbsWarship orgWarship = orgItem.GetItem() as AbsWarship;
                    AbsWarship warship = itemObj.GetItem() as AbsWarship;
	                // A ship dropped on its own slot is ignored; warship is null when the target
	                // slot is empty.
	                if (orgWarship != null && orgWarship != warship)
	                {
                        List<AbsWarship> shipList = championGameController.myChampionGameTeam.fightShipList;
                        // The source index must fall inside the team list; a source outside that
                        // range is only used when the list is empty.
                        if (orgItem.GetIndex() < shipList.Count)
                        {
                            // A null target counts as being in the team when the list holds
                            // padding nulls, so dropping on an empty slot swaps the ship with that
                            // null. Example: A at 0 and B at 2 become B at 0 and A at 2.
                            if (shipList.Contains(orgWarship) && shipList.Contains(warship))
                            {
                                shipList[orgItem.GetIndex()] = warship;
                                shipList[itemObj.GetIndex()] = orgWarship;
                                ChampionGameAction.GetInstance().SetShipTeam(shipList);
                            }
                            else
                            {
                                // A team ship dropped on a slot whose ship is not in the team
                                // clears its own slot, unless it is the last non-null ship.
                                if (shipList.Contains(orgWarship) && !shipList.Contains(warship))
                                {
                                    if (shipList.FindAll(s => s != null).Count > 1)
                                    {
                                        shipList[orgItem.GetIndex()] = null;
                                    }
                                    else
                                    {
                                        TipManager.GetInstance().ShowTip(27205, null, null, null, null);
                                    }


                                }
                                else if (!shipList.Contains(orgWarship) && shipList.Contains(warship))
                                {
                                    // A ship from outside the team takes the target member's slot,
                                    // and that member leaves the list.
                                    shipList[itemObj.GetIndex()] = orgWarship;
                                }
                                else
                                {
                                    // When neither ship is in the team, the dragged ship is
                                    // appended only while there are fewer than five entries,
                                    // matching the five team slots.
                                    if (shipList.Count < 5)
                                    {
                                        shipList.Add(orgWarship);
                                    }
                                }
                                // The list is sent even when no entry changed, for example after
                                // the tip.
                                ChampionGameAction.GetInstance().SetShipTeam(shipList);

                            }
                        }
                        else
                        {
                            // With an empty list every index is out of range, so the ship simply
                            // becomes the first entry.
                            if (shipList.Count == 0)
                            {
                                shipList.Add(orgWarship);
                                ChampionGameAction.GetInstance().SetShipTeam(shipList);
                            }
                        }
	                }
            	}
            	else
            	{
                    // A team ship dropped on the my-ship list leaves null in its slot, so the
                    // other members keep their indices.
                    if (surface.GetComponent<ChampionGameChangeMyShipListItem>() != null)//队伍-> 列表
	                {
	                    
                        List<AbsWarship> shipList = championGameController.myChampionGameTeam.fightShipList;
                        if (orgItem.GetIndex() < shipList.Count)
                        {
                            AbsWarship wship = orgItem.GetItem() as AbsWarship;
                            if (wship != null && shipList.Contains(wship))
                            {
                                // At least one non-null ship must remain in the team.
                                if (shipList.FindAll(s => s != null).Count > 1)
                                {
                                    shipList[orgItem.GetIndex()] = null;
                                    ChampionGameAction.GetInstance().SetShipTeam(shipList);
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
       
        
        base.OnDragDropRelease(surface);
    }
    /// <summary>
    /// The championship handler is looked up from the current player on every access and is not
    /// cached.
    /// </summary>
    private ChampionGameController championGameController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ChampionGame) as ChampionGameController; }
    }
    private WarshipController warshipController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController; }
    }
}
