// Stands in for the game's logic server: the cross-server war (CrossServerWarAction 8001-8025): one ranking of every server's fighters (the players, joining at the end when they first look, and rivals of other servers made from Data/warship and Data/nickname), the enemies ranked above, fights that swap ranks, buffs given to a fighter for diamonds, and the war's chat; `--cross-war-closed` keeps the battlefield locked (its opening an hour away), so that a fight is refused with the code's tip 16025; a player under FightLevel views the war (field state 3): not ranked, sees the rank and the chat, gives buffs.
using System;
using System.Collections.Generic;
using Util;

namespace GameServer
{
    /// <summary>A fighter of the cross-server war: a player (player set) or a rival of another server.</summary>
    public class CrossWarEntry
    {
        public string id, name, server;
        public byte icon, level;
        public ushort[] ships;
        public int buffs;
        public PlayerState player;
        public string FullName { get { return (player != null ? player.name : name) + "@" + server; } }
    }

    public partial class PlayerState
    {
        /// <summary>Cross-server war: buffs given, enemy refreshes, the enemy being fought ("" none), rank before the last fight (-1 none).</summary>
        public byte cswBuffsGiven;
        public int cswRefreshes;
        public string cswRival = string.Empty;
        public short cswLastRank = -1;
    }

    public static class CrossServerWarModule
    {
        public const ushort OnceAtk = 500, OnceHp = 500, MaxImprove = 5000, BuffCost = 20, Locked = 16025;
        public const byte MaxBuffs = 3, ChatCost = 0, Enemies = 3;
        public const int OpensIn = 3600, WarLasts = 7200, FightLevel = 20;
        /// <summary>Whether the battlefield is locked (`--cross-war-closed`).</summary>
        public static bool Closed;
        static readonly List<CrossWarEntry> ranking = new List<CrossWarEntry>();
        /// <summary>The war's chat: each line's type (CrossServerWarChatType) and its strings, rank.</summary>
        static readonly List<object[]> chat = new List<object[]>();
        static readonly int started = World.Now;

        public static void Register()
        {
            Closed = Array.IndexOf(Environment.GetCommandLineArgs(), "--cross-war-closed") >= 0;
            // 8025 → 8026 the war is open to the player (1): its level reached Data/constructionOpen 27's
            LogicServer.On(8025, (s, r) =>
            {
                ByteBuffer b = new ByteBuffer();
                b.WriteByte((byte)(s.player.level >= Tables.Int(Tables.Find("constructionOpen", "id", "27"), "lv") ? 1 : 0));
                s.Send(8026, b);
            });
            // 8001 → 8002 war state (2 fighting, 0 closed), last rank (-1 none), field state (1 fighting, 0 locked, 3 viewing), seconds to the opening, buff sizes, the ranking's first three (sign, id, name@server)
            LogicServer.On(8001, (s, r) =>
            {
                List<CrossWarEntry> ranks = Ranking(s.player);
                ByteBuffer b = new ByteBuffer();
                b.WriteByte((byte)(Closed ? 0 : 2));
                b.WriteInt16(s.player.cswLastRank);
                b.WriteByte((byte)(Closed ? 0 : Views(s.player) ? 3 : 1));
                b.WriteInt32(Closed ? OpensIn : 0);
                b.WriteUInt16(OnceAtk);
                b.WriteUInt16(OnceHp);
                b.WriteUInt16(MaxImprove);
                b.WriteByte(3);
                for (int i = 0; i < 3; i++)
                {
                    b.WriteByte((byte)(i < ranks.Count ? 1 : 0));
                    if (i >= ranks.Count) continue;
                    int id;
                    int.TryParse(ranks[i].id, out id);
                    b.WriteInt32(id);
                    b.WriteStringByInt16(ranks[i].FullName);
                }
                s.Send(8002, b);
            });
            // 8003 → 8004 the viewer's data: buffs given, most buffs, a buff's diamonds, a chat line's diamonds
            LogicServer.On(8003, (s, r) => s.Send(8004, Viewer(s.player)));
            // 8005 → 8006 my rank (from 0), the war's end (seconds), my buffs (8018), the viewer's data (8004)
            LogicServer.On(8005, (s, r) =>
            {
                ByteBuffer b = new ByteBuffer();
                b.WriteUInt16((ushort)(Rank(s.player) - 1));
                b.WriteInt32(Math.Max(0, started + WarLasts - World.Now));
                Buffs(b, Me(s.player));
                Viewer(s.player, b);
                s.Send(8006, b);
            });
            // 8017 → 8018 my buffs
            LogicServer.On(8017, (s, r) => { ByteBuffer b = new ByteBuffer(); Buffs(b, Me(s.player)); s.Send(8018, b); });
            // 8007 (target id) → 8008 target, buffs given, reward (count, type, id, amount); a chat line; no buffs left 16026, too few diamonds 3, locked 16025
            LogicServer.On(8007, (s, r) =>
            {
                string target;
                r.ReadStringByInt16(out target);
                PlayerState p = s.player;
                CrossWarEntry e = Ranking(p).Find(x => x.id == target);
                if (Closed) { s.Tip(Locked); return; }
                if (e == null) { s.Tip(2); return; }
                if (p.cswBuffsGiven >= MaxBuffs) { s.Tip(16026); return; }
                if (p.diamond < BuffCost) { s.Tip(3); return; }
                p.diamond -= BuffCost;
                p.cswBuffsGiven++;
                e.buffs++;
                BuildingModule.SendCurrencies(s, 1);
                chat.Add(new object[] { (byte)3, Me(p).FullName, e.FullName });
                p.gold += 100;
                BuildingModule.SendCurrencies(s, 2);
                ByteBuffer b = new ByteBuffer();
                b.WriteStringByInt16(target);
                b.WriteByte(p.cswBuffsGiven);
                b.WriteByte(1);
                b.WriteByte(1);
                b.WriteUInt16(2);
                b.WriteInt32(100);
                s.Send(8008, b);
            });
            // 8009 → 8010 the enemies: up to three of those ranked above me (at rank 1 those below), each refresh the next ones: id, name@server, icon, level, rank (from 0), fight power
            LogicServer.On(8009, (s, r) =>
            {
                List<CrossWarEntry> ranks = Ranking(s.player);
                List<CrossWarEntry> enemies = EnemiesOf(s.player);
                s.player.cswRefreshes++;
                ByteBuffer b = new ByteBuffer();
                b.WriteByte((byte)enemies.Count);
                foreach (CrossWarEntry e in enemies)
                {
                    b.WriteStringByInt16(e.id);
                    b.WriteStringByInt16(e.FullName);
                    b.WriteByte(e.player != null ? e.player.iconId : e.icon);
                    b.WriteByte(e.player != null ? e.player.level : e.level);
                    b.WriteUInt16((ushort)ranks.IndexOf(e));
                    b.WriteInt32(Power(e));
                }
                s.Send(8010, b);
            });
            // 8011 (target id) → 8012 target, its ships (as WarshipAction.OnApplyEnemyShipData reads them), its level, its buffs' attack and hp; locked 16025
            LogicServer.On(8011, (s, r) =>
            {
                string target;
                r.ReadStringByInt16(out target);
                if (Closed) { s.Tip(Locked); return; }
                CrossWarEntry e = Ranking(s.player).Find(x => x.id == target);
                if (e == null || e.player == s.player) { s.Tip(2); return; }
                s.player.cswRival = target;
                ByteBuffer b = new ByteBuffer();
                b.WriteStringByInt16(target);
                List<Ship> ships = Ships(e);
                b.WriteByte((byte)ships.Count);
                foreach (Ship ship in ships) ArenaModule.EnemyShip(b, ship);
                b.WriteByte(e.player != null ? e.player.level : e.level);
                b.WriteUInt16(Improve(e.buffs, OnceAtk));
                b.WriteUInt16(Improve(e.buffs, OnceHp));
                s.Send(8012, b);
            });
            // 8013 (target, my ships' hp left, the enemy's, best ship, its damage) → a win (the enemy sunk, or more hp left) over a better rank swaps the two; a chat line; 8014 win, my rank (from 0)
            LogicServer.On(8013, (s, r) =>
            {
                string target;
                int selfHp, enemyHp;
                r.ReadStringByInt16(out target);
                r.ReadInt32(out selfHp);
                r.ReadInt32(out enemyHp);
                PlayerState p = s.player;
                if (target.Length == 0 || target != p.cswRival) { s.Tip(2); return; }
                p.cswRival = string.Empty;
                List<CrossWarEntry> ranks = Ranking(p);
                int me = Rank(p) - 1, them = ranks.FindIndex(x => x.id == target);
                p.cswLastRank = (short)(me + 1);
                bool win = Won(selfHp, enemyHp);
                string targetName = them >= 0 ? ranks[them].FullName : target;
                if (win && them >= 0 && them < me)
                {
                    CrossWarEntry t = ranks[them];
                    ranks[them] = ranks[me];
                    ranks[me] = t;
                    me = them;
                }
                if (win) chat.Add(new object[] { (byte)2, Me(p).FullName, targetName, me });
                ByteBuffer b = new ByteBuffer();
                b.WriteByte((byte)(win ? 1 : 0));
                b.WriteInt32(me);
                s.Send(8014, b);
            });
            // 8015 (start, length, this server only) → 8016 the number of fighters, then from start: rank (from 0), id, name@server, buffs got
            LogicServer.On(8015, (s, r) =>
            {
                int start, length;
                byte self;
                r.ReadInt32(out start);
                r.ReadInt32(out length);
                r.ReadByte(out self);
                List<CrossWarEntry> ranks = Ranking(s.player);
                string server = Server(s.player);
                List<CrossWarEntry> shown = self == 1 ? ranks.FindAll(e => e.server == server) : ranks;
                ByteBuffer b = new ByteBuffer();
                b.WriteInt32(shown.Count);
                int from = Math.Max(0, start), to = Math.Min(shown.Count, from + Math.Max(0, length));
                b.WriteInt32(to - from);
                for (int i = from; i < to; i++)
                {
                    b.WriteUInt16((ushort)ranks.IndexOf(shown[i]));
                    b.WriteStringByInt16(shown[i].id);
                    b.WriteStringByInt16(shown[i].FullName);
                    b.WriteInt32(shown[i].buffs);
                }
                s.Send(8016, b);
            });
            // 8019 (text) → a chat line of the player (no reply: the client asks for the lines after it)
            LogicServer.On(8019, (s, r) =>
            {
                string text;
                r.ReadStringByInt16(out text);
                text = text.Trim();
                if (text.Length == 0) return;
                Ranking(s.player);
                chat.Add(new object[] { (byte)1, Me(s.player).FullName, text });
            });
            // 8021 (first index, most lines) → 8022 count, then each line from that index: index, 0, type, its fields
            LogicServer.On(8021, (s, r) =>
            {
                int index, length;
                r.ReadInt32(out index);
                r.ReadInt32(out length);
                int from = Math.Max(0, index), to = Math.Min(chat.Count, from + Math.Max(0, length));
                ByteBuffer b = new ByteBuffer();
                b.WriteInt32(Math.Max(0, to - from));
                for (int i = from; i < to; i++)
                {
                    object[] line = chat[i];
                    byte type = (byte)line[0];
                    b.WriteInt32(i);
                    b.WriteInt32(0);
                    b.WriteByte(type);
                    if (type == 4) { b.WriteStringByInt16((string)line[1]); continue; }
                    b.WriteStringByInt16((string)line[1]);
                    b.WriteStringByInt16((string)line[2]);
                    if (type == 2) b.WriteInt32((int)line[3]);
                }
                s.Send(8022, b);
            });
        }

        /// <summary>A fight is won when the enemy's ships are sunk, or when more hp is left on my side.</summary>
        public static bool Won(int selfHp, int enemyHp) { return selfHp > 0 && (enemyHp <= 0 || selfHp > enemyHp); }

        /// <summary>A fighter's attack or hp raise (in 1/10000) for its buffs, at most MaxImprove.</summary>
        public static ushort Improve(int buffs, ushort once) { return (ushort)Math.Min(MaxImprove, buffs * once); }

        /// <summary>The ranking of all servers: the rivals of the data first (the strongest at rank 1), the players joining at the end when they first look.</summary>
        static List<CrossWarEntry> Ranking(PlayerState p)
        {
            if (ranking.Count == 0 || !ranking.Exists(e => e.player == null))
            {
                List<Dictionary<string, string>> ships = new List<Dictionary<string, string>>(Tables.Rows("warship")), names = Tables.Rows("nickname");
                ships.Sort((a, b) => Tables.Int(b, "allCombat").CompareTo(Tables.Int(a, "allCombat")));
                for (int i = 0; i < ships.Count; i++)
                    ranking.Add(new CrossWarEntry
                    {
                        id = "r" + (i + 1),
                        name = names.Count > 0 ? names[(names.Count - 1 - i % names.Count)]["txt"] : "Rival " + (i + 1),
                        server = "S" + (3 + i % 2),
                        icon = (byte)(i % 4 + 1),
                        level = (byte)(20 - i),
                        ships = new[] { (ushort)Tables.Int(ships[i], "id") },
                    });
            }
            if (!Views(p) && !ranking.Exists(e => e.player == p))
                ranking.Add(new CrossWarEntry { id = p.id.ToString(), server = Server(p), player = p });
            return ranking;
        }

        static CrossWarEntry Me(PlayerState p) { return Ranking(p).Find(e => e.player == p) ?? new CrossWarEntry { server = Server(p), player = p }; }

        /// <summary>A player under FightLevel who has not joined the ranking only views the war.</summary>
        public static bool Views(PlayerState p) { return p.level < FightLevel && !ranking.Exists(e => e.player == p); }

        static int Rank(PlayerState p) { return Ranking(p).FindIndex(e => e.player == p) + 1; }

        static string Server(PlayerState p) { return "S" + p.logicId; }

        /// <summary>Up to three enemies ranked above me (at rank 1 those below); each refresh starts one further up.</summary>
        static List<CrossWarEntry> EnemiesOf(PlayerState p)
        {
            List<CrossWarEntry> ranks = Ranking(p), above = new List<CrossWarEntry>();
            int me = Rank(p) - 1;
            for (int i = 0; i < ranks.Count; i++) if (i != me && (me == 0 ? i > me : i < me)) above.Add(ranks[i]);
            if (me > 0) above.Reverse();
            List<CrossWarEntry> list = new List<CrossWarEntry>();
            for (int i = 0; i < Math.Min(Enemies, above.Count); i++) list.Add(above[(p.cswRefreshes + i) % above.Count]);
            return list;
        }

        static List<Ship> Ships(CrossWarEntry e)
        {
            List<Ship> ships = new List<Ship>();
            if (e.player != null)
            {
                ushort[] team;
                if (e.player.teams.TryGetValue(1, out team))
                    foreach (ushort id in team) if (id != 0 && e.player.GetShip(id) != null) ships.Add(e.player.GetShip(id));
                return ships;
            }
            foreach (ushort id in e.ships) { Dictionary<string, string> row = Tables.Find("warship", "id", id.ToString()); if (row != null) ships.Add(ShipModule.NewShip(row)); }
            return ships;
        }

        static int Power(CrossWarEntry e)
        {
            int power = 0;
            foreach (Ship ship in Ships(e)) power += Tables.Int(Tables.Find("warship", "id", ship.id.ToString()), "allCombat");
            return power;
        }

        static void Buffs(ByteBuffer b, CrossWarEntry e)
        {
            b.WriteInt32(e.buffs);
            b.WriteUInt16(Improve(e.buffs, OnceAtk));
            b.WriteUInt16(Improve(e.buffs, OnceHp));
        }

        static ByteBuffer Viewer(PlayerState p, ByteBuffer b = null)
        {
            b = b ?? new ByteBuffer();
            b.WriteByte(p.cswBuffsGiven);
            b.WriteByte(MaxBuffs);
            b.WriteUInt16(BuffCost);
            b.WriteByte(ChatCost);
            return b;
        }
    }
}
