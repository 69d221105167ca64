/*
 * Requests the limited-time captain and ship activities and parses both replies with the same
 * ReadData layout into LimitShipData. The captain result goes to limitCaptainData and the ship
 * result to limitShipData on the LimitCaptainController. After either reply the current panel is
 * refreshed, so an open LimitCaptainPanel redraws from the new data. Unknown ids are logged and
 * skip the refresh.
 */
using UnityEngine;
using Util;
using GameClientNet;

/// <summary>
/// 限时军官/限时战舰活动: 9751 asks the captain activity (9752), 9753 the ship activity (9754)
/// </summary>
public class LimitCaptainAction : IAction
{
    public const ushort APPLY_CAPTAIN = 9751;
    public const ushort ON_CAPTAIN = 9752;
    public const ushort APPLY_SHIP = 9753;
    public const ushort ON_SHIP = 9754;

    static LimitCaptainAction instance;

    public static LimitCaptainAction GetInstance()
    {
        if (instance == null)
            instance = new LimitCaptainAction();
        return instance;
    }

    LimitCaptainController limitCaptainController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.LimitCaptain) as LimitCaptainController; }
    }

    public void ProcessMessage(ushort msgId, ByteBuffer readBytes)
    {
        switch (msgId)
        {
            case ON_CAPTAIN: limitCaptainController.limitCaptainData = ReadData(readBytes); break;
            case ON_SHIP: limitCaptainController.limitShipData = ReadData(readBytes); break;
            // return instead of break, so an unknown id never reaches the panel refresh.
            default: Debug.Log("LimitCaptainAction: not found msgid " + msgId); return;
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void ApplyLimitCaptain()
    {
        NetMsg.SendMsg(APPLY_CAPTAIN, null, true);
    }

    public void ApplyLimitShip()
    {
        NetMsg.SendMsg(APPLY_SHIP, null, true);
    }

    /// <summary>开始/结束时间, 剩余秒数, 自己的名次和积分, 免费次数, 1/10次价格, 等级, 战舰或军官id, 结束标志, 排行</summary>
    LimitShipData ReadData(ByteBuffer readBytes)
    {
        LimitShipData data = new LimitShipData();
        readBytes.ReadStringByInt16(out data.startTimeStr);
        readBytes.ReadStringByInt16(out data.endTimeStr);
        int leftSeconds;
        readBytes.ReadInt32(out leftSeconds);
        // The remaining seconds become a TimeManager timer, which LimitCaptainPanel.Update reads
        // every frame for the countdown.
        data.leftTime = TimeManager.GetInstance().AddTimeByDouble(leftSeconds);
        readBytes.ReadUInt16(out data.selfScoreRanking);
        readBytes.ReadInt32(out data.selfScore);
        readBytes.ReadByte(out data.freeUseTime);
        readBytes.ReadUInt16(out data.drawOneCostDiamond);
        readBytes.ReadUInt16(out data.drawTenCostDiamond);
        readBytes.ReadByte(out data.level);
        // Holds an officer id for the captain activity and a ship id for the ship activity under
        // the same field.
        readBytes.ReadUInt16(out data.shipId);
        readBytes.ReadByte(out data.endSign);
        // The ranking count is one byte, so at most 255 players, each read by ReadRankPlayer in
        // order.
        byte count;
        readBytes.ReadByte(out count);
        for (int i = 0; i < count; i++)
            data.AddLimitCaptainRankPlayer(ReadRankPlayer(readBytes));
        return data;
    }

    /// <summary>名次(ushort), 名字, 积分(int)</summary>
    public static LimitCaptainRankPlayer ReadRankPlayer(ByteBuffer readBytes)
    {
        LimitCaptainRankPlayer player = new LimitCaptainRankPlayer();
        readBytes.ReadUInt16(out player.rank);
        readBytes.ReadStringByInt16(out player.name);
        readBytes.ReadInt32(out player.score);
        return player;
    }
}
