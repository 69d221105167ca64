/*
 * Client-side handling of ship-house network traffic. The request methods pack their arguments
 * into a Util.ByteBuffer and send it with GameClientNet.NetMsg.SendMsg under an odd message id.
 * ProcessMessage routes each server reply, whose id is one higher than its request, to the
 * matching On* handler. Each handler reads the reply fields in the exact order they were written,
 * then updates state held by the player's WarshipController and ShipHouseController, which are
 * looked up fresh on every access. Handlers typically finish by refreshing spell buffs, resetting
 * a ship's fight properties, playing a click sound or redrawing the current panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ShipHouseAction : IAction
{
	/// <summary>
	/// Shared instance, created on first use by GetInstance. The public constructor still allows
	/// separate instances to be made.
	/// </summary>
	public static ShipHouseAction instance;

	/// <summary>
	/// Resolved from the current player on every read, so it follows whichever player GameManager
	/// holds at that moment. The direct cast throws if the handler registered under WARSHIP is of
	/// another type.
	/// </summary>
	private WarshipController warshipController
	{
		get
		{
			return (WarshipController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP);
		}
	}

	/// <summary>
	/// Same per-read lookup as warshipController, for the ShipHouse handler.
	/// </summary>
	private ShipHouseController shiphouseController
	{
		get
		{
			return (ShipHouseController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse);
		}
	}

	public ShipHouseAction()
	{
	}

	/// <summary>
	/// Creates the instance on the first call and returns that same object on every later call.
	/// </summary>
	public static ShipHouseAction GetInstance()
	{
		if (ShipHouseAction.instance == null)
		{
			ShipHouseAction.instance = new ShipHouseAction();
		}
		return ShipHouseAction.instance;
	}

	/// <summary>
	/// Routes a server reply to its handler by id, and ids with no case are ignored. readBytes must
	/// be positioned at the start of the payload, because every handler reads its fields in
	/// sequence from the current position.
	/// </summary>
	public void ProcessMessage(ushort msgId, Util.ByteBuffer readBytes)
	{
		ushort num = msgId;
		switch (num)
		{
		case 1202:
			this.OnApplyShips(readBytes);
			return;
		case 1204:
			this.OnApplyShipOnTeam(readBytes);
			return;
		case 1206:
			this.OnApplyShiUnLoad(readBytes);
			return;
		case 1208:
			this.OnChangeShipPos(readBytes);
			return;
		case 1210:
			this.OnCreatUnit(readBytes);
			return;
		case 1212:
			this.OnReplaceUnit(readBytes);
			return;
		case 1214:
			this.OnRepairUnit(readBytes);
			return;
		case 1216:
			this.OnRepairAllUnit(readBytes);
			return;
		case 1218:
			this.OnEquipCaptain(readBytes);
			return;
		case 1220:
			this.OnUnEquipCaptain(readBytes);
			return;
		case 1222:
			this.OnSellShip(readBytes);
			return;
		case 1224:
			this.OnApplyLevelUp(readBytes);
			return;
		case 1226:
			this.OnCancelLevelUp(readBytes);
			return;
		case 1228:
			this.OnFinishLevelUp(readBytes);
			return;
		case 1232:
			this.OnRepairShip(readBytes);
			return;
		case 1238:
			this.OnApplyDestroyShipItem(readBytes);
			return;
		case 1240:
			this.OnApplyDestroy(readBytes);
			return;
		case 1242:
			this.OnApplyWarshipReform(readBytes);
			return;
		case 1244:
			this.OnApplyWarshipReformSucessPoint(readBytes);
			return;
		case 1246:
			this.OnApplyWarshipSoul(readBytes);
			return;
		case 1248:
			this.OnApplyWarshipAwaken(readBytes);
			return;
		}
	}

	/// <summary>
	/// Only in test mode does this fill the team from fixed data without the server. Otherwise it
	/// does nothing, and the real list arrives as message 1202.
	/// </summary>
	public void ApplyShips()
	{
		if (GameManager.GetInstance().IsTest)
		{
			this.OnApplyShips(null);
		}
	}

	/// <summary>
	/// Builds team slots from the server's list. Outside test mode the wire layout is a team count
	/// byte; then, per team, a team id byte, a state byte and a slot count byte; then, per slot, a
	/// position byte and a ship id ushort. For example, 1 | 1,2,1 | 0,10006 sets team 1 to state 2
	/// and puts ship 10006 at position 0 as its main ship.
	/// </summary>
	public void OnApplyShips(Util.ByteBuffer buffer)
	{
		// Demo mode seeds team 1, position 0 with ship 10006 as the main ship. Execution then
		// continues into the test or network branch below.
		if (GameManager.GetInstance().IsDemo)
		{
			byte b = 0;
			short id = 10006;
			byte b2 = 1;
			ShipTeamPos shipTeamPos = this.shiphouseController.GetShipTeamPos(1, (int)b);
			shipTeamPos.pos = b;
			shipTeamPos.ship = this.warshipController.GetWarship(id);
			shipTeamPos.isMainShip = (b2 == 1);
		}
		// In test mode the buffer is never read, so the null that ApplyShips passes is acceptable.
		// On the network path the buffer must be non-null.
		if (GameManager.GetInstance().IsTest)
		{
			byte b3 = 0;
			short id2 = 10006;
			byte b4 = 1;
			ShipTeamPos shipTeamPos2 = this.shiphouseController.GetShipTeamPos(1, (int)b3);
			shipTeamPos2.pos = b3;
			shipTeamPos2.ship = this.warshipController.GetWarship(id2);
			shipTeamPos2.isMainShip = (b4 == 1);
		}
		else
		{
			byte b5;
			buffer.ReadByte(out b5);
			for (int i = 0; i < (int)b5; i++)
			{
				byte b6;
				buffer.ReadByte(out b6);
				byte b7;
				buffer.ReadByte(out b7);
				// The received team id is used directly as the index into All_Ship_TeamList.
				ShipTeamList shipTeamList = this.shiphouseController.All_Ship_TeamList[(int)b6];
				shipTeamList.TeamState = (ShipTeamState)b7;
				byte b8;
				buffer.ReadByte(out b8);
				for (int j = 0; j < (int)b8; j++)
				{
					byte b9;
					buffer.ReadByte(out b9);
					ushort id3;
					buffer.ReadUInt16(out id3);
					// The main-ship flag comes from the position alone: only slot 0 gets b10 = 1,
					// so the ship at position 0 of each team becomes its flagship.
					byte b10 = 0;
					if (b9 == 0)
					{
						b10 = 1;
					}
					ShipTeamPos shipTeamPos3 = this.shiphouseController.GetShipTeamPos((int)b6, (int)b9);
					shipTeamPos3.pos = b9;
					shipTeamPos3.ship = this.warshipController.GetWarship(id3);
					shipTeamPos3.isMainShip = (b10 == 1);
					// GetWarship may return no ship for an id, so SetFlagShip is called only when
					// a ship was found. The slot's fields are set either way.
					if (shipTeamPos3.ship != null)
					{
						shipTeamPos3.ship.SetFlagShip(shipTeamPos3.isMainShip);
					}
				}
			}
		}
		Player player = GameManager.GetInstance().GetPlayer();
		// After loading, the first ship of GetWarshipList(true) becomes the selection, and buffs
		// are recomputed from the full list against the ships in teams. With an empty list,
		// neither the selection nor the buffs change.
		if (this.warshipController.GetWarshipList(true).Count > 0)
		{
			this.shiphouseController.curSelectShip = this.warshipController.GetWarshipList(true)[0];
			WarshipController.RefreshSpellBuff(this.warshipController.GetWarshipList(true), this.warshipController.GetInTeamWarShip());
		}
	}

	/// <summary>
	/// Request 1203 places ship id at pos in the currently selected team. The layout is team id
	/// byte, ship id int16, then position byte. The reply arrives as 1204.
	/// </summary>
	public void ApplyShipOnTeam(int pos, int id)
	{
		Util.ByteBuffer byteBuffer = new Util.ByteBuffer();
		byteBuffer.WriteByte((byte)this.shiphouseController.SelectShipTeam.TeamId);
		byteBuffer.WriteInt16((short)id);
		byteBuffer.WriteByte((byte)pos);
		GameClientNet.NetMsg.SendMsg(1203, byteBuffer, true);
	}

	/// <summary>
	/// The reply layout is team byte, ship id ushort, position byte. The team byte is read only to
	/// advance the buffer, since both slot lookups below use only the position or the ship id.
	/// </summary>
	public void OnApplyShipOnTeam(Util.ByteBuffer buffer)
	{
		byte b;
		buffer.ReadByte(out b);
		ushort id;
		buffer.ReadUInt16(out id);
		byte c;
		buffer.ReadByte(out c);
		// This is the slot already holding this ship. A null result is treated as "not placed
		// yet", and the ship is simply dropped into the target slot, replacing whatever was there.
		ShipTeamPos shipTeamPosByShipId = this.shiphouseController.GetShipTeamPosByShipId((int)id);
		ShipTeamPos shipTeamPos = this.shiphouseController.GetShipTeamPos((int)c);
		AbsWarship warship = this.warshipController.GetWarship(id);
		if (shipTeamPosByShipId != null)
		{
			// When the ship is already placed elsewhere, its old slot takes the target's current
			// occupant, or becomes empty if the target was empty.
			shipTeamPosByShipId.ship = null;
			if (shipTeamPos.ship != null)
			{
				shipTeamPosByShipId.ship = shipTeamPos.ship;
			}
			// The isMainShip flags of the two slots are exchanged. Example: moving the flagship
			// from slot 0 to slot 2 sets slot 2's flag and clears slot 0's, so the flag travels
			// with the moved ship.
			bool isMainShip = shipTeamPosByShipId.isMainShip;
			shipTeamPosByShipId.isMainShip = shipTeamPos.isMainShip;
			shipTeamPos.isMainShip = isMainShip;
			if (shipTeamPosByShipId.ship != null)
			{
				shipTeamPosByShipId.ship.SetFlagShip(shipTeamPosByShipId.isMainShip);
			}
			if (shipTeamPos.ship != null)
			{
				shipTeamPos.ship.SetFlagShip(shipTeamPos.isMainShip);
			}
		}
		// The target slot always ends holding the requested ship, after any swap above.
		shipTeamPos.ship = warship;
		// Buffs depend on which ships sit in teams, so they are recomputed after every team
		// change.
		WarshipController.RefreshSpellBuff(this.warshipController.GetWarshipList(true), this.warshipController.GetInTeamWarShip());
		MusicManager.instance.Play(AudioConfig.UI_ClickShipItem_BT, null);
		PanelManager.GetInstance().RefrushCurrentPanel();
	}

	/// <summary>
	/// Request 1205 removes a ship. Its field order differs from 1203: team id byte, position byte,
	/// then ship id int16.
	/// </summary>
	public void ApplyShiUnLoad(int pos, int id)
	{
		Util.ByteBuffer byteBuffer = new Util.ByteBuffer();
		byteBuffer.WriteByte((byte)this.shiphouseController.SelectShipTeam.TeamId);
		byteBuffer.WriteByte((byte)pos);
		byteBuffer.WriteInt16((short)id);
		Debug.Log("TeamId++" + this.shiphouseController.SelectShipTeam.TeamId + "pos" + pos);
		GameClientNet.NetMsg.SendMsg(1205, byteBuffer, true);
	}

	/// <summary>
	/// The reply mirrors the request: team byte, position byte, ship id ushort. Only the position
	/// is used to find the slot.
	/// </summary>
	public void OnApplyShiUnLoad(Util.ByteBuffer buffer)
	{
		byte b;
		buffer.ReadByte(out b);
		byte b2;
		buffer.ReadByte(out b2);
		ushort num;
		buffer.ReadUInt16(out num);
		ShipTeamPos shipTeamPos = this.shiphouseController.GetShipTeamPos((int)b2);
		if (shipTeamPos.ship != null)
		{
			// Fight properties are reset while the slot still references the ship; afterwards the
			// reference is cleared.
			shipTeamPos.ship.ReSetFightProperty();
		}
		shipTeamPos.ship = null;
		WarshipController.RefreshSpellBuff(this.warshipController.GetWarshipList(true), this.warshipController.GetInTeamWarShip());
		MusicManager.instance.Play(AudioConfig.UI_ClickShipItem_BT, null);
		PanelManager.GetInstance().RefrushCurrentPanel();
	}

	/// <summary>
	/// Request 1207 moves the ship at Cpos to Tpos within the selected team. It sends three bytes:
	/// team id, source position, target position.
	/// </summary>
	public void ChangeShipPos(int Cpos, int Tpos)
	{
		Util.ByteBuffer byteBuffer = new Util.ByteBuffer();
		byteBuffer.WriteByte((byte)this.shiphouseController.SelectShipTeam.TeamId);
		byteBuffer.WriteByte((byte)Cpos);
		byteBuffer.WriteByte((byte)Tpos);
		GameClientNet.NetMsg.SendMsg(1207, byteBuffer, true);
	}

	/// <summary>
	/// The reply is team byte, source position, target position. If the target is occupied, the two
	/// ships swap. Otherwise the source ship moves and the source slot becomes empty. That branch
	/// reads shipTeamPos.ship.id, so the source slot must hold a ship. The isMainShip flags are not
	/// touched here.
	/// </summary>
	public void OnChangeShipPos(Util.ByteBuffer buffer)
	{
		byte b;
		buffer.ReadByte(out b);
		byte b2;
		buffer.ReadByte(out b2);
		byte b3;
		buffer.ReadByte(out b3);
		ShipTeamPos shipTeamPos = this.shiphouseController.GetShipTeamPos((int)b2);
		ShipTeamPos shipTeamPos2 = this.shiphouseController.GetShipTeamPos((int)b3);
		AbsWarship ship = shipTeamPos.ship;
		if (shipTeamPos2.ship != null)
		{
			shipTeamPos.ship = shipTeamPos2.ship;
			shipTeamPos2.ship = ship;
		}
		else
		{
			AbsWarship warship = this.warshipController.GetWarship(shipTeamPos.ship.id);
			shipTeamPos2.ship = warship;
			shipTeamPos.ship = null;
		}
		// The ships in both slots recompute their fight properties, since their positions changed.
		if (shipTeamPos.ship != null)
		{
			shipTeamPos.ship.ReSetFightProperty();
		}
		if (shipTeamPos2.ship != null)
		{
			shipTeamPos2.ship.ReSetFightProperty();
		}
		WarshipController.RefreshSpellBuff(this.warshipController.GetWarshipList(true), this.warshipController.GetInTeamWarShip());
		MusicManager.instance.Play(AudioConfig.UI_ClickShipItem_BT, null);
		PanelManager.GetInstance().RefrushCurrentPanel();
	}

	/// <summary>
	/// Request 1209 sends ship id, unit type and unit id as three int16 values. The reply arrives
	/// as 1210.
	/// </summary>
	public void CreatUnit(short shipId, short unitType, short unitId)
	{
		Util.ByteBuffer byteBuffer = new Util.ByteBuffer();
		byteBuffer.WriteInt16(shipId);
		byteBuffer.WriteInt16(unitType);
		byteBuffer.WriteInt16(unitId);
		GameClientNet.NetMsg.SendMsg(1209, byteBuffer, true);
	}

	/// <summary>
	/// The reply is ship id, unit type and unit id as ushorts, then a result byte. Only a result of
	/// 1 changes state: the ship's fight properties are recomputed and the panel is redrawn.
	/// </summary>
	public void OnCreatUnit(Util.ByteBuffer buffer)
	{
		ushort num;
		buffer.ReadUInt16(out num);
		ushort num2;
		buffer.ReadUInt16(out num2);
		ushort unitId;
		buffer.ReadUInt16(out unitId);
		byte b;
		buffer.ReadByte(out b);
		if (b == 1)
		{
			AbsWarship warship = this.warshipController.GetWarship((int)num);
			foreach (IUnit current in warship.GetUnitCollection().GetUnitList())
			{
				UnitDecorator unitDecorator = (UnitDecorator)current;
				if ((byte)unitDecorator.GetType() == (byte)num2 && unitDecorator.infoId == unitId)
				{
				}
			}
			if (warship != null)
			{
				warship.ReSetFightProperty();
			}
			PanelManager.GetInstance().RefrushCurrentPanel();
		}
	}

	/// <summary>
	/// Request 1211 uses the same three-int16 layout as CreatUnit.
	/// </summary>
	public void ReplaceUnit(short shipId, short unitType, short unitId)
	{
		Util.ByteBuffer byteBuffer = new Util.ByteBuffer();
		byteBuffer.WriteInt16(shipId);
		byteBuffer.WriteInt16(unitType);
		byteBuffer.WriteInt16(unitId);
		GameClientNet.NetMsg.SendMsg(1211, byteBuffer, true);
	}

	/// <summary>
	/// The reply is ship id, unit type, unit id and a result byte. On result 1 the ship's unit
	/// collection applies the replacement and fight properties are recomputed. The unit type
	/// travels as 16 bits but is cast through byte to UnitType, so only the low 8 bits count; for
	/// example 0x0103 becomes 3.
	/// </summary>
	public void OnReplaceUnit(Util.ByteBuffer buffer)
	{
		ushort num;
		buffer.ReadUInt16(out num);
		ushort num2;
		buffer.ReadUInt16(out num2);
		ushort unitID;
		buffer.ReadUInt16(out unitID);
		byte b;
		buffer.ReadByte(out b);
		if (b == 1)
		{
			AbsWarship warship = this.warshipController.GetWarship((int)num);
			warship.GetUnitCollection().OnReplaceUnit((UnitType)((byte)num2), (int)unitID);
			if (warship != null)
			{
				warship.ReSetFightProperty();
			}
			PanelManager.GetInstance().RefrushCurrentPanel();
		}
	}

	/// <summary>
	/// Request 1213 repairs one unit of a ship, with the same layout as CreatUnit.
	/// </summary>
	public void RepairUnit(short shipId, short unitType, short unitId)
	{
		Util.ByteBuffer byteBuffer = new Util.ByteBuffer();
		byteBuffer.WriteInt16(shipId);
		byteBuffer.WriteInt16(unitType);
		byteBuffer.WriteInt16(unitId);
		GameClientNet.NetMsg.SendMsg(1213, byteBuffer, true);
	}

	/// <summary>
	/// The reply has the same layout as OnReplaceUnit. On result 1 the unit collection's
	/// OnRepairUnit runs, followed by a fight-property reset and a redraw.
	/// </summary>
	public void OnRepairUnit(Util.ByteBuffer buffer)
	{
		ushort num;
		buffer.ReadUInt16(out num);
		ushort num2;
		buffer.ReadUInt16(out num2);
		ushort unitId;
		buffer.ReadUInt16(out unitId);
		byte b;
		buffer.ReadByte(out b);
		if (b == 1)
		{
			AbsWarship warship = this.warshipController.GetWarship((int)num);
			warship.GetUnitCollection().OnRepairUnit((UnitType)((byte)num2), (int)unitId);
			if (warship != null)
			{
				warship.ReSetFightProperty();
			}
			PanelManager.GetInstance().RefrushCurrentPanel();
		}
	}

	/// <summary>
	/// Request 1215 sends a count byte, then each ship id as int16. The count is narrowed to byte,
	/// so a list of 256 ids sends a count of 0, while all 256 ids are still written.
	/// </summary>
	public void RepairAllUnit(List<int> shipIdList)
	{
		Util.ByteBuffer byteBuffer = new Util.ByteBuffer();
		byteBuffer.WriteByte((byte)shipIdList.Count);
		for (int i = 0; i < shipIdList.Count; i++)
		{
			byteBuffer.WriteInt16((short)shipIdList[i]);
		}
		GameClientNet.NetMsg.SendMsg(1215, byteBuffer, true);
	}

	/// <summary>
	/// The reply is a count byte, that many ushort ship ids, then a result byte. All the ids must
	/// be read before the result can be reached. On result 1, each listed ship that GetWarship
	/// still finds recomputes its fight properties.
	/// </summary>
	public void OnRepairAllUnit(Util.ByteBuffer buffer)
	{
		byte b = 0;
		List<int> list = new List<int>();
		buffer.ReadByte(out b);
		for (int i = 0; i < (int)b; i++)
		{
			ushort v = 0;
			buffer.ReadUInt16(out v);
			list.Add((int)v);
		}
		byte b2;
		buffer.ReadByte(out b2);
		if (b2 == 1)
		{
			for (int j = 0; j < (int)b; j++)
			{
				AbsWarship warship = this.warshipController.GetWarship(list[j]);
				if (warship != null)
				{
					warship.ReSetFightProperty();
				}
			}
			PanelManager.GetInstance().RefrushCurrentPanel();
		}
	}

	/// <summary>
	/// Request 1221 sells the ship with this id.
	/// </summary>
	public void SellShip(short shipId)
	{
		Util.ByteBuffer byteBuffer = new Util.ByteBuffer();
		byteBuffer.WriteInt16(shipId);
		GameClientNet.NetMsg.SendMsg(1221, byteBuffer, true);
	}

	/// <summary>
	/// The reply is ship id ushort and result byte. On success the captain is detached, the ship is
	/// deleted, and the first remaining ship of GetWarshipList(true) is selected. Indexing [0]
	/// requires at least one ship to remain after the sale.
	/// </summary>
	public void OnSellShip(Util.ByteBuffer buffer)
	{
		ushort num = 0;
		buffer.ReadUInt16(out num);
		byte b;
		buffer.ReadByte(out b);
		if (b == 1)
		{
			AbsWarship warship = this.warshipController.GetWarship((int)num);
			if (warship.GetCaptain() != null)
			{
				warship.SetCaptain(null);
			}
			this.warshipController.DeleteWarship((int)num);
			AbsWarship absWarship = this.warshipController.GetWarshipList(true)[0];
			this.shiphouseController.SetCurShip(absWarship, true);
			WarshipController.RefreshSpellBuff(this.warshipController.GetWarshipList(true), this.warshipController.GetInTeamWarShip());
			PanelManager.GetInstance().RefrushCurrentPanel();
		}
	}

	/// <summary>
	/// Request 1217 assigns a captain: ship id int16, then captain id int32.
	/// </summary>
	public void EquipCaptain(short shipId, int captainId)
	{
		Util.ByteBuffer byteBuffer = new Util.ByteBuffer();
		byteBuffer.WriteInt16(shipId);
		byteBuffer.WriteInt32((int)captainId);
		GameClientNet.NetMsg.SendMsg(1217, byteBuffer, true);
	}

	/// <summary>
	/// The reply is ship id, captain id and a result byte. On success the officer is freed from any
	/// ship it captained, and the ship's current captain loses its ship link. Ship and officer are
	/// then linked both ways before the property change is reported.
	/// </summary>
	public void OnEquipCaptain(Util.ByteBuffer buffer)
	{
		ushort num = 0;
		buffer.ReadUInt16(out num);
		int num2;
		buffer.ReadInt32(out num2);
		byte b;
		buffer.ReadByte(out b);
		if (b == 1)
		{
			AbsWarship warship = this.warshipController.GetWarship((int)num);
			OfficerHandler officerHandler = (OfficerHandler)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Officer);
			Officer officer = officerHandler.GetOfficer(num2);
			// Both ends of each old ship–officer link are cleared, so neither the previous ship
			// nor the previous captain keeps a stale reference.
			if (officer.ship != null && officer.ship.GetCaptain() != null)
			{
				officer.ship.SetCaptain(null);
			}
			if (warship.GetCaptain() != null)
			{
				warship.GetCaptain().ship = null;
			}
			warship.SetCaptain(officer);
			officer.ship = warship;
			// officer.ship is the ship just assigned at this point, so the change is reported for
			// the newly captained ship.
			this.shiphouseController.ShipPropertyChange(officer.ship, PropertyChangeSource.EquipCaptain);
			// The voice line is chosen by region. America plays none. Android_Sj, Russia and
			// Europe choose by ship nationality 1 to 5, and any other nationality plays nothing.
			// Korea picks one of two clips at random. Other regions outside the WP_Gfinder channel
			// pick between two further clips.
			if (AccountControl.GetInstance().GetAreaType() != AreaType.America)
			{
				if (AccountControl.Channel == ChannelType.Android_Sj || AccountControl.GetInstance().GetAreaType() == AreaType.Russian || AccountControl.GetInstance().GetAreaType() == AreaType.Europe)
				{
					int nationality = (int)warship.GetWarshipInfo().nationality;
					switch (nationality)
					{
					case 1:
						MusicManager.instance.Play(AudioConfig.Captain_IsWork_Formosa_J, null);
						break;
					case 2:
						MusicManager.instance.Play(AudioConfig.Captain_IsWork_Formosa_G, null);
						break;
					case 3:
						MusicManager.instance.Play(AudioConfig.Captain_IsWork_Formosa_Y, null);
						break;
					case 4:
						MusicManager.instance.Play(AudioConfig.Captain_IsWork_Formosa_M, null);
						break;
					case 5:
						MusicManager.instance.Play(AudioConfig.Russ_Captain_IsWork, null);
						break;
					}
				}
				else if (AccountControl.GetInstance().GetAreaType() == AreaType.Korea)
				{
					// Random.Range with int arguments excludes its upper bound, so this yields 0
					// or 1, an even split between the two clips.
					int num3 = UnityEngine.Random.Range(0, 2);
					if (num3 == 0)
					{
						MusicManager.instance.Play(AudioConfig.Captain_IsWork_01_korea, null);
					}
					else
					{
						MusicManager.instance.Play(AudioConfig.Captain_IsWork_02_korea, null);
					}
				}
				else if (AccountControl.Channel != ChannelType.WP_Gfinder)
				{
					// Range(0, 6) yields 0 to 5. Values 0 to 3 choose the first clip, so it plays
					// with probability 4/6 and the second clip with 2/6.
					int num4 = UnityEngine.Random.Range(0, 6);
					if (num4 <= 3)
					{
						MusicManager.instance.Play(AudioConfig.Captain_IsWork1, null);
					}
					else
					{
						MusicManager.instance.Play(AudioConfig.Captain_IsWork2, null);
					}
				}
			}
		}
		// This runs whatever the result byte was: any temporary ship held by the controller has
		// its captain cleared, and the panel is redrawn.
		if (this.shiphouseController.tmpShip != null)
		{
			this.shiphouseController.tmpShip.SetCaptain(null);
		}
		PanelManager.GetInstance().RefrushCurrentPanel();
	}

	/// <summary>
	/// Request 1219 uses the same layout as EquipCaptain.
	/// </summary>
	public void UnEquipCaptain(short shipId, int captainId)
	{
		Util.ByteBuffer byteBuffer = new Util.ByteBuffer();
		byteBuffer.WriteInt16(shipId);
		byteBuffer.WriteInt32((int)captainId);
		GameClientNet.NetMsg.SendMsg(1219, byteBuffer, true);
	}

	/// <summary>
	/// The reply is ship id, captain id and result byte. On success both sides of the link are
	/// cleared, fight properties are recomputed and buffs are refreshed, since the captain no
	/// longer contributes.
	/// </summary>
	public void OnUnEquipCaptain(Util.ByteBuffer buffer)
	{
		ushort num = 0;
		buffer.ReadUInt16(out num);
		int num2;
		buffer.ReadInt32(out num2);
		byte b;
		buffer.ReadByte(out b);
		if (b == 1)
		{
			AbsWarship warship = this.warshipController.GetWarship((int)num);
			OfficerHandler officerHandler = (OfficerHandler)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Officer);
			Officer officer = officerHandler.GetOfficer(num2);
			warship.SetCaptain(null);
			officer.ship = null;
			if (warship != null)
			{
				warship.ReSetFightProperty();
			}
			WarshipController.RefreshSpellBuff(this.warshipController.GetWarshipList(true), this.warshipController.GetInTeamWarShip());
			PanelManager.GetInstance().RefrushCurrentPanel();
		}
	}

	/// <summary>
	/// Request 1223 sends ship id as int16, the unit type's byte value widened to int16, then the
	/// isDim byte.
	/// </summary>
	public void ApplyLevelUp(int shipID, UnitType type, byte isDim)
	{
		Util.ByteBuffer byteBuffer = new Util.ByteBuffer();
		byteBuffer.WriteInt16((short)shipID);
		byteBuffer.WriteInt16((byte)type);
		byteBuffer.WriteByte(isDim);
		GameClientNet.NetMsg.SendMsg(1223, byteBuffer, true);
	}

	/// <summary>
	/// The reply is ship id int16, unit type int16, and a byte passed to StartLevelUp as the
	/// UnitState. No result byte is read, so every 1224 reply starts a level-up on the controller.
	/// </summary>
	public void OnApplyLevelUp(Util.ByteBuffer buffer)
	{
		WarshipController warshipController = (WarshipController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP);
		short num;
		buffer.ReadInt16(out num);
		short num2;
		buffer.ReadInt16(out num2);
		byte isDim;
		buffer.ReadByte(out isDim);
		this.shiphouseController.StartLevelUp((int)num, (UnitType)((byte)num2), (UnitState)isDim);
		PanelManager.GetInstance().RefrushCurrentPanel();
	}

	/// <summary>
	/// Request 1225 cancels a unit's level-up, sending ship id and unit type as int16 values.
	/// </summary>
	public void CancelLevelUp(int shipID, UnitType type)
	{
		Util.ByteBuffer byteBuffer = new Util.ByteBuffer();
		byteBuffer.WriteInt16((short)shipID);
		byteBuffer.WriteInt16((byte)type);
		GameClientNet.NetMsg.SendMsg(1225, byteBuffer, true);
	}

	/// <summary>
	/// The reply is ship id and unit type. The unit's level-up is cancelled in its collection, its
	/// entry is removed from the controller's waiting-time list, and fight properties are
	/// recomputed.
	/// </summary>
	public void OnCancelLevelUp(Util.ByteBuffer buffer)
	{
		WarshipController warshipController = (WarshipController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP);
		short num;
		buffer.ReadInt16(out num);
		short num2;
		buffer.ReadInt16(out num2);
		UnityEngine.Debug.LogError(string.Concat(new object[]
		{
			"取消升级战舰ID++",
			num,
			"部件类型++",
			num2
		}));
		AbsWarship warship = warshipController.GetWarship((int)num);
		warship.GetUnitCollection().CancelLevelUp((UnitType)((byte)num2));
		this.shiphouseController.RemoveWaitingTime((int)num, (UnitType)((byte)num2));
		if (warship != null)
		{
			warship.ReSetFightProperty();
		}
		PanelManager.GetInstance().RefrushCurrentPanel();
	}

	/// <summary>
	/// Request 1227 sends ship id and unit type as int16 values, then IsPay narrowed to one byte.
	/// </summary>
	public void FinishLevelUp(int shipID, UnitType type, int IsPay)
	{
		Util.ByteBuffer byteBuffer = new Util.ByteBuffer();
		byteBuffer.WriteInt16((short)shipID);
		byteBuffer.WriteInt16((byte)type);
		byteBuffer.WriteByte((byte)IsPay);
		GameClientNet.NetMsg.SendMsg(1227, byteBuffer, true);
	}

	/// <summary>
	/// The reply is a leading byte, ship id int16, unit type int16, result byte and build time
	/// int32. On success two ushorts and an int32 follow; they are read, but only the ship and type
	/// are used. Success finishes the level-up and sets the animation flag. Failure restarts the
	/// level-up with the returned build time.
	/// </summary>
	public void OnFinishLevelUp(Util.ByteBuffer buffer)
	{
		WarshipController warshipController = (WarshipController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP);
		byte b;
		buffer.ReadByte(out b);
		short num;
		buffer.ReadInt16(out num);
		short num2;
		buffer.ReadInt16(out num2);
		byte b2;
		buffer.ReadByte(out b2);
		int buildTime;
		buffer.ReadInt32(out buildTime);
		if (b2 == 1)
		{
			ushort num3;
			buffer.ReadUInt16(out num3);
			ushort num4;
			buffer.ReadUInt16(out num4);
			int num5;
			buffer.ReadInt32(out num5);
			AbsWarship warship = warshipController.GetWarship((int)num);
			warship.GetUnitCollection().FinishLevelUp((UnitType)((byte)num2));
			this.shiphouseController.Play_Ani_LevelUp = true;
			warship.ReSetFightProperty();
			MusicManager.instance.Play(AudioConfig.UI_ClickLevelUP_BT, null);
			PanelManager.GetInstance().RefrushCurrentPanel();
		}
		else
		{
			AbsWarship warship2 = warshipController.GetWarship((int)num);
			warship2.GetUnitCollection().StartLevelUp((UnitType)((byte)num2), buildTime);
		}
		// This runs on both success and failure. It collects the levels of the main gun, main
		// armor, commander tower and boiler, using 0 for an absent type and the last match if a
		// type repeats. It reports them with the player's level and LastExp.
		if (AccountControl.GetInstance().GetAreaType() == AreaType.America)
		{
			int num6 = 0;
			int num7 = 0;
			int num8 = 0;
			int num9 = 0;
			AbsWarship warship3 = warshipController.GetWarship((int)num);
			for (int i = 0; i < warship3.GetUnitCollection().GetAllUnit().Count; i++)
			{
				if (warship3.GetUnitCollection().GetAllUnit()[i].GetType() == UnitType.MAINGUN)
				{
					num6 = warship3.GetUnitCollection().GetAllUnit()[i].info.lv;
				}
				else if (warship3.GetUnitCollection().GetAllUnit()[i].GetType() == UnitType.MAINARMOR)
				{
					num7 = warship3.GetUnitCollection().GetAllUnit()[i].info.lv;
				}
				else if (warship3.GetUnitCollection().GetAllUnit()[i].GetType() == UnitType.COMMANDERTOWER)
				{
					num8 = warship3.GetUnitCollection().GetAllUnit()[i].info.lv;
				}
				else if (warship3.GetUnitCollection().GetAllUnit()[i].GetType() == UnitType.BOILER)
				{
					num9 = warship3.GetUnitCollection().GetAllUnit()[i].info.lv;
				}
			}
			DraviTraGameSDK.submitExtendData("equippromote", GameManager.GetInstance().GetPlayer().level, GameManager.GetInstance().GetPlayer().LastExp, (int)num, num6, num7, num8, num9);
		}
	}

	/// <summary>
	/// Request 1231 sends a count byte, the ship ids as int16, then the IsPay byte. The count is
	/// narrowed to byte in the same way as in RepairAllUnit.
	/// </summary>
	public void RepairShip(List<int> shipList, int IsPay)
	{
		Util.ByteBuffer byteBuffer = new Util.ByteBuffer();
		byteBuffer.WriteByte((byte)shipList.Count);
		for (int i = 0; i < shipList.Count; i++)
		{
			byteBuffer.WriteInt16((short)shipList[i]);
		}
		byteBuffer.WriteByte((byte)IsPay);
		GameClientNet.NetMsg.SendMsg(1231, byteBuffer, true);
	}

	/// <summary>
	/// The reply is a count byte followed by that many int16 ship ids, with no result byte. Each
	/// listed ship is looked up, starts repairing and recomputes its fight properties, so every id
	/// must resolve to an existing ship.
	/// </summary>
	public void OnRepairShip(Util.ByteBuffer buffer)
	{
		WarshipController warshipController = (WarshipController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP);
		byte b;
		buffer.ReadByte(out b);
		UnityEngine.Debug.LogError("Count++" + b);
		for (int i = 0; i < (int)b; i++)
		{
			short num;
			buffer.ReadInt16(out num);
			UnityEngine.Debug.LogError("shipID++" + num);
			AbsWarship warship = warshipController.GetWarship((int)num);
			warship.StartRepair();
			warship.ReSetFightProperty();
		}
		PanelManager.GetInstance().RefrushCurrentPanel();
	}

	public void ApplyWarShip()
	{
	}

	/// <summary>
	/// Reads a count byte and int16 ship ids. Each id is added as a new warship with its default
	/// units and placed in WarShipTeam at index i, and i is recorded as its posInTeam. The first
	/// ship in the list then becomes the selection.
	/// </summary>
	public void OnApplyWarShip(Util.ByteBuffer buffer)
	{
		WarshipController warshipController = (WarshipController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP);
		ShipHouseController shipHouseController = (ShipHouseController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse);
		byte b;
		buffer.ReadByte(out b);
		for (int i = 0; i < (int)b; i++)
		{
			short num;
			buffer.ReadInt16(out num);
			UnityEngine.Debug.LogError(num);
			AbsWarship absWarship = warshipController.AddWarship((int)num);
			absWarship.GetUnitCollection().InitDefaultUnit();
			shipHouseController.WarShipTeam.TeamList[i].ship = absWarship;
			absWarship.posInTeam = i;
		}
		this.shiphouseController.curSelectShip = warshipController.GetWarshipList(true)[0];
	}

	/// <summary>
	/// Request 1237 asks what destroying this ship would return.
	/// </summary>
	public void ApplyDestroyShipItem(short id)
	{
		Util.ByteBuffer byteBuffer = new Util.ByteBuffer();
		byteBuffer.WriteInt16(id);
		GameClientNet.NetMsg.SendMsg(1237, byteBuffer, true);
	}

	/// <summary>
	/// The reply is ship id, then six int32 amounts in fixed order (gold, oil, steel, color metal,
	/// precision part, sailor soul), then a count byte and that many pairs of prop id and amount.
	/// The previous results are cleared first, so the panel shows only this reply.
	/// </summary>
	public void OnApplyDestroyShipItem(Util.ByteBuffer buffer)
	{
		this.shiphouseController.DestroyCurrencyList.Clear();
		this.shiphouseController.DestroyItemList.Clear();
		this.shiphouseController.destoryBackpackData = null;
		ushort num;
		buffer.ReadUInt16(out num);
		int val;
		buffer.ReadInt32(out val);
		Currency currency = new Currency();
		currency.type = Currency.CURRENCY_TYPE.GOLD;
		currency.restAmount = val;
		this.shiphouseController.DestroyCurrencyList.Add(currency);
		int val2;
		buffer.ReadInt32(out val2);
		Currency currency2 = new Currency();
		currency2.type = Currency.CURRENCY_TYPE.OIL;
		currency2.restAmount = val2;
		this.shiphouseController.DestroyCurrencyList.Add(currency2);
		int val3;
		buffer.ReadInt32(out val3);
		Currency currency3 = new Currency();
		currency3.type = Currency.CURRENCY_TYPE.STEEL;
		currency3.restAmount = val3;
		this.shiphouseController.DestroyCurrencyList.Add(currency3);
		int val4;
		buffer.ReadInt32(out val4);
		Currency currency4 = new Currency();
		currency4.type = Currency.CURRENCY_TYPE.COLORMETAL;
		currency4.restAmount = val4;
		this.shiphouseController.DestroyCurrencyList.Add(currency4);
		int val5;
		buffer.ReadInt32(out val5);
		Currency currency5 = new Currency();
		currency5.type = Currency.CURRENCY_TYPE.PRECISIONPART;
		currency5.restAmount = val5;
		this.shiphouseController.DestroyCurrencyList.Add(currency5);
		int val6;
		buffer.ReadInt32(out val6);
		Currency currency6 = new Currency();
		currency6.type = Currency.CURRENCY_TYPE.SailorSoul;
		currency6.restAmount = val6;
		this.shiphouseController.DestroyCurrencyList.Add(currency6);
		byte b;
		buffer.ReadByte(out b);
		for (int i = 0; i < (int)b; i++)
		{
			ushort num2;
			buffer.ReadUInt16(out num2);
			ushort num3;
			buffer.ReadUInt16(out num3);
			BackpackData backpackData = BackpackDataFactory.CreatProp((int)num2);
			backpackData.num = (int)num3;
			// Blueprint clip props, BLUE_MAP_CLIP_0 through BLUE_MAP_CLIP_6, are held separately
			// in destoryBackpackData instead of the item list. If several arrive, the last one
			// read is kept.
			if (backpackData.GetPropType() == PropType.BLUE_MAP_CLIP_0 || backpackData.GetPropType() == PropType.BLUE_MAP_CLIP_1 || backpackData.GetPropType() == PropType.BLUE_MAP_CLIP_2 || backpackData.GetPropType() == PropType.BLUE_MAP_CLIP_3 || backpackData.GetPropType() == PropType.BLUE_MAP_CLIP_4 || backpackData.GetPropType() == PropType.BLUE_MAP_CLIP_5 || backpackData.GetPropType() == PropType.BLUE_MAP_CLIP_6)
			{
				this.shiphouseController.destoryBackpackData = backpackData;
			}
			else
			{
				this.shiphouseController.DestroyItemList.Add(backpackData);
			}
		}
		PanelManager.GetInstance().RefrushCurrentPanel();
	}

	/// <summary>
	/// Request 1239 destroys the ship with this id.
	/// </summary>
	public void ApplyDestroy(short id)
	{
		Util.ByteBuffer byteBuffer = new Util.ByteBuffer();
		byteBuffer.WriteInt16(id);
		GameClientNet.NetMsg.SendMsg(1239, byteBuffer, true);
	}

	/// <summary>
	/// The reply carries only the ship id. The ship is deleted, its blueprint, if found, returns to
	/// DEVELOPED, and every level-up timer for it is stopped.
	/// </summary>
	public void OnApplyDestroy(Util.ByteBuffer buffer)
	{
		ushort num;
		buffer.ReadUInt16(out num);
		AbsWarship warship = this.warshipController.GetWarship((int)num);
		this.warshipController.DeleteWarship((int)num);
		BluePrintsShip bluePrintShip = this.blueprintController.GetBluePrintShip((int)num);
		if (bluePrintShip != null)
		{
			bluePrintShip.state = BluePrintState.DEVELOPED;
		}
		// Both timer lists are walked from the end, so RemoveAt does not skip the element that
		// shifts into the removed index. Running timers also have currentTime reset to 0; waiting
		// timers only need their unit set back to NORMAL.
		for (int i = this.shiphouseController.RuningTimeList.Count - 1; i >= 0; i--)
		{
			if ((int)this.shiphouseController.RuningTimeList[i].id == (int)num)
			{
				this.shiphouseController.RuningTimeList[i].unit.GetLevelUpTime().currentTime = 0f;
				this.shiphouseController.RuningTimeList[i].unit.SetUnitState(UnitState.NORMAL);
				this.shiphouseController.RuningTimeList.RemoveAt(i);
			}
		}
		for (int j = this.shiphouseController.WaitingTimeList.Count - 1; j >= 0; j--)
		{
			if ((int)this.shiphouseController.WaitingTimeList[j].id == (int)num)
			{
				this.shiphouseController.WaitingTimeList[j].unit.SetUnitState(UnitState.NORMAL);
				this.shiphouseController.WaitingTimeList.RemoveAt(j);
			}
		}
		// The first remaining ship is selected, and its scene object is rebuilt by a coroutine
		// started on GameManager. Indexing [0] requires at least one ship to remain.
		this.shiphouseController.curSelectShip = this.warshipController.GetWarshipList(true)[0];
		GameManager.GetInstance().StartCoroutine(ShipObject.GetInstance().SetShipObj(this.shiphouseController.curSelectShip, true));
		PanelManager.GetInstance().RefrushCurrentPanel();
	}

	/// <summary>
	/// Request 1241 sends ship id as ushort, then bytes of 1 or 0 for isPromote and isUseDiamond.
	/// </summary>
	public void ApplyWarshipReform(int shipId, bool isPromote, bool isUseDiamond)
	{
		byte b = 0;
		byte b2 = 0;
		if (isPromote)
		{
			b = 1;
		}
		else
		{
			b = 0;
		}
		if (isUseDiamond)
		{
			b2 = 1;
		}
		else
		{
			b2 = 0;
		}
		Util.ByteBuffer byteBuffer = new Util.ByteBuffer();
		byteBuffer.WriteUInt16((ushort)shipId);
		byteBuffer.WriteByte(b);
		byteBuffer.WriteByte(b2);
		GameClientNet.NetMsg.SendMsg(1241, byteBuffer, true);
	}

	/// <summary>
	/// The reply is ship id ushort, an int32 value and a byte, all passed unchanged to
	/// ShipHouseController.OnApplyWarshipReform.
	/// </summary>
	public void OnApplyWarshipReform(Util.ByteBuffer readBytes)
	{
		ushort shipid;
		readBytes.ReadUInt16(out shipid);
		int num;
		readBytes.ReadInt32(out num);
		byte b;
		readBytes.ReadByte(out b);
		this.shiphouseController.OnApplyWarshipReform(shipid, num, b);
	}

	/// <summary>
	/// Request 1243 asks for the ship's reform success points.
	/// </summary>
	public void ApplyWarshipReformSucessPoint(int shipId)
	{
		Util.ByteBuffer byteBuffer = new Util.ByteBuffer();
		byteBuffer.WriteUInt16((ushort)shipId);
		GameClientNet.NetMsg.SendMsg(1243, byteBuffer, true);
	}

	/// <summary>
	/// The reply is ship id and a one-byte point count stored on the ship. An id that GetWarship
	/// does not find is ignored, with no redraw.
	/// </summary>
	public void OnApplyWarshipReformSucessPoint(Util.ByteBuffer readBytes)
	{
		ushort id;
		readBytes.ReadUInt16(out id);
		byte sucessPoint;
		readBytes.ReadByte(out sucessPoint);
		AbsWarship warship = this.warshipController.GetWarship((int)id);
		if (warship != null)
		{
			warship.reformSucessPoint = (int)sucessPoint;
			PanelManager.GetInstance().RefrushCurrentPanel();
		}
	}

	/// <summary>
	/// Request 1245 sends ship id as ushort, then the id, level and isDim bytes.
	/// </summary>
	public void ApplyWarshipSoul(int shipId, byte id, byte level, byte isDim)
	{
		Util.ByteBuffer byteBuffer = new Util.ByteBuffer();
		byteBuffer.WriteUInt16((ushort)shipId);
		byteBuffer.WriteByte(id);
		byteBuffer.WriteByte(level);
		byteBuffer.WriteByte(isDim);
		GameClientNet.NetMsg.SendMsg(1245, byteBuffer, true);
	}

	/// <summary>
	/// The reply is ship id, sailor index and sailor level, forwarded to the controller, which
	/// applies the change.
	/// </summary>
	public void OnApplyWarshipSoul(Util.ByteBuffer readBytes)
	{
		ushort shipid;
		readBytes.ReadUInt16(out shipid);
		byte sailorIndex;
		readBytes.ReadByte(out sailorIndex);
		byte sailorLevel;
		readBytes.ReadByte(out sailorLevel);
		this.shiphouseController.OnApplyWarshipSoul(shipid, sailorIndex, sailorLevel);
	}

	/// <summary>
	/// Request 1247 sends ship id as ushort and a useDiamond byte, which defaults to 0.
	/// </summary>
	public void ApplyWarshipAwaken(int shipId, byte useDiamond = 0)
	{
		Util.ByteBuffer byteBuffer = new Util.ByteBuffer();
		byteBuffer.WriteUInt16((ushort)shipId);
		byteBuffer.WriteByte(useDiamond);
		GameClientNet.NetMsg.SendMsg(1247, byteBuffer, true);
	}

	/// <summary>
	/// The reply is ship id and an int32 expense point value, forwarded to the controller's
	/// OnApplyWarShipAwaken.
	/// </summary>
	public void OnApplyWarshipAwaken(Util.ByteBuffer readBytes)
	{
		ushort shipid;
		readBytes.ReadUInt16(out shipid);
		int expensePoint;
		readBytes.ReadInt32(out expensePoint);
		this.shiphouseController.OnApplyWarShipAwaken(shipid, expensePoint);
	}

	/// <summary>
	/// Uses as, so a handler of another type yields null instead of throwing. OnApplyDestroy calls
	/// a method on the result.
	/// </summary>
	private ShipBluePrintsController blueprintController
	{
		get
		{
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipBluePrints) as ShipBluePrintsController;
		}
	}

	/// <summary>
	/// Same as-based lookup, for the Sailor handler.
	/// </summary>
	private SailorController sailorController
	{
		get
		{
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Sailor) as SailorController;
		}
	}
}
