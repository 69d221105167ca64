/*
 * Fills a grid with one item for each owned warship that is not already placed in a fleet. Init
 * loads the item prefab and must run before Refresh. Refresh clears the grid and checks each ship
 * against the ordinary arena fleet or, in the peak arena, against both team fleets. It adds an
 * ArenaShipItem for every ship not found.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArenaShipItemGroup : MonoBehaviour {

	public UIGrid grid;
	private GameObject itemPrefab;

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
	/// Refresh adds children cloned from this prefab, so it must be loaded first.
	/// </summary>
	public void Init()
	{
		itemPrefab = Resources.Load(Config.ComponentItemPath + Config.ArenaShipItem) as GameObject;
	}

	public void Refresh()
	{
		// Clearing first makes each Refresh rebuild the list rather than add duplicates.
		BasePanel.DelAllItem (grid);

		List<AbsWarship> warshipList = warshipController.GetWarshipList (false);

		if (peakarenaController.enterPeakArena == false)
		{
			List<ushort> SelfWarship = arenaController.GetSelfWarshipIdList();
			for (int i = 0; i < warshipList.Count; i++) 
			{
				// isAdd turns true when the ship's ID is in the fleet list, and such ships are
				// left out. Example: owned IDs 3, 7 and 9 with fleet [7, 0] show items for 3 and
				// 9.
				bool isAdd = false;
				foreach (ushort id in SelfWarship) 
				{
					if(id == warshipList[i].id)
					{
						isAdd = true;
						break;
					}		
				}
				
				if(isAdd == true)	
					continue;
				
				GameObject item = NGUITools.AddChild(grid.gameObject, itemPrefab);
				ArenaShipItem ggItem = item.GetComponent<ArenaShipItem>();
				ggItem.SetItemValue(warshipList[i]);
			}			
			// Lays out the newly added children in the grid.
			grid.Reposition ();
		}
		else
		{
			// Both team lists are checked whichever team is selected, so a ship in either team is
			// excluded. A teamgroupid other than 1 or 2 leaves the grid empty and skips
			// Reposition.
			if(peakarenaController.teamgroupid == 1)
			{
				List<ushort> SelfWarship1 = peakarenaController.getSelfWarShipidlistTeam1();
				List<ushort> SelfWarship2 = peakarenaController.getSelfWarShipidlistTeam2();
				for (int i = 0; i < warshipList.Count; i++) 
				{
					bool isAdd = false;
					bool isAdd2 = false;
					foreach (ushort id in SelfWarship1) 
					{
						if(id == warshipList[i].id)
						{
							isAdd = true;
							break;
						}		
					}
					foreach (ushort id in SelfWarship2) 
					{
						if(id == warshipList[i].id)
						{
							isAdd2 = true;
							break;
						}		
					}
					
					if(isAdd == true || isAdd2 == true)	
						continue;
					
					GameObject item = NGUITools.AddChild(grid.gameObject, itemPrefab);
					ArenaShipItem ggItem = item.GetComponent<ArenaShipItem>();
					ggItem.SetItemValue(warshipList[i]);
				}	
				grid.Reposition ();
			}else if(peakarenaController.teamgroupid == 2)
			{
				List<ushort> SelfWarship1 = peakarenaController.getSelfWarShipidlistTeam1();
				List<ushort> SelfWarship2 = peakarenaController.getSelfWarShipidlistTeam2();
				for (int i = 0; i < warshipList.Count; i++) 
				{
					bool isAdd = false;
					bool isAdd2 = false;
					foreach (ushort id in SelfWarship1) 
					{
						if(id == warshipList[i].id)
						{
							isAdd = true;
							break;
						}		
					}
					foreach (ushort id in SelfWarship2) 
					{
						if(id == warshipList[i].id)
						{
							isAdd2 = true;
						}		
					}
					
					if(isAdd == true || isAdd2 == true)	
						continue;
					
					GameObject item = NGUITools.AddChild(grid.gameObject, itemPrefab);
					ArenaShipItem ggItem = item.GetComponent<ArenaShipItem>();
					ggItem.SetItemValue(warshipList[i]);
				}	
				grid.Reposition ();
			}
		}
	}
}
