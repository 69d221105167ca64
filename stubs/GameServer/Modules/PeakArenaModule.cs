// Stands in for the game's logic server: the peak arena (PeakArenaAction 5331-5344): a ranking a server of its players and of rivals made from Data/enemyShip and Data/nickname, each with two teams, the player's two teams, a rival's teams, challenges (best of three fights, fought by the client) and results that swap ranks, the ranking's top.
using System;
using System.Collections.Generic;
using Util;

namespace GameServer
{
    /// <summary>A place of the peak arena's ranking: a player of the server, or a rival made from the data (player null), with its two teams.</summary>
    public class PeakEntry
    {
        public int id;
        public string name;
        public byte icon, level;
        public List<ushort> team1 = new List<ushort>(), team2 = new List<ushort>();
        public int power;
        public PlayerState player;
    }

    public partial class PlayerState
    {
        /// <summary>Peak arena: challenges left, end of the cooldown after a lost challenge, best rank, the challenged rival's id (0 none), the two teams (ship ids, 5 at most each).</summary>
        public byte peakChallenges = 5;
        public int peakCdEnd, peakBest, peakRival;
        public List<ushort> peakTeam1 = new List<ushort>(), peakTeam2 = new List<ushort>();
    }

    public static class PeakArenaModule
    {
        const int Cooldown = 600, WinGold = 2000, LoseGold = 400, WinPoints = 30, LosePoints = 10, DiamondsARank = 20, TeamSize = 5, RankingTop = 10;
        /// <summary>A rival of the data gets a second team: the ship this many places weaker, when there is one.</summary>
        const int SecondTeamStep = 3;
        /// <summary>Logic server id → its ranking, best first.</summary>
        static readonly Dictionary<int, List<PeakEntry>> rankings = new Dictionary<int, List<PeakEntry>>();

        public static void Register()
        {
            // 5331 → 5332 my rank, challenges left, cooldown, then the (up to 4) rivals ranked just above me (at rank 1 those below): id, icon, level, rank, fight power, name
            LogicServer.On(5331, (s, r) =>
            {
                List<PeakEntry> ranks = Ranking(s.player);
                int me = Rank(s.player);
                int from = me > 1 ? Math.Max(1, me - 4) : 2, to = me > 1 ? me - 1 : Math.Min(5, ranks.Count);
                ByteBuffer b = new ByteBuffer();
                b.WriteInt32(me);
                b.WriteByte(s.player.peakChallenges);
                b.WriteUInt16((ushort)Math.Max(0, s.player.peakCdEnd - World.Now));
                b.WriteByte((byte)Math.Max(0, to - from + 1));
                for (int i = from; i <= to; i++)
                {
                    PeakEntry e = Refresh(ranks[i - 1]);
                    b.WriteInt32(e.id);
                    b.WriteByte(e.icon);
                    b.WriteByte(e.level);
                    b.WriteInt32(i);
                    b.WriteInt32(e.power);
                    b.WriteStringByInt16(e.name);
                }
                s.Send(5332, b);
            });
            // 5333 → 5334 my two teams: each count, ship ids
            LogicServer.On(5333, (s, r) =>
            {
                ByteBuffer b = new ByteBuffer();
                Ids(b, s.player.peakTeam1);
                Ids(b, s.player.peakTeam2);
                s.Send(5334, b);
            });
            // 5335 a team (1 or 2) and its ships (count, ids; only the player's ships not in the other team, 5 at most, empty places dropped) → 5336 the team, its ships
            LogicServer.On(5335, (s, r) =>
            {
                byte team, n;
                r.ReadByte(out team);
                r.ReadByte(out n);
                PlayerState p = s.player;
                if (team != 1 && team != 2) { s.Tip(2); return; }
                List<ushort> other = team == 1 ? p.peakTeam2 : p.peakTeam1, ships = new List<ushort>();
                for (int i = 0; i < n; i++)
                {
                    ushort id;
                    r.ReadUInt16(out id);
                    if (ships.Count < TeamSize && id != 0 && p.GetShip(id) != null && !ships.Contains(id) && !other.Contains(id)) ships.Add(id);
                }
                if (team == 1) p.peakTeam1 = ships;
                else p.peakTeam2 = ships;
                ByteBuffer b = new ByteBuffer();
                b.WriteByte(team);
                Ids(b, ships);
                s.Send(5336, b);
            });
            // 5337 a rival's id → 5338 its two teams (each count, then per ship id, fight power, reform id, awakening), then its medals (none)
            LogicServer.On(5337, (s, r) =>
            {
                int id;
                r.ReadInt32(out id);
                PeakEntry e = Ranking(s.player).Find(x => x.id == id);
                if (e == null) { s.Tip(2); return; }
                Refresh(e);
                ByteBuffer b = new ByteBuffer();
                CheckTeam(b, e, e.team1);
                CheckTeam(b, e, e.team2);
                b.WriteByte(0);
                s.Send(5338, b);
            });
            // 5339 challenge the rival at a rank → 5340 its id, robot flag, its two teams (a rival of the data: ids; a player: each ship's data), a player's level;
            // no challenge left (24003), the cooldown (10091) or both my teams empty (27205) → 444
            LogicServer.On(5339, (s, r) =>
            {
                int rank;
                r.ReadInt32(out rank);
                PlayerState p = s.player;
                List<PeakEntry> ranks = Ranking(p);
                ushort code = rank < 1 || rank > ranks.Count || ranks[rank - 1].player == p ? (ushort)2
                    : p.peakChallenges == 0 ? (ushort)24003 : p.peakCdEnd > World.Now ? (ushort)10091
                    : p.peakTeam1.Count + p.peakTeam2.Count == 0 ? (ushort)27205 : (ushort)0;
                if (code != 0)
                {
                    s.Tip(code);
                    return;
                }
                PeakEntry e = Refresh(ranks[rank - 1]);
                p.peakChallenges--;
                p.peakRival = e.id;
                ByteBuffer b = new ByteBuffer();
                b.WriteInt32(e.id);
                b.WriteByte((byte)(e.player == null ? 1 : 0));
                foreach (List<ushort> team in new[] { e.team1, e.team2 })
                {
                    b.WriteByte((byte)team.Count);
                    foreach (ushort id in team)
                    {
                        if (e.player == null) b.WriteUInt16(id);
                        else ArenaModule.EnemyShip(b, e.player.GetShip(id));
                    }
                }
                if (e.player != null) b.WriteByte(e.level);
                s.Send(5340, b);
            });
            // 5341 the challenge's end (win, rival id, best ship and its damage) → a win over a better rank swaps the two; gold, diamonds and arena points (445), then 5342 win, diamonds, best rank, gold, arena points
            LogicServer.On(5341, (s, r) =>
            {
                byte win;
                int rival;
                r.ReadByte(out win);
                r.ReadInt32(out rival);
                PlayerState p = s.player;
                if (rival == 0 || rival != p.peakRival)
                {
                    s.Tip(2);
                    return;
                }
                p.peakRival = 0;
                List<PeakEntry> ranks = Ranking(p);
                int me = Rank(p), them = ranks.FindIndex(x => x.id == rival) + 1, diamonds = 0;
                if (win == 1 && them > 0 && them < me)
                {
                    PeakEntry t = ranks[them - 1];
                    ranks[them - 1] = ranks[me - 1];
                    ranks[me - 1] = t;
                    if (them < p.peakBest) diamonds = (p.peakBest - them) * DiamondsARank;
                    p.peakBest = Math.Min(p.peakBest, them);
                }
                if (win != 1) p.peakCdEnd = World.Now + Cooldown;
                int gold = win == 1 ? WinGold : LoseGold, points = win == 1 ? WinPoints : LosePoints;
                ActivityModule.Give(s, new[] { 1, 2, gold, 1, 1, diamonds, 1, 15, points });
                ByteBuffer b = new ByteBuffer();
                b.WriteByte(win);
                b.WriteUInt16((ushort)diamonds);
                b.WriteInt32(p.peakBest);
                b.WriteInt32(gold);
                b.WriteUInt16((ushort)points);
                s.Send(5342, b);
            });
            // 5343 → 5344 the ranking's top: count, each icon, name, level, guild, fight power, id; then my rank
            LogicServer.On(5343, (s, r) =>
            {
                List<PeakEntry> ranks = Ranking(s.player);
                int n = Math.Min(RankingTop, ranks.Count);
                ByteBuffer b = new ByteBuffer();
                b.WriteUInt16((ushort)n);
                for (int i = 0; i < n; i++)
                {
                    PeakEntry e = Refresh(ranks[i]);
                    b.WriteByte(e.icon);
                    b.WriteStringByInt16(e.name);
                    b.WriteByte(e.level);
                    b.WriteStringByInt16(e.player != null ? ArenaModule.GuildName(e.player) : string.Empty);
                    b.WriteInt32(e.power);
                    b.WriteInt32(e.id);
                }
                b.WriteInt32(Rank(s.player));
                s.Send(5344, b);
            });
        }

        /// <summary>The ranking of the player's server: the rivals of the data first (the strongest at rank 1, its second team the ship three places weaker), the players joining at the end when they first look.</summary>
        static List<PeakEntry> Ranking(PlayerState p)
        {
            List<PeakEntry> ranks;
            if (!rankings.TryGetValue(p.logicId, out ranks))
            {
                ranks = new List<PeakEntry>();
                List<Dictionary<string, string>> ships = new List<Dictionary<string, string>>(Tables.Rows("enemyShip")), names = Tables.Rows("nickname");
                ships.Sort((a, b) => Tables.Int(b, "allCombat").CompareTo(Tables.Int(a, "allCombat")));
                for (int i = 0; i < ships.Count; i++)
                {
                    PeakEntry e = new PeakEntry
                    {
                        id = i + 1,
                        name = names.Count > 0 ? names[(i + 1) % names.Count]["txt"] : "Rival " + (i + 1),
                        icon = (byte)(i % 4 + 1),
                        level = (byte)(ships.Count - i),
                    };
                    e.team1.Add((ushort)Tables.Int(ships[i], "id"));
                    if (i + SecondTeamStep < ships.Count) e.team2.Add((ushort)Tables.Int(ships[i + SecondTeamStep], "id"));
                    foreach (ushort id in e.team1) e.power += Tables.Int(Tables.Find("enemyShip", "id", id.ToString()), "allCombat");
                    foreach (ushort id in e.team2) e.power += Tables.Int(Tables.Find("enemyShip", "id", id.ToString()), "allCombat");
                    ranks.Add(e);
                }
                rankings[p.logicId] = ranks;
            }
            if (!ranks.Exists(e => e.player == p))
            {
                ranks.Add(new PeakEntry { id = (int)p.id, player = p });
                p.peakBest = ranks.Count;
            }
            return ranks;
        }

        static int Rank(PlayerState p)
        {
            return Ranking(p).FindIndex(e => e.player == p) + 1;
        }

        /// <summary>A player's place with its current name, icon, level, teams and fight power (the ships' Data/warship allCombat).</summary>
        static PeakEntry Refresh(PeakEntry e)
        {
            if (e.player == null) return e;
            e.name = e.player.name;
            e.icon = e.player.iconId;
            e.level = e.player.level;
            e.team1 = e.player.peakTeam1.FindAll(id => e.player.GetShip(id) != null);
            e.team2 = e.player.peakTeam2.FindAll(id => e.player.GetShip(id) != null);
            e.power = 0;
            foreach (ushort id in e.team1) e.power += Power(e, id);
            foreach (ushort id in e.team2) e.power += Power(e, id);
            return e;
        }

        /// <summary>A ship's fight power: Data/warship allCombat for a player's, Data/enemyShip's for a rival of the data.</summary>
        static int Power(PeakEntry e, ushort id)
        {
            return Tables.Int(Tables.Find(e.player != null ? "warship" : "enemyShip", "id", id.ToString()), "allCombat");
        }

        static void Ids(ByteBuffer b, List<ushort> ids)
        {
            b.WriteByte((byte)ids.Count);
            foreach (ushort id in ids) b.WriteUInt16(id);
        }

        /// <summary>A team as PeakArenaAction.ReadCheckTeam reads it: count, then per ship id, fight power, reform id, awakening.</summary>
        static void CheckTeam(ByteBuffer b, PeakEntry e, List<ushort> team)
        {
            b.WriteByte((byte)team.Count);
            foreach (ushort id in team)
            {
                Ship ship = e.player != null ? e.player.GetShip(id) : null;
                b.WriteUInt16(id);
                b.WriteInt32(Power(e, id));
                b.WriteInt32(ship != null ? ship.reformId : 0);
                b.WriteInt32(ship != null ? ship.awaken : 0);
            }
        }
    }
}
