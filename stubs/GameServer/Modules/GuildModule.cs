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
    }

    public partial class PlayerState
    {
        public int guildId;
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
                b.WriteUInt16((ushort)MaxMembers());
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
                    b.WriteInt32(0);                    // contribution: none is kept here
                    b.WriteInt64(p.lastTime);
                    b.WriteByte(m.Value);
                    b.WriteUInt16(0);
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
                if (g.members.Count >= MaxMembers()) { s.Tip(9); return; }
                g.members[id] = 0;
                Join(p, g);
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
                b.WriteByte((byte)MaxMembers());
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
    }
}
