// Stands in for the game's logic server: the daily active reward (ActiveRrewardAction 9731→9732 the points and tiers, 9733→9734 a tier taken). The day's points: 10 a mission reward taken since the day began; the tiers and their taking start again each day.
using System;
using System.Collections.Generic;
using Util;

namespace GameServer
{
    public partial class PlayerState
    {
        /// <summary>The day (days since 1970) the points count from, the missions' rewards taken before it, the tiers taken that day.</summary>
        public int activeDay = -1, activeBase;
        public HashSet<int> activeTaken = new HashSet<int>();
    }

    public static class ActiveRewardModule
    {
        const int PointsAMission = 10;
        /// <summary>A tier: id, the points needed, rewards (type, id, count each: 1 a currency, 3 an item).</summary>
        static readonly int[][] tiers =
        {
            new[] { 1, 10, 1, 1, 20 }, new[] { 2, 30, 3, 2001, 1 }, new[] { 3, 50, 1, 1, 50 },
        };

        public static void Register()
        {
            World.OnNewPlayer.Add(p => { p.activeDay = World.Now / 86400; p.activeBase = 0; });
            LogicServer.On(9731, (s, r) => s.Send(9732, List(s.player)));
            // 9733 (uint16 tier id) → its rewards (445/446) and 9734 the id, state 2; too few points a tip (5003), taken already a tip (30202)
            LogicServer.On(9733, (s, r) =>
            {
                ushort id;
                r.ReadUInt16(out id);
                int[] t = Array.Find(tiers, x => x[0] == id);
                byte state = t == null ? (byte)0 : State(s.player, t);
                if (state != 1) { s.Tip((ushort)(state == 2 ? 30202 : 5003)); return; }
                s.player.activeTaken.Add(id);
                int[] rewards = new int[t.Length - 2];
                Array.Copy(t, 2, rewards, 0, rewards.Length);
                ActivityModule.Give(s, rewards);
                ByteBuffer b = new ByteBuffer();
                b.WriteUInt16(id);
                b.WriteByte(2);
                s.Send(9734, b);
            });
        }

        static int Awarded(PlayerState p) { return p.missions.FindAll(m => m.awarded == 1).Count; }

        /// <summary>The day's points; a new day starts them (and the tiers) again.</summary>
        public static int Points(PlayerState p)
        {
            int today = World.Now / 86400;
            if (p.activeDay != today) { p.activeDay = today; p.activeBase = Awarded(p); p.activeTaken.Clear(); }
            return (Awarded(p) - p.activeBase) * PointsAMission;
        }

        static byte State(PlayerState p, int[] t)
        {
            int points = Points(p);
            return (byte)(p.activeTaken.Contains(t[0]) ? 2 : points >= t[1] ? 1 : 0);
        }

        /// <summary>9732: points, tiers (id, points needed, state, rewards: type, id, count).</summary>
        static ByteBuffer List(PlayerState p)
        {
            ByteBuffer b = new ByteBuffer();
            b.WriteInt32(Points(p));
            b.WriteByte((byte)tiers.Length);
            foreach (int[] t in tiers)
            {
                b.WriteUInt16((ushort)t[0]);
                b.WriteUInt16((ushort)t[1]);
                b.WriteByte(State(p, t));
                b.WriteByte((byte)((t.Length - 2) / 3));
                for (int i = 2; i + 2 < t.Length; i += 3)
                {
                    b.WriteByte((byte)t[i]);
                    b.WriteUInt16((ushort)t[i + 1]);
                    b.WriteInt32(t[i + 2]);
                }
            }
            return b;
        }
    }
}
