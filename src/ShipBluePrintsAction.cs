/*
 * Routes incoming blueprint network messages by id to the matching ShipBluePrintsController
 * handler, and builds outgoing request buffers for starting development, finishing it and buying a
 * ship. It keeps no state of its own. One shared instance is made lazily by GetInstance, and every
 * handler fetches the controller from the current player at call time.
 */
using System;
using GameClientNet;
using Util;

public class ShipBluePrintsAction : IAction
{
	public static ShipBluePrintsAction instance;

	public ShipBluePrintsAction()
	{
	}

	public static ShipBluePrintsAction GetInstance()
	{
		if (instance == null)
		{
			instance = new ShipBluePrintsAction();
		}
		return instance;
	}

	/// <summary>
	/// Any id other than the four listed throws, so an unlisted id is never silently ignored.
	/// </summary>
	public void ProcessMessage(ushort msgId, ByteBuffer buffer)
	{
		switch (msgId)
		{
		case 1802:
			OnApplyBluePrints(buffer);
			break;
		case 1806:
			OnAcceptApplyDevelopment(buffer);
			break;
		case 1808:
			OnAcceptApplyFinishDev(buffer);
			break;
		case 1810:
			OnAccpetApplyBuy(buffer);
			break;
		default:
			throw new Exception("Not Find Receive Function,ID = " + msgId);
		}
	}

	public void ApplyBluePrints()
	{
	}

	public bool OnApplyBluePrints(ByteBuffer buffer)
	{
		ShipBluePrintsController shipBluePrintsController = (ShipBluePrintsController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipBluePrints);
		return shipBluePrintsController.GetShipStateInfo(buffer);
	}

	public bool ApplyDevelopment(short id)
	{
		ByteBuffer byteBuffer = new ByteBuffer();
		byteBuffer.WriteInt16(id);
		return NetMsg.SendMsg(1805, byteBuffer, true);
	}

	public bool OnAcceptApplyDevelopment(ByteBuffer buffer)
	{
		ShipBluePrintsController shipBluePrintsController = (ShipBluePrintsController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipBluePrints);
		return shipBluePrintsController.OnAcceptApplyDevelopment(buffer);
	}

	/// <summary>
	/// The payload is a single byte flag and carries no ship id.
	/// </summary>
	public bool ApplyFinishDev(byte IsPay)
	{
		ByteBuffer byteBuffer = new ByteBuffer();
		byteBuffer.WriteByte(IsPay);
		return NetMsg.SendMsg(1807, byteBuffer, true);
	}

	public bool OnAcceptApplyFinishDev(ByteBuffer buffer)
	{
		ShipBluePrintsController shipBluePrintsController = (ShipBluePrintsController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipBluePrints);
		return shipBluePrintsController.OnAcceptApplyFinishDev(buffer);
	}

	/// <summary>
	/// The payload order is the int16 ship id followed by the isDim byte, and the reader must use
	/// the same order.
	/// </summary>
	public bool ApplyBuy(short id, byte isDim)
	{
		ByteBuffer byteBuffer = new ByteBuffer();
		byteBuffer.WriteInt16(id);
		byteBuffer.WriteByte(isDim);
		return NetMsg.SendMsg(1809, byteBuffer, true);
	}

	public void OnAccpetApplyBuy(ByteBuffer buffer)
	{
		ShipBluePrintsController shipBluePrintsController = (ShipBluePrintsController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipBluePrints);
		shipBluePrintsController.OnAccpetApplyBuy(buffer);
	}
}
