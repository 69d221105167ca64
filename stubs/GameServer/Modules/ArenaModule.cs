// Stands in for the game's logic server: the arena (ArenaAction 5301-5320): one ranking a server of its players and of rivals made from Data/enemyShip and Data/nickname, the defending fleet, a rival's fleet, challenges and results that swap ranks, challenges and the cooldown bought for diamonds, the ranking's top.
using System;
using System.Collections.Generic;
using Util;

namespace GameServer
{
    /// <summary>A place of the arena's ranking: a player of the server, or a rival made from the data (player null).</summary>
    public class ArenaEntry
    {
        public int id;
        public string name;
        public byte icon, level;
        public ushort[] ships;
        public int power;
        public PlayerState player;
    }

    public partial class PlayerState
    {
        /// <summary>Arena: challenges left, end of the cooldown after a lost challenge, best rank, the defending fleet (5 places, 0 empty), the challenged rival's id (0 none).</summary>
        public byte arenaChallenges = 5;
        public int arenaCdEnd, arenaBest, arenaRival;
        /// <summary>Arena: challenges bought today and that day.</summary>
        public int arenaBuys, arenaBuyDay;
        public ushort[] arenaFleet = new ushort[5];
    }

    public static class ArenaModule
    {
        const int Cooldown = 600, WinGold = 1000, LoseGold = 200, WinPoints = 20, LosePoints = 5, DiamondsARank = 10;
        /// <summary>A buy gives 5 challenges for 20 diamonds more than the day's buy before; the cooldown is cleared for the client's Config.ResetArenaCdTimeCost; the ranking shows its top 10.</summary>
        const int ChallengesABuy = 5, BuyPriceStep = 20, CdPrice = 50, RankingTop = 10;
        /// <summary>Logic server id → its ranking, best first.</summary>
        static readonly Dictionary<int, List<ArenaEntry>> rankings = new Dictionary<int, List<ArenaEntry>>();

        public static void Register()
        {
            // 5301 → 5302 my rank, challenges left, cooldown, then the rivals just above me
            LogicServer.On(5301, (s, r) => Rivals(s, 5302, Ranking(s.player), Refresh, s.player.arenaChallenges, s.player.arenaCdEnd));
            // 5303 → 5304 the defending fleet: count, ship ids
            LogicServer.On(5303, (s, r) => s.Send(5304, Fleet(s.player)));
            // 5305 the new defending fleet (count, ship ids; only the player's ships are kept) → 5304
            LogicServer.On(5305, (s, r) =>
            {
                byte n;
                r.ReadByte(out n);
                ushort[] fleet = new ushort[5];
                for (int i = 0; i < n; i++)
                {
                    ushort id;
                    r.ReadUInt16(out id);
                    if (i < 5 && s.player.GetShip(id) != null && Array.IndexOf(fleet, id) < 0) fleet[i] = id;
                }
                s.player.arenaFleet = fleet;
                s.Send(5304, Fleet(s.player));
            });
            // 5307 a rival's fleet by its rank → 5308 count, then each ship: id, fight power, reform id, awakening (a rival of the data: its enemyShip's power)
            LogicServer.On(5307, (s, r) =>
            {
                int rank;
                r.ReadInt32(out rank);
                List<ArenaEntry> ranks = Ranking(s.player);
                if (rank < 1 || rank > ranks.Count) { s.Tip(2); return; }
                ArenaEntry e = Refresh(ranks[rank - 1]);
                List<ushort> ships = new List<ushort>(e.ships);
                ships.RemoveAll(id => id == 0 || e.player != null && e.player.GetShip(id) == null);
                ByteBuffer b = new ByteBuffer();
                CheckTeam(b, e, ships);
                s.Send(5308, b);
            });
            // 5311 → 5312 the diamonds the next buy of challenges costs
            LogicServer.On(5311, (s, r) =>
            {
                ByteBuffer b = new ByteBuffer();
                b.WriteUInt16((ushort)BuyPrice(s.player));
                s.Send(5312, b);
            });
            // 5313 buy challenges for that price → diamonds (445), then 5314 the challenges now; too few diamonds → 444
            LogicServer.On(5313, (s, r) =>
            {
                PlayerState p = s.player;
                int price = BuyPrice(p);
                if (p.diamond < price) { s.Tip(3); return; }
                p.diamond -= price;
                p.arenaBuys++;
                p.arenaChallenges = (byte)Math.Min(255, p.arenaChallenges + ChallengesABuy);
                BuildingModule.SendCurrencies(s, 1);
                ByteBuffer b = new ByteBuffer();
                b.WriteByte(p.arenaChallenges);
                s.Send(5314, b);
            });
            // 5315 → 5316 the ranking's top, then my rank
            LogicServer.On(5315, (s, r) => Top(s, 5316, Ranking(s.player), Refresh));
            // 5317 clear the cooldown for diamonds → diamonds (445), then 5318 the cooldown left (0); too few diamonds → 444
            LogicServer.On(5317, (s, r) =>
            {
                PlayerState p = s.player;
                if (p.arenaCdEnd > World.Now)
                {
                    if (p.diamond < CdPrice) { s.Tip(3); return; }
                    p.diamond -= CdPrice;
                    p.arenaCdEnd = 0;
                    BuildingModule.SendCurrencies(s, 1);
                }
                ByteBuffer b = new ByteBuffer();
                b.WriteByte(0);
                s.Send(5318, b);
            });
            // 5309 challenge the rival at a rank → 5310 its id, robot flag, its ships (a rival of the data: ids; a player: each ship's data, then its level); no challenge left (24003) or the cooldown (10091) → 444
            LogicServer.On(5309, (s, r) =>
            {
                ByteBuffer b = new ByteBuffer();
                ArenaEntry e = Challenge(s, r, b, Ranking, Refresh, ref s.player.arenaChallenges, ref s.player.arenaRival, s.player.arenaCdEnd, 0);
                if (e == null) return;
                List<ushort> ships = new List<ushort>(e.ships);
                ships.RemoveAll(id => id == 0 || e.player != null && e.player.GetShip(id) == null);
                RivalShips(b, e, ships);
                if (e.player != null) b.WriteByte(e.level);
                s.Send(5310, b);
            });
            // 5319 the challenge's end → a win over a better rank swaps the two; gold and diamonds (445), then 5320
            LogicServer.On(5319, (s, r) => End(s, r, 5320, Ranking, ref s.player.arenaRival, ref s.player.arenaBest, ref s.player.arenaCdEnd,
                Cooldown, WinGold, LoseGold, WinPoints, LosePoints, DiamondsARank));
        }

        /// <summary>The ranking of the player's server: the rivals of the data first (the strongest at rank 1), the players joining at the end when they first look.</summary>
        static List<ArenaEntry> Ranking(PlayerState p)
        {
            List<ArenaEntry> ranks;
            if (!rankings.TryGetValue(p.logicId, out ranks))
            {
                ranks = new List<ArenaEntry>();
                List<Dictionary<string, string>> ships = new List<Dictionary<string, string>>(Tables.Rows("enemyShip")), names = Tables.Rows("nickname");
                ships.Sort((a, b) => Tables.Int(b, "allCombat").CompareTo(Tables.Int(a, "allCombat")));
                for (int i = 0; i < ships.Count; i++)
                    ranks.Add(new ArenaEntry
                    {
                        id = i + 1,
                        name = names.Count > 0 ? names[i % names.Count]["txt"] : "Rival " + (i + 1),
                        icon = (byte)(i % 4 + 1),
                        level = (byte)(ships.Count - i),
                        ships = new[] { (ushort)Tables.Int(ships[i], "id") },
                        power = Tables.Int(ships[i], "allCombat"),
                    });
                rankings[p.logicId] = ranks;
            }
            return Join(ranks, p, ref p.arenaBest);
        }

        /// <summary>The player joins the ranking's end when first looking; that place is its best rank so far.</summary>
        public static List<T> Join<T>(List<T> ranks, PlayerState p, ref int best) where T : ArenaEntry, new()
        {
            if (!ranks.Exists(e => e.player == p))
            {
                ranks.Add(new T { id = (int)p.id, player = p });
                best = ranks.Count;
            }
            return ranks;
        }

        /// <summary>The next buy's price: 20 diamonds more for each buy of the day.</summary>
        static int BuyPrice(PlayerState p)
        {
            if (p.arenaBuyDay != World.Now / 86400) { p.arenaBuyDay = World.Now / 86400; p.arenaBuys = 0; }
            return BuyPriceStep * (p.arenaBuys + 1);
        }

        /// <summary>The name of the player's guild, empty without one.</summary>
        public static string GuildName(PlayerState p)
        {
            GuildRecord g;
            return p.guildId != 0 && GuildModule.Guilds.TryGetValue(p.guildId, out g) ? g.name : string.Empty;
        }

        static int Rank<T>(List<T> ranks, PlayerState p) where T : ArenaEntry
        {
            return ranks.FindIndex(e => e.player == p) + 1;
        }

        /// <summary>5302 (5332 of the peak arena): my rank, challenges left, cooldown, then the (up to 4) rivals ranked just above me (at rank 1 those below): id, icon, level, rank, fight power, name.</summary>
        public static void Rivals<T>(Session s, ushort reply, List<T> ranks, Func<T, T> refresh, byte challenges, int cdEnd) where T : ArenaEntry
        {
            int me = Rank(ranks, s.player);
            int from = me > 1 ? Math.Max(1, me - 4) : 2, to = me > 1 ? me - 1 : Math.Min(5, ranks.Count);
            ByteBuffer b = new ByteBuffer();
            b.WriteInt32(me);
            b.WriteByte(challenges);
            b.WriteUInt16((ushort)Math.Max(0, cdEnd - World.Now));
            b.WriteByte((byte)Math.Max(0, to - from + 1));
            for (int i = from; i <= to; i++)
            {
                T e = refresh(ranks[i - 1]);
                b.WriteInt32(e.id);
                b.WriteByte(e.icon);
                b.WriteByte(e.level);
                b.WriteInt32(i);
                b.WriteInt32(e.power);
                b.WriteStringByInt16(e.name);
            }
            s.Send(reply, b);
        }

        /// <summary>5316 (5344 of the peak arena): the ranking's top: count, each icon, name, level, guild, fight power, id; then my rank.</summary>
        public static void Top<T>(Session s, ushort reply, List<T> ranks, Func<T, T> refresh) where T : ArenaEntry
        {
            int n = Math.Min(RankingTop, ranks.Count);
            ByteBuffer b = new ByteBuffer();
            b.WriteUInt16((ushort)n);
            for (int i = 0; i < n; i++)
            {
                T e = refresh(ranks[i]);
                b.WriteByte(e.icon);
                b.WriteStringByInt16(e.name);
                b.WriteByte(e.level);
                b.WriteStringByInt16(e.player != null ? GuildName(e.player) : string.Empty);
                b.WriteInt32(e.power);
                b.WriteInt32(e.id);
            }
            b.WriteInt32(Rank(ranks, s.player));
            s.Send(reply, b);
        }

        /// <summary>A challenge of the rival at a rank (5309, 5339 of the peak arena), refused (444) with 2 (no such rival, or myself), 24003 (no challenge left),
        /// 10091 (the cooldown), else with the caller's refusal when not 0; else a challenge is taken, the rival is the challenged one and the reply starts: its id, robot flag.</summary>
        public static T Challenge<T>(Session s, ByteBuffer r, ByteBuffer b, Func<PlayerState, List<T>> ranking, Func<T, T> refresh, ref byte challenges, ref int challenged, int cdEnd, ushort refusal) where T : ArenaEntry
        {
            int rank;
            r.ReadInt32(out rank);
            List<T> ranks = ranking(s.player);
            ushort code = rank < 1 || rank > ranks.Count || ranks[rank - 1].player == s.player ? (ushort)2
                : challenges == 0 ? (ushort)24003 : cdEnd > World.Now ? (ushort)10091 : refusal;
            if (code != 0)
            {
                s.Tip(code);
                return null;
            }
            T e = refresh(ranks[rank - 1]);
            challenges--;
            challenged = e.id;
            b.WriteInt32(e.id);
            b.WriteByte((byte)(e.player == null ? 1 : 0));
            return e;
        }

        /// <summary>A challenge's end (win, rival id, best ship and its damage; 5319, 5341 of the peak arena), the challenged rival's id, best rank and cooldown's end given: a win over a better rank swaps the two;
        /// gold, diamonds and arena points (445), then the reply: win, diamonds, best rank, gold, arena points.</summary>
        public static void End<T>(Session s, ByteBuffer r, ushort reply, Func<PlayerState, List<T>> ranking, ref int challenged, ref int best, ref int cdEnd,
            int cooldown, int winGold, int loseGold, int winPoints, int losePoints, int diamondsARank) where T : ArenaEntry
        {
            byte win;
            int rival;
            r.ReadByte(out win);
            r.ReadInt32(out rival);
            PlayerState p = s.player;
            if (rival == 0 || rival != challenged)
            {
                s.Tip(2);
                return;
            }
            challenged = 0;
            List<T> ranks = ranking(p);
            int me = Rank(ranks, p), them = ranks.FindIndex(x => x.id == rival) + 1, diamonds = 0;
            if (win == 1 && them > 0 && them < me)
            {
                T t = ranks[them - 1];
                ranks[them - 1] = ranks[me - 1];
                ranks[me - 1] = t;
                if (them < best) diamonds = (best - them) * diamondsARank;
                best = Math.Min(best, them);
            }
            if (win != 1) cdEnd = World.Now + cooldown;
            int gold = win == 1 ? winGold : loseGold, points = win == 1 ? winPoints : losePoints;
            ActivityModule.Give(s, new[] { 1, 2, gold, 1, 1, diamonds, 1, 15, points });
            ByteBuffer b = new ByteBuffer();
            b.WriteByte(win);
            b.WriteUInt16((ushort)diamonds);
            b.WriteInt32(best);
            b.WriteInt32(gold);
            b.WriteUInt16((ushort)points);
            s.Send(reply, b);
        }

        /// <summary>A player's place with its current name, icon, level, fleet and fight power (the ships' Data/warship allCombat).</summary>
        static ArenaEntry Refresh(ArenaEntry e)
        {
            if (e.player == null) return e;
            e.name = e.player.name;
            e.icon = e.player.iconId;
            e.level = e.player.level;
            e.ships = e.player.arenaFleet;
            e.power = 0;
            foreach (ushort id in e.ships) if (id != 0) e.power += Tables.Int(Tables.Find("warship", "id", id.ToString()), "allCombat");
            return e;
        }

        /// <summary>5304: count, then the 5 places' ship ids.</summary>
        static ByteBuffer Fleet(PlayerState p)
        {
            ByteBuffer b = new ByteBuffer();
            b.WriteByte((byte)p.arenaFleet.Length);
            foreach (ushort id in p.arenaFleet) b.WriteUInt16(id);
            return b;
        }

        /// <summary>A rival player's ship as WarshipAction.OnApplyEnemyShipData reads it: id, reform, awakening, parts (type, number, id), no souls, no captain, no cabins.</summary>
        public static void EnemyShip(ByteBuffer b, Ship ship)
        {
            b.WriteUInt16(ship.id);
            b.WriteInt32(ship.reformId);
            b.WriteByte(ship.awaken);
            b.WriteByte((byte)ship.units.Count);
            foreach (ShipUnit u in ship.units)
            {
                b.WriteByte(u.type);
                b.WriteByte(u.id);
                b.WriteUInt16(u.infoId);
            }
            b.WriteByte(0);
            b.WriteInt32(0);
            b.WriteByte(0);
            b.WriteByte(0);
        }

        /// <summary>A rival's ships as a challenge's reply (5310, 5340) holds them: count, then a rival of the data's ship ids or a player's ships' data.</summary>
        public static void RivalShips(ByteBuffer b, ArenaEntry e, List<ushort> ships)
        {
            b.WriteByte((byte)ships.Count);
            foreach (ushort id in ships)
            {
                if (e.player == null) b.WriteUInt16(id);
                else EnemyShip(b, e.player.GetShip(id));
            }
        }

        /// <summary>A ship's fight power: Data/warship allCombat for a player's, Data/enemyShip's for a rival of the data.</summary>
        public static int Power(ArenaEntry e, ushort id)
        {
            return Tables.Int(Tables.Find(e.player != null ? "warship" : "enemyShip", "id", id.ToString()), "allCombat");
        }

        /// <summary>A rival's team as the arena's rival fleet (5308) and PeakArenaAction.ReadCheckTeam read it: count, then per ship id, fight power, reform id, awakening.</summary>
        public static void CheckTeam(ByteBuffer b, ArenaEntry e, List<ushort> team)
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
