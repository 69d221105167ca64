// Stands in for the game's logic server: the peak arena (PeakArenaAction 5331-5344): a ranking a server of its players and of rivals made from Data/enemyShip and Data/nickname, each with two teams, the player's two teams, a rival's teams, challenges (best of three fights, fought by the client) and results that swap ranks, the ranking's top.
using System;
using System.Collections.Generic;
using Util;

namespace GameServer
{
    /// <summary>A place of the peak arena's ranking: a player of the server, or a rival made from the data (player null), with its two teams.</summary>
    public class PeakEntry : ArenaEntry
    {
        public List<ushort> team1 = new List<ushort>(), team2 = new List<ushort>();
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
        const int Cooldown = 600, WinGold = 2000, LoseGold = 400, WinPoints = 30, LosePoints = 10, DiamondsARank = 20, TeamSize = 5;
        /// <summary>A rival of the data gets a second team: the ship this many places weaker, when there is one.</summary>
        const int SecondTeamStep = 3;
        /// <summary>Logic server id → its ranking, best first.</summary>
        static readonly Dictionary<int, List<PeakEntry>> rankings = new Dictionary<int, List<PeakEntry>>();

        public static void Register()
        {
            // 5331 → 5332 my rank, challenges left, cooldown, then the rivals just above me
            LogicServer.On(5331, (s, r) => ArenaModule.Rivals(s, 5332, Ranking(s.player), Refresh, s.player.peakChallenges, s.player.peakCdEnd));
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
                ArenaModule.CheckTeam(b, e, e.team1);
                ArenaModule.CheckTeam(b, e, e.team2);
                b.WriteByte(0);
                s.Send(5338, b);
            });
            // 5339 challenge the rival at a rank → 5340 its id, robot flag, its two teams (a rival of the data: ids; a player: each ship's data), a player's level;
            // no challenge left (24003), the cooldown (10091) or both my teams empty (27205) → 444
            LogicServer.On(5339, (s, r) =>
            {
                PlayerState p = s.player;
                ByteBuffer b = new ByteBuffer();
                PeakEntry e = ArenaModule.Challenge(s, r, b, Ranking, Refresh, ref p.peakChallenges, ref p.peakRival, p.peakCdEnd,
                    p.peakTeam1.Count + p.peakTeam2.Count == 0 ? (ushort)27205 : (ushort)0);
                if (e == null) return;
                ArenaModule.RivalShips(b, e, e.team1);
                ArenaModule.RivalShips(b, e, e.team2);
                if (e.player != null) b.WriteByte(e.level);
                s.Send(5340, b);
            });
            // 5341 the challenge's end → a win over a better rank swaps the two; gold, diamonds and arena points (445), then 5342
            LogicServer.On(5341, (s, r) => ArenaModule.End(s, r, 5342, Ranking, ref s.player.peakRival, ref s.player.peakBest, ref s.player.peakCdEnd,
                Cooldown, WinGold, LoseGold, WinPoints, LosePoints, DiamondsARank));
            // 5343 → 5344 the ranking's top, then my rank
            LogicServer.On(5343, (s, r) => ArenaModule.Top(s, 5344, Ranking(s.player), Refresh));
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
            return ArenaModule.Join(ranks, p, ref p.peakBest);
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
            foreach (ushort id in e.team1) e.power += ArenaModule.Power(e, id);
            foreach (ushort id in e.team2) e.power += ArenaModule.Power(e, id);
            return e;
        }

        static void Ids(ByteBuffer b, List<ushort> ids)
        {
            b.WriteByte((byte)ids.Count);
            foreach (ushort id in ids) b.WriteUInt16(id);
        }
    }
}
