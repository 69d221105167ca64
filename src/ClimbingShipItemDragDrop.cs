/*
 * Handles dragging ship slots between the team row and the ship list. On release over another ship
 * slot, it swaps team positions, moves a ship into the team, pulls one out or appends it,
 * depending on which ships are already in the team list. Release over a ship list entry removes
 * the dragged ship from the team. Every change is saved through the controller, the champion ship
 * is locked while it has help uses, and removal never leaves the team without a ship.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClimbingShipItemDragDrop : CommonDragDropItem 
{
    protected override void OnDragDropStart()
    {
        base.OnDragDropStart();

        // Re-enabled at drag start when this item carries a UIDragScrollView.
        UIDragScrollView scrollView = GetComponent<UIDragScrollView>();
        
        if(scrollView)
            scrollView.enabled = true;        
    }

    protected override void OnDragDropRelease(GameObject surface) 
    {
        Debug.Log ("surface: " + surface);
        if(surface != null)
        {
            ClimbingShipItem orgItem = orgGameObject.GetComponent<ClimbingShipItem>();
            ClimbingShipItem targetItem = surface.GetComponent<ClimbingShipItem>();
            
            // Only a slot holding a ship can trigger a change; empty slots fall through to the
            // base release.
            if (orgItem != null && orgItem.GetItemValue() is AbsWarship)
            {
                if(targetItem != null)
                {
					AbsWarship fromShip = (AbsWarship)orgItem.GetItemValue();
	            	AbsWarship targetShip = (AbsWarship)targetItem.GetItemValue();

	                if (fromShip != null && fromShip != targetShip)
	                {
						// Moving the champion in or out is refused with tip 27207 while it has
						// help uses. The base release is called here because the return skips the
						// one at the end.
						if(fromShip.id == climbingController.championShipId || (targetShip != null && targetShip.id == climbingController.championShipId))
						{
							if(climbingController.championCanHelpCount > 0)
							{
								base.OnDragDropRelease (surface);
								TipManager.GetInstance().ShowTip(27207);
								return;
							}
						}
	                    List<AbsWarship> climbingShipList = climbingController.GetSelfClimbingShipList();

	                    // Only a drag starting inside the team list's range takes these branches;
	                    // Contains decides which side each ship is on.
	                    if (orgItem.GetIndex() < climbingShipList.Count)
	                    {
	                        // Both ships are in the team, so they swap positions. A null target
	                        // matches a null entry left by an earlier removal, so dropping on an
	                        // emptied slot moves the ship there.
	                        if (climbingShipList.Contains(fromShip) && climbingShipList.Contains(targetShip))
	                        {
	                            climbingShipList[orgItem.GetIndex()] = targetShip;
	                            climbingShipList[targetItem.GetIndex()] = fromShip;
	                            climbingController.ApplySaveSelfClimbingShips();
	                        }
	                        else if (climbingShipList.Contains(fromShip) && !climbingShipList.Contains(targetShip))
	                        {
	                            // The ship is dropped outside the team and is removed only if
	                            // another ship stays: with two ships one is cleared, with one, tip
	                            // 27205 shows instead.
	                            if (climbingShipList.FindAll(s => s != null).Count > 1)
	                            {
	                                climbingShipList[orgItem.GetIndex()] = null;
	                            }
	                            else
	                            {
	                                TipManager.GetInstance().ShowTip(27205);
	                            }

	                            climbingController.ApplySaveSelfClimbingShips();
	                        }
	                        else if (!climbingShipList.Contains(fromShip) && climbingShipList.Contains(targetShip))
	                        {
	                            // A list ship dropped on a team ship replaces it, and the
	                            // displaced ship leaves the team.
	                            climbingShipList[targetItem.GetIndex()] = fromShip;

	                            climbingController.ApplySaveSelfClimbingShips();
	                        }
	                        else
	                        {
								// Neither ship is in the team: the dragged one is appended only
								// while fewer than 5 entries exist.
								if (climbingShipList.Count < 5)
	                            {
	                                climbingShipList.Add(fromShip);
	                            }

	                            climbingController.ApplySaveSelfClimbingShips();
	                        }
	                    }
	                    else
	                    {
	                        // A starting index past the list end is accepted only when the team is
	                        // empty, and the ship becomes its first entry.
	                        if(climbingShipList.Count == 0)
	                        {
	                            climbingShipList.Add(fromShip);
	                            climbingController.ApplySaveSelfClimbingShips();
	                        }
	                    }
	                }

	            }
                else if(surface.GetComponent<ClimbingMyShipListItem>() != null)
                {
					List<AbsWarship> climbingShipList = climbingController.GetSelfClimbingShipList();
                    // Dropped onto the ship list itself, the same removal rule applies, keeping at
                    // least one ship.
                    if (orgItem.GetIndex() < climbingShipList.Count)
                    {
                        //移除 
						AbsWarship fromShip = (AbsWarship)orgItem.GetItemValue();

                        if (fromShip != null && climbingShipList.Contains(fromShip))
                        {
                            if (climbingShipList.FindAll(s => s != null).Count > 1)
                            {
                                climbingShipList[orgItem.GetIndex()] = null;
                                climbingController.ApplySaveSelfClimbingShips();
                            }
                            else
                            {
                                TipManager.GetInstance().ShowTip(27205);
                            }
                        }
                    }
                } 
            }
        }

        base.OnDragDropRelease(surface);
    }
    
    private ClimbingController climbingController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CLIMBING_TOWER) as ClimbingController;
        }
    }

    private WarshipController warshipController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController;
        }
    }
}
