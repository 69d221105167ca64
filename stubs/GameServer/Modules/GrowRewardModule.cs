// Stands in for the game's logic server: the activities' reward tiers (ActivityAction): player level 5707→5708 and its claim 5713→5714, stage stars 5709→5710 / 5715→5716, arena rank 5711→5712 / 5717→5718, headquarters level 5727→5728 / 5729→5730; a tier is taken once, when reached.
using System;
using System.Collections.Generic;
using Util;

namespace GameServer
{
    public partial class PlayerState
    {
        /// <summary>The tiers taken: activity type (ActivityType 4 level, 5 stars, 3 arena, 6 building) → tier ids.</summary>
        public Dictionary<int, HashSet<int>> growRewardsTaken = new Dictionary<int, HashSet<int>>();
    }

    public static class GrowRewardModule
    {
        /// <summary>A tier: id, the value to reach, the worth shown (diamonds), rewards (type, id, count each: 1 a currency, 3 an item).</summary>
        class Tier
        {
            public int id, need, worth;
            public int[] rewards;
        }

        /// <summary>Per activity type: its request/claim ids and tiers. Arena: the need is a rank reached or bettered.</summary>
        static readonly Dictionary<int, Tier[]> tiers = new Dictionary<int, Tier[]>
        {
            { 4, new[] { new Tier { id = 1, need = 1, worth = 20, rewards = new[] { 1, 1, 20 } },
                         new Tier { id = 2, need = 5, worth = 60, rewards = new[] { 1, 1, 50, 3, 2001, 1 } },
                         new Tier { id = 3, need = 10, worth = 100, rewards = new[] { 1, 1, 100 } } } },
            { 5, new[] { new Tier { id = 1, need = 3, worth = 50, rewards = new[] { 1, 2, 5000 } },
                         new Tier { id = 2, need = 9, worth = 50, rewards = new[] { 1, 1, 50 } } } },
            { 3, new[] { new Tier { id = 1, need = 5000, worth = 20, rewards = new[] { 1, 1, 20 } },
                         new Tier { id = 2, need = 100, worth = 100, rewards = new[] { 1, 1, 100 } } } },
            { 6, new[] { new Tier { id = 1, need = 1, worth = 50, rewards = new[] { 1, 3, 5000 } },
                         new Tier { id = 2, need = 2, worth = 50, rewards = new[] { 1, 1, 50 } } } },
        };

        public static void Register()
        {
            LogicServer.On(5707, (s, r) => s.Send(5708, List(s.player, 4, false)));
            LogicServer.On(5709, (s, r) => s.Send(5710, List(s.player, 5, true)));
            LogicServer.On(5711, (s, r) => s.Send(5712, List(s.player, 3, true)));
            LogicServer.On(5727, (s, r) => s.Send(5728, List(s.player, 6, false)));
            // a claim (uint16 tier id) → the rewards (445/446), then the id back; not reached a tip (5003), taken already a tip (30202)
            LogicServer.On(5713, (s, r) => Claim(s, r, 4, 5714));
            LogicServer.On(5715, (s, r) => Claim(s, r, 5, 5716));
            LogicServer.On(5717, (s, r) => Claim(s, r, 3, 5718));
            LogicServer.On(5729, (s, r) => Claim(s, r, 6, 5730));
        }

        /// <summary>The player's value for an activity: level, stars of all stages, best arena rank (0 none), headquarters level.</summary>
        static int Value(PlayerState p, int type)
        {
            switch (type)
            {
                case 4: return p.level;
                case 5:
                    int stars = 0;
                    foreach (Stage st in p.stages.Values) stars += st.stars;
                    return stars;
                case 3: return p.arenaBest;
                default:
                    Building hq = p.buildings.Find(b => b.type == 1);
                    return hq == null ? 0 : Tables.Int(Tables.Find("functionBuilding", "id", hq.infoId.ToString()), "level");
            }
        }

        static bool Reached(PlayerState p, int type, Tier t)
        {
            int v = Value(p, type);
            return type == 3 ? v > 0 && v <= t.need : v >= t.need;
        }

        /// <summary>0 not reached, 1 to take, 2 taken.</summary>
        public static byte State(PlayerState p, int type, int id)
        {
            HashSet<int> taken;
            if (p.growRewardsTaken.TryGetValue(type, out taken) && taken.Contains(id)) return 2;
            Tier t = Array.Find(tiers[type], x => x.id == id);
            return (byte)(t != null && Reached(p, type, t) ? 1 : 0);
        }

        /// <summary>Tiers: id, need (a byte for level and building, uint16 for stars and rank), worth, state, rewards (id, count, type); stars and rank end with the player's value.</summary>
        static ByteBuffer List(PlayerState p, int type, bool wideNeed)
        {
            ByteBuffer b = new ByteBuffer();
            Tier[] list = tiers[type];
            b.WriteByte((byte)list.Length);
            foreach (Tier t in list)
            {
                b.WriteUInt16((ushort)t.id);
                if (wideNeed) b.WriteUInt16((ushort)t.need); else b.WriteByte((byte)t.need);
                b.WriteUInt16((ushort)t.worth);
                b.WriteByte(State(p, type, t.id));
                b.WriteByte((byte)(t.rewards.Length / 3));
                for (int i = 0; i + 2 < t.rewards.Length; i += 3)
                {
                    b.WriteUInt16((ushort)t.rewards[i + 1]);
                    b.WriteInt32(t.rewards[i + 2]);
                    b.WriteByte((byte)t.rewards[i]);
                }
            }
            if (wideNeed) b.WriteInt32(Value(p, type));
            return b;
        }

        static void Claim(Session s, ByteBuffer r, int type, ushort reply)
        {
            ushort id;
            r.ReadUInt16(out id);
            byte state = State(s.player, type, id);
            if (state != 1) { s.Tip((ushort)(state == 2 ? 30202 : 5003)); return; }
            if (!s.player.growRewardsTaken.ContainsKey(type)) s.player.growRewardsTaken[type] = new HashSet<int>();
            s.player.growRewardsTaken[type].Add(id);
            ActivityModule.Give(s, Array.Find(tiers[type], x => x.id == id).rewards);
            ByteBuffer b = new ByteBuffer();
            b.WriteUInt16(id);
            s.Send(reply, b);
        }
    }
}
