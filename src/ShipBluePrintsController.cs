/*
 * Holds the player's blueprint state: a per-ship developed flag, the list of BluePrintsShip items
 * shown in the UI, and the single ship under development with its shared countdown timer.
 * GetShipStateInfo rebuilds all of this from a full server snapshot. The OnAccept handlers then
 * patch single entries from result messages and refresh the current panel. Most queries read
 * ship_list, so they find nothing until a snapshot has been loaded.
 */
using System;
using System.Collections.Generic;
using Util;

public class ShipBluePrintsController : IHandler
{
	private Player player;

	public bool isInitFinish;

	/// <summary>
	/// Id of the ship being developed; it is set to 0 after a successful finish result.
	/// </summary>
	public int DevelopmentID;

	public int StarTime;

	/// <summary>
	/// Keyed by blueprint ship id; the value is true when the server bitmask marks the ship as
	/// developed.
	/// </summary>
	public Dictionary<int, bool> ShipState = new Dictionary<int, bool>();

	public MyTime Timecount = new MyTime();

	/// <summary>
	/// Holds postCondition values of developed ships, plus any ids seeded by InitCanDev; entries
	/// are appended and may repeat.
	/// </summary>
	public List<int> CanDev = new List<int>();

	public List<BluePrintsShip> ship_list = new List<BluePrintsShip>();

	public BluePrintsShip CurShip;

	public int CurSelectLv;

	public bool FinishResult;

	private GuideController guideController
	{
		get
		{
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUIDE) as GuideController;
		}
	}

	public ShipBluePrintsController(Player oPlayer)
	{
		player = oPlayer;
	}

	public HandlerType GetHanderType()
	{
		return HandlerType.ShipBluePrints;
	}

	public void Init(Player oPlayer)
	{
		player = oPlayer;
		isInitFinish = true;
		if (!GameManager.GetInstance().IsDemo)
		{
			ShipBluePrintsAction.GetInstance().ApplyBluePrints();
		}
	}

	public bool IsEnd()
	{
		return true;
	}

	public void ApplyBluePrints()
	{
		ShipBluePrintsAction.GetInstance().ApplyBluePrints();
	}

	/// <summary>
	/// The buffer holds a uint16 developing ship id, an int32 start time, a byte count n and then n
	/// mask bytes. All three collections are cleared first, so a repeated snapshot replaces the old
	/// state rather than appending to it.
	/// </summary>
	public bool GetShipStateInfo(ByteBuffer buffer)
	{
		WarshipController warshipController = (WarshipController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP);
		ShipState.Clear();
		CanDev.Clear();
		ship_list.Clear();
		Player player = GameManager.GetInstance().GetPlayer();
		ushort value;
		buffer.ReadUInt16(out value);
		DevelopmentID = value;
		int value2;
		buffer.ReadInt32(out value2);
		StarTime = value2;
		Timecount = TimeManager.GetInstance().AddTime(StarTime);
		byte value3;
		buffer.ReadByte(out value3);
		byte[] array = new byte[value3];
		for (int i = 0; i < array.Length; i++)
		{
			byte value4;
			buffer.ReadByte(out value4);
			array[i] = value4;
		}
		foreach (int allShipId in ShipBluePrintsPool.GetAllShipId())
		{
			// The bit index is the ship id minus 10000, so ship 10003 is looked up at element 3 of
			// the mask.
			bool flag = FillBitElementHelper.checkElement(array, allShipId - 10000);
			ShipState.Add(allShipId, flag);
			if (flag)
			{
				CanDev.Add(ShipBluePrintsPool.GetBluePrintsInfo(allShipId).postCondition);
			}
			BluePrintsShip bluePrintsShip = new BluePrintsShip();
			bluePrintsShip.id = allShipId;
			// A developed ship becomes HAVE only if the warship handler already owns it; the
			// developing id is checked only when the mask bit is clear.
			if (flag)
			{
				if (warshipController.GetWarship(allShipId) != null)
				{
					bluePrintsShip.state = BluePrintState.HAVE;
				}
				else
				{
					bluePrintsShip.state = BluePrintState.DEVELOPED;
				}
			}
			else if (DevelopmentID == allShipId)
			{
				bluePrintsShip.state = BluePrintState.DEVELOPING;
				bluePrintsShip.SetTime(Timecount);
			}
			else
			{
				bluePrintsShip.state = BluePrintState.NODEVELOP;
			}
			ship_list.Add(bluePrintsShip);
		}
		return true;
	}

	/// <summary>
	/// Uses the same header layout as the snapshot, without the mask; the id must already be in
	/// ship_list for the timer to be attached.
	/// </summary>
	public bool OnAcceptDevInfo(ByteBuffer buffer)
	{
		ushort value;
		buffer.ReadUInt16(out value);
		DevelopmentID = value;
		int value2;
		buffer.ReadInt32(out value2);
		StarTime = value2;
		Timecount = TimeManager.GetInstance().AddTime(StarTime);
		BluePrintsShip bluePrintShip = GetBluePrintShip(value);
		bluePrintShip.SetTime(Timecount);
		PanelManager.GetInstance().RefrushCurrentPanel();
		return true;
	}

	public bool OnAcceptApplyDevelopment(ByteBuffer buffer)
	{
		ushort value;
		buffer.ReadUInt16(out value);
		byte value2;
		buffer.ReadByte(out value2);
		// Result byte 1 means success; any other value only refreshes the panel and returns false.
		if (value2 == 1)
		{
			ShipBluePrintsInfo bluePrintsInfo = ShipBluePrintsPool.GetBluePrintsInfo(value);
			// An existing timer is reset in place to the blueprint's devNeedTime rather than a
			// second one being registered with TimeManager.
			if (Timecount != null)
			{
				Timecount.currentTime = bluePrintsInfo.devNeedTime;
			}
			else
			{
				Timecount = TimeManager.GetInstance().AddTime(bluePrintsInfo.devNeedTime);
			}
			DevelopmentID = value;
			BluePrintsShip bluePrintShip = GetBluePrintShip(value);
			bluePrintShip.SetTime(Timecount);
			bluePrintShip.state = BluePrintState.DEVELOPING;
			PanelManager.GetInstance().RefrushCurrentPanel();
			return true;
		}
		PanelManager.GetInstance().RefrushCurrentPanel();
		return false;
	}

	public bool OnAcceptApplyFinishDev(ByteBuffer buffer)
	{
		ushort value;
		buffer.ReadUInt16(out value);
		byte value2;
		buffer.ReadByte(out value2);
		if (value2 == 1)
		{
			// On success the ship is marked developed, its postCondition is unlocked in CanDev,
			// and both the shared timer and the ship's own timer reference are cleared.
			ShipState[value] = true;
			DevelopmentID = 0;
			Timecount.currentTime = 0f;
			CanDev.Add(ShipBluePrintsPool.GetBluePrintsInfo(value).postCondition);
			BluePrintsShip bluePrintShip = GetBluePrintShip(value);
			// Requires the ship to hold a timer from SetTime; it is zeroed and then detached.
			bluePrintShip.time.currentTime = 0f;
			bluePrintShip.time = null;
			bluePrintShip.state = BluePrintState.DEVELOPED;
			PanelManager.GetInstance().RefrushCurrentPanel();
			return true;
		}
		PanelManager.GetInstance().RefrushCurrentPanel();
		return false;
	}

	public void OnAccpetApplyBuy(ByteBuffer buffer = null)
	{
		WarshipController warshipController = (WarshipController)player.GetHandler(HandlerType.WARSHIP);
		ushort value;
		buffer.ReadUInt16(out value);
		byte value2;
		buffer.ReadByte(out value2);
		// Result 1 adds the ship, marks its blueprint HAVE, reveals GoShipHouse if the blueprint
		// panel is open and refreshes. Result 2 adds the ship with a different tip and leaves
		// blueprint state and the panel untouched. Any other value adds nothing.
		if (value2 == 1)
		{
			AbsWarship absWarship = warshipController.AddWarship(value);
			absWarship.GetUnitCollection().InitDefaultUnit();
			BluePrintsShip bluePrintShip = GetBluePrintShip(value);
			if (bluePrintShip != null)
			{
				bluePrintShip.state = BluePrintState.HAVE;
			}
			ShipBluePrintsPanel shipBluePrintsPanel = (ShipBluePrintsPanel)PanelManager.GetInstance().GetPanel("ShipBluePrintsPanel");
			if (shipBluePrintsPanel != null)
			{
				shipBluePrintsPanel.GoShipHouse.SetActive(true);
			}
			TipManager.GetInstance().ShowAddShipTip(absWarship);
			PanelManager.GetInstance().RefrushCurrentPanel();
		}
		else if (value2 == 2)
		{
			AbsWarship absWarship2 = warshipController.AddWarship(value);
			absWarship2.GetUnitCollection().InitDefaultUnit();
			TipManager.GetInstance().ShowAddCatchShipTip(absWarship2);
			if (AccountControl.GetInstance().GetAreaType() == AreaType.America && value == 10017)
			{
				DraviTraGameSDK.toSendFBEventsList(4, 0);
			}
		}
		// For the America area the ship-level report below runs whatever the result byte was, and
		// only levels 3, 4 and 5 send a report.
		if (AccountControl.GetInstance().GetAreaType() != AreaType.America)
		{
			return;
		}
		if (WarshipPool.GetWarshipInfo(value).lv == 3)
		{
			DraviTraGameSDK.submitExtendData("shipcard3", GameManager.GetInstance().GetPlayer().level, GameManager.GetInstance().GetPlayer().LastExp, value, 0, WarshipPool.GetWarshipInfo(value).lv, 0, 0);
		}
		else if (WarshipPool.GetWarshipInfo(value).lv == 4)
		{
			DraviTraGameSDK.submitExtendData("shipcard4", GameManager.GetInstance().GetPlayer().level, GameManager.GetInstance().GetPlayer().LastExp, value, 0, WarshipPool.GetWarshipInfo(value).lv, 0, 0);
		}
		else if (WarshipPool.GetWarshipInfo(value).lv == 5)
		{
			DraviTraGameSDK.submitExtendData("shipcard5", GameManager.GetInstance().GetPlayer().level, GameManager.GetInstance().GetPlayer().LastExp, value, 0, WarshipPool.GetWarshipInfo(value).lv, 0, 0);
		}
	}

	public bool GetWarShip(int id)
	{
		Player player = GameManager.GetInstance().GetPlayer();
		WarshipController warshipController = (WarshipController)player.GetHandler(HandlerType.WARSHIP);
		if (warshipController.GetWarship(id) != null)
		{
			return true;
		}
		return false;
	}

	public void InitCanDev()
	{
		CanDev.Add(10001);
		CanDev.Add(10002);
		CanDev.Add(10003);
		CanDev.Add(10004);
		CanDev.Add(10005);
		CanDev.Add(20001);
		CanDev.Add(20002);
		CanDev.Add(20003);
		CanDev.Add(20004);
		CanDev.Add(20005);
	}

	public List<int> GetShipList(int team)
	{
		return ShipBluePrintsPool.GetShipID(team);
	}

	/// <summary>
	/// preCondition must be a key in ShipState, which GetShipStateInfo fills; the result is that
	/// ship's developed flag.
	/// </summary>
	public bool GetCanDev(int id)
	{
		int preCondition = ShipBluePrintsPool.GetBluePrintsInfo(id).preCondition;
		if (ShipState[preCondition])
		{
			return true;
		}
		return false;
	}

	public BluePrintsShip GetBluePrintShip(int id)
	{
		for (int i = 0; i < ship_list.Count; i++)
		{
			if (ship_list[i].id == id)
			{
				return ship_list[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Pages are 1-based with four ships each: index 2 returns positions 4 to 7 of the level list,
	/// and fewer on the last page.
	/// </summary>
	public List<BluePrintsShip> GetShipFromPage(int index, int lv)
	{
		List<BluePrintsShip> list = new List<BluePrintsShip>();
		List<BluePrintsShip> shipForLv = GetShipForLv(lv);
		int num = (index - 1) * 4;
		for (int i = num; i < num + 4; i++)
		{
			if (i < shipForLv.Count)
			{
				list.Add(shipForLv[i]);
			}
		}
		return list;
	}

	public List<BluePrintsShip> GetShipForLv(int lv)
	{
		List<BluePrintsShip> list = new List<BluePrintsShip>();
		// Levels below 6 give non-carrier ships of exactly that level; 6 or above gives every
		// LCARRIER ship regardless of level.
		if (lv < 6)
		{
			for (int i = 0; i < ship_list.Count; i++)
			{
				if (ship_list[i] != null && ship_list[i].GetShipInfo != null && ship_list[i].GetShipInfo.lv == lv && ship_list[i].GetShipInfo.typeId != WarshipType.LCARRIER)
				{
					list.Add(ship_list[i]);
				}
			}
		}
		else
		{
			for (int j = 0; j < ship_list.Count; j++)
			{
				if (ship_list[j] != null && ship_list[j].GetShipInfo != null && ship_list[j].GetShipInfo.typeId == WarshipType.LCARRIER)
				{
					list.Add(ship_list[j]);
				}
			}
		}
		return list;
	}

	/// <summary>
	/// Returns true when any undeveloped ship meets both its port level and prestige requirements,
	/// with building 5 used as the port.
	/// </summary>
	public bool Check()
	{
		ConstructionController constructionController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BUILDING) as ConstructionController;
		Construction building = constructionController.GetBuilding(5);
		for (int i = 0; i < ship_list.Count; i++)
		{
			if (ship_list[i].state == BluePrintState.NODEVELOP)
			{
				BluePrintsShip bluePrintsShip = ship_list[i];
				if (building.GetBuildingInfo().level >= bluePrintsShip.GetBluePrintsInfo.devNeedNavalPortLevel && GameManager.GetInstance().GetPlayer().prestige >= bluePrintsShip.GetBluePrintsInfo.needPrestige)
				{
					return true;
				}
			}
		}
		return false;
	}

	public long GetDevelopingTime()
	{
		foreach (BluePrintsShip ship in ship_list)
		{
			if (ship != null && ship.state == BluePrintState.DEVELOPING && ship.time != null)
			{
				// The cast applies before the multiply, so a fractional time is truncated: 12.7
				// gives 12000.
				return (long)ship.time.currentTime * 1000L;
			}
		}
		return 0L;
	}

	/// <summary>
	/// Uses the same test as GetDevelopingTime, so both report the first DEVELOPING ship that holds
	/// a timer.
	/// </summary>
	public string GetDevelopingShipName()
	{
		foreach (BluePrintsShip ship in ship_list)
		{
			if (ship != null && ship.state == BluePrintState.DEVELOPING && ship.time != null)
			{
				return ship.GetShipInfo.chineseName;
			}
		}
		return string.Empty;
	}
}
