/*
 * Sends the active-reward list and claim requests and decodes their replies from the ByteBuffer.
 * Results are passed to the logged-in player's ActiveRrewardController, which stores them and
 * refreshes the UI. The action is a lazily created singleton that is shared by all callers.
 */
using System.Collections.Generic;
using UnityEngine;
using Util;
using GameClientNet;

/// <summary>
/// 活跃奖励: 9731 asks the tiers (9732), 9733 claims a tier (9734)
/// </summary>
public class ActiveRrewardAction : IAction
{
    public const ushort APPLY_LIST = 9731;
    public const ushort ON_LIST = 9732;
    public const ushort APPLY_CLAIM = 9733;
    public const ushort ON_CLAIM = 9734;

    static ActiveRrewardAction instance;

    public static ActiveRrewardAction GetInstance()
    {
        if (instance == null)
            instance = new ActiveRrewardAction();
        return instance;
    }

    ActiveRrewardController activeRrewardController
    {
        // Looked up through the current player on every access, so a player must be logged in.
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ActiveRreward) as ActiveRrewardController; }
    }

    public void ProcessMessage(ushort msgId, ByteBuffer readBytes)
    {
        switch (msgId)
        {
            case ON_LIST: OnApplyActiveRreward(readBytes); break;
            case ON_CLAIM: OnApplyClaimActiveRreward(readBytes); break;
            // Unknown ids are only logged.
            default: Debug.Log("ActiveRrewardAction: not found msgid " + msgId); break;
        }
    }

    public void ApplyActiveRreward()
    {
        NetMsg.SendMsg(APPLY_LIST, null, true);
    }

    /// <summary>当前活跃值, 各档: id, 需要的活跃值, 状态(0未达成 1可领 2已领), 奖励</summary>
    public void OnApplyActiveRreward(ByteBuffer readBytes)
    {
        // Wire layout: an int32 active value and a byte tier count, at most 255. Each tier then
        // has a ushort id, a ushort required value, a byte state and a reward list read by
        // LuckyDrawAction.ReadRewardList. The reads must follow exactly this order.
        int curValue;
        readBytes.ReadInt32(out curValue);
        List<ActivityRewardData> list = new List<ActivityRewardData>();
        byte count;
        readBytes.ReadByte(out count);
        for (int i = 0; i < count; i++)
        {
            ActivityRewardData data = new ActivityRewardData();
            readBytes.ReadUInt16(out data.id);
            readBytes.ReadUInt16(out data.price);
            readBytes.ReadByte(out data.gotReward);
            data.rewardList = LuckyDrawAction.ReadRewardList(readBytes);
            list.Add(data);
        }
        // The decoded list replaces the controller's list as a whole.
        activeRrewardController.OnApplyActiveRreward(curValue, list);
    }

    public void ApplyClaimActiveRreward(ushort id)
    {
        ByteBuffer buffer = new ByteBuffer();
        // The request body is only the tier id.
        buffer.WriteUInt16(id);
        NetMsg.SendMsg(APPLY_CLAIM, buffer, true);
    }

    /// <summary>领取的档位id, 新状态</summary>
    public void OnApplyClaimActiveRreward(ByteBuffer readBytes)
    {
        // The reply carries the tier id and its new state byte.
        ushort id;
        byte state;
        readBytes.ReadUInt16(out id);
        readBytes.ReadByte(out state);
        activeRrewardController.OnApplyClaim(id, state);
    }
}
