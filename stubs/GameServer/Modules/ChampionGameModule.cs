// Stands in for the game's logic server: the champion game (ChampionGameAction 6401-6416): each player's team (its fleet's ships at first, their hp kept between fights) fights rounds against rivals made from Data/enemyShip and Data/nickname, one more ship a round; a win adds to the player's and the guild's wins, a loss ends the player's run; the players and guilds are ranked by wins, each fight is recorded.
using System;
using System.Collections.Generic;
using Util;

namespace GameServer
{
    /// <summary>A champion game fight as recorded: won, the two teams (name, ship ids and hp in 1/10000; the enemy's name empty for a bye).</summary>
    public class ChampionRecord
    {
        public byte win;
        public string myName, enemyName;
        public List<int[]> myShips = new List<int[]>(), enemyShips = new List<int[]>();
    }

    public partial class PlayerState
    {
        /// <summary>Champion game: the team (ship id, hp in 1/10000; null until first asked: fleet 1 at full hp), wins, the run ended by a loss, the fights, the rival's ships of the fight running (null none).</summary>
        public List<int[]> champTeam;
        public short champWins;
        public bool champOut;
        public List<ChampionRecord> champRecords = new List<ChampionRecord>();
        public List<int[]> champRival;
    }

    public static class ChampionGameModule
    {
        const int FullHp = 10000, GoldAWin = 1000;
        /// <summary>The hp restorers' prices: 100% and 50% in diamonds, 20% in gold (ChampionGameController's order).</summary>
        static readonly int[] restorers = { 100, 50, 20000 };

        public static void Register()
        {
            // 6401 → 6402 seconds until the fights open (open now), my wins, restorers allowed, no blessings, the restorers' prices
            LogicServer.On(6401, (s, r) =>
            {
                ByteBuffer b = new ByteBuffer();
                b.WriteInt32(0);
                b.WriteInt16(s.player.champWins);
                b.WriteByte(1);
                b.WriteByte(0);
                foreach (int price in restorers) b.WriteInt32(price);
                s.Send(6402, b);
            });
            // 6403 the first n guilds (n) by their members' wins → 6404 count, per guild id, name, level, wins
            LogicServer.On(6403, (s, r) =>
            {
                byte n;
                r.ReadByte(out n);
                List<GuildRecord> guilds = new List<GuildRecord>(GuildModule.Guilds.Values);
                guilds.Sort((x, y) => GuildWins(x) != GuildWins(y) ? GuildWins(y).CompareTo(GuildWins(x)) : x.id.CompareTo(y.id));
                if (guilds.Count > n) guilds.RemoveRange(n, guilds.Count - n);
                ByteBuffer b = new ByteBuffer();
                b.WriteByte((byte)guilds.Count);
                foreach (GuildRecord g in guilds)
                {
                    b.WriteInt32(g.id);
                    b.WriteStringByInt16(g.name);
                    b.WriteByte(g.level);
                    b.WriteInt32(GuildWins(g));
                }
                s.Send(6404, b);
            });
            // 6405 the first n players (n) of the server by wins → 6406 count, per player id, name, icon, level, guild, wins
            LogicServer.On(6405, (s, r) =>
            {
                byte n;
                r.ReadByte(out n);
                List<PlayerState> list = new List<PlayerState>();
                foreach (PlayerState o in World.Players.Values) if (o.logicId == s.player.logicId) list.Add(o);
                list.Sort((x, y) => x.champWins != y.champWins ? y.champWins.CompareTo(x.champWins) : x.id.CompareTo(y.id));
                if (list.Count > n) list.RemoveRange(n, list.Count - n);
                ByteBuffer b = new ByteBuffer();
                b.WriteByte((byte)list.Count);
                foreach (PlayerState o in list)
                {
                    b.WriteInt32((int)o.id);
                    b.WriteStringByInt16(o.name);
                    b.WriteByte(o.iconId);
                    b.WriteByte(o.level);
                    b.WriteStringByInt16(ArenaModule.GuildName(o));
                    b.WriteInt32(o.champWins);
                }
                s.Send(6406, b);
            });
            // 6407 a guild's members (guild id) by wins → 6408 guild id, count, per member id, name, icon, level, position, wins
            LogicServer.On(6407, (s, r) =>
            {
                int id;
                r.ReadInt32(out id);
                GuildRecord g;
                List<PlayerState> list = new List<PlayerState>();
                if (GuildModule.Guilds.TryGetValue(id, out g))
                    foreach (uint m in g.members.Keys)
                    {
                        PlayerState o;
                        if (World.Players.TryGetValue(m, out o)) list.Add(o);
                    }
                list.Sort((x, y) => y.champWins.CompareTo(x.champWins));
                ByteBuffer b = new ByteBuffer();
                b.WriteInt32(id);
                b.WriteByte((byte)list.Count);
                foreach (PlayerState o in list)
                {
                    b.WriteInt32((int)o.id);
                    b.WriteStringByInt16(o.name);
                    b.WriteByte(o.iconId);
                    b.WriteByte(o.level);
                    b.WriteByte(g.members[o.id]);
                    b.WriteInt32(o.champWins);
                }
                s.Send(6408, b);
            });
            // 6409 a player's fight (id, page from 1) → 6410 id, page, won, no restorer used, the player's team (name, ships), the rival (name, ships); no such fight: the player's team against no one (a bye)
            LogicServer.On(6409, (s, r) =>
            {
                int id;
                short page;
                r.ReadInt32(out id);
                r.ReadInt16(out page);
                PlayerState o;
                if (!World.Players.TryGetValue((uint)id, out o)) o = s.player;
                ChampionRecord rec = page >= 1 && page <= o.champRecords.Count ? o.champRecords[page - 1]
                    : new ChampionRecord { myName = o.name, enemyName = string.Empty, myShips = Team(o) };
                ByteBuffer b = new ByteBuffer();
                b.WriteInt32(id);
                b.WriteInt16(page);
                b.WriteByte(rec.win);
                b.WriteByte(0);
                b.WriteStringByInt16(rec.myName);
                Ships(b, rec.myShips);
                b.WriteStringByInt16(rec.enemyName);
                Ships(b, rec.enemyShips);
                s.Send(6410, b);
            });
            // 6411 the next fight → 6412 my team, the rival's id, name, ships (round n: n Data/enemyShip ships at full hp); the run ended → 24003, the team sunk → 31003
            LogicServer.On(6411, (s, r) =>
            {
                PlayerState p = s.player;
                List<int[]> team = Team(p);
                if (p.champOut)
                {
                    s.Tip(24003);
                    return;
                }
                if (!team.Exists(x => x[1] > 0))
                {
                    s.Tip(31003);
                    return;
                }
                int round = p.champWins + 1;
                p.champRival = Rival(round);
                ByteBuffer b = new ByteBuffer();
                Ships(b, team);
                b.WriteInt32(-round);
                b.WriteStringByInt16(RivalName(round));
                Ships(b, p.champRival);
                s.Send(6412, b);
            });
            // 6413 the new team (count, ship ids; only the player's own ships, each keeping its hp) → 6414 the team; none → 27205
            LogicServer.On(6413, (s, r) =>
            {
                byte n;
                r.ReadByte(out n);
                PlayerState p = s.player;
                List<int[]> old = Team(p), team = new List<int[]>();
                for (int i = 0; i < n; i++)
                {
                    short id;
                    r.ReadInt16(out id);
                    if (p.GetShip(id) == null || team.Exists(x => x[0] == id) || team.Count >= 5) continue;
                    int[] had = old.Find(x => x[0] == id);
                    team.Add(new[] { (int)id, had == null ? FullHp : had[1] });
                }
                if (team.Count == 0)
                {
                    s.Tip(27205);
                    return;
                }
                p.champTeam = team;
                ByteBuffer b = new ByteBuffer();
                Ships(b, team);
                s.Send(6414, b);
            });
            // 6415 the fight's end (won, count, per ship id and hp left) → the team's hp kept, a win adds a win and GoldAWin gold a win so far, a loss ends the run; recorded → 6416 won, wins, rewards (type, id, count)
            LogicServer.On(6415, (s, r) =>
            {
                byte win, n;
                r.ReadByte(out win);
                r.ReadByte(out n);
                PlayerState p = s.player;
                if (p.champRival == null)
                {
                    s.Tip(2);
                    return;
                }
                List<int[]> team = Team(p);
                for (int i = 0; i < n; i++)
                {
                    short id;
                    int hp;
                    r.ReadInt16(out id);
                    r.ReadInt32(out hp);
                    int[] ship = team.Find(x => x[0] == id);
                    if (ship != null) ship[1] = Math.Max(0, Math.Min(FullHp, hp));
                }
                int round = p.champWins + 1;
                ChampionRecord rec = new ChampionRecord { win = win, myName = p.name, enemyName = RivalName(round), enemyShips = p.champRival };
                foreach (int[] ship in team) rec.myShips.Add(new[] { ship[0], ship[1] });
                p.champRecords.Add(rec);
                p.champRival = null;
                int[] rewards = new int[0];
                if (win == 1)
                {
                    p.champWins++;
                    rewards = new[] { 1, 2, GoldAWin * p.champWins };
                    ActivityModule.Give(s, rewards);
                }
                else p.champOut = true;
                ByteBuffer b = new ByteBuffer();
                b.WriteByte(win);
                b.WriteInt16(p.champWins);
                b.WriteByte((byte)(rewards.Length / 3));
                for (int i = 0; i < rewards.Length; i += 3)
                {
                    b.WriteByte((byte)rewards[i]);
                    b.WriteUInt16((ushort)rewards[i + 1]);
                    b.WriteInt32(rewards[i + 2]);
                }
                s.Send(6416, b);
            });
        }

        /// <summary>The player's team, made on first use from fleet 1 at full hp.</summary>
        static List<int[]> Team(PlayerState p)
        {
            if (p.champTeam == null)
            {
                p.champTeam = new List<int[]>();
                ushort[] fleet;
                if (p.teams.TryGetValue(1, out fleet)) foreach (ushort id in fleet) if (id != 0 && p.GetShip(id) != null) p.champTeam.Add(new[] { (int)id, FullHp });
            }
            return p.champTeam;
        }

        /// <summary>Round n's rival: n Data/enemyShip ships, the weakest first from the round's place by combat value, at full hp.</summary>
        static List<int[]> Rival(int round)
        {
            List<Dictionary<string, string>> rows = new List<Dictionary<string, string>>(Tables.Rows("enemyShip"));
            rows.Sort((a, b) => Tables.Int(a, "allCombat").CompareTo(Tables.Int(b, "allCombat")));
            List<int[]> ships = new List<int[]>();
            for (int i = 0; i < round && i < 5 && rows.Count > 0; i++) ships.Add(new[] { Tables.Int(rows[Math.Min(round - 1 + i, rows.Count - 1)], "id"), FullHp });
            return ships;
        }

        static string RivalName(int round)
        {
            List<Dictionary<string, string>> names = Tables.Rows("nickname");
            return names.Count > 0 ? names[(round - 1) % names.Count]["txt"] : "Rival " + round;
        }

        static int GuildWins(GuildRecord g)
        {
            int wins = 0;
            foreach (uint m in g.members.Keys)
            {
                PlayerState o;
                if (World.Players.TryGetValue(m, out o)) wins += o.champWins;
            }
            return wins;
        }

        /// <summary>count, per ship id (a short) and hp in 1/10000.</summary>
        static void Ships(ByteBuffer b, List<int[]> ships)
        {
            b.WriteByte((byte)ships.Count);
            foreach (int[] ship in ships)
            {
                b.WriteInt16((short)ship[0]);
                b.WriteInt32(ship[1]);
            }
        }
    }
}
