// Stands in for the game's logic server: the climbing tower (ClimbingAction 5501-5524), an allied (1) and an axis (2) tower climbed floor by floor against Data/enemyShip ships; a floor is skipped when the climbing ships outweigh its enemies, a champion ship is hired for gold or diamonds, every 5 floors a blessing is bought with stars, the towers' players are ranked by floors and by stars.
using System;
using System.Collections.Generic;
using Util;

namespace GameServer
{
    public class Tower
    {
        public short cleared;
        public int gotStar, stars;
        public byte surplus = 10, fightGroup;
        /// <summary>The hired champion ship (0 none), its helps left (255 unlimited) and fight power; the floor whose blessing was chosen; the 5 blessings (atk, hp, hit, crit, resist crit, in 1/10000); the gold won.</summary>
        public ushort champion;
        public byte helps;
        public int championPower, blessedFloor, gold;
        public int[] bonus = new int[5];
        /// <summary>The ships (Data/warship ids) climbing it; null until first asked: the fleet's ships of the tower's camp.</summary>
        public List<ushort> ships;
    }

    public partial class PlayerState
    {
        public Tower[] towers = { new Tower(), new Tower() };
        /// <summary>The tower last climbed (1 or 2), whose blessings are offered.</summary>
        public byte climbTower = 1;
    }

    public static class ClimbingModule
    {
        const int TopFloor = 80, BlessEvery = 5;
        /// <summary>The blessings offered every 5 floors: stars, property (index into Tower.bonus + 1), value in 1/10000.</summary>
        static readonly int[][] blessings = { new[] { 3, 1, 500 }, new[] { 6, 2, 1000 }, new[] { 9, 4, 1500 } };
        /// <summary>A champion's hire by beer: currency (Currency.CURRENCY_TYPE), price, helps.</summary>
        static readonly int[][] beers = { new[] { 2, 1000, 5 }, new[] { 2, 50000, 20 }, new[] { 1, 100, 255 } };

        public static void Register()
        {
            LogicServer.On(5501, (s, r) => s.Send(5502, Data(s.player)));
            // 5503 the next floor's enemy groups → 5504 count, per group: group, own ships, enemy ships, drop item, can skip, avatar, country
            LogicServer.On(5503, (s, r) =>
            {
                byte t;
                r.ReadByte(out t);
                Tower tw = Get(s.player, t);
                if (tw == null) return;
                ByteBuffer b = new ByteBuffer();
                b.WriteByte(3);
                for (byte g = 1; g <= 3; g++)
                {
                    List<Dictionary<string, string>> enemies = Enemies(tw.cleared + 1, g);
                    b.WriteByte(g);
                    b.WriteByte(5);
                    b.WriteByte(g);
                    b.WriteUInt16((ushort)(2114 - g));          // a copper, silver or gold key (Data/item)
                    b.WriteByte((byte)(Power(tw) >= EnemyPower(enemies) ? 1 : 0));
                    b.WriteByte((byte)(g + 1));
                    b.WriteByte((byte)Tables.Int(enemies[g - 1], "nationality"));
                }
                s.Send(5504, b);
            });
            LogicServer.On(5505, (s, r) =>
            {
                byte t;
                r.ReadByte(out t);
                if (Get(s.player, t) != null) s.Send(5506, Ships(Get(s.player, t)));
            });
            // 5507 save the climbing ships (tower, count, ids): only the player's own ships of the tower's camp
            LogicServer.On(5507, (s, r) =>
            {
                byte t, n;
                r.ReadByte(out t);
                r.ReadByte(out n);
                Tower tw = Get(s.player, t);
                if (tw == null) return;
                tw.ships.Clear();
                for (int i = 0; i < n; i++)
                {
                    ushort id;
                    r.ReadUInt16(out id);
                    if (s.player.GetShip(id) != null && Camp(id) == t && !tw.ships.Contains(id) && tw.ships.Count < 5) tw.ships.Add(id);
                }
                s.Send(5508, Ships(tw));
            });
            // 5509 fight a group of the next floor (tower, group) → 5510 the enemy ship ids; no ships, the top reached or no attempts left → a tip
            LogicServer.On(5509, (s, r) =>
            {
                byte t, g;
                r.ReadByte(out t);
                r.ReadByte(out g);
                Tower tw = Get(s.player, t);
                if (tw == null || g < 1 || g > 3) return;
                ushort code = tw.cleared >= TopFloor ? (ushort)32004 : tw.ships.Count == 0 && tw.helps == 0 ? (ushort)31003 : tw.surplus == 0 ? (ushort)24003 : (ushort)0;
                if (code != 0)
                {
                    s.Tip(code);
                    return;
                }
                tw.fightGroup = g;
                s.player.climbTower = t;
                ByteBuffer b = new ByteBuffer();
                b.WriteByte(g);
                foreach (Dictionary<string, string> e in Enemies(tw.cleared + 1, g)) b.WriteUInt16((ushort)Tables.Int(e, "id"));
                s.Send(5510, b);
            });
            // 5511 the fight ended (tower, won, stars, skipped) → 5512 won, stars, top reached, the blessings offered, no stage rewards, this fight's rewards; a lost fight sinks the climbing ships and the champion
            LogicServer.On(5511, (s, r) =>
            {
                byte t, win, stars;
                r.ReadByte(out t);
                r.ReadByte(out win);
                r.ReadByte(out stars);
                Tower tw = Get(s.player, t);
                if (tw == null || tw.fightGroup == 0) return;
                byte g = tw.fightGroup;
                tw.fightGroup = 0;
                s.Send(5512, End(s, tw, g, win, stars));
            });
            // 5513 skip a group of the next floor (tower, group): won when the climbing ships' fight power (Data/warship allCombat, the champion's too) is at least the enemies', 3 stars at twice theirs, 2 at 1.5 times → 5514 as 5512; else 2, the top 32004, no attempts 24003
            LogicServer.On(5513, (s, r) =>
            {
                byte t, g;
                r.ReadByte(out t);
                r.ReadByte(out g);
                Tower tw = Get(s.player, t);
                if (tw == null || g < 1 || g > 3) return;
                int own = Power(tw), enemy = EnemyPower(Enemies(tw.cleared + 1, g));
                ushort code = tw.cleared >= TopFloor ? (ushort)32004 : tw.surplus == 0 ? (ushort)24003 : own == 0 || own < enemy ? (ushort)2 : (ushort)0;
                if (code != 0)
                {
                    s.Tip(code);
                    return;
                }
                s.player.climbTower = t;
                s.Send(5514, End(s, tw, g, 1, (byte)(own >= 2 * enemy ? 3 : 2 * own >= 3 * enemy ? 2 : 1)));
            });
            // 5515 the tower's champion (tower) → 5516 captain, its rank and stars, the champion's stars and gold won, boxes, its gold, silver and copper keys, its climbing ships (id, fight power), no sailors
            LogicServer.On(5515, (s, r) =>
            {
                byte t;
                r.ReadByte(out t);
                if (t < 1 || t > 2) return;
                PlayerState c = Champion(t);
                Tower tw = c == null ? null : Get(c, t);
                Captain captain = c == null || c.captains.Count == 0 ? null : c.captains[0];
                ByteBuffer b = new ByteBuffer();
                b.WriteUInt16((ushort)(captain == null ? 0 : captain.infoId));
                b.WriteByte(captain == null ? (byte)0 : captain.rankLv);
                b.WriteByte(captain == null ? (byte)0 : captain.promotionStar);
                b.WriteInt32(tw == null ? 0 : tw.gotStar);
                b.WriteInt32(tw == null ? 0 : tw.gold);
                for (int i = 0; i < 3; i++) b.WriteByte(0);
                for (ushort key = 2111; key <= 2113; key++)
                {
                    int n = 0;
                    if (c != null) c.items.TryGetValue(key, out n);
                    b.WriteByte((byte)Math.Min(n, 255));
                }
                b.WriteByte((byte)(tw == null ? 0 : tw.ships.Count));
                if (tw != null)
                    foreach (ushort id in tw.ships)
                    {
                        b.WriteUInt16(id);
                        b.WriteInt32(Tables.Int(Tables.Find("warship", "id", id.ToString()), "allCombat"));
                    }
                b.WriteByte(0);
                s.Send(5516, b);
            });
            // 5517 hire the champion's ship (tower, beer 1-3: 1000 gold for 5 helps, 50000 gold for 20, 100 diamonds unlimited) → 5518 ship, helps, fight power; the ship is the champion's strongest of the tower's camp (no other champion: the camp's strongest of Data/warship); too little money → 3 or 4
            LogicServer.On(5517, (s, r) =>
            {
                byte t, beer;
                r.ReadByte(out t);
                r.ReadByte(out beer);
                Tower tw = Get(s.player, t);
                if (tw == null || beer < 1 || beer > beers.Length) return;
                int[] price = beers[beer - 1];
                if (BuildingModule.Amount(s.player, (byte)price[0]) < price[1])
                {
                    s.Tip((ushort)(price[0] == 1 ? 3 : 4));
                    return;
                }
                BuildingModule.SetAmount(s.player, (byte)price[0], BuildingModule.Amount(s.player, (byte)price[0]) - price[1]);
                BuildingModule.SendCurrencies(s, (byte)price[0]);
                PlayerState c = Champion(t);
                List<ushort> pool = new List<ushort>();
                if (c != null && c != s.player) foreach (Ship ship in c.ships) if (Camp(ship.id) == t) pool.Add(ship.id);
                if (pool.Count == 0) foreach (Dictionary<string, string> row in Tables.Rows("warship")) if (Camp((ushort)Tables.Int(row, "id")) == t) pool.Add((ushort)Tables.Int(row, "id"));
                pool.Sort((a, b) => ShipPower(b).CompareTo(ShipPower(a)));
                tw.champion = pool.Count == 0 ? (ushort)0 : pool[0];
                tw.championPower = ShipPower(tw.champion);
                tw.helps = (byte)price[2];
                ByteBuffer o = new ByteBuffer();
                o.WriteUInt16(tw.champion);
                o.WriteByte(tw.helps);
                o.WriteInt32(tw.championPower);
                s.Send(5518, o);
            });
            // 5519 buy an offered blessing (tower, index) for stars → 5520 as 5502; none offered 32005, too few stars 32006
            LogicServer.On(5519, (s, r) =>
            {
                byte t, index;
                r.ReadByte(out t);
                r.ReadByte(out index);
                Tower tw = Get(s.player, t);
                if (tw == null) return;
                if (!Blessing(tw) || index < 1 || index > blessings.Length)
                {
                    s.Tip(32005);
                    return;
                }
                int[] bless = blessings[index - 1];
                if (tw.stars < bless[0])
                {
                    s.Tip(32006);
                    return;
                }
                tw.stars -= bless[0];
                tw.bonus[bless[1] - 1] += bless[2];
                tw.blessedFloor = tw.cleared;
                s.player.climbTower = t;
                s.Send(5520, Data(s.player));
            });
            // 5521 the tower's players by floors (tower) → 5522 count, per player id, name, level, icon, floors, stars; then my place and floors
            LogicServer.On(5521, (s, r) =>
            {
                byte t;
                r.ReadByte(out t);
                if (t < 1 || t > 2) return;
                List<PlayerState> list = Climbers(s.player, p => p.towers[t - 1].cleared, p => p.towers[t - 1].gotStar);
                ByteBuffer b = new ByteBuffer();
                b.WriteByte((byte)list.Count);
                foreach (PlayerState p in list)
                {
                    Ranked(b, p);
                    b.WriteInt32(p.towers[t - 1].cleared);
                    b.WriteInt32(p.towers[t - 1].gotStar);
                }
                b.WriteInt32(list.IndexOf(s.player) + 1);
                b.WriteInt32(s.player.towers[t - 1].cleared);
                s.Send(5522, b);
            });
            // 5523 the players by exploits (the stars of both towers) → 5524 count, per player id, name, level, icon, exploits, title (none); then my place and exploits
            LogicServer.On(5523, (s, r) =>
            {
                List<PlayerState> list = Climbers(s.player, Exploit, p => p.towers[0].cleared + p.towers[1].cleared);
                ByteBuffer b = new ByteBuffer();
                b.WriteByte((byte)list.Count);
                foreach (PlayerState p in list)
                {
                    Ranked(b, p);
                    b.WriteInt32(Exploit(p));
                    b.WriteStringByInt16(string.Empty);
                }
                b.WriteInt32(list.IndexOf(s.player) + 1);
                b.WriteInt32(Exploit(s.player));
                s.Send(5524, b);
            });
        }

        /// <summary>A fight's end (won or lost, stars) on the tower's next floor: an attempt used, a win climbs a floor and gives gold (500 a floor a star) and the group's key, a loss sinks the ships and the champion; the champion's help is used. 5512/5514: won, stars, top reached, the blessings offered, no stage rewards, this fight's rewards.</summary>
        static ByteBuffer End(Session s, Tower tw, byte g, byte win, byte stars)
        {
            tw.surplus--;
            if (tw.helps > 0 && tw.helps != 255) tw.helps--;
            stars = win == 1 ? Math.Min(Math.Max(stars, (byte)1), (byte)3) : (byte)0;
            int[] rewards = new int[0];
            if (win == 1)
            {
                tw.cleared++;
                tw.gotStar += stars;
                tw.stars += stars;
                tw.gold += 500 * tw.cleared * stars;
                rewards = new[] { 1, 2, 500 * tw.cleared * stars, 3, 2114 - g, 1 };
                ActivityModule.Give(s, rewards);
            }
            else
            {
                tw.ships.Clear();
                tw.helps = 0;
            }
            ByteBuffer b = new ByteBuffer();
            b.WriteByte(win);
            b.WriteByte(stars);
            b.WriteByte((byte)(tw.cleared >= TopFloor ? 1 : 0));
            Offer(b, tw);
            b.WriteByte((byte)(rewards.Length / 3));
            for (int i = 0; i < rewards.Length; i += 3)
            {
                b.WriteByte((byte)rewards[i]);
                b.WriteUInt16((ushort)rewards[i + 1]);
                b.WriteInt32(rewards[i + 2]);
            }
            return b;
        }

        /// <summary>Whether the tower offers a blessing: every 5 floors, until one is chosen there.</summary>
        static bool Blessing(Tower tw)
        {
            return tw.cleared > 0 && tw.cleared % BlessEvery == 0 && tw.blessedFloor < tw.cleared;
        }

        /// <summary>The blessings offered (count, per blessing stars, property, value), then no stage rewards.</summary>
        static void Offer(ByteBuffer b, Tower tw)
        {
            bool offer = tw != null && Blessing(tw);
            b.WriteByte((byte)(offer ? blessings.Length : 0));
            if (offer)
                foreach (int[] bless in blessings)
                {
                    b.WriteInt32(bless[0]);
                    b.WriteByte((byte)bless[1]);
                    b.WriteInt32(bless[2]);
                }
            b.WriteByte(0);
        }

        /// <summary>The tower's champion: the player with most floors (none: null).</summary>
        static PlayerState Champion(byte t)
        {
            PlayerState champion = null;
            foreach (PlayerState o in World.Players.Values)
                if (o.towers[t - 1].cleared > 0 && (champion == null || o.towers[t - 1].cleared > champion.towers[t - 1].cleared)) champion = o;
            return champion;
        }

        static int ShipPower(ushort id)
        {
            return id == 0 ? 0 : Tables.Int(Tables.Find("warship", "id", id.ToString()), "allCombat");
        }

        /// <summary>The climbing ships' fight power, the champion's too while it helps.</summary>
        static int Power(Tower tw)
        {
            int power = tw.helps > 0 ? tw.championPower : 0;
            foreach (ushort id in tw.ships) power += ShipPower(id);
            return power;
        }

        static int EnemyPower(List<Dictionary<string, string>> enemies)
        {
            int power = 0;
            foreach (Dictionary<string, string> e in enemies) power += Tables.Int(e, "allCombat");
            return power;
        }

        static int Exploit(PlayerState p)
        {
            return p.towers[0].gotStar + p.towers[1].gotStar;
        }

        /// <summary>The server's players ranked by a value, then a second, then id.</summary>
        static List<PlayerState> Climbers(PlayerState me, Func<PlayerState, int> by, Func<PlayerState, int> then)
        {
            List<PlayerState> list = new List<PlayerState>();
            foreach (PlayerState o in World.Players.Values) if (o.logicId == me.logicId) list.Add(o);
            list.Sort((x, y) => by(x) != by(y) ? by(y).CompareTo(by(x)) : then(x) != then(y) ? then(y).CompareTo(then(x)) : x.id.CompareTo(y.id));
            if (list.Count > 50) list.RemoveRange(50, list.Count - 50);
            return list;
        }

        static void Ranked(ByteBuffer b, PlayerState p)
        {
            b.WriteInt32((int)p.id);
            b.WriteStringByInt16(p.name);
            b.WriteByte(p.level);
            b.WriteByte(p.iconId);
        }

        /// <summary>The tower (1 allied, 2 axis) of the player, its ships taken from fleet 1 on first use.</summary>
        static Tower Get(PlayerState p, byte t)
        {
            if (t < 1 || t > 2) return null;
            Tower tw = p.towers[t - 1];
            if (tw.ships == null)
            {
                tw.ships = new List<ushort>();
                ushort[] fleet;
                if (p.teams.TryGetValue(1, out fleet)) foreach (ushort id in fleet) if (id != 0 && Camp(id) == t) tw.ships.Add(id);
            }
            return tw;
        }

        /// <summary>The camp of a Data/warship: Japan (1) and Germany (4) are axis (2), the others allied (1).</summary>
        static byte Camp(ushort id)
        {
            int n = Tables.Int(Tables.Find("warship", "id", id.ToString()), "nationality");
            return (byte)(n == 1 || n == 4 ? 2 : 1);
        }

        /// <summary>The enemies of a floor's group g: g Data/enemyShip ships, from the floor's place in the table by combat value on.</summary>
        static List<Dictionary<string, string>> Enemies(int floor, int g)
        {
            List<Dictionary<string, string>> rows = new List<Dictionary<string, string>>(Tables.Rows("enemyShip"));
            rows.Sort((a, b) => Tables.Int(a, "baseCombat").CompareTo(Tables.Int(b, "baseCombat")));
            List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();
            for (int i = 0; i < g; i++) list.Add(rows[Math.Min(floor - 1 + i, rows.Count - 1)]);
            return list;
        }

        /// <summary>5506/5508: count, ids (the champion's last while it helps); the champion ship (id, helps, fight power).</summary>
        static ByteBuffer Ships(Tower tw)
        {
            ByteBuffer b = new ByteBuffer();
            bool helping = tw.champion != 0 && tw.helps > 0;
            b.WriteByte((byte)(tw.ships.Count + (helping ? 1 : 0)));
            foreach (ushort id in tw.ships) b.WriteUInt16(id);
            if (helping) b.WriteUInt16(tw.champion);
            b.WriteUInt16(helping ? tw.champion : (ushort)0);
            b.WriteByte(helping ? tw.helps : (byte)0);
            b.WriteInt32(helping ? tw.championPower : 0);
            return b;
        }

        /// <summary>5502: per tower its type, open, attempts left, floors cleared, stars got and to spend, champion (the player with most floors) name and icon, helped, top reached, 5 blessings; then the blessings offered by the tower last climbed, no stage rewards.</summary>
        static ByteBuffer Data(PlayerState p)
        {
            ByteBuffer b = new ByteBuffer();
            for (byte t = 1; t <= 2; t++)
            {
                Tower tw = Get(p, t);
                PlayerState champion = Champion(t);
                b.WriteByte(t);
                b.WriteByte(1);
                b.WriteByte(tw.surplus);
                b.WriteInt16(tw.cleared);
                b.WriteInt32(tw.gotStar);
                b.WriteInt32(tw.stars);
                b.WriteStringByInt16(champion == null ? string.Empty : champion.name);
                b.WriteByte(champion == null ? (byte)0 : champion.iconId);
                b.WriteByte((byte)(tw.champion != 0 && tw.helps > 0 ? 1 : 0));
                b.WriteByte((byte)(tw.cleared >= TopFloor ? 1 : 0));
                foreach (int v in tw.bonus) b.WriteInt32(v);
            }
            Offer(b, Get(p, p.climbTower));
            return b;
        }
    }
}
