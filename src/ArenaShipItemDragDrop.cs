/*
 * Rearranges the player's arena fleet when one fleet slot item is dragged onto another. On release
 * it reads the ship in the dragged slot and the ship in the target slot. It writes the swap or
 * move into the fleet ID list of the ordinary arena, or of the selected peak arena team, and asks
 * the matching controller to save that fleet. Last, it hands over to the base drag-drop handling.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArenaShipItemDragDrop : CommonDragDropItem {

	/// <summary>
	/// Arena controller
	/// </summary>
	/// <value>The arena controller.</value>
	ArenaController arenaController
	{
		get
		{
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Arena) as ArenaController;
		}
	}
	PeakArenaController peakarenaController
	{
		get
		{
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.PeakArena) as PeakArenaController;
		}
	}
	/// <summary>
	/// 军舰manager
	/// </summary>
	/// <value>The warship controller.</value>
	WarshipController warshipController
	{
		get
		{
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController;
		}
	}

	protected override void OnDragDropRelease (GameObject surface)
	{
		Debug.Log("surface: " + surface);

		// With no surface, or when either object lacks an ArenaFleetItem, no list is touched, but
		// the base handling at the end still runs.
		if (surface != null) 
		{
			
			// orgGameObject is the dragged item's object. s1 below is its ship and s2 is the ship
			// in the target slot; each is null when the slot holds no AbsWarship.
			ArenaFleetItem arenaFleetItem = orgGameObject.GetComponent<ArenaFleetItem> ();
			ArenaFleetItem ggArenaFleetItem = surface.GetComponent<ArenaFleetItem> ();

			// enterPeakArena selects which lists are edited; false means the ordinary arena's
			// single fleet list.
			if (peakarenaController.enterPeakArena == false)
			{
				if (arenaFleetItem != null && ggArenaFleetItem != null) {
					List<ushort> SelfWarship = arenaController.GetSelfWarshipIdList ();

					AbsWarship s1;
					s1 = (arenaFleetItem.GetItemValue() is AbsWarship)?(AbsWarship)arenaFleetItem.GetItemValue():null;

					AbsWarship s2;
					s2 = (ggArenaFleetItem.GetItemValue() is AbsWarship)?(AbsWarship)ggArenaFleetItem.GetItemValue():null;

					// When both slots are filled, the two IDs trade places. A zero entry marks an
					// empty slot in the list.
					if(s1 != null && s2 != null)
					{
						SelfWarship[arenaFleetItem.GetIndex ()] = (ushort)s2.id;
						SelfWarship[ggArenaFleetItem.GetIndex ()] = (ushort)s1.id;
					}
					else if(s1 != null && s2 == null)
					{
						// When only the dragged slot has a ship, its entry becomes 0 and the
						// ship's ID goes to the target index. If that index is past the list, the
						// ID is added at the end instead. Example: with list [5, 0], dragging ship
						// 5 from slot 0 onto slot 2 gives [0, 0, 5].
						SelfWarship[arenaFleetItem.GetIndex ()] = (ushort)0;

						if(ggArenaFleetItem.GetIndex() >= SelfWarship.Count)
						{
							SelfWarship.Add((ushort)s1.id);
						}else{
							SelfWarship[ggArenaFleetItem.GetIndex ()] = (ushort)s1.id;
						}
					}
					else if(s1 == null && s2 != null)
					{
						// When only the target has a ship, this mirrors the case above: the
						// target's ID moves to the dragged slot (appended when past the end), and
						// the target entry becomes 0.
						if(arenaFleetItem.GetIndex() >= SelfWarship.Count)
						{
							SelfWarship.Add((ushort)s2.id);
						}else{
							SelfWarship[arenaFleetItem.GetIndex ()] = (ushort)s2.id;
						}

						SelfWarship[ggArenaFleetItem.GetIndex ()] = (ushort)0;
					}

					// Runs even when neither slot held a ship, so every drop between two fleet
					// items sends a save request.
					arenaController.ApplySaveSelfFleet ();
				}
			}
			else
			{
				if (arenaFleetItem != null && ggArenaFleetItem != null) {
					List<ushort> SelfWarship1 = peakarenaController.getSelfWarShipidlistTeam1();
					List<ushort> SelfWarship2 = peakarenaController.getSelfWarShipidlistTeam2();
					AbsWarship s1;
					s1 = (arenaFleetItem.GetItemValue() is AbsWarship)?(AbsWarship)arenaFleetItem.GetItemValue():null;

					AbsWarship s2;
					s2 = (ggArenaFleetItem.GetItemValue() is AbsWarship)?(AbsWarship)ggArenaFleetItem.GetItemValue():null;
					// teamgroupid picks which team list gets the edit, using the same three cases
					// as above. Any value other than 1 or 2 changes and saves nothing.
					if (peakarenaController.teamgroupid == 1)//自己选1队
					{
						if(s1 != null && s2 != null)
						{
							SelfWarship1[arenaFleetItem.GetIndex ()] = (ushort)s2.id;
							SelfWarship1[ggArenaFleetItem.GetIndex ()] = (ushort)s1.id;
						}
						else if(s1 != null && s2 == null)
						{
							SelfWarship1[arenaFleetItem.GetIndex ()] = (ushort)0;
							
							if(ggArenaFleetItem.GetIndex() >= SelfWarship1.Count)
							{
								SelfWarship1.Add((ushort)s1.id);
							}else{
								SelfWarship1[ggArenaFleetItem.GetIndex ()] = (ushort)s1.id;
							}
						}
						else if(s1 == null && s2 != null)
						{
							if(arenaFleetItem.GetIndex() >= SelfWarship1.Count)
							{
								SelfWarship1.Add((ushort)s2.id);
							}else{
								SelfWarship1[arenaFleetItem.GetIndex ()] = (ushort)s2.id;
							}
							
							SelfWarship1[ggArenaFleetItem.GetIndex ()] = (ushort)0;
						}

						// The team number is passed so that the controller saves that team's
						// fleet.
						peakarenaController.ApplySaveSelfFleet((byte)peakarenaController.teamgroupid);
					}else if(peakarenaController.teamgroupid == 2)
					{
						if(s1 != null && s2 != null)
						{
							SelfWarship2[arenaFleetItem.GetIndex ()] = (ushort)s2.id;
							SelfWarship2[ggArenaFleetItem.GetIndex ()] = (ushort)s1.id;
						}
						else if(s1 != null && s2 == null)
						{
							SelfWarship2[arenaFleetItem.GetIndex ()] = (ushort)0;
							
							if(ggArenaFleetItem.GetIndex() >= SelfWarship2.Count)
							{
								SelfWarship2.Add((ushort)s1.id);
							}else{
								SelfWarship2[ggArenaFleetItem.GetIndex ()] = (ushort)s1.id;
							}
						}
						else if(s1 == null && s2 != null)
						{
							if(arenaFleetItem.GetIndex() >= SelfWarship2.Count)
							{
								SelfWarship2.Add((ushort)s2.id);
							}else{
								SelfWarship2[arenaFleetItem.GetIndex ()] = (ushort)s2.id;
							}
							
							SelfWarship2[ggArenaFleetItem.GetIndex ()] = (ushort)0;
						}

						peakarenaController.ApplySaveSelfFleet((byte)peakarenaController.teamgroupid);
					}
				}
			}
		} 	
		// Runs after the fleet edits on every release, including when surface is null.
		base.OnDragDropRelease (surface);
	}
}
