// Stands in for the game's logic server: the share missions (ShareMissionAction 2701-2705): the missions of Data/shareMission, each marked when its share is reported, and the diamonds taken once all are shared.
using System.Collections.Generic;
using Util;

namespace GameServer
{
    public partial class PlayerState
    {
        /// <summary>Share mission id → shares reported; whether the reward was taken.</summary>
        public Dictionary<ushort, ushort> shares = new Dictionary<ushort, ushort>();
        public bool shareRewardTaken;
    }

    public static class ShareMissionModule
    {
        /// <summary>The diamonds of the reward for all the missions shared.</summary>
        const int RewardDiamonds = 50;

        public static void Register()
        {
            // 2701 → 2702 the missions
            LogicServer.On((ushort)MsgID1.ApplyShareMissonGO, (s, r) => s.Send((ushort)MsgID1.ApplyShareMissionACK, Missions(s.player)));
            // 2703 (mission id): its share counted → 2702
            LogicServer.On((ushort)MsgID1.ApplyShareCurMission, (s, r) =>
            {
                byte id;
                r.ReadByte(out id);
                if (Tables.Find("shareMission", "id", id.ToString()) == null) return;
                ushort n;
                s.player.shares.TryGetValue(id, out n);
                s.player.shares[id] = (ushort)(n + 1);
                s.Send((ushort)MsgID1.ApplyShareMissionACK, Missions(s.player));
            });
            // 2705 → all shared and not yet taken: the diamonds (445), then 2702 marked taken
            LogicServer.On((ushort)MsgID1.ShareRewardGetREQ, (s, r) =>
            {
                foreach (Dictionary<string, string> row in Tables.Rows("shareMission"))
                    if (!s.player.shares.ContainsKey((ushort)Tables.Int(row, "id"))) return;
                if (s.player.shareRewardTaken) return;
                s.player.shareRewardTaken = true;
                s.player.diamond += RewardDiamonds;
                BuildingModule.SendCurrencies(s, 1);
                s.Send((ushort)MsgID1.ApplyShareMissionACK, Missions(s.player));
            });
        }

        /// <summary>2702: count, per mission id and shares; reward taken (1) or not, the reward's diamonds.</summary>
        static ByteBuffer Missions(PlayerState p)
        {
            List<Dictionary<string, string>> rows = Tables.Rows("shareMission");
            ByteBuffer b = new ByteBuffer();
            b.WriteByte((byte)rows.Count);
            foreach (Dictionary<string, string> row in rows)
            {
                ushort id = (ushort)Tables.Int(row, "id"), n;
                p.shares.TryGetValue(id, out n);
                b.WriteUInt16(id);
                b.WriteUInt16(n);
            }
            b.WriteByte((byte)(p.shareRewardTaken ? 1 : 0));
            b.WriteInt32(RewardDiamonds);
            return b;
        }
    }
}
