// Stands in for the game's logic server: the military rank (MilitaryRankAction 4901-4924): ranks of Data/militaryRankLevel, exploits won from rivals (the server's players of a rank and robots made from Data/enemyShip and Data/nickname), war orders, protection bought with diamonds, promotion fights.
using System;
using System.Collections.Generic;
using Util;

namespace GameServer
{
    public partial class PlayerState
    {
        /// <summary>Military rank: the rank (Data/militaryRankLevel id), exploits, war orders, end of the protection, the rival fought (0 none) and whether a promotion fight runs.</summary>
        public byte milRank = 1;
        public int milExploit, milProtectEnd, milRival;
        public ushort milOrders = MilitaryRankModule.StartOrders;
        public bool milPromoting;
    }

    public static class MilitaryRankModule
    {
        public const ushort StartOrders = 10;
        const byte FightCost = 5;
        const int Rivals = 5, PlunderPercent = 10;
        /// <summary>The protections on sale: hours and diamonds.</summary>
        static readonly int[][] avoidWar = { new[] { 2, 20 }, new[] { 8, 60 }, new[] { 24, 150 } };
        /// <summary>The currencies a win plunders (Currency.CURRENCY_TYPE: gold, oil, steel, metal, parts), in the order the fight's result reads them.</summary>
        static readonly byte[] plunder = { 2, 4, 3, 5, 6 };

        public static void Register()
        {
            LogicServer.On(4901, (s, r) => s.Send(4902, Data(s.player)));
            // 4903 the rivals of a rank → 4904 rank, count, per rival: place, id (a robot's is negative), name, exploits, exploits a win gets and their share, fight power, icon, level, guild, protected
            LogicServer.On(4903, (s, r) =>
            {
                byte rank;
                r.ReadByte(out rank);
                if (Info(rank) == null) rank = s.player.milRank;
                List<Rival> rivals = RivalsOf(s.player, rank);
                ByteBuffer b = new ByteBuffer();
                b.WriteByte(rank);
                b.WriteByte((byte)rivals.Count);
                for (int i = 0; i < rivals.Count; i++)
                {
                    Rival v = rivals[i];
                    b.WriteInt32(i + 1);
                    b.WriteInt32(v.id);
                    b.WriteStringByInt16(v.name);
                    b.WriteInt32(v.exploit);
                    b.WriteInt32(Gain(v));
                    b.WriteByte((byte)PlunderPercent);
                    b.WriteInt32(v.power);
                    b.WriteByte(v.icon);
                    b.WriteByte(v.level);
                    b.WriteStringByInt16(v.player == null ? string.Empty : ArenaModule.GuildName(v.player));
                    b.WriteByte((byte)(v.player != null && v.player.milProtectEnd > World.Now ? 1 : 0));
                }
                s.Send(4904, b);
            });
            // 4905 fight a rival (id) → 4906 orders left, no hp cap, robot flag, its ships (a robot's ids; a player's ship data, then its level); too few orders → 24003; a rival of another rank or protected → 2
            LogicServer.On(4905, (s, r) =>
            {
                int id;
                r.ReadInt32(out id);
                PlayerState p = s.player;
                Rival v = Find(p, id);
                if (v == null || v.rank != p.milRank && v.rank != p.milRank + 1 || v.player != null && (v.player == p || v.player.milProtectEnd > World.Now))
                {
                    s.Tip(2);
                    return;
                }
                if (p.milOrders < FightCost)
                {
                    s.Tip(24003);
                    return;
                }
                p.milOrders -= FightCost;
                p.milRival = id;
                p.milProtectEnd = 0;                 // attacking ends the own protection
                ByteBuffer b = new ByteBuffer();
                b.WriteUInt16(p.milOrders);
                b.WriteInt32(0);
                b.WriteByte((byte)(v.player == null ? 1 : 0));
                b.WriteByte((byte)v.ships.Count);
                foreach (ushort ship in v.ships)
                {
                    if (v.player == null) b.WriteUInt16(ship);
                    else ArenaModule.EnemyShip(b, v.player.GetShip(ship));
                }
                if (v.player != null) b.WriteByte(v.player.level);
                s.Send(4906, b);
            });
            // 4907 the fight's end (won, rival id, best ship, its damage) → a loss 4908 (0); a win 4910 exploits, the plundered gold, oil, steel, metal, parts (a player loses them), no items
            LogicServer.On(4907, (s, r) =>
            {
                byte win;
                int id;
                r.ReadByte(out win);
                r.ReadInt32(out id);
                PlayerState p = s.player;
                Rival v = id == 0 || id != p.milRival ? null : Find(p, id);
                p.milRival = 0;
                if (v == null)
                {
                    s.Tip(2);
                    return;
                }
                ByteBuffer b = new ByteBuffer();
                if (win != 1)
                {
                    b.WriteByte(0);
                    s.Send(4908, b);
                    return;
                }
                int gain = Gain(v);
                p.milExploit += gain;
                int[] got = Plunder(v);
                List<int> rewards = new List<int>();
                for (int i = 0; i < plunder.Length; i++)
                {
                    if (v.player != null) BuildingModule.SetAmount(v.player, plunder[i], BuildingModule.Amount(v.player, plunder[i]) - got[i]);
                    rewards.AddRange(new[] { 1, plunder[i], got[i] });
                }
                ActivityModule.Give(s, rewards.ToArray());
                b.WriteUInt16((ushort)gain);
                foreach (int g in got) b.WriteInt32(g);
                b.WriteByte(0);
                s.Send(4910, b);
            });
            // 4911 the promotion fight → 4912 the rank's guards (Data/enemyShip ids); too low a level, too few exploits or the top rank → 2
            LogicServer.On(4911, (s, r) =>
            {
                PlayerState p = s.player;
                Dictionary<string, string> info = Info(p.milRank);
                if (info == null || Tables.Int(info, "nextId") == 0 || p.level < Tables.Int(info, "needPlayerLv") || p.milExploit < Tables.Int(info, "needMilitaryExploit"))
                {
                    s.Tip(2);
                    return;
                }
                p.milPromoting = true;
                List<ushort> guards = Robots(p.milRank, p.milRank);
                ByteBuffer b = new ByteBuffer();
                b.WriteByte((byte)guards.Count);
                foreach (ushort g in guards) b.WriteUInt16(g);
                s.Send(4912, b);
            });
            // 4913 the promotion fight's end (won) → a loss 4914 (0, rank); a win the next rank and its award in gold: 4916 rank, no exploits, gold, oil, steel, metal, parts, no items
            LogicServer.On(4913, (s, r) =>
            {
                byte win;
                r.ReadByte(out win);
                PlayerState p = s.player;
                if (!p.milPromoting)
                {
                    s.Tip(2);
                    return;
                }
                p.milPromoting = false;
                ByteBuffer b = new ByteBuffer();
                if (win != 1)
                {
                    b.WriteByte(0);
                    b.WriteByte(p.milRank);
                    s.Send(4914, b);
                    return;
                }
                Dictionary<string, string> next = Info((byte)Tables.Int(Info(p.milRank), "nextId"));
                p.milRank = (byte)Tables.Int(next, "id");
                int gold = Tables.Int(next, "award") * 10;
                ActivityModule.Give(s, new[] { 1, 2, gold });
                b.WriteByte(p.milRank);
                b.WriteUInt16(0);
                b.WriteInt32(gold);
                for (int i = 1; i < plunder.Length; i++) b.WriteInt32(0);
                b.WriteByte(0);
                s.Send(4916, b);
            });
            // 4919 buy a protection (its index) → 4920 the seconds of protection (added to what is left); too few diamonds → 3
            LogicServer.On(4919, (s, r) =>
            {
                byte index;
                r.ReadByte(out index);
                PlayerState p = s.player;
                if (index < 1 || index > avoidWar.Length)
                {
                    s.Tip(5106);
                    return;
                }
                int[] a = avoidWar[index - 1];
                if (p.diamond < a[1])
                {
                    s.Tip(3);
                    return;
                }
                p.diamond -= a[1];
                BuildingModule.SendCurrencies(s, 1);
                p.milProtectEnd = Math.Max(p.milProtectEnd, World.Now) + a[0] * 3600;
                ByteBuffer b = new ByteBuffer();
                b.WriteInt32(p.milProtectEnd - World.Now);
                s.Send(4920, b);
            });
            // 4921 → 4922 the server's players by rank and exploits: count, per player icon, id, name, level, guild, rank, exploits; then my place, rank, exploits, guild
            LogicServer.On(4921, (s, r) =>
            {
                PlayerState p = s.player;
                List<PlayerState> list = new List<PlayerState>();
                foreach (PlayerState o in World.Players.Values) if (o.logicId == p.logicId) list.Add(o);
                list.Sort((x, y) => x.milRank != y.milRank ? y.milRank.CompareTo(x.milRank) : x.milExploit != y.milExploit ? y.milExploit.CompareTo(x.milExploit) : x.id.CompareTo(y.id));
                ByteBuffer b = new ByteBuffer();
                b.WriteByte((byte)Math.Min(list.Count, 50));
                for (int i = 0; i < list.Count && i < 50; i++)
                {
                    PlayerState o = list[i];
                    b.WriteByte(o.iconId);
                    b.WriteInt32((int)o.id);
                    b.WriteStringByInt16(o.name);
                    b.WriteByte(o.level);
                    b.WriteStringByInt16(ArenaModule.GuildName(o));
                    b.WriteByte(o.milRank);
                    b.WriteInt32(o.milExploit);
                }
                b.WriteInt32(list.IndexOf(p) + 1);
                b.WriteByte(p.milRank);
                b.WriteInt32(p.milExploit);
                b.WriteStringByInt16(ArenaModule.GuildName(p));
                s.Send(4922, b);
            });
            // 4923 a rival player's resources (id, rank), for the rank's search price in gold → 4924 count, per currency what a win plunders; a robot or too little gold → 2 or 3
            LogicServer.On(4923, (s, r) =>
            {
                int id;
                byte rank;
                r.ReadInt32(out id);
                r.ReadByte(out rank);
                Rival v = Find(s.player, id);
                if (v == null || v.player == null)
                {
                    s.Tip(2);
                    return;
                }
                int price = Tables.Int(Info(rank) ?? Info(s.player.milRank), "searchPrice");
                if (s.player.gold < price)
                {
                    s.Tip(3);
                    return;
                }
                s.player.gold -= price;
                BuildingModule.SendCurrencies(s, 2);
                int[] got = Plunder(v);
                ByteBuffer b = new ByteBuffer();
                b.WriteByte((byte)plunder.Length);
                for (int i = 0; i < plunder.Length; i++)
                {
                    b.WriteByte(plunder[i]);
                    b.WriteInt32(got[i]);
                }
                s.Send(4924, b);
            });
        }

        /// <summary>A rival: a player of the server (player set) or a robot of the data.</summary>
        class Rival
        {
            public int id, exploit, power;
            public string name;
            public byte icon, level, rank;
            public List<ushort> ships = new List<ushort>();
            public PlayerState player;
        }

        static Dictionary<string, string> Info(int rank)
        {
            return rank == 0 ? null : Tables.Find("militaryRankLevel", "id", rank.ToString());
        }

        /// <summary>4902: rank, exploits, orders, a fight's cost, what a win over a robot of the rank plunders, protection seconds, 8 daily counts, the protections on sale (hours, diamonds).</summary>
        static ByteBuffer Data(PlayerState p)
        {
            ByteBuffer b = new ByteBuffer();
            b.WriteByte(p.milRank);
            b.WriteInt32(p.milExploit);
            b.WriteUInt16(p.milOrders);
            b.WriteByte(FightCost);
            foreach (int g in Plunder(RivalsOf(p, p.milRank).Find(v => v.player == null))) b.WriteInt32(g);
            b.WriteInt32(Math.Max(0, p.milProtectEnd - World.Now));
            for (int i = 0; i < 8; i++) b.WriteByte(0);
            b.WriteByte((byte)avoidWar.Length);
            foreach (int[] a in avoidWar)
            {
                b.WriteByte((byte)a[0]);
                b.WriteUInt16((ushort)a[1]);
            }
            return b;
        }

        /// <summary>The rivals of a rank: the server's other players of that rank, then robots up to 5 (id -(rank*10+i)).</summary>
        static List<Rival> RivalsOf(PlayerState p, byte rank)
        {
            List<Rival> list = new List<Rival>();
            foreach (PlayerState o in World.Players.Values)
            {
                if (o == p || o.logicId != p.logicId || o.milRank != rank || list.Count >= Rivals) continue;
                Rival v = new Rival { id = (int)o.id, name = o.name, exploit = o.milExploit, icon = o.iconId, level = o.level, rank = rank, player = o };
                ushort[] fleet;
                if (o.teams.TryGetValue(1, out fleet)) foreach (ushort id in fleet) if (id != 0 && o.GetShip(id) != null) v.ships.Add(id);
                foreach (ushort id in v.ships) v.power += Tables.Int(Tables.Find("warship", "id", id.ToString()), "allCombat");
                list.Add(v);
            }
            List<Dictionary<string, string>> names = Tables.Rows("nickname");
            for (int i = 0; list.Count < Rivals; i++)
            {
                Rival v = new Rival { id = -(rank * 10 + i), name = names.Count > 0 ? names[(rank + i) % names.Count]["txt"] : "Rival", exploit = 1000 * rank * (Rivals - i), icon = (byte)(i % 4 + 1), level = (byte)(10 + 5 * rank - i), rank = rank };
                v.ships = Robots(rank, i + 1);
                foreach (ushort id in v.ships) v.power += Tables.Int(Tables.Find("enemyShip", "id", id.ToString()), "allCombat");
                list.Add(v);
            }
            return list;
        }

        /// <summary>n Data/enemyShip ids, the weakest first, from the rank's place in the table by combat value on.</summary>
        static List<ushort> Robots(int rank, int n)
        {
            List<Dictionary<string, string>> rows = new List<Dictionary<string, string>>(Tables.Rows("enemyShip"));
            rows.Sort((a, b) => Tables.Int(a, "allCombat").CompareTo(Tables.Int(b, "allCombat")));
            List<ushort> ids = new List<ushort>();
            for (int i = 0; i < n && rows.Count > 0; i++) ids.Add((ushort)Tables.Int(rows[Math.Min(rank - 1 + i, rows.Count - 1)], "id"));
            return ids;
        }

        /// <summary>A rival of the player's rank or the next, by id (a robot's id tells its rank).</summary>
        static Rival Find(PlayerState p, int id)
        {
            byte rank = id < 0 ? (byte)(-id / 10) : World.Players.ContainsKey((uint)id) ? World.Players[(uint)id].milRank : (byte)0;
            return rank == 0 ? null : RivalsOf(p, rank).Find(v => v.id == id);
        }

        /// <summary>The exploits a win over the rival gets: 50 a rank and a tenth of the rival's exploits.</summary>
        static int Gain(Rival v)
        {
            return 50 * v.rank + v.exploit * PlunderPercent / 100;
        }

        /// <summary>What a win plunders of each currency: a tenth of a player's amounts, a robot's the rank's award times 1, 2, 2, 1/2, 1/4.</summary>
        static int[] Plunder(Rival v)
        {
            int[] got = new int[plunder.Length];
            if (v == null) return got;
            int award = Tables.Int(Info(v.rank), "award");
            for (int i = 0; i < plunder.Length; i++)
                got[i] = v.player != null ? BuildingModule.Amount(v.player, plunder[i]) * PlunderPercent / 100 : new[] { award * 4, award * 2, award * 2, award / 2, award / 4 }[i];
            return got;
        }
    }
}
