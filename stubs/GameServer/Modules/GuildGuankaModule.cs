// Stands in for the game's logic server: the guild's stages (GuildGuankaAction 3801-3816): each guild fights Data/guildGuanka's stages in order, their ships' hp kept for the guild; a member's tries, damage and reward card; the guilds' progress.
using System;
using System.Collections.Generic;
using Util;

namespace GameServer
{
    /// <summary>A guild's stage: its ships' hp left, who sank the last one, the members who took their card (in order).</summary>
    public class GuildStage
    {
        public int id;
        public int[] hp, maxHp;
        public uint killer;
        public List<uint> cards = new List<uint>();
        public Dictionary<uint, int> cardTime = new Dictionary<uint, int>();
        public bool Cleared { get { foreach (int h in hp) if (h > 0) return false; return true; } }
    }

    public partial class PlayerState
    {
        /// <summary>Guild stage tries used and bought today (the day is guildStageDay); damage done to the guild's stages.</summary>
        public int guildStageUsed, guildStageBought, guildStageDay;
        public long guildStageDamage;
    }

    public static class GuildGuankaModule
    {
        public const int Tries = 3, TryPrice = 20;
        /// <summary>Guild id → its stages opened so far, in order.</summary>
        static readonly Dictionary<int, List<GuildStage>> Stages = new Dictionary<int, List<GuildStage>>();

        public static void Register()
        {
            // 3801 → 3802 the stages, the guild's members by damage, today's tries
            LogicServer.On(3801, (s, r) =>
            {
                GuildRecord g = GuildModule.MyGuild(s.player);
                if (g == null) { s.Tip(1623); return; }
                s.Send(3802, Info(g, s.player));
            });
            // 3803 (stage id): a try → 3804 the stage id, its ships (id, hp left)
            LogicServer.On(3803, (s, r) =>
            {
                short id;
                r.ReadInt16(out id);
                PlayerState p = s.player;
                GuildRecord g = GuildModule.MyGuild(p);
                if (g == null) { s.Tip(1623); return; }
                GuildStage st = Stage(g, id);
                if (st == null || st.Cleared) { s.Tip(50013); return; }
                Day(p);
                if (p.guildStageUsed >= Tries + p.guildStageBought) { s.Tip(24003); return; }
                p.guildStageUsed++;
                string[] ships = Row(id)["enemyShips"].Split('$');
                ByteBuffer b = new ByteBuffer();
                b.WriteUInt16((ushort)id);
                b.WriteByte((byte)ships.Length);
                for (int i = 0; i < ships.Length; i++) { b.WriteInt32(int.Parse(ships[i])); b.WriteInt32(st.hp[i]); }
                s.Send(3804, b);
            });
            // 3805 (stage id, count, per ship its place and the damage done, the best ship and its best shot) → 3806 whether the stage fell, the best shot, the reward: the gold of a tenth of the damage, or the stage's kill reward
            LogicServer.On(3805, (s, r) =>
            {
                short id;
                byte n;
                r.ReadInt16(out id);
                r.ReadByte(out n);
                PlayerState p = s.player;
                GuildRecord g = GuildModule.MyGuild(p);
                GuildStage st = g == null ? null : Stage(g, id);
                int damage = 0;
                for (int i = 0; i < n; i++)
                {
                    byte pos;
                    int d;
                    r.ReadByte(out pos);
                    r.ReadInt32(out d);
                    if (st == null || pos >= st.hp.Length || d <= 0) continue;
                    d = Math.Min(d, st.hp[pos]);
                    st.hp[pos] -= d;
                    damage += d;
                }
                int shipId, best;
                r.ReadInt32(out shipId);
                r.ReadInt32(out best);
                if (st == null) { s.Tip(1623); return; }
                p.guildStageDamage += damage;
                bool fell = st.Cleared && st.killer == 0;
                int[] reward;
                if (fell)
                {
                    st.killer = p.id;
                    Dictionary<string, string> row = Row(id);
                    reward = new int[] { int.Parse(row["killRewardTypes"]), int.Parse(row["killRewardIds"]), int.Parse(row["killRewardNums"]) };
                    Open(g, id + 1);
                }
                else reward = new int[] { 1, 2, damage / 10 };
                ActivityModule.Give(s, reward);
                ByteBuffer b = new ByteBuffer();
                b.WriteByte((byte)(fell ? 1 : 0));
                b.WriteInt32(best);
                b.WriteByte((byte)reward[0]);
                b.WriteInt32(reward[1]);
                b.WriteInt32(reward[2]);
                s.Send(3806, b);
            });
            // 3807 (stage id) → 3808 who sank it, the members who took their card: id, name, reward, time
            LogicServer.On(3807, (s, r) =>
            {
                short id;
                r.ReadInt16(out id);
                GuildRecord g = GuildModule.MyGuild(s.player);
                GuildStage st = g == null ? null : Stage(g, id);
                if (st == null) { s.Tip(1623); return; }
                ByteBuffer b = new ByteBuffer();
                b.WriteInt32((int)st.killer);
                b.WriteInt32(st.cards.Count);
                for (int i = 0; i < st.cards.Count; i++)
                {
                    int[] c = Card(id, i);
                    b.WriteInt32((int)st.cards[i]);
                    b.WriteStringByInt16(World.Players[st.cards[i]].name);
                    b.WriteInt32(c[0]);
                    b.WriteInt32(c[1]);
                    b.WriteInt32(c[2]);
                    b.WriteStringByInt16(DateTimeOffset.FromUnixTimeSeconds(st.cardTime[st.cards[i]]).ToString("MM-dd HH:mm"));
                }
                s.Send(3808, b);
            });
            // 3809 (stage id): a member of a fallen stage takes its card, the next of the stage's six in the order taken → 3810 the card, the other five
            LogicServer.On(3809, (s, r) =>
            {
                short id;
                r.ReadInt16(out id);
                PlayerState p = s.player;
                GuildRecord g = GuildModule.MyGuild(p);
                GuildStage st = g == null ? null : Stage(g, id);
                if (st == null || !st.Cleared) { s.Tip(50013); return; }
                if (st.cards.Contains(p.id)) { s.Tip(30202); return; }
                int k = st.cards.Count % 6;
                st.cards.Add(p.id);
                st.cardTime[p.id] = World.Now;
                int[] mine = Card(id, k);
                ActivityModule.Give(s, mine);
                ByteBuffer b = new ByteBuffer();
                b.WriteByte((byte)mine[0]);
                b.WriteUInt16((ushort)mine[1]);
                b.WriteInt32(mine[2]);
                b.WriteByte(5);
                for (int i = 0; i < 6; i++)
                {
                    if (i == k) continue;
                    int[] c = Card(id, i);
                    b.WriteByte((byte)c[0]);
                    b.WriteUInt16((ushort)c[1]);
                    b.WriteInt32(c[2]);
                }
                s.Send(3810, b);
            });
            // 3811 (page) → 3812 the guilds by progress (4 a page: id, name, stages fallen, damage), then the player's guild with its rank
            LogicServer.On(3811, (s, r) =>
            {
                byte page;
                r.ReadByte(out page);
                List<GuildRecord> all = Ranked();
                ByteBuffer b = new ByteBuffer();
                b.WriteUInt16((ushort)all.Count);
                b.WriteByte(page);
                for (int i = page * 4; i < Math.Min(page * 4 + 4, all.Count); i++) Guild(b, all[i]);
                GuildRecord g = GuildModule.MyGuild(s.player);
                b.WriteByte((byte)(g != null ? 1 : 0));
                if (g != null)
                {
                    b.WriteInt32(all.IndexOf(g));
                    Guild(b, g);
                }
                s.Send(3812, b);
            });
            // 3813 (guild id) → 3814 its members by damage: rank, damage, name, position
            LogicServer.On(3813, (s, r) =>
            {
                int id;
                r.ReadInt32(out id);
                GuildRecord g;
                if (!GuildModule.Guilds.TryGetValue(id, out g)) { s.Tip(1623); return; }
                List<PlayerState> members = Members(g);
                ByteBuffer b = new ByteBuffer();
                b.WriteUInt16((ushort)members.Count);
                for (int i = 0; i < members.Count; i++)
                {
                    b.WriteInt32(i);
                    b.WriteInt32((int)members[i].guildStageDamage);
                    b.WriteStringByInt16(members[i].name);
                    b.WriteInt32(g.members[members[i].id]);
                }
                s.Send(3814, b);
            });
            // 3815: one more try for the day's price in diamonds → 3816 the tries, the tries left
            LogicServer.On(3815, (s, r) =>
            {
                PlayerState p = s.player;
                if (GuildModule.MyGuild(p) == null) { s.Tip(1623); return; }
                Day(p);
                int price = Price(p);
                if (p.diamond < price) { s.Tip(3); return; }
                p.diamond -= price;
                BuildingModule.SendCurrencies(s, 1);
                p.guildStageBought++;
                ByteBuffer b = new ByteBuffer();
                b.WriteInt32(Tries + p.guildStageBought);
                b.WriteInt32(Tries + p.guildStageBought - p.guildStageUsed);
                s.Send(3816, b);
            });
        }

        static ByteBuffer Info(GuildRecord g, PlayerState p)
        {
            List<GuildStage> stages = Opened(g);
            Day(p);
            ByteBuffer b = new ByteBuffer();
            b.WriteByte((byte)stages.Count);
            foreach (GuildStage st in stages)
            {
                int left = 0, max = 0;
                for (int i = 0; i < st.hp.Length; i++) { left += st.hp[i]; max += st.maxHp[i]; }
                b.WriteUInt16((ushort)st.id);
                b.WriteByte(1);
                b.WriteByte((byte)(st.cards.Contains(p.id) ? 1 : 0));
                b.WriteFloat(max == 0 ? 0 : (float)Math.Ceiling(left * 100.0 / max));
            }
            List<PlayerState> members = Members(g);
            b.WriteByte((byte)members.Count);
            foreach (PlayerState m in members)
            {
                b.WriteInt32((int)m.id);
                b.WriteStringByInt16(m.name);
                b.WriteInt32((int)m.guildStageDamage);
                b.WriteInt64(m.guildStageDamage);
            }
            b.WriteByte((byte)(Tries + p.guildStageBought));
            b.WriteByte((byte)(Tries + p.guildStageBought - p.guildStageUsed));
            b.WriteUInt16((ushort)Price(p));
            return b;
        }

        static void Guild(ByteBuffer b, GuildRecord g)
        {
            long damage = 0;
            foreach (PlayerState m in Members(g)) damage += m.guildStageDamage;
            b.WriteInt32(g.id);
            b.WriteStringByInt16(g.name);
            b.WriteInt32(Fallen(g));
            b.WriteInt64(damage);
        }

        /// <summary>The guilds by stages fallen, then by age.</summary>
        static List<GuildRecord> Ranked()
        {
            List<GuildRecord> all = new List<GuildRecord>(GuildModule.Guilds.Values);
            all.Sort((x, y) => Fallen(x) != Fallen(y) ? Fallen(y) - Fallen(x) : x.id - y.id);
            return all;
        }

        static int Fallen(GuildRecord g)
        {
            int n = 0;
            foreach (GuildStage st in Opened(g)) if (st.Cleared) n++;
            return n;
        }

        static List<PlayerState> Members(GuildRecord g)
        {
            List<PlayerState> list = new List<PlayerState>();
            foreach (uint m in g.members.Keys) list.Add(World.Players[m]);
            list.Sort((x, y) => y.guildStageDamage.CompareTo(x.guildStageDamage));
            return list;
        }

        /// <summary>The guild's stages: the first is open from the start, each fallen one opens the next.</summary>
        static List<GuildStage> Opened(GuildRecord g)
        {
            List<GuildStage> list;
            if (!Stages.TryGetValue(g.id, out list)) { list = Stages[g.id] = new List<GuildStage>(); Open(g, Tables.Int(Tables.Rows("guildGuanka")[0], "id")); }
            return list;
        }

        static void Open(GuildRecord g, int id)
        {
            Dictionary<string, string> row = Row(id);
            if (row == null) return;
            string[] ships = row["enemyShips"].Split('$');
            GuildStage st = new GuildStage { id = id, hp = new int[ships.Length], maxHp = new int[ships.Length] };
            for (int i = 0; i < ships.Length; i++) st.hp[i] = st.maxHp[i] = Tables.Int(Tables.Find("warship", "id", ships[i]), "hp");
            Stages[g.id].Add(st);
        }

        static GuildStage Stage(GuildRecord g, int id)
        {
            foreach (GuildStage st in Opened(g)) if (st.id == id) return st;
            return null;
        }

        static Dictionary<string, string> Row(int id) { return Tables.Find("guildGuanka", "id", id.ToString()); }

        /// <summary>The stage's card k (type, id, count).</summary>
        static int[] Card(int id, int k)
        {
            Dictionary<string, string> row = Row(id);
            return new int[] { int.Parse(row["cardTypes"].Split('$')[k]), int.Parse(row["cardIds"].Split('$')[k]), int.Parse(row["cardNums"].Split('$')[k]) };
        }

        /// <summary>A try costs 20 diamonds more for each bought today.</summary>
        public static int Price(PlayerState p) { return TryPrice * (p.guildStageBought + 1); }

        static void Day(PlayerState p)
        {
            int day = World.Now / 86400;
            if (p.guildStageDay != day) { p.guildStageDay = day; p.guildStageUsed = 0; p.guildStageBought = 0; }
        }
    }
}
