/*
 * Requests the recharge ranking with message 9741 and parses the 9742 reply. The reply gives the
 * player's own rank and value plus the ranked players, which are kept in public fields, and then
 * the current panel is refreshed so a view such as StoredValueRankingPanel can read them.
 */
using System.Collections.Generic;
using UnityEngine;
using Util;
using GameClientNet;

/// <summary>
/// 充值排行: 9741 asks the recharge ranking (9742); keeps the list it receives
/// </summary>
public class StoredValueRankingAction : IAction
{
    public const ushort APPLY_RANKING = 9741;
    public const ushort ON_RANKING = 9742;

    static StoredValueRankingAction instance;

    public static StoredValueRankingAction f_instance
    {
        get
        {
            if (instance == null)
                instance = new StoredValueRankingAction();
            return instance;
        }
    }

    /// <summary>排行榜: 名次, 玩家名, 充值数</summary>
    public List<LimitCaptainRankPlayer> rankList = new List<LimitCaptainRankPlayer>();
    public ushort selfRank;
    public int selfValue;

    public void ProcessMessage(ushort msgId, ByteBuffer readBytes)
    {
        if (msgId == ON_RANKING)
            OnStoreValueRankingData(readBytes);
        else
            Debug.Log("StoredValueRankingAction: not found msgid " + msgId);
    }

    public void GetStoreValueRankingData()
    {
        // The request has no body.
        NetMsg.SendMsg(APPLY_RANKING, null, true);
    }

    /// <summary>自己的名次和充值数, 然后各名次</summary>
    public void OnStoreValueRankingData(ByteBuffer readBytes)
    {
        // Reply layout: ushort own rank, int own value, byte count, then count players read by
        // LimitCaptainAction.ReadRankPlayer. The byte count limits the list to 255 entries.
        readBytes.ReadUInt16(out selfRank);
        readBytes.ReadInt32(out selfValue);
        // Cleared before reading, so each reply replaces the previous list.
        rankList.Clear();
        byte count;
        readBytes.ReadByte(out count);
        for (int i = 0; i < count; i++)
            rankList.Add(LimitCaptainAction.ReadRankPlayer(readBytes));
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
}
