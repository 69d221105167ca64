// Stands in for the game's logic server: guilds (GuildAction 3700-3799): the guild list, creating one, my guild, its members, applying to join and accepting, the guilds' nations; kept for every player of the server.
using System;
using System.Collections.Generic;
using Util;

namespace GameServer
{
    public class GuildRecord
    {
        public int id;
        public string name, introduction = string.Empty, announcement = string.Empty;
        public byte level = 1, nation;
        public int exp;
        /// <summary>Member player id → position (GuildPosition: 0 member .. 3 president), in joining order.</summary>
        public Dictionary<uint, byte> members = new Dictionary<uint, byte>();
        /// <summary>Player id → time of the application.</summary>
        public Dictionary<uint, long> applicants = new Dictionary<uint, long>();
        /// <summary>What happened in the guild (a tip code of Data/tips 273xx, its words, the time), oldest first.</summary>
        public List<GuildEventRecord> events = new List<GuildEventRecord>();
        /// <summary>Technology (Data/LianmengResearch type) → its row at the guild's level of it and the points put into the next level.</summary>
        public Dictionary<int, int[]> techs;
    }

    public class GuildEventRecord
    {
        public int code, time;
        public string[] words;
    }

    public partial class PlayerState
    {
        public int guildId;
        /// <summary>Points given to the guild's technology: in all, today (the day is contributionDay), and today's contributions per currency type.</summary>
        public int guildContribution, guildContributionToday, contributionDay;
        public Dictionary<byte, byte> contributionTimes = new Dictionary<byte, byte>();
    }

    public static class GuildModule
    {
        /// <summary>Every guild of the server, by id.</summary>
        public static readonly Dictionary<int, GuildRecord> Guilds = new Dictionary<int, GuildRecord>();
        static int nextGuild = 1;

        public static void Register()
        {
            // 3723 → 3702 my guild; without a guild, 3704 the list's first page
            LogicServer.On(3723, (s, r) =>
            {
                GuildRecord g = Mine(s.player);
                if (g == null) { s.Send(3704, List(s.player, 0)); return; }
                ByteBuffer b = new ByteBuffer();
                b.WriteInt32(g.id);
                b.WriteStringByInt16(g.name);
                b.WriteStringByInt16(President(g).name);
                b.WriteUInt16((ushort)g.members.Count);
                b.WriteUInt16((ushort)MaxMembers(g));
                b.WriteByte(g.level);
                b.WriteInt32(g.exp);
                b.WriteUInt16((ushort)(Ranked().IndexOf(g) + 1));
                b.WriteStringByInt16(g.announcement);
                b.WriteByte(g.members[s.player.id]);
                s.Send(3702, b);
            });
            // 3703 (page) → 3704
            LogicServer.On(3703, (s, r) =>
            {
                byte page;
                r.ReadByte(out page);
                s.Send(3704, List(s.player, page));
            });
            // 3701 (name, isDim): paid in gold or diamonds (Data/lianmengLimitCondition 1, 2) → currencies (445), then 3768 the new guild's id; a refusal is a tip (444)
            LogicServer.On(3701, (s, r) =>
            {
                string name;
                byte isDim;
                r.ReadStringByInt16(out name);
                r.ReadByte(out isDim);
                PlayerState p = s.player;
                name = name.Trim();
                byte cur = (byte)(isDim == 1 ? 1 : 2);
                int price = Limit(cur == 1 ? 2 : 1);
                ushort refusal = Mine(p) != null ? (ushort)1 : name.Length == 0 ? (ushort)50016
                    : Find(name) != null ? (ushort)10 : BuildingModule.Amount(p, cur) < price ? (ushort)(cur == 1 ? 3 : 4) : (ushort)0;
                if (refusal != 0) { s.Tip(refusal); return; }
                BuildingModule.SetAmount(p, cur, BuildingModule.Amount(p, cur) - price);
                GuildRecord g = new GuildRecord { id = nextGuild++, name = name };
                g.members[p.id] = 3;
                Guilds[g.id] = g;
                Join(p, g);
                BuildingModule.SendCurrencies(s, cur);
                ByteBuffer b = new ByteBuffer();
                b.WriteInt32(g.id);
                s.Send(3768, b);
            });
            // 3705 (guild id) → 3706 its members
            LogicServer.On(3705, (s, r) =>
            {
                ushort id;
                r.ReadUInt16(out id);
                GuildRecord g;
                if (!Guilds.TryGetValue(id, out g)) { s.Tip(1623); return; }
                ByteBuffer b = new ByteBuffer();
                b.WriteByte((byte)g.members.Count);
                foreach (KeyValuePair<uint, byte> m in g.members)
                {
                    PlayerState p = World.Players[m.Key];
                    b.WriteInt32((int)p.id);
                    b.WriteByte(p.level);
                    b.WriteStringByInt16(p.name);
                    b.WriteInt32(Combat(p));
                        b.WriteInt32(p.guildContribution);
                    b.WriteInt64(p.lastTime);
                    b.WriteByte(m.Value);
                    b.WriteUInt16((ushort)Today(p));
                }
                s.Send(3706, b);
            });
            // 3707 (guild id): an application, shown in the list (the client asks 3723 next) and to the guild's officers (3731)
            LogicServer.On(3707, (s, r) =>
            {
                int id;
                r.ReadInt32(out id);
                GuildRecord g;
                if (Mine(s.player) != null || !Guilds.TryGetValue(id, out g)) { s.Tip(1); return; }
                g.applicants[s.player.id] = World.Now;
            });
            // 3731 → 3732 the applications to my guild: count, per player code (its id), time, level, name, combat
            LogicServer.On(3731, (s, r) =>
            {
                GuildRecord g = Mine(s.player);
                if (g == null) { s.Tip(1623); return; }
                s.Send(3732, Applications(g));
            });
            // 3711 (code, result): an officer accepts (1) or refuses (0) an application; accepted → 3734 the new member's name
            LogicServer.On(3711, (s, r) =>
            {
                string code;
                byte result;
                r.ReadStringByInt16(out code);
                r.ReadByte(out result);
                GuildRecord g = Mine(s.player);
                uint id;
                PlayerState p;
                if (g == null || !uint.TryParse(code, out id) || !g.applicants.ContainsKey(id)) return;
                if (g.members[s.player.id] < 2) { s.Tip(1624); return; }
                g.applicants.Remove(id);
                if (result == 0) return;
                if (!World.Players.TryGetValue(id, out p) || Mine(p) != null) { s.Tip(1); return; }
                if (g.members.Count >= MaxMembers(g)) { s.Tip(9); return; }
                g.members[id] = 0;
                Join(p, g);
                Event(g, 27301, p.name);
                ByteBuffer b = new ByteBuffer();
                b.WriteStringByInt16(p.name);
                s.Send(3734, b);
            });
            // 3781 (guild id, nation) → 3782 the same, once set by its president
            LogicServer.On(3781, (s, r) =>
            {
                int id;
                byte nation;
                r.ReadInt32(out id);
                r.ReadByte(out nation);
                GuildRecord g = Mine(s.player);
                if (g == null || g.id != id || g.members[s.player.id] != 3) { s.Tip(1624); return; }
                g.nation = nation;
                ByteBuffer b = new ByteBuffer();
                b.WriteInt32(g.id);
                b.WriteByte(g.nation);
                s.Send(3782, b);
            });
            // 3783 (count, guild ids) → 3784 count, per guild id and nation
            LogicServer.On(3783, (s, r) =>
            {
                short n;
                r.ReadInt16(out n);
                List<GuildRecord> found = new List<GuildRecord>();
                for (int i = 0; i < n; i++)
                {
                    int id;
                    GuildRecord g;
                    r.ReadInt32(out id);
                    if (Guilds.TryGetValue(id, out g)) found.Add(g);
                }
                ByteBuffer b = new ByteBuffer();
                b.WriteInt16((short)found.Count);
                foreach (GuildRecord g in found) { b.WriteInt32(g.id); b.WriteByte(g.nation); }
                s.Send(3784, b);
            });
            RegisterManagement();
        }

        /// <summary>Leaving, firing, the introduction and the notice, positions, the presidency, disbanding (3713-3727), the technology and contributions (3761/3763) and the guild's events (3771).</summary>
        static void RegisterManagement()
        {
            // 3713: a member leaves (no reply; the client asks 3723 next); a president alone in the guild ends it
            LogicServer.On(3713, (s, r) =>
            {
                GuildRecord g = Mine(s.player);
                if (g == null) { s.Tip(1623); return; }
                if (g.members[s.player.id] == 3 && g.members.Count > 1) { s.Tip(1624); return; }
                g.members.Remove(s.player.id);
                s.player.guildId = 0;
                if (g.members.Count == 0) Guilds.Remove(g.id);
                else Event(g, 27302, s.player.name);
            });
            // 3715 (player id): an officer fires a member of a lower position → 3716 the member's name
            LogicServer.On(3715, (s, r) =>
            {
                int id;
                r.ReadInt32(out id);
                GuildRecord g = Mine(s.player);
                byte pos;
                if (g == null || !g.members.TryGetValue((uint)id, out pos)) { s.Tip(1623); return; }
                if (g.members[s.player.id] < 1 || pos >= g.members[s.player.id]) { s.Tip(1624); return; }
                PlayerState p = World.Players[(uint)id];
                g.members.Remove(p.id);
                p.guildId = 0;
                Event(g, 27303, s.player.name, p.name);
                ByteBuffer b = new ByteBuffer();
                b.WriteStringByInt16(p.name);
                s.Send(3716, b);
            });
            // 3717 (text): the president sets the introduction (shown in the guild list) → 3722 the same
            LogicServer.On(3717, (s, r) =>
            {
                string text;
                r.ReadStringByInt16(out text);
                GuildRecord g = Mine(s.player);
                if (g == null || g.members[s.player.id] != 3) { s.Tip(1624); return; }
                g.introduction = text.Trim();
                Event(g, 27304, s.player.name);
                ByteBuffer b = new ByteBuffer();
                b.WriteStringByInt16(g.introduction);
                s.Send(3722, b);
            });
            // 3719 (text): the president sets the notice (3702's announcement) → 3724 the same
            LogicServer.On(3719, (s, r) =>
            {
                string text;
                r.ReadStringByInt16(out text);
                GuildRecord g = Mine(s.player);
                if (g == null || g.members[s.player.id] != 3) { s.Tip(1624); return; }
                g.announcement = text.Trim();
                Event(g, 27305, s.player.name);
                ByteBuffer b = new ByteBuffer();
                b.WriteStringByInt16(g.announcement);
                s.Send(3724, b);
            });
            // 3721 (player id, position): a vice president or the president gives a member a position below its own → 3726 name, position
            LogicServer.On(3721, (s, r) =>
            {
                int id;
                byte pos, old;
                r.ReadInt32(out id);
                r.ReadByte(out pos);
                GuildRecord g = Mine(s.player);
                if (g == null || !g.members.TryGetValue((uint)id, out old)) { s.Tip(1623); return; }
                byte mine = g.members[s.player.id];
                if (mine < 2 || id == s.player.id || pos >= mine || old >= mine) { s.Tip(1624); return; }
                PlayerState p = World.Players[(uint)id];
                g.members[p.id] = pos;
                Event(g, 27307, s.player.name, p.name, "#" + (32 + PosName(pos)));
                ByteBuffer b = new ByteBuffer();
                b.WriteStringByInt16(p.name);
                b.WriteByte(pos);
                s.Send(3726, b);
            });
            // 3725 (the word "dismiss"): the president ends a guild of fewer than 5 members → 3700 its name
            LogicServer.On(3725, (s, r) =>
            {
                string word;
                r.ReadStringByInt16(out word);
                GuildRecord g = Mine(s.player);
                if (g == null || g.members[s.player.id] != 3) { s.Tip(1624); return; }
                if (word != "dismiss") { s.Tip(1638); return; }
                if (g.members.Count >= 5) { s.Tip(3207); return; }
                foreach (uint m in g.members.Keys) World.Players[m].guildId = 0;
                Guilds.Remove(g.id);
                ByteBuffer b = new ByteBuffer();
                b.WriteStringByInt16(g.name);
                s.Send(3700, b);
            });
            // 3727 (player id): the president hands the presidency to a member and becomes a member → 3728 the old and the new president's ids
            LogicServer.On(3727, (s, r) =>
            {
                int id;
                r.ReadInt32(out id);
                GuildRecord g = Mine(s.player);
                if (g == null || !g.members.ContainsKey((uint)id) || id == s.player.id) { s.Tip(1623); return; }
                if (g.members[s.player.id] != 3) { s.Tip(1624); return; }
                PlayerState p = World.Players[(uint)id];
                g.members[p.id] = 3;
                g.members[s.player.id] = 0;
                Event(g, 27310, s.player.name, "#35", p.name, "#32");
                ByteBuffer b = new ByteBuffer();
                b.WriteInt32((int)s.player.id);
                b.WriteInt32(id);
                s.Send(3728, b);
            });
            // 3761 → 3762 the technologies (row id, points), today's contributions per currency type, today's points
            LogicServer.On(3761, (s, r) =>
            {
                GuildRecord g = Mine(s.player);
                if (g == null) { s.Tip(1623); return; }
                s.Send(3762, Technology(g, s.player));
            });
            // 3763 (technology row id, currency type, by diamonds): one contribution, paid by Data/contribution's row of the day's count → 3764 row id, points, type, count, today's points, whether the level rose
            LogicServer.On(3763, (s, r) =>
            {
                short id;
                byte type, isDim;
                r.ReadInt16(out id);
                r.ReadByte(out type);
                r.ReadByte(out isDim);
                PlayerState p = s.player;
                GuildRecord g = Mine(p);
                if (g == null) { s.Tip(1623); return; }
                Techs(g);
                int[] tech = null;
                foreach (int[] t in g.techs.Values) if (t[0] == id) tech = t;
                if (tech == null) return;
                Dictionary<string, string> row = Tables.Find("LianmengResearch", "id", id.ToString());
                if (g.level < Tables.Int(row, "minGuildLevel")) { s.Tip(1635); return; }
                Today(p);
                byte times;
                p.contributionTimes.TryGetValue(type, out times);
                Dictionary<string, string> con = Tables.Find("contribution", "type", type.ToString(), "time", times.ToString());
                if (con == null) { s.Tip(24003); return; }
                int cost = Tables.Int(con, "cost");
                if (BuildingModule.Amount(p, type) < cost) { s.Tip((ushort)(type == 1 ? 3 : 4)); return; }
                BuildingModule.SetAmount(p, type, BuildingModule.Amount(p, type) - cost);
                BuildingModule.SendCurrencies(s, type);
                p.contributionTimes[type] = ++times;
                int points = Points(type, cost);
                p.guildContribution += points;
                p.guildContributionToday += points;
                tech[1] += points;
                Event(g, 27306, p.name, points.ToString(), Tables.Find("LianmengResearch", "id", id.ToString())["name"]);
                byte up = 0;
                int need = Tables.Int(row, "upLevelNeedCurrencyNums"), next = Tables.Int(row, "nextLevelId");
                if (next != 0 && tech[1] >= need)
                {
                    up = 1;
                    tech[0] = next;
                    tech[1] -= need;
                    Dictionary<string, string> nextRow = Tables.Find("LianmengResearch", "id", next.ToString());
                    if (Tables.Int(nextRow, "type") == 9) g.level = (byte)Tables.Int(nextRow, "lv");
                    Event(g, 27308, nextRow["name"], Tables.Int(nextRow, "lv").ToString());
                }
                ByteBuffer b = new ByteBuffer();
                b.WriteUInt16((ushort)tech[0]);
                b.WriteInt32(tech[1]);
                b.WriteByte(type);
                b.WriteByte(times);
                b.WriteInt32(p.guildContributionToday);
                b.WriteByte(up);
                s.Send(3764, b);
            });
            // 3771 → 3772 the guild's events, each a tip code, its words and its time
            LogicServer.On(3771, (s, r) =>
            {
                GuildRecord g = Mine(s.player);
                if (g == null) { s.Tip(1623); return; }
                ByteBuffer b = new ByteBuffer();
                b.WriteUInt16((ushort)g.events.Count);
                foreach (GuildEventRecord e in g.events)
                {
                    b.WriteInt32(e.code);
                    b.WriteByte((byte)e.words.Length);
                    foreach (string w in e.words) b.WriteStringByInt16(w);
                    b.WriteInt32(e.time);
                }
                s.Send(3772, b);
            });
        }

        /// <summary>Records what happened: Data/tips code with its words ({1}.. in the tip; "#id" a Data/string id).</summary>
        static void Event(GuildRecord g, int code, params string[] words)
        {
            g.events.Add(new GuildEventRecord { code = code, words = words, time = World.Now });
        }

        /// <summary>GuildPosition → the offset of its name from Data/string 32 (member, officer, vice president, president).</summary>
        static int PosName(byte pos) { return pos > 3 ? 0 : pos; }

        /// <summary>A contribution's points: its diamonds count ten each, its other currency one for ten.</summary>
        public static int Points(byte type, int cost) { return type == 1 ? cost * 10 : cost / 10; }

        /// <summary>The player's points given today; a new day starts the day's counts again.</summary>
        static int Today(PlayerState p)
        {
            int day = World.Now / 86400;
            if (p.contributionDay != day) { p.contributionDay = day; p.guildContributionToday = 0; p.contributionTimes.Clear(); }
            return p.guildContributionToday;
        }

        /// <summary>The guild's technologies start at the first level row of each type of Data/LianmengResearch.</summary>
        static void Techs(GuildRecord g)
        {
            if (g.techs != null) return;
            g.techs = new Dictionary<int, int[]>();
            foreach (Dictionary<string, string> row in Tables.Rows("LianmengResearch"))
            {
                int type = Tables.Int(row, "type");
                if (Tables.Int(row, "lv") == 1 && !g.techs.ContainsKey(type)) g.techs[type] = new int[] { Tables.Int(row, "id"), 0 };
            }
        }

        static ByteBuffer Technology(GuildRecord g, PlayerState p)
        {
            Techs(g);
            int today = Today(p);
            ByteBuffer b = new ByteBuffer();
            b.WriteByte((byte)g.techs.Count);
            foreach (int[] t in g.techs.Values) { b.WriteUInt16((ushort)t[0]); b.WriteInt32(t[1]); }
            List<byte> types = new List<byte>();
            foreach (Dictionary<string, string> row in Tables.Rows("contribution"))
                if (!types.Contains((byte)Tables.Int(row, "type"))) types.Add((byte)Tables.Int(row, "type"));
            b.WriteByte((byte)types.Count);
            foreach (byte t in types)
            {
                byte times;
                p.contributionTimes.TryGetValue(t, out times);
                b.WriteByte(t);
                b.WriteByte(times);
            }
            b.WriteInt32(today);
            return b;
        }

        /// <summary>3704: guild count, page, per guild of the page (6) rank, id, name, level, president, members, combat, applied, max members, introduction; then whether the player has a guild.</summary>
        static ByteBuffer List(PlayerState p, byte page)
        {
            List<GuildRecord> all = Ranked();
            ByteBuffer b = new ByteBuffer();
            b.WriteUInt16((ushort)all.Count);
            b.WriteByte(page);
            for (int i = page * 6; i < Math.Min(page * 6 + 6, all.Count); i++)
            {
                GuildRecord g = all[i];
                int combat = 0;
                foreach (uint m in g.members.Keys) combat += Combat(World.Players[m]);
                b.WriteUInt16((ushort)(i + 1));
                b.WriteInt32(g.id);
                b.WriteStringByInt16(g.name);
                b.WriteByte(g.level);
                b.WriteStringByInt16(President(g).name);
                b.WriteByte((byte)g.members.Count);
                b.WriteInt32(combat);
                b.WriteByte((byte)(g.applicants.ContainsKey(p.id) ? 1 : 0));
                b.WriteByte((byte)MaxMembers(g));
                b.WriteStringByInt16(g.introduction);
            }
            b.WriteByte((byte)(Mine(p) != null ? 1 : 0));
            return b;
        }

        static ByteBuffer Applications(GuildRecord g)
        {
            ByteBuffer b = new ByteBuffer();
            b.WriteUInt16((ushort)g.applicants.Count);
            foreach (KeyValuePair<uint, long> a in g.applicants)
            {
                PlayerState p = World.Players[a.Key];
                b.WriteStringByInt16(p.id.ToString());
                b.WriteInt64(a.Value);
                b.WriteByte(p.level);
                b.WriteStringByInt16(p.name);
                b.WriteInt32(Combat(p));
            }
            return b;
        }

        /// <summary>The guilds by level, then members, then age; a guild's rank is its place here.</summary>
        static List<GuildRecord> Ranked()
        {
            List<GuildRecord> all = new List<GuildRecord>(Guilds.Values);
            all.Sort((x, y) => x.level != y.level ? y.level - x.level : x.members.Count != y.members.Count ? y.members.Count - x.members.Count : x.id - y.id);
            return all;
        }

        /// <summary>A new member leaves the applications of every guild.</summary>
        static void Join(PlayerState p, GuildRecord g)
        {
            p.guildId = g.id;
            foreach (GuildRecord o in Guilds.Values) o.applicants.Remove(p.id);
        }

        /// <summary>The player's guild, or null (for the other guild modules).</summary>
        public static GuildRecord MyGuild(PlayerState p) { return Mine(p); }

        static GuildRecord Mine(PlayerState p)
        {
            GuildRecord g;
            return Guilds.TryGetValue(p.guildId, out g) && g.members.ContainsKey(p.id) ? g : null;
        }

        static GuildRecord Find(string name)
        {
            foreach (GuildRecord g in Guilds.Values) if (string.Equals(g.name, name, StringComparison.OrdinalIgnoreCase)) return g;
            return null;
        }

        static PlayerState President(GuildRecord g)
        {
            foreach (KeyValuePair<uint, byte> m in g.members) if (m.Value == 3) return World.Players[m.Key];
            return null;
        }

        /// <summary>A player's combat: the allCombat of its ships (Data/warship).</summary>
        static int Combat(PlayerState p)
        {
            int c = 0;
            foreach (Ship ship in p.ships) c += Tables.Int(Tables.Find("warship", "id", ship.id.ToString()), "allCombat");
            return c;
        }

        /// <summary>Data/lianmengLimitCondition: 1 gold and 2 diamonds to create a guild, 3 members of a guild.</summary>
        static int Limit(int condition) { return Tables.Int(Tables.Find("lianmengLimitCondition", "limitCondition", condition.ToString()), "value"); }

        static int MaxMembers() { return Limit(3); }

        /// <summary>Data/lianmengLimitCondition 3 and what the guild-level technology (type 9) at its level adds.</summary>
        static int MaxMembers(GuildRecord g)
        {
            Techs(g);
            int[] t;
            return MaxMembers() + (g.techs.TryGetValue(9, out t) ? Tables.Int(Tables.Find("LianmengResearch", "id", t[0].ToString()), "AddNum") : 0);
        }
    }
}
