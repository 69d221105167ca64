// Stands in for the game's logic server: the cross-nation union war (CrossNationUnionWarAction 8101-8133) and the players' nations (NationAction 4931, 4933): the war's unions (the players' guilds and two rival unions of other servers (one defender, then two) made from Data/nickname and Data/warship), their islands (Data/lianmengMap, output by Data/lianmengIslandLvUp) and defenders, attacks that sink a defender's ships, islands captured when no defender of their owner is left afloat, plunders of a sunk defender's union oil for diamonds, war avoided for diamonds, the war's missions (Data/mission containerTypeId 9), its store (paid in union oil) and ranks; `--union-war-closed` keeps the war locked (tip 65047).
using System;
using System.Collections.Generic;
using Util;

namespace GameServer
{
    /// <summary>A defender of the union war: a player of a guild (player set) or a rival of another server.</summary>
    public class UnionDefender
    {
        public string id, name;
        public ushort[] ships;
        public int[] hp;            // each ship's hp left, in 1/10000
        public byte duty;
        public int plundered;       // union oil this player took
        public PlayerState player;
        public bool Dead { get { return Array.TrueForAll(hp, h => h <= 0); } }
    }

    public class UnionIsland
    {
        public byte id, level = 1;
        public WarUnion owner;
    }

    public class WarUnion
    {
        public string id, name;
        public byte nation;
        public int oil;
        public GuildRecord guild;
        public List<UnionDefender> members = new List<UnionDefender>();
        public List<UnionIsland> islands = new List<UnionIsland>();
    }

    public partial class PlayerState
    {
        /// <summary>The player's nation (Data/nation id, 0 none); union war: end of the war's avoidance, the defender fought ("" none), fights won, missions claimed, store goods bought (by position).</summary>
        public byte nation;
        public int unionProtectEnd, unionWins, unionCaptures;
        public string unionTarget = string.Empty;
        public List<int> unionMissionsClaimed = new List<int>();
        public Dictionary<byte, int> unionStoreBought = new Dictionary<byte, int>();
    }

    public static class CrossNationUnionWarModule
    {
        public const ushort LockedTip = 65047;
        public const int PlunderCost = 10, PlunderPart = 10, RivalOil = 1000;
        /// <summary>The avoidances: hours and diamonds, by index from 1.</summary>
        public static readonly int[][] Avoid = { new[] { 2, 20 }, new[] { 4, 40 }, new[] { 8, 80 } };
        /// <summary>The store: reward type (3 an item), id, count, price in union oil, most buys.</summary>
        public static readonly int[][] Store = { new[] { 3, 2001, 1, 50, 5 }, new[] { 3, 2002, 2, 300, 1 } };
        public static bool Closed;
        static readonly List<WarUnion> unions = new List<WarUnion>();

        public static void Register()
        {
            Closed = Array.IndexOf(Environment.GetCommandLineArgs(), "--union-war-closed") >= 0;
            // 4933 (nation) → 4934 the nation, a Data/nation id
            LogicServer.On(4933, (s, r) =>
            {
                byte nation;
                r.ReadByte(out nation);
                if (Tables.Find("nation", "id", nation.ToString()) == null) { s.Tip(2); return; }
                s.player.nation = nation;
                ByteBuffer b = new ByteBuffer();
                b.WriteByte(nation);
                s.Send(4934, b);
            });
            // 4931 (count, player ids) → 4932 count, per known player id and nation
            LogicServer.On(4931, (s, r) =>
            {
                short n;
                r.ReadInt16(out n);
                List<PlayerState> found = new List<PlayerState>();
                for (int i = 0; i < n; i++)
                {
                    int id;
                    PlayerState p;
                    r.ReadInt32(out id);
                    if (World.Players.TryGetValue((uint)id, out p)) found.Add(p);
                }
                ByteBuffer b = new ByteBuffer();
                b.WriteInt16((short)found.Count);
                foreach (PlayerState p in found) { b.WriteInt32((int)p.id); b.WriteByte(p.nation); }
                s.Send(4932, b);
            });
            // 8101 → 8102 the war's state for the player (0 locked, 1 no guild, 3 open), the store open (1)
            LogicServer.On(8101, (s, r) =>
            {
                ByteBuffer b = new ByteBuffer();
                b.WriteByte((byte)(Closed ? 0 : Mine(s.player) == null ? 1 : 3));
                b.WriteByte((byte)(Closed ? 0 : 1));
                s.Send(8102, b);
            });
            // 8103 → 8104 oil output and its bonus, my union's oil, protection left, the unions (id, name, nation, islands: owner id, owner name, id, level), the avoidances (index, hours, diamonds)
            LogicServer.On(8103, (s, r) =>
            {
                WarUnion me = Mine(s.player);
                if (!Open(s, me)) return;
                int output = 0;
                foreach (WarUnion u in unions) foreach (UnionIsland i in u.islands) if (i.owner == me) output += Tables.Int(Tables.Find("lianmengIslandLvUp", "level", i.level.ToString()), "oilOutput");
                ByteBuffer b = new ByteBuffer();
                b.WriteInt32(output);
                b.WriteInt32(me.nation != 0 ? output / 10 : 0);
                b.WriteInt32(me.oil);
                b.WriteInt32(Math.Max(0, s.player.unionProtectEnd - World.Now));
                b.WriteByte((byte)unions.Count);
                foreach (WarUnion u in unions)
                {
                    b.WriteStringByInt16(u.id);
                    b.WriteStringByInt16(u.name);
                    b.WriteByte(u.nation);
                    b.WriteByte((byte)u.islands.Count);
                    foreach (UnionIsland i in u.islands)
                    {
                        b.WriteStringByInt16(i.owner.id);
                        b.WriteStringByInt16(i.owner.name);
                        b.WriteByte(i.id);
                        b.WriteByte(i.level);
                    }
                }
                b.WriteByte((byte)Avoid.Length);
                for (int i = 0; i < Avoid.Length; i++) { b.WriteByte((byte)(i + 1)); b.WriteByte((byte)Avoid[i][0]); b.WriteUInt16((ushort)Avoid[i][1]); }
                s.Send(8104, b);
            });
            // 8105 → 8106 the war's missions not claimed (Data/mission containerTypeId 9; completeTypeId 1 fights won, 2 islands captured): id, progress, 1 when done
            LogicServer.On(8105, (s, r) =>
            {
                List<Dictionary<string, string>> rows = Missions(s.player);
                ByteBuffer b = new ByteBuffer();
                b.WriteByte((byte)rows.Count);
                foreach (Dictionary<string, string> row in rows)
                {
                    int progress = Progress(s.player, row);
                    b.WriteInt32(Tables.Int(row, "id"));
                    b.WriteInt32(progress);
                    b.WriteByte((byte)(progress >= Tables.Int(row, "completeValue") ? 1 : 0));
                }
                s.Send(8106, b);
            });
            // 8107 (mission id) → its currencies (445), then 8108 the id; not done 2
            LogicServer.On(8107, (s, r) =>
            {
                int id;
                r.ReadInt32(out id);
                Dictionary<string, string> row = Missions(s.player).Find(x => Tables.Int(x, "id") == id);
                if (row == null || Progress(s.player, row) < Tables.Int(row, "completeValue")) { s.Tip(2); return; }
                s.player.unionMissionsClaimed.Add(id);
                List<int> give = new List<int>();
                foreach (string c in row["awardCurrencys"].Split(';', StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] f = c.Split('$');
                    give.AddRange(new[] { 1, int.Parse(f[0]), int.Parse(f[1]) });
                }
                ActivityModule.Give(s, give.ToArray());
                ByteBuffer b = new ByteBuffer();
                b.WriteInt32(id);
                s.Send(8108, b);
            });
            // 8109 → 8110 the store: count, goods (position, reward type, id, count, price in union oil, buys left)
            LogicServer.On(8109, (s, r) => s.Send(8110, StoreList(s.player)));
            // 8111 (position, goods id) → union oil taken (445), the goods to the backpack; 8112 position, goods id; too little oil 8002, none left 7002
            LogicServer.On(8111, (s, r) =>
            {
                byte pos;
                int goods;
                r.ReadByte(out pos);
                r.ReadInt32(out goods);
                WarUnion me = Mine(s.player);
                if (!Open(s, me)) return;
                if (pos >= Store.Length || Store[pos][1] != goods) { s.Tip(2); return; }
                int bought;
                s.player.unionStoreBought.TryGetValue(pos, out bought);
                if (bought >= Store[pos][4]) { s.Tip(7002); return; }
                if (me.oil < Store[pos][3]) { s.Tip(8002); return; }
                me.oil -= Store[pos][3];
                s.player.unionStoreBought[pos] = bought + 1;
                ActivityModule.Give(s, new[] { Store[pos][0], Store[pos][1], Store[pos][2] });
                ByteBuffer b = new ByteBuffer();
                b.WriteInt16(1);
                b.WriteByte((byte)Currency.CURRENCY_TYPE.UNION_OIL);
                b.WriteInt32(me.oil);
                s.Send(445, b);
                b = new ByteBuffer();
                b.WriteByte(pos);
                b.WriteUInt16((ushort)goods);
                s.Send(8112, b);
            });
            // 8113 (type: 0 unions by islands held, 1 players by union oil plundered; start, count) → 8114 type, total, the page (rank, union, icon, player, value), my rank and value
            LogicServer.On(8113, (s, r) =>
            {
                byte type, count;
                int start;
                r.ReadByte(out type);
                r.ReadInt32(out start);
                r.ReadByte(out count);
                WarUnion me = Mine(s.player);
                if (!Open(s, me)) return;
                List<object[]> rows = new List<object[]>();   // union, defender, value
                if (type == 0) foreach (WarUnion u in unions) rows.Add(new object[] { u, null, Held(u) });
                else foreach (WarUnion u in unions) foreach (UnionDefender d in u.members) rows.Add(new object[] { u, d, d.plundered });
                rows.Sort((a, b) => ((int)b[2]).CompareTo((int)a[2]));
                ByteBuffer o = new ByteBuffer();
                o.WriteByte(type);
                o.WriteInt32(rows.Count);
                int from = Math.Max(0, start), to = Math.Min(rows.Count, from + count);
                o.WriteByte((byte)Math.Max(0, to - from));
                for (int i = from; i < to; i++)
                {
                    WarUnion u = (WarUnion)rows[i][0];
                    UnionDefender d = (UnionDefender)rows[i][1];
                    o.WriteInt32(i + 1);
                    o.WriteStringByInt16(u.name);
                    o.WriteByte(d != null && d.player != null ? d.player.iconId : (byte)1);
                    o.WriteStringByInt16(d != null ? d.name : string.Empty);
                    o.WriteInt32((int)rows[i][2]);
                }
                int mine = rows.FindIndex(x => type == 0 ? x[0] == me : ((UnionDefender)x[1]).player == s.player);
                o.WriteInt32(mine + 1);
                o.WriteInt32(mine >= 0 ? (int)rows[mine][2] : 0);
                s.Send(8114, o);
            });
            // 8115 (union id) → 8116 the union id, its defenders
            LogicServer.On(8115, (s, r) =>
            {
                string id;
                r.ReadStringByInt16(out id);
                if (!Open(s, Mine(s.player))) return;
                WarUnion u = unions.Find(x => x.id == id);
                if (u == null) { s.Tip(2); return; }
                ByteBuffer b = new ByteBuffer();
                b.WriteStringByInt16(u.id);
                b.WriteByte((byte)u.members.Count);
                foreach (UnionDefender d in u.members) Defender(b, u, d, s.player);
                s.Send(8116, b);
            });
            // 8117 (defender id) → 8118 its ships afloat (id, hp); a defender of my union 2
            LogicServer.On(8117, (s, r) => Fight(s, r, 8118, false));
            // 8133 (sunk defender id) → the diamonds of a plunder taken, 8134 its ships afloat (none)
            LogicServer.On(8133, (s, r) => Fight(s, r, 8134, true));
            // 8127 (defender id) → 8128 its ships (id, hp), its medals (none)
            LogicServer.On(8127, (s, r) =>
            {
                string id;
                r.ReadStringByInt16(out id);
                WarUnion u;
                UnionDefender d = Find(id, out u);
                if (d == null) { s.Tip(2); return; }
                ByteBuffer b = new ByteBuffer();
                Ships(b, d, true);
                b.WriteByte(0);
                s.Send(8128, b);
            });
            // 8125 (defender id) → 8126 union oil a plunder takes, the part that comes to me, its cost (type, amount)
            LogicServer.On(8125, (s, r) =>
            {
                string id;
                r.ReadStringByInt16(out id);
                WarUnion u;
                UnionDefender d = Find(id, out u);
                if (d == null) { s.Tip(2); return; }
                ByteBuffer b = new ByteBuffer();
                b.WriteInt32(u.oil / PlunderPart);
                b.WriteInt32(u.oil / PlunderPart / 2);
                b.WriteByte(1);
                b.WriteByte(1);
                b.WriteInt32(PlunderCost);
                s.Send(8126, b);
            });
            // 8131 (owner union id, island id) → 8132 the island's first defender afloat (none: a guard, npc 1), its ships, npc sign
            LogicServer.On(8131, (s, r) =>
            {
                string unionId;
                byte islandId;
                r.ReadStringByInt16(out unionId);
                r.ReadByte(out islandId);
                WarUnion me = Mine(s.player);
                if (!Open(s, me)) return;
                WarUnion owner = unions.Find(x => x.id == unionId);
                if (owner == null || owner == me || Island(owner, islandId) == null) { s.Tip(2); return; }
                UnionDefender d = owner.members.Find(x => !x.Dead);
                ByteBuffer b = new ByteBuffer();
                UnionDefender shown = d ?? new UnionDefender { id = owner.id + ".0", name = "S0@" + owner.name, ships = new ushort[0], hp = new int[0] };
                Defender(b, owner, shown, s.player);
                Ships(b, shown, false);
                b.WriteByte((byte)(d == null ? 1 : 0));
                s.player.unionTarget = shown.id;
                s.Send(8132, b);
            });
            // 8119 / 8123 (defender id) and 8121 (owner union id, island id), then hp left on both sides and the enemy ships' hp → 8120 / 8124 / 8122 win, union oil plundered, my union's oil, the war's end (0)
            LogicServer.On(8119, (s, r) => Result(s, r, 8120, 0));
            LogicServer.On(8123, (s, r) => Result(s, r, 8124, 1));
            LogicServer.On(8121, (s, r) => Result(s, r, 8122, 2));
            // 8129 (avoidance index) → the diamonds taken, 8130 the protection's seconds left; too few diamonds 3
            LogicServer.On(8129, (s, r) =>
            {
                byte index;
                r.ReadByte(out index);
                if (!Open(s, Mine(s.player))) return;
                if (index < 1 || index > Avoid.Length) { s.Tip(5106); return; }
                int[] a = Avoid[index - 1];
                if (s.player.diamond < a[1]) { s.Tip(3); return; }
                s.player.diamond -= a[1];
                BuildingModule.SendCurrencies(s, 1);
                s.player.unionProtectEnd = Math.Max(s.player.unionProtectEnd, World.Now) + a[0] * 3600;
                ByteBuffer b = new ByteBuffer();
                b.WriteInt32(s.player.unionProtectEnd - World.Now);
                s.Send(8130, b);
            });
        }

        /// <summary>Whether the war may be fought: open, and the player in a guild (else tip 65047 or 65048).</summary>
        static bool Open(Session s, WarUnion me)
        {
            if (Closed) { s.Tip(LockedTip); return false; }
            if (me == null) { s.Tip(65048); return false; }
            return true;
        }

        /// <summary>The player's guild as a union of the war (joining with the island of Data/lianmengMap's first row), made with the rival unions when the war is first asked.</summary>
        public static WarUnion Mine(PlayerState p)
        {
            if (unions.Count == 0)
            {
                List<Dictionary<string, string>> names = Tables.Rows("nickname"), ships = Tables.Rows("warship"), map = Tables.Rows("lianmengMap");
                for (int n = 0; n < 2; n++)
                {
                    WarUnion u = new WarUnion { id = "S" + (3 + n) + "." + (90001 + n), nation = (byte)(2 + n), oil = RivalOil };
                    for (int k = 0; k <= n; k++)
                    {
                        string nick = names.Count > 0 ? names[(n * 2 + k) % names.Count]["txt"] : "Rival";
                        ushort ship = (ushort)Tables.Int(ships[(n * 2 + k) % ships.Count], "id");
                        u.members.Add(new UnionDefender { id = u.id + "." + (k + 1), name = "S" + (3 + n) + "@" + nick, ships = new[] { ship }, hp = new[] { 10000 }, duty = (byte)(k == 0 ? 3 : 0) });
                    }
                    u.name = u.members[0].name.Split('@')[1] + "'s Union";
                    foreach (Dictionary<string, string> row in map) u.islands.Add(new UnionIsland { id = (byte)Tables.Int(row, "id"), owner = u });
                    unions.Add(u);
                }
            }
            GuildRecord g = GuildModule.MyGuild(p);
            if (g == null) return null;
            WarUnion mine = unions.Find(u => u.guild == g);
            if (mine == null)
            {
                mine = new WarUnion { id = "S" + p.logicId + "." + g.id, guild = g };
                unions.Add(mine);
            }
            mine.name = g.name;
            mine.nation = g.nation;
            mine.members.RemoveAll(d => !g.members.ContainsKey(d.player.id));
            foreach (uint id in g.members.Keys)
            {
                PlayerState m;
                if (!World.Players.TryGetValue(id, out m) || mine.members.Exists(d => d.player == m)) continue;
                List<ushort> fleet = new List<ushort>();
                ushort[] team;
                if (m.teams.TryGetValue(1, out team)) foreach (ushort s in team) if (s != 0) fleet.Add(s);
                int[] hp = new int[fleet.Count];
                for (int i = 0; i < hp.Length; i++) hp[i] = 10000;
                mine.members.Add(new UnionDefender { id = mine.id + "." + m.id, ships = fleet.ToArray(), hp = hp, player = m });
            }
            foreach (UnionDefender d in mine.members) { d.name = "S" + p.logicId + "@" + d.player.name; d.duty = g.members[d.player.id]; }
            if (mine.islands.Count == 0 && Tables.Rows("lianmengMap").Count > 0) mine.islands.Add(new UnionIsland { id = (byte)Tables.Int(Tables.Rows("lianmengMap")[0], "id"), owner = mine });
            return mine;
        }

        /// <summary>The islands a union holds, in any union's waters.</summary>
        public static int Held(WarUnion u)
        {
            int n = 0;
            foreach (WarUnion w in unions) foreach (UnionIsland i in w.islands) if (i.owner == u) n++;
            return n;
        }

        static UnionIsland Island(WarUnion owner, byte id)
        {
            foreach (WarUnion w in unions) foreach (UnionIsland i in w.islands) if (i.owner == owner && i.id == id) return i;
            return null;
        }

        static UnionDefender Find(string id, out WarUnion union)
        {
            foreach (WarUnion u in unions)
            {
                UnionDefender d = u.members.Find(x => x.id == id);
                if (d != null) { union = u; return d; }
            }
            union = null;
            return null;
        }

        /// <summary>A defender as ReadUnionPlayer reads it: union id, id, server@name, server.union name, nation, duty, npc, fight power, hp (1/10000), protected, sunk (2).</summary>
        static void Defender(ByteBuffer b, WarUnion u, UnionDefender d, PlayerState viewer)
        {
            int power = 0, hp = 0;
            foreach (ushort id in d.ships) power += Tables.Int(Tables.Find("warship", "id", id.ToString()), "allCombat");
            foreach (int h in d.hp) hp += h;
            b.WriteStringByInt16(u.id);
            b.WriteStringByInt16(d.id);
            b.WriteStringByInt16(d.name);
            b.WriteStringByInt16(u.id.Split('.')[0] + "." + u.name);
            b.WriteByte(d.player != null ? d.player.nation : u.nation);
            b.WriteByte(d.duty);
            b.WriteByte(0);
            b.WriteInt32(power);
            b.WriteInt32(d.hp.Length > 0 ? hp / d.hp.Length : 0);
            b.WriteByte((byte)(d.player != null && d.player.unionProtectEnd > World.Now ? 1 : 0));
            b.WriteByte((byte)(d.Dead ? 2 : 0));
        }

        /// <summary>A defender's ships (all, or only those afloat): count, id, hp.</summary>
        static void Ships(ByteBuffer b, UnionDefender d, bool all)
        {
            int n = 0;
            for (int i = 0; i < d.ships.Length; i++) if (all || d.hp[i] > 0) n++;
            b.WriteByte((byte)n);
            for (int i = 0; i < d.ships.Length; i++)
                if (all || d.hp[i] > 0) { b.WriteUInt16(d.ships[i]); b.WriteInt32(d.hp[i]); }
        }

        /// <summary>An attack (a defender afloat) or a plunder (a sunk one, its diamonds taken): the defender's ships afloat.</summary>
        static void Fight(Session s, ByteBuffer r, ushort reply, bool plunder)
        {
            string id;
            r.ReadStringByInt16(out id);
            WarUnion me = Mine(s.player);
            if (!Open(s, me)) return;
            WarUnion u;
            UnionDefender d = Find(id, out u);
            if (d == null || u == me || d.Dead != plunder) { s.Tip(2); return; }
            if (d.player != null && d.player.unionProtectEnd > World.Now) { s.Tip(2); return; }
            if (plunder)
            {
                if (s.player.diamond < PlunderCost) { s.Tip(3); return; }
                s.player.diamond -= PlunderCost;
                BuildingModule.SendCurrencies(s, 1);
            }
            s.player.unionTarget = id;
            ByteBuffer b = new ByteBuffer();
            Ships(b, d, false);
            s.Send(reply, b);
        }

        /// <summary>A fight's end: a win (no hp left on the enemy's side, or more on mine) sinks the defender; a lost one keeps the enemy ships' hp; a plunder won moves union oil, a capture won the island.</summary>
        static void Result(Session s, ByteBuffer r, ushort reply, int kind)
        {
            string id;
            byte islandId = 0;
            int selfHp, enemyHp;
            byte n;
            r.ReadStringByInt16(out id);
            if (kind == 2) r.ReadByte(out islandId);
            r.ReadInt32(out selfHp);
            r.ReadInt32(out enemyHp);
            r.ReadByte(out n);
            Dictionary<ushort, int> hpLeft = new Dictionary<ushort, int>();
            for (int i = 0; i < n; i++) { ushort ship; int hp; r.ReadUInt16(out ship); r.ReadInt32(out hp); hpLeft[ship] = hp; }
            WarUnion me = Mine(s.player);
            if (!Open(s, me)) return;
            WarUnion u;
            UnionDefender d = Find(s.player.unionTarget, out u);
            WarUnion owner = kind == 2 ? unions.Find(x => x.id == id) : u;
            if (owner == null || kind != 2 && (d == null || d.id != id)) { s.Tip(2); return; }
            s.player.unionTarget = string.Empty;
            bool win = CrossServerWarModule.Won(selfHp, enemyHp);
            int plundered = 0;
            if (d != null)
                for (int i = 0; i < d.ships.Length; i++)
                {
                    int hp;
                    d.hp[i] = win ? 0 : hpLeft.TryGetValue(d.ships[i], out hp) ? Math.Min(d.hp[i], hp) : d.hp[i];
                }
            if (kind == 2)
            {
                UnionIsland island = Island(owner, islandId);
                win = win && island != null && !owner.members.Exists(x => !x.Dead);
                if (win) { island.owner = me; s.player.unionCaptures++; }
            }
            if (win)
            {
                s.player.unionWins++;
                if (kind == 1)
                {
                    plundered = owner.oil / PlunderPart / 2;
                    owner.oil -= owner.oil / PlunderPart;
                    me.oil += plundered;
                    UnionDefender self = me.members.Find(x => x.player == s.player);
                    if (self != null) self.plundered += plundered;
                }
            }
            ByteBuffer b = new ByteBuffer();
            b.WriteByte((byte)(win ? 1 : 0));
            b.WriteInt32(plundered);
            b.WriteInt32(me.oil);
            b.WriteByte(0);
            s.Send(reply, b);
        }

        static List<Dictionary<string, string>> Missions(PlayerState p)
        {
            return Tables.Rows("mission").FindAll(row => Tables.Int(row, "containerTypeId") == 9 && !p.unionMissionsClaimed.Contains(Tables.Int(row, "id")));
        }

        static int Progress(PlayerState p, Dictionary<string, string> row)
        {
            int need = Tables.Int(row, "completeValue");
            return Math.Min(need, Tables.Int(row, "completeTypeId") == 2 ? p.unionCaptures : p.unionWins);
        }

        static ByteBuffer StoreList(PlayerState p)
        {
            ByteBuffer b = new ByteBuffer();
            b.WriteByte((byte)Store.Length);
            for (int i = 0; i < Store.Length; i++)
            {
                int bought;
                p.unionStoreBought.TryGetValue((byte)i, out bought);
                b.WriteByte((byte)i);
                b.WriteByte((byte)Store[i][0]);
                b.WriteUInt16((ushort)Store[i][1]);
                b.WriteInt32(Store[i][2]);
                b.WriteInt32(Store[i][3]);
                b.WriteByte((byte)(Store[i][4] - bought));
            }
            return b;
        }
    }
}
