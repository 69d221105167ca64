/*
 * Sends and parses the awaken challenge messages. Each Apply method writes a request, and
 * ProcessMessage routes replies 1422, 1424 and 1426 to the matching parser. Each parser reads its
 * fields in a fixed order and passes the result to the awaken challenge controller, which is
 * fetched from the player on every access. Enemy ships and the enemy player are parsed through
 * WarshipAction, so the layout there must stay in step with these replies.
 */
using System.Collections.Generic;
using GameClientNet;
using Util;

/// <summary>
/// 觉醒挑战协议：挑战数据（1421 → 1422）、结算（1423 → 1424）、兑换商店（1425 → 1426）
/// </summary>
public class WarShipAwakenChallengeAction : IAction
{
    /// <summary>
    /// One shared instance, created on the first GetInstance call.
    /// </summary>
    private static WarShipAwakenChallengeAction instance;

    public static WarShipAwakenChallengeAction GetInstance()
    {
        if (instance == null)
        {
            instance = new WarShipAwakenChallengeAction();
        }
        return instance;
    }

    private WarShipAwakenChallengeController controller
    {
        // The as cast gives null when the handler is not this controller type.
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.AwakenChallenge) as WarShipAwakenChallengeController; }
    }

    public void ProcessMessage(ushort msgId, ByteBuffer readBytes)
    {
        // Other message ids are ignored.
        switch (msgId)
        {
            case 1422:
                OnApplyAllData(readBytes);
                break;
            case 1424:
                OnApplyFightResult(readBytes);
                break;
            case 1426:
                OnApplyShopItemList(readBytes);
                break;
        }
    }

    public void ApplyAllData()
    {
        // The request has an empty body; the message id alone asks for the data.
        NetMsg.SendMsg(1421, new ByteBuffer(), true);
    }

    /// <summary>
    /// byte 关卡，byte 剩余次数，byte 敌船数，敌船数据（WarshipAction 敌船格式），敌方玩家数据
    /// </summary>
    public void OnApplyAllData(ByteBuffer readBytes)
    {
        byte stage, remainTimes, count;
        // Read results are not checked. On a short message the remaining fields read as 0, so
        // count 0 gives an empty list.
        readBytes.ReadByte(out stage);
        readBytes.ReadByte(out remainTimes);
        readBytes.ReadByte(out count);
        // All enemy ships share one created player. OnApplyEnemyPlayer fills it in after the
        // ships, matching the reply order.
        Player enemy = WarshipAction.GetInstance().CreateFightPlayer();
        List<AbsWarship> list = new List<AbsWarship>();
        for (int i = 0; i < count; i++)
        {
            AbsWarship ship = WarshipAction.GetInstance().OnApplyEnemyShipData(readBytes, enemy);
            if (ship != null)
            {
                // posInTeam and the flagship mark follow the message index, not the list index. If
                // ship 0 is null, no flagship is set.
                ship.posInTeam = i;
                ship.SetFlagShip(i == 0);
                list.Add(ship);
            }
        }
        WarshipAction.GetInstance().OnApplyEnemyPlayer(readBytes, enemy);
        WarshipController.RefreshSpellBuff(list, list);
        controller.OnApplyAllAwakenChallengeData(stage, remainTimes, list);
    }

    /// <summary>
    /// byte 关卡，byte 是否胜利
    /// </summary>
    public void ApplyFightResult(byte stage, bool isWin)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteByte(stage);
        // A win is sent as 1 and a loss as 0.
        buffer.WriteByte((byte)(isWin ? 1 : 0));
        NetMsg.SendMsg(1423, buffer, true);
    }

    /// <summary>
    /// byte 新关卡，byte 剩余次数，ushort 奖励数（ushort 道具id，ushort 数量）
    /// </summary>
    public void OnApplyFightResult(ByteBuffer readBytes)
    {
        byte stage, remainTimes;
        ushort count;
        readBytes.ReadByte(out stage);
        readBytes.ReadByte(out remainTimes);
        readBytes.ReadUInt16(out count);
        List<RewardData> rewards = new List<RewardData>();
        for (int i = 0; i < count; i++)
        {
            RewardData data = new RewardData();
            // Every reward here is tagged type 3; only the id and count come from the message.
            data.rewardType = 3;
            readBytes.ReadUInt16(out data.rewardId);
            ushort num;
            readBytes.ReadUInt16(out num);
            data.rewardCount = num;
            rewards.Add(data);
        }
        controller.OnApplyAwakenChallengeFightResult(stage, remainTimes, rewards);
    }

    public void ApplyShopItemList(byte shopLevel)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteByte(shopLevel);
        NetMsg.SendMsg(1425, buffer, true);
    }

    /// <summary>
    /// byte 商店等级，byte 数量（int 商品id，int 道具id，int 数量，int 消耗道具id，int 消耗数量，byte 剩余次数）
    /// </summary>
    public void OnApplyShopItemList(ByteBuffer readBytes)
    {
        // The item count is a byte, so a list holds at most 255 entries.
        byte shopLevel, count;
        readBytes.ReadByte(out shopLevel);
        readBytes.ReadByte(out count);
        List<AwakenExchangeShopItemWarp> list = new List<AwakenExchangeShopItemWarp>();
        for (int i = 0; i < count; i++)
        {
            AwakenExchangeShopItemWarp item = new AwakenExchangeShopItemWarp();
            readBytes.ReadInt32(out item.goodsId);
            readBytes.ReadInt32(out item.itemId);
            readBytes.ReadInt32(out item.itemNum);
            readBytes.ReadInt32(out item.needItemId);
            readBytes.ReadInt32(out item.needItemNum);
            readBytes.ReadByte(out item.remainTimes);
            list.Add(item);
        }
        controller.OnApplyAwakenShopItemList(shopLevel, list);
    }
}
