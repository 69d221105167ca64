/*
 * Client side of the lucky-draw protocol: each Apply method sends one request id, and
 * ProcessMessage routes the matching reply to a handler that parses it into LuckyDrawController
 * and then refreshes the current panel. Replies are read field by field in a fixed order, so each
 * handler must match the reply layout exactly. ReadReward and ReadRewardList are the shared static
 * readers for a reward record (byte type, ushort id, int count) and for a byte-counted list of
 * them.
 */
using System.Collections.Generic;
using UnityEngine;
using Util;
using GameClientNet;

/// <summary>
/// 抽奖: 9711 info (9712), 9713 prize pool (9714), 9715 draw (9716), 9717 exchange (9718),
/// 9719 red point (9720), 9721 activity status (9722)
/// </summary>
public class LuckyDrawAction : IAction
{
    public const ushort APPLY_INFO = 9711;
    public const ushort ON_INFO = 9712;
    public const ushort APPLY_LIST = 9713;
    public const ushort ON_LIST = 9714;
    public const ushort APPLY_DRAW = 9715;
    public const ushort ON_DRAW = 9716;
    public const ushort APPLY_EXCHANGE = 9717;
    public const ushort ON_EXCHANGE = 9718;
    public const ushort APPLY_RED_POINT = 9719;
    public const ushort ON_RED_POINT = 9720;
    public const ushort APPLY_STATUS = 9721;
    public const ushort ON_STATUS = 9722;

    static LuckyDrawAction instance;

    public static LuckyDrawAction GetInstance()
    {
        if (instance == null)
            instance = new LuckyDrawAction();
        return instance;
    }

    /// <summary>
    /// Looked up again on every access rather than cached.
    /// </summary>
    LuckyDrawController luckyDrawController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.LuckyDraw) as LuckyDrawController; }
    }

    public void ProcessMessage(ushort msgId, ByteBuffer readBytes)
    {
        switch (msgId)
        {
            case ON_INFO: OnApplyLuckyDrawInfo(readBytes); break;
            case ON_LIST: OnApplyLuckyDrawList(readBytes); break;
            case ON_DRAW: OnApplyLuckyDraw(readBytes); break;
            case ON_EXCHANGE: OnApplyLuckyDrawExchange(readBytes); break;
            case ON_RED_POINT: OnApplyActivityRedPoint(readBytes); break;
            case ON_STATUS: OnApplyActivityStatus(readBytes); break;
            // Unknown ids are only logged; nothing is read and no panel is refreshed.
            default: Debug.Log("LuckyDrawAction: not found msgid " + msgId); break;
        }
    }

    public void ApplyLuckyDrawInfo()
    {
        NetMsg.SendMsg(APPLY_INFO, null, true);
    }

    /// <summary>标题, 背景图, 积分, 1/10/50次价格, 免费次数, 可兑换奖励(奖励+积分)</summary>
    public void OnApplyLuckyDrawInfo(ByteBuffer readBytes)
    {
        LuckyDrawController c = luckyDrawController;
        readBytes.ReadStringByInt16(out c.title);
        readBytes.ReadStringByInt16(out c.pictureName);
        readBytes.ReadInt32(out c.playerCredit);
        readBytes.ReadInt32(out c.oneCost);
        readBytes.ReadInt32(out c.tenCost);
        readBytes.ReadInt32(out c.fiftyCost);
        readBytes.ReadByte(out c.freeCount);
        // Cleared before refilling, so each info reply replaces the exchange list rather than
        // appending to it.
        c.exchangeList.Clear();
        byte count;
        // The count is one byte, so at most 255 exchange entries.
        readBytes.ReadByte(out count);
        for (int i = 0; i < count; i++)
        {
            // Each exchange entry is a reward record followed by its credit cost, stored on the
            // same RewardData.
            RewardData data = ReadReward(readBytes);
            readBytes.ReadInt32(out data.LuckyDrawCost);
            c.exchangeList.Add(data);
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void ApplyLuckyDrawList()
    {
        NetMsg.SendMsg(APPLY_LIST, null, true);
    }

    public void OnApplyLuckyDrawList(ByteBuffer readBytes)
    {
        luckyDrawController.itemPoolList = ReadRewardList(readBytes);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>抽奖次数 1/10/50</summary>
    public void ApplyLuckyDraw(int times)
    {
        ByteBuffer buffer = new ByteBuffer();
        // The draw count is sent as a single byte, so only counts from 0 to 255 fit.
        buffer.WriteByte((byte)times);
        NetMsg.SendMsg(APPLY_DRAW, buffer, true);
    }

    /// <summary>积分, 免费次数, 抽到的奖励</summary>
    public void OnApplyLuckyDraw(ByteBuffer readBytes)
    {
        LuckyDrawController c = luckyDrawController;
        readBytes.ReadInt32(out c.playerCredit);
        readBytes.ReadByte(out c.freeCount);
        List<RewardData> list = ReadRewardList(readBytes);
        // One reward goes to getOneItem with oneDraw set, several to getItemList with moreDraw
        // set; an empty list sets neither, and neither flag is cleared here.
        if (list.Count == 1)
        {
            c.getOneItem = list[0];
            c.oneDraw = true;
        }
        else if (list.Count > 1)
        {
            c.getItemList = list;
            c.moreDraw = true;
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>用积分兑换 (兑换项以所需积分区分)</summary>
    public void ApplyLuckyDrawExchange(int cost)
    {
        ByteBuffer buffer = new ByteBuffer();
        // The chosen exchange entry is identified only by its credit cost, matching LuckyDrawCost
        // in exchangeList.
        buffer.WriteInt32(cost);
        NetMsg.SendMsg(APPLY_EXCHANGE, buffer, true);
    }

    /// <summary>积分, 兑换到的奖励</summary>
    public void OnApplyLuckyDrawExchange(ByteBuffer readBytes)
    {
        readBytes.ReadInt32(out luckyDrawController.playerCredit);
        List<RewardData> list = new List<RewardData>();
        // The exchange reply carries exactly one reward after the credit, wrapped in a list for
        // the gained-item tip.
        list.Add(ReadReward(readBytes));
        TipManager.GetInstance().ShowAddItem(list);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void ApplyActivityRedPoint()
    {
        NetMsg.SendMsg(APPLY_RED_POINT);
    }

    public void OnApplyActivityRedPoint(ByteBuffer readBytes)
    {
        byte redPoint;
        readBytes.ReadByte(out redPoint);
        // Stored as the raw byte, while activityStatus is reduced to a bool.
        luckyDrawController.isActivityRedPoint = redPoint;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void ApplyActivityStatus()
    {
        NetMsg.SendMsg(APPLY_STATUS);
    }

    public void OnApplyActivityStatus(ByteBuffer readBytes)
    {
        byte status;
        readBytes.ReadByte(out status);
        // Only a status byte of 1 means active; 0 or any other value reads as inactive.
        luckyDrawController.activityStatus = status == 1;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>类型(byte), id(ushort), 数量(int)</summary>
    public static RewardData ReadReward(ByteBuffer readBytes)
    {
        RewardData data = new RewardData();
        readBytes.ReadByte(out data.rewardType);
        readBytes.ReadUInt16(out data.rewardId);
        readBytes.ReadInt32(out data.rewardCount);
        return data;
    }

    /// <summary>数量(byte)后跟奖励</summary>
    public static List<RewardData> ReadRewardList(ByteBuffer readBytes)
    {
        List<RewardData> list = new List<RewardData>();
        byte count;
        readBytes.ReadByte(out count);
        // A count of 0 gives an empty list; the byte count limits a list to 255 rewards.
        for (int i = 0; i < count; i++)
            list.Add(ReadReward(readBytes));
        return list;
    }
}
