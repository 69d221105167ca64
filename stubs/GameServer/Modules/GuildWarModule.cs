// Stands in for the game's logic server: the guild war (GuildWarAction 6301-6330) between GuildModule's guilds: attack orders set by officers, each player's war fleet and its ships' hp (per 10000), fights reported by the attacker, repairs, the defence records, the player (damage) and guild (score) ranks.
using System;
using System.Collections.Generic;
using Util;

namespace GameServer
{
    /// <summary>A guild war fight as the attacker reported it: the fleets before and after (ship id, hp per 10000).</summary>
    public class GuildWarFight
    {
        public long time;
        public int attackGuild, defenseGuild;
        public uint attacker, defender;
        public bool win;
        public List<KeyValuePair<ushort, int>> attackBefore = new List<KeyValuePair<ushort, int>>(), attackAfter = new List<KeyValuePair<ushort, int>>();
        public List<KeyValuePair<ushort, int>> defenseBefore = new List<KeyValuePair<ushort, int>>(), defenseAfter = new List<KeyValuePair<ushort, int>>();
    }

    public partial class PlayerState
    {
        /// <summary>Guild war: the fleet (ship ids, null: the main fleet), each ship's hp per 10000 (missing: whole), repairs left, damage dealt, the player attacked now (0 none).</summary>
        public List<ushort> warTeam;
        public Dictionary<ushort, int> warHp = new Dictionary<ushort, int>();
        public byte warRepairs = 3;
        public int warDamage;
        public uint warTarget;
    }

    public static class GuildWarModule
    {
        const int Full = 10000, ScoreAWin = 10, DefenseRecordsAPage = 7, PlayersAPage = 5, RanksAPage = 5;
        /// <summary>Attacking guild id → target guild id → its place in the attack order (1-5).</summary>
        static readonly Dictionary<int, Dictionary<int, byte>> orders = new Dictionary<int, Dictionary<int, byte>>();
        static readonly Dictionary<int, int> scores = new Dictionary<int, int>();
        static readonly List<GuildWarFight> fights = new List<GuildWarFight>();
        static readonly object gate = new object();

        public static void Register()
        {
            // 6301 → 6302 the guilds of the war (id, name, rank, fighting, level, combat), my guild's attack order (id, place), seconds to the war (0: on)
            LogicServer.On(6301, (s, r) =>
            {
                GuildRecord mine = GuildModule.MyGuild(s.player);
                if (mine == null) { s.Tip(1623); return; }
                lock (gate)
                {
                    List<GuildRecord> all = Ranked();
                    ByteBuffer b = new ByteBuffer();
                    b.WriteInt16((short)all.Count);
                    for (int i = 0; i < all.Count; i++)
                    {
                        GuildRecord g = all[i];
                        b.WriteInt32(g.id);
                        b.WriteStringByInt16(g.name);
                        b.WriteInt16((short)(i + 1));
                        b.WriteByte((byte)(Fighting(g) ? 1 : 0));
                        b.WriteByte(g.level);
                        b.WriteInt32(GuildCombat(g));
                    }
                    Dictionary<int, byte> order = Order(mine.id);
                    b.WriteByte((byte)order.Count);
                    foreach (KeyValuePair<int, byte> o in order) { b.WriteInt32(o.Key); b.WriteByte(o.Value); }
                    b.WriteInt32(0);
                    s.Send(6302, b);
                }
            });
            // 6303 (guild id) → 6304 id, name, level, combat, score
            LogicServer.On(6303, (s, r) =>
            {
                int id;
                r.ReadInt32(out id);
                GuildRecord g;
                if (!GuildModule.Guilds.TryGetValue(id, out g)) { s.Tip(2); return; }
                ByteBuffer b = new ByteBuffer();
                b.WriteInt32(g.id);
                b.WriteStringByInt16(g.name);
                b.WriteByte(g.level);
                b.WriteInt32(GuildCombat(g));
                b.WriteInt32(Score(g.id));
                s.Send(6304, b);
            });
            // 6305 (target guild, place 0-5): an officer sets my guild's attack order → 6306 target, place, the guild that held the place (now none); a member → 1624
            LogicServer.On(6305, (s, r) =>
            {
                int id;
                byte index;
                r.ReadInt32(out id);
                r.ReadByte(out index);
                GuildRecord mine = GuildModule.MyGuild(s.player);
                if (mine == null) { s.Tip(1623); return; }
                if (mine.members[s.player.id] < 2) { s.Tip(1624); return; }
                if (id == mine.id || !GuildModule.Guilds.ContainsKey(id) || index > 5) { s.Tip(2); return; }
                int removed = 0;
                lock (gate)
                {
                    Dictionary<int, byte> order = Order(mine.id);
                    foreach (KeyValuePair<int, byte> o in order) if (index != 0 && o.Value == index && o.Key != id) removed = o.Key;
                    order.Remove(removed);
                    if (index == 0) order.Remove(id); else order[id] = index;
                }
                ByteBuffer b = new ByteBuffer();
                b.WriteInt32(id);
                b.WriteByte(index);
                b.WriteInt32(removed);
                s.Send(6306, b);
            });
            // 6307 (guild id, page) → 6308 the guild (name, rank, score, president, level, max and members), page, its players of the page: id, name, position, level, combat, fleet hp (per 10000), fighting
            LogicServer.On(6307, (s, r) =>
            {
                int id;
                byte page;
                r.ReadInt32(out id);
                r.ReadByte(out page);
                GuildRecord g;
                if (!GuildModule.Guilds.TryGetValue(id, out g)) { s.Tip(2); return; }
                lock (gate)
                {
                    List<uint> members = new List<uint>(g.members.Keys);
                    ByteBuffer b = new ByteBuffer();
                    b.WriteInt32(g.id);
                    b.WriteStringByInt16(g.name);
                    b.WriteInt16((short)(Ranked().IndexOf(g) + 1));
                    b.WriteInt32(Score(g.id));
                    b.WriteStringByInt16(President(g).name);
                    b.WriteByte(g.level);
                    b.WriteInt16((short)Tables.Int(Tables.Find("lianmengLimitCondition", "limitCondition", "3"), "value"));
                    b.WriteInt16((short)members.Count);
                    b.WriteByte(page);
                    for (int i = page * PlayersAPage; i < Math.Min(page * PlayersAPage + PlayersAPage, members.Count); i++)
                    {
                        PlayerState p = World.Players[members[i]];
                        b.WriteInt32((int)p.id);
                        b.WriteStringByInt16(p.name);
                        b.WriteByte(g.members[p.id]);
                        b.WriteByte(p.level);
                        b.WriteInt32(Combat(p));
                        b.WriteInt32(TeamHp(p));
                        b.WriteByte((byte)(IsFought(p) ? 1 : 0));
                    }
                    s.Send(6308, b);
                }
            });
            // 6309 (guild id, player id) → 6310 my fleet (ship, hp), magic, the rival (id, name, its ships' data, level, each ship's hp); a rival of my own guild, without a fleet afloat or in a fight → 2
            LogicServer.On(6309, (s, r) =>
            {
                int id, playerId;
                r.ReadInt32(out id);
                r.ReadInt32(out playerId);
                lock (gate)
                {
                    PlayerState e = Rival(s, id, playerId);
                    if (e == null) return;
                    ByteBuffer b = new ByteBuffer();
                    WriteHps(b, s.player);
                    b.WriteInt32(0);
                    b.WriteInt32((int)e.id);
                    b.WriteStringByInt16(e.name);
                    List<ushort> team = Team(e);
                    b.WriteByte((byte)team.Count);
                    foreach (ushort ship in team) ArenaModule.EnemyShip(b, e.GetShip(ship));
                    b.WriteByte(e.level);
                    foreach (ushort ship in team) { b.WriteInt16((short)ship); b.WriteInt32(Hp(e, ship)); }
                    s.Send(6310, b);
                }
            });
            // 6311 (guild id, player id) the attack → 6312 my fleet's and the rival's hp, the fight's start; my fleet sunk → 2
            LogicServer.On(6311, (s, r) =>
            {
                int id, playerId;
                r.ReadInt32(out id);
                r.ReadInt32(out playerId);
                lock (gate)
                {
                    PlayerState e = Rival(s, id, playerId);
                    if (e == null) return;
                    if (TeamHp(s.player) <= 0) { s.Tip(2); return; }
                    s.player.warTarget = e.id;
                    ByteBuffer b = new ByteBuffer();
                    WriteHps(b, s.player);
                    WriteHps(b, e);
                    b.WriteInt64(DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
                    s.Send(6312, b);
                }
            });
            // 6313 the attack's end (win, my ships' hp, the rival's ships' hp, damage, best ship, its damage, ...): both fleets' hp kept, the fight recorded for the defence records, a win scores for my guild, the damage counts for the player rank; no reply
            LogicServer.On(6313, (s, r) =>
            {
                byte win;
                r.ReadByte(out win);
                PlayerState p = s.player;
                lock (gate)
                {
                    PlayerState e;
                    GuildRecord mine = GuildModule.MyGuild(p);
                    if (p.warTarget == 0 || !World.Players.TryGetValue(p.warTarget, out e) || mine == null || GuildModule.MyGuild(e) == null) return;
                    p.warTarget = 0;
                    GuildWarFight f = new GuildWarFight { time = World.Now, attackGuild = mine.id, defenseGuild = GuildModule.MyGuild(e).id, attacker = p.id, defender = e.id, win = win == 1 };
                    foreach (ushort ship in Team(p)) f.attackBefore.Add(new KeyValuePair<ushort, int>(ship, Hp(p, ship)));
                    foreach (ushort ship in Team(e)) f.defenseBefore.Add(new KeyValuePair<ushort, int>(ship, Hp(e, ship)));
                    ReadHps(r, p);
                    ReadHps(r, e);
                    int dealt;
                    r.ReadInt32(out dealt);
                    if (f.win) foreach (ushort ship in Team(e)) e.warHp[ship] = 0;
                    foreach (ushort ship in Team(p)) f.attackAfter.Add(new KeyValuePair<ushort, int>(ship, Hp(p, ship)));
                    foreach (ushort ship in Team(e)) f.defenseAfter.Add(new KeyValuePair<ushort, int>(ship, Hp(e, ship)));
                    p.warDamage += Math.Max(0, dealt);
                    if (f.win) scores[mine.id] = Score(mine.id) + ScoreAWin;
                    fights.Add(f);
                }
            });
            // 6315 (count, ship ids) my war fleet (only my ships, at most 5, at least 1) → 6316 count, per ship id and hp; none → 27205
            LogicServer.On(6315, (s, r) =>
            {
                byte n;
                r.ReadByte(out n);
                List<ushort> team = new List<ushort>();
                for (int i = 0; i < n; i++)
                {
                    short id;
                    r.ReadInt16(out id);
                    if (s.player.GetShip(id) != null && !team.Contains((ushort)id) && team.Count < 5) team.Add((ushort)id);
                }
                if (team.Count == 0) { s.Tip(27205); return; }
                lock (gate)
                {
                    s.player.warTeam = team;
                    ByteBuffer b = new ByteBuffer();
                    WriteHps(b, s.player);
                    s.Send(6316, b);
                }
            });
            // 6317 → 6318 my fleet's repair costs (per ship: id, count, currency type and amount), repairs left
            LogicServer.On(6317, (s, r) =>
            {
                lock (gate)
                {
                    List<ushort> team = Team(s.player);
                    ByteBuffer b = new ByteBuffer();
                    b.WriteByte((byte)team.Count);
                    foreach (ushort ship in team)
                    {
                        List<KeyValuePair<byte, int>> cost = Cost(s.player, ship, false);
                        b.WriteInt16((short)ship);
                        b.WriteByte((byte)cost.Count);
                        foreach (KeyValuePair<byte, int> c in cost) { b.WriteInt16(c.Key); b.WriteInt32(c.Value); }
                    }
                    b.WriteByte(s.player.warRepairs);
                    s.Send(6318, b);
                }
            });
            // 6319 (count, ship ids, by diamonds) the repair of damaged ships of my fleet, paid by their costs (Data/warship repairNeedCurrency*, or repairAtOnceNeedDiamond) for the hp lost → currencies (445), 6320 the ships' hp, repairs left; none left → 24003, too little → 3/4
            LogicServer.On(6319, (s, r) =>
            {
                byte n, byDiamonds;
                r.ReadByte(out n);
                List<ushort> ships = new List<ushort>();
                for (int i = 0; i < n; i++)
                {
                    short id;
                    r.ReadInt16(out id);
                    ships.Add((ushort)id);
                }
                r.ReadByte(out byDiamonds);
                PlayerState p = s.player;
                lock (gate)
                {
                    ships.RemoveAll(id => !Team(p).Contains(id) || Hp(p, id) >= Full);
                    if (ships.Count == 0) { s.Tip(2); return; }
                    if (p.warRepairs == 0) { s.Tip(24003); return; }
                    Dictionary<byte, int> total = new Dictionary<byte, int>();
                    foreach (ushort id in ships)
                        foreach (KeyValuePair<byte, int> c in Cost(p, id, byDiamonds == 1)) total[c.Key] = (total.ContainsKey(c.Key) ? total[c.Key] : 0) + c.Value;
                    foreach (KeyValuePair<byte, int> c in total)
                        if (BuildingModule.Amount(p, c.Key) < c.Value) { s.Tip((ushort)(c.Key == 1 ? 3 : 4)); return; }
                    foreach (KeyValuePair<byte, int> c in total) BuildingModule.SetAmount(p, c.Key, BuildingModule.Amount(p, c.Key) - c.Value);
                    BuildingModule.SendCurrencies(s, new List<byte>(total.Keys).ToArray());
                    p.warRepairs--;
                    foreach (ushort id in ships) p.warHp[id] = Full;
                    ByteBuffer b = new ByteBuffer();
                    b.WriteByte((byte)ships.Count);
                    foreach (ushort id in ships) { b.WriteInt16((short)id); b.WriteInt32(Full); }
                    b.WriteByte(p.warRepairs);
                    s.Send(6320, b);
                }
            });
            // 6321 (guild id, page) → 6322 the guild's id and name, count, page, per attacking guild of the page: time, id, name, success (it won more fights than it lost)
            LogicServer.On(6321, (s, r) =>
            {
                int id;
                byte page;
                r.ReadInt32(out id);
                r.ReadByte(out page);
                GuildRecord g;
                if (!GuildModule.Guilds.TryGetValue(id, out g)) { s.Tip(2); return; }
                lock (gate)
                {
                    List<int> attackers = new List<int>();
                    for (int i = fights.Count - 1; i >= 0; i--) if (fights[i].defenseGuild == id && !attackers.Contains(fights[i].attackGuild)) attackers.Add(fights[i].attackGuild);
                    ByteBuffer b = new ByteBuffer();
                    b.WriteInt32(g.id);
                    b.WriteStringByInt16(g.name);
                    b.WriteInt16((short)attackers.Count);
                    b.WriteByte(page);
                    for (int i = page * DefenseRecordsAPage; i < Math.Min(page * DefenseRecordsAPage + DefenseRecordsAPage, attackers.Count); i++)
                    {
                        List<GuildWarFight> between = fights.FindAll(f => f.attackGuild == attackers[i] && f.defenseGuild == id);
                        int won = between.FindAll(f => f.win).Count;
                        GuildRecord a;
                        GuildModule.Guilds.TryGetValue(attackers[i], out a);
                        b.WriteStringByInt16(DateTimeOffset.FromUnixTimeSeconds(between[between.Count - 1].time).ToString("yyyy-MM-dd HH:mm"));
                        b.WriteInt32(attackers[i]);
                        b.WriteStringByInt16(a != null ? a.name : string.Empty);
                        b.WriteByte((byte)(won * 2 > between.Count ? 1 : 0));
                    }
                    s.Send(6322, b);
                }
            });
            // 6323 (attacking guild, defending guild, page) → 6324 both ids, the defender's name, count, page, per defending player attacked: id, name, position, combat, fights, who sank the fleet
            LogicServer.On(6323, (s, r) =>
            {
                int attackId, defenseId;
                byte page;
                r.ReadInt32(out attackId);
                r.ReadInt32(out defenseId);
                r.ReadByte(out page);
                GuildRecord g;
                if (!GuildModule.Guilds.TryGetValue(defenseId, out g)) { s.Tip(2); return; }
                lock (gate)
                {
                    List<uint> defenders = new List<uint>();
                    foreach (GuildWarFight f in fights) if (f.attackGuild == attackId && f.defenseGuild == defenseId && !defenders.Contains(f.defender)) defenders.Add(f.defender);
                    ByteBuffer b = new ByteBuffer();
                    b.WriteInt32(attackId);
                    b.WriteInt32(defenseId);
                    b.WriteStringByInt16(g.name);
                    b.WriteInt16((short)defenders.Count);
                    b.WriteByte(page);
                    for (int i = page * DefenseRecordsAPage; i < Math.Min(page * DefenseRecordsAPage + DefenseRecordsAPage, defenders.Count); i++)
                    {
                        PlayerState d = World.Players[defenders[i]];
                        List<GuildWarFight> against = fights.FindAll(f => f.attackGuild == attackId && f.defenseGuild == defenseId && f.defender == d.id);
                        GuildWarFight sank = against.Find(f => f.win);
                        byte pos;
                        b.WriteInt32((int)d.id);
                        b.WriteStringByInt16(d.name);
                        b.WriteByte(g.members.TryGetValue(d.id, out pos) ? pos : (byte)0);
                        b.WriteInt32(Combat(d));
                        b.WriteInt16((short)against.Count);
                        b.WriteStringByInt16(sank != null ? World.Players[sank.attacker].name : string.Empty);
                    }
                    s.Send(6324, b);
                }
            });
            // 6325 (attacking guild, defending guild, defending player) → 6326 the defender's id and name, per fight against it: the attacker's win, the defender's ships (id, combat, hp, hp before and after per 10000), the attacker's name and ships
            LogicServer.On(6325, (s, r) =>
            {
                int attackId, defenseId, playerId;
                r.ReadInt32(out attackId);
                r.ReadInt32(out defenseId);
                r.ReadInt32(out playerId);
                PlayerState d;
                if (!World.Players.TryGetValue((uint)playerId, out d)) { s.Tip(2); return; }
                lock (gate)
                {
                    List<GuildWarFight> against = fights.FindAll(f => f.attackGuild == attackId && f.defenseGuild == defenseId && f.defender == d.id);
                    ByteBuffer b = new ByteBuffer();
                    b.WriteInt32((int)d.id);
                    b.WriteStringByInt16(d.name);
                    b.WriteInt16((short)against.Count);
                    foreach (GuildWarFight f in against)
                    {
                        b.WriteByte((byte)(f.win ? 1 : 0));
                        WriteFleet(b, f.defenseBefore, f.defenseAfter);
                        b.WriteStringByInt16(World.Players[f.attacker].name);
                        WriteFleet(b, f.attackBefore, f.attackAfter);
                    }
                    s.Send(6326, b);
                }
            });
            // 6327 (page) → 6328 count, page, per player of the page (most damage first): guild, id, name, level, icon, president, damage; my place (-1 none) and damage
            LogicServer.On(6327, (s, r) =>
            {
                short page;
                r.ReadInt16(out page);
                lock (gate)
                {
                    List<PlayerState> all = new List<PlayerState>();
                    foreach (PlayerState p in World.Players.Values) if (p.warDamage > 0 && GuildModule.MyGuild(p) != null) all.Add(p);
                    all.Sort((x, y) => x.warDamage != y.warDamage ? y.warDamage.CompareTo(x.warDamage) : x.id.CompareTo(y.id));
                    ByteBuffer b = new ByteBuffer();
                    b.WriteInt16((short)all.Count);
                    b.WriteInt16(page);
                    for (int i = page * RanksAPage; i < Math.Min(page * RanksAPage + RanksAPage, all.Count); i++)
                    {
                        PlayerState p = all[i];
                        GuildRecord g = GuildModule.MyGuild(p);
                        b.WriteStringByInt16(g.name);
                        b.WriteInt32((int)p.id);
                        b.WriteStringByInt16(p.name);
                        b.WriteByte(p.level);
                        b.WriteByte(p.iconId);
                        b.WriteByte((byte)(g.members[p.id] == 3 ? 1 : 0));
                        b.WriteInt32(p.warDamage);
                    }
                    b.WriteInt32(all.IndexOf(s.player));
                    b.WriteInt32(s.player.warDamage);
                    s.Send(6328, b);
                }
            });
            // 6329 (page) → 6330 count, page, per guild of the page (best score first): id, name, level, score; my guild's place and score
            LogicServer.On(6329, (s, r) =>
            {
                short page;
                r.ReadInt16(out page);
                GuildRecord mine = GuildModule.MyGuild(s.player);
                if (mine == null) { s.Tip(1623); return; }
                lock (gate)
                {
                    List<GuildRecord> all = Ranked();
                    ByteBuffer b = new ByteBuffer();
                    b.WriteInt16((short)all.Count);
                    b.WriteInt16(page);
                    for (int i = page * RanksAPage; i < Math.Min(page * RanksAPage + RanksAPage, all.Count); i++)
                    {
                        b.WriteInt32(all[i].id);
                        b.WriteStringByInt16(all[i].name);
                        b.WriteByte(all[i].level);
                        b.WriteInt32(Score(all[i].id));
                    }
                    b.WriteInt32(all.IndexOf(mine));
                    b.WriteInt32(Score(mine.id));
                    s.Send(6330, b);
                }
            });
        }

        /// <summary>The guilds in the war (Data/GuildWarCondition 0: level and members), best score first, then by age.</summary>
        static List<GuildRecord> Ranked()
        {
            Dictionary<string, string> limit = Tables.Find("GuildWarCondition", "id", "0");
            List<GuildRecord> all = new List<GuildRecord>();
            foreach (GuildRecord g in GuildModule.Guilds.Values)
                if (g.level >= Tables.Int(limit, "level") && g.members.Count >= Tables.Int(limit, "playerCount")) all.Add(g);
            all.Sort((x, y) => Score(x.id) != Score(y.id) ? Score(y.id).CompareTo(Score(x.id)) : x.id.CompareTo(y.id));
            return all;
        }

        static int Score(int guild) { int v; return scores.TryGetValue(guild, out v) ? v : 0; }

        static Dictionary<int, byte> Order(int guild)
        {
            Dictionary<int, byte> o;
            if (!orders.TryGetValue(guild, out o)) orders[guild] = o = new Dictionary<int, byte>();
            return o;
        }

        static PlayerState President(GuildRecord g)
        {
            foreach (KeyValuePair<uint, byte> m in g.members) if (m.Value == 3) return World.Players[m.Key];
            return World.Players[new List<uint>(g.members.Keys)[0]];
        }

        /// <summary>A player's combat: the allCombat of its ships (Data/warship).</summary>
        static int Combat(PlayerState p)
        {
            int c = 0;
            foreach (Ship ship in p.ships) c += Tables.Int(Tables.Find("warship", "id", ship.id.ToString()), "allCombat");
            return c;
        }

        static int GuildCombat(GuildRecord g)
        {
            int c = 0;
            foreach (uint m in g.members.Keys) c += Combat(World.Players[m]);
            return c;
        }

        /// <summary>Someone of the guild is under attack.</summary>
        static bool Fighting(GuildRecord g)
        {
            foreach (PlayerState p in World.Players.Values) if (p.warTarget != 0 && g.members.ContainsKey(p.warTarget)) return true;
            return false;
        }

        static bool IsFought(PlayerState d)
        {
            foreach (PlayerState p in World.Players.Values) if (p.warTarget == d.id) return true;
            return false;
        }

        /// <summary>The war fleet: the one set (6315), else the main fleet's ships, else the first five ships.</summary>
        static List<ushort> Team(PlayerState p)
        {
            List<ushort> team = new List<ushort>();
            if (p.warTeam != null) team.AddRange(p.warTeam);
            else
            {
                ushort[] main;
                if (p.teams.TryGetValue(1, out main)) foreach (ushort id in main) if (id != 0) team.Add(id);
                if (team.Count == 0) foreach (Ship ship in p.ships) if (team.Count < 5) team.Add(ship.id);
            }
            team.RemoveAll(id => p.GetShip(id) == null);
            return team;
        }

        static int Hp(PlayerState p, ushort ship) { int hp; return p.warHp.TryGetValue(ship, out hp) ? hp : Full; }

        /// <summary>The fleet's hp per 10000: the mean of its ships'.</summary>
        static int TeamHp(PlayerState p)
        {
            List<ushort> team = Team(p);
            if (team.Count == 0) return 0;
            int sum = 0;
            foreach (ushort ship in team) sum += Hp(p, ship);
            return sum / team.Count;
        }

        static void WriteHps(ByteBuffer b, PlayerState p)
        {
            List<ushort> team = Team(p);
            b.WriteByte((byte)team.Count);
            foreach (ushort ship in team) { b.WriteInt16((short)ship); b.WriteInt32(Hp(p, ship)); }
        }

        /// <summary>Reads count, per ship id and hp; keeps the hp (0-10000) of the player's fleet's ships.</summary>
        static void ReadHps(ByteBuffer r, PlayerState p)
        {
            byte n;
            r.ReadByte(out n);
            List<ushort> team = Team(p);
            for (int i = 0; i < n; i++)
            {
                short id;
                int hp;
                r.ReadInt16(out id);
                r.ReadInt32(out hp);
                if (team.Contains((ushort)id)) p.warHp[(ushort)id] = Math.Max(0, Math.Min(Full, hp));
            }
        }

        /// <summary>A fleet in a record: count, per ship id, combat, hp (Data/warship), hp before and after (per 10000).</summary>
        static void WriteFleet(ByteBuffer b, List<KeyValuePair<ushort, int>> before, List<KeyValuePair<ushort, int>> after)
        {
            b.WriteByte((byte)before.Count);
            for (int i = 0; i < before.Count; i++)
            {
                Dictionary<string, string> row = Tables.Find("warship", "id", before[i].Key.ToString());
                b.WriteInt16((short)before[i].Key);
                b.WriteInt32(Tables.Int(row, "allCombat"));
                b.WriteInt32(Tables.Int(row, "hp"));
                b.WriteInt32(before[i].Value);
                b.WriteInt32(i < after.Count ? after[i].Value : before[i].Value);
            }
        }

        /// <summary>The repair of a ship for the hp it lost: its Data/warship repairNeedCurrencyTypeIds/Nums, or repairAtOnceNeedDiamond diamonds, for the whole hull, in part; none when whole.</summary>
        static List<KeyValuePair<byte, int>> Cost(PlayerState p, ushort ship, bool byDiamonds)
        {
            List<KeyValuePair<byte, int>> cost = new List<KeyValuePair<byte, int>>();
            int lost = Full - Hp(p, ship);
            if (lost <= 0) return cost;
            Dictionary<string, string> row = Tables.Find("warship", "id", ship.ToString());
            if (byDiamonds)
            {
                cost.Add(new KeyValuePair<byte, int>(1, (int)Math.Ceiling(Tables.Int(row, "repairAtOnceNeedDiamond") * lost / (double)Full)));
                return cost;
            }
            string[] types = row["repairNeedCurrencyTypeIds"].Split('$'), nums = row["repairNeedCurrencyNums"].Split('$');
            for (int i = 0; i < types.Length && i < nums.Length; i++)
                cost.Add(new KeyValuePair<byte, int>(byte.Parse(types[i]), (int)Math.Ceiling(int.Parse(nums[i]) * lost / (double)Full)));
            return cost;
        }

        /// <summary>The player that the requester may attack: of another guild of the war, with a fleet afloat and not attacked now; else a tip (2) and null.</summary>
        static PlayerState Rival(Session s, int guild, int playerId)
        {
            GuildRecord mine = GuildModule.MyGuild(s.player), g;
            PlayerState e;
            if (mine == null) { s.Tip(1623); return null; }
            if (guild == mine.id || !GuildModule.Guilds.TryGetValue(guild, out g) || !g.members.ContainsKey((uint)playerId)
                || !World.Players.TryGetValue((uint)playerId, out e) || TeamHp(e) <= 0 || IsFought(e) && s.player.warTarget != e.id) { s.Tip(2); return null; }
            return e;
        }
    }
}
