// Stands in for the game's logic server: the world boss (WorldBossAction 9801-9810): one boss a server (Data/bossProperty), waiting then fighting in turns, its hp worn down by the damage its challengers report, the damage ranks of players and guilds (GuildModule's guilds).
using System;
using System.Collections.Generic;
using Util;

namespace GameServer
{
    public partial class PlayerState
    {
        /// <summary>World boss: a challenge started (9807) and not yet reported (9809).</summary>
        public bool bossChallenge;
    }

    public static class WorldBossModule
    {
        const int BossId = 20001, CaptainId = 1001, Alive = 1800, GoldADamage = 10;
        const byte Waiting = 1, Fight = 2;
        /// <summary>Seconds from the server's start (and from a boss's end) to the next boss: `--boss-wait S`, else 600.</summary>
        static int wait = 600;
        static int fightStart, round;
        static float hp;
        static string killer = string.Empty;
        /// <summary>The current round's damage by player id, and the last reports (name, damage), newest first.</summary>
        static readonly Dictionary<uint, int> damage = new Dictionary<uint, int>();
        static readonly List<KeyValuePair<string, int>> reports = new List<KeyValuePair<string, int>>();

        public static void Register()
        {
            string[] args = Environment.GetCommandLineArgs();
            int i = Array.IndexOf(args, "--boss-wait");
            if (i >= 0 && i + 1 < args.Length) wait = int.Parse(args[i + 1]);
            fightStart = World.Now + wait;
            hp = HpVolume();

            // 9801 → 9802 the boss (Info); pushed on entering too, for the PlayerPanel's entrance and timer
            LogicServer.On(9801, (s, r) => s.Send(9802, Info(s.player)));
            LogicServer.OnEnter.Add(s => s.Send(9802, Info(s.player)));
            // 9803 → 9804 the top players (id, name, icon, level, guild, damage) and guilds (id, name, level, damage, contribution) of the round
            LogicServer.On(9803, (s, r) =>
            {
                lock (damage)
                {
                    State();
                    List<uint> players = Ranked();
                    ByteBuffer b = new ByteBuffer();
                    b.WriteByte((byte)Math.Min(10, players.Count));
                    for (int k = 0; k < Math.Min(10, players.Count); k++)
                    {
                        PlayerState p = World.Players[players[k]];
                        b.WriteInt32((int)p.id);
                        b.WriteStringByInt16(p.name);
                        b.WriteByte(p.iconId);
                        b.WriteByte(p.level);
                        b.WriteStringByInt16(FriendModule.Guild(p));
                        b.WriteInt32(damage[p.id]);
                    }
                    List<GuildRecord> guilds = new List<GuildRecord>();
                    foreach (GuildRecord g in GuildModule.Guilds.Values) if (GuildDamage(g) > 0) guilds.Add(g);
                    guilds.Sort((x, y) => GuildDamage(y).CompareTo(GuildDamage(x)));
                    b.WriteByte((byte)Math.Min(10, guilds.Count));
                    for (int k = 0; k < Math.Min(10, guilds.Count); k++)
                    {
                        b.WriteInt32(guilds[k].id);
                        b.WriteStringByInt16(guilds[k].name);
                        b.WriteByte(guilds[k].level);
                        b.WriteInt32(GuildDamage(guilds[k]));
                        b.WriteInt32(GuildDamage(guilds[k]) / GoldADamage / 10);
                    }
                    s.Send(9804, b);
                }
            });
            // 9805 (guild id) → 9806 its members by damage: id, name, level, position, damage
            LogicServer.On(9805, (s, r) =>
            {
                int id;
                r.ReadInt32(out id);
                GuildRecord g;
                if (!GuildModule.Guilds.TryGetValue(id, out g)) { s.Tip(1623); return; }
                lock (damage)
                {
                    List<uint> members = new List<uint>(g.members.Keys);
                    members.Sort((x, y) => Damage(y).CompareTo(Damage(x)));
                    ByteBuffer b = new ByteBuffer();
                    b.WriteByte((byte)members.Count);
                    foreach (uint m in members)
                    {
                        PlayerState p = World.Players[m];
                        b.WriteInt32((int)p.id);
                        b.WriteStringByInt16(p.name);
                        b.WriteByte(p.level);
                        b.WriteByte(g.members[m]);
                        b.WriteInt32(Damage(m));
                    }
                    s.Send(9806, b);
                }
            });
            // 9807 a challenge → 9808 the boss's hp %; no boss fighting now → 50013
            LogicServer.On(9807, (s, r) =>
            {
                lock (damage)
                {
                    if (State() != Fight) { s.Tip(50013); return; }
                    s.player.bossChallenge = true;
                    ByteBuffer b = new ByteBuffer();
                    b.WriteFloat(Percent());
                    s.Send(9808, b);
                }
            });
            // 9809 (damage) the challenge's end: the damage (at most the hp left) recorded and taken off the boss, gold for it (445), then 9810 damage, my rank, rewards (type, id, count); the last blow makes the killer and ends the round
            LogicServer.On(9809, (s, r) =>
            {
                int dealt;
                r.ReadInt32(out dealt);
                PlayerState p = s.player;
                lock (damage)
                {
                    if (!p.bossChallenge) return;
                    p.bossChallenge = false;
                    if (State() != Fight) dealt = 0;
                    dealt = Math.Max(0, Math.Min(dealt, (int)Math.Ceiling(hp)));
                    damage[p.id] = Damage(p.id) + dealt;
                    hp -= dealt;
                    reports.Insert(0, new KeyValuePair<string, int>(p.name, dealt));
                    if (reports.Count > 5) reports.RemoveAt(5);
                    if (hp <= 0)
                    {
                        killer = p.name;
                        fightStart = World.Now + wait;
                    }
                    int gold = dealt / GoldADamage;
                    ActivityModule.Give(s, new[] { 1, 2, gold });
                    ByteBuffer b = new ByteBuffer();
                    b.WriteInt32(dealt);
                    b.WriteInt32(Rank(p.id));
                    b.WriteByte(1);
                    b.WriteByte(1);
                    b.WriteUInt16(2);
                    b.WriteInt32(gold);
                    s.Send(9810, b);
                }
            });
        }

        /// <summary>9802: state, seconds to the start, seconds to the end, boss, captain, nation, hp %, bonus, killer, my damage and rank, the last reports.</summary>
        static ByteBuffer Info(PlayerState p)
        {
            lock (damage)
            {
                byte state = State();
                int now = World.Now;
                ByteBuffer b = new ByteBuffer();
                b.WriteByte(state);
                b.WriteInt32(state == Waiting ? fightStart - now : 0);
                b.WriteInt32(fightStart + Alive - now);
                b.WriteInt32(BossId);
                b.WriteInt32(CaptainId);
                b.WriteByte(0);
                b.WriteFloat(Percent());
                b.WriteInt16(0);
                b.WriteStringByInt16(killer);
                b.WriteInt32(Damage(p.id));
                b.WriteInt32(Rank(p.id));
                b.WriteByte((byte)reports.Count);
                foreach (KeyValuePair<string, int> e in reports) { b.WriteStringByInt16(e.Key); b.WriteInt32(e.Value); }
                return b;
            }
        }

        /// <summary>Waiting until fightStart, then fighting for Alive seconds while it has hp; a boss gone (killed or its time up) starts the wait for the next; a new fight clears the damage of the last.</summary>
        static byte State()
        {
            int now = World.Now;
            if (now >= fightStart + Alive) fightStart = now + wait;
            if (now < fightStart) return Waiting;
            if (round != fightStart)
            {
                round = fightStart;
                hp = HpVolume();
                damage.Clear();
                reports.Clear();
            }
            return Fight;
        }

        static float HpVolume() { return Tables.Int(Tables.Find("bossProperty", "id", BossId.ToString()), "hp"); }

        static float Percent() { return (float)Math.Round(Math.Max(0f, hp) * 100f / HpVolume(), 2); }

        static int Damage(uint id) { int d; return damage.TryGetValue(id, out d) ? d : 0; }

        /// <summary>The players who hit the boss this round, most damage first.</summary>
        static List<uint> Ranked()
        {
            List<uint> ids = new List<uint>();
            foreach (KeyValuePair<uint, int> e in damage) if (e.Value > 0) ids.Add(e.Key);
            ids.Sort((x, y) => damage[y].CompareTo(damage[x]));
            return ids;
        }

        /// <summary>A player's place by damage (0: no damage yet).</summary>
        static int Rank(uint id) { return Ranked().IndexOf(id) + 1; }

        static int GuildDamage(GuildRecord g)
        {
            int d = 0;
            foreach (uint m in g.members.Keys) d += Damage(m);
            return d;
        }
    }
}
