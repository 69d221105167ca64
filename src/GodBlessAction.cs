/*
 * Sends the god-bless requests (9701 news, 9703 bless) through NetMsg with the loading screen on,
 * and parses the replies (9702, 9704) into the player's GodBlessController before refreshing the
 * current panel. Both replies end with the same ship record, which ReadShipData stores in
 * shipDataList under its ship id. The 9704 reply first carries five gain values. The singleton is
 * created on first use and receives ids 9700–9709 from NetMsg.
 */
using UnityEngine;
using Util;
using GameClientNet;

/// <summary>
/// 海神祝福: 9701 asks a ship's bless data (9702), 9703 blesses a ship (9704)
/// </summary>
public class GodBlessAction : IAction
{
    public const ushort APPLY_NEWS = 9701;
    public const ushort ON_NEWS = 9702;
    public const ushort APPLY_BLESS = 9703;
    public const ushort ON_BLESS = 9704;

    static GodBlessAction instance;

    public static GodBlessAction GetInstance()
    {
        if (instance == null)
            instance = new GodBlessAction();
        return instance;
    }

    /// <summary>
    /// Looked up on every access and needs a logged-in player; with no player, GetPlayer() returns
    /// null and this throws.
    /// </summary>
    GodBlessController godBlessController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GodBless) as GodBlessController; }
    }

    public void ProcessMessage(ushort msgId, ByteBuffer readBytes)
    {
        switch (msgId)
        {
            case ON_NEWS:
                OnApplyGetNews(readBytes);
                break;
            case ON_BLESS:
                OnApplyBless(readBytes);
                break;
            // Request ids 9701 and 9703 in this Action's route are only logged.
            default:
                Debug.Log("GodBlessAction: not found msgid " + msgId);
                break;
        }
    }

    /// <summary>请求战舰的祝福信息</summary>
    public void ApplyGetNews(short shipId)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteInt16(shipId);
        NetMsg.SendMsg(APPLY_NEWS, buffer, true);
    }

    public void OnApplyGetNews(ByteBuffer readBytes)
    {
        ReadShipData(readBytes);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>祝福 type: 1许愿值 2钻石</summary>
    public void ApplyBless(short shipId, byte type)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteInt16(shipId);
        buffer.WriteByte(type);
        // The third byte is 1 when the controller's strengthNow flag is set, otherwise 0.
        buffer.WriteByte(godBlessController.strengthNow ? (byte)1 : (byte)0);
        NetMsg.SendMsg(APPLY_BLESS, buffer, true);
    }

    /// <summary>增加的攻击/防御/暴击/抗暴, 转换后的许愿值, 然后是战舰的祝福信息</summary>
    public void OnApplyBless(ByteBuffer readBytes)
    {
        GodBlessController controller = godBlessController;
        // The reads must follow the reply's order: five int32 gains, then the ship record.
        readBytes.ReadInt32(out controller.addAtk);
        readBytes.ReadInt32(out controller.addArm);
        readBytes.ReadInt32(out controller.addCrit);
        readBytes.ReadInt32(out controller.addResistCrit);
        readBytes.ReadInt32(out controller.returnCount);
        ReadShipData(readBytes);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    void ReadShipData(ByteBuffer readBytes)
    {
        GodBlessShipData data = new GodBlessShipData();
        readBytes.ReadInt16(out data.shipId);
        readBytes.ReadInt32(out data.atk);
        readBytes.ReadInt32(out data.arm);
        readBytes.ReadInt32(out data.crit);
        readBytes.ReadInt32(out data.resistCrit);
        readBytes.ReadInt32(out data.blessPoint);
        readBytes.ReadInt32(out data.strengthCount);
        // The indexer adds the ship's record or overwrites an earlier one.
        godBlessController.shipDataList[data.shipId] = data;
    }
}
