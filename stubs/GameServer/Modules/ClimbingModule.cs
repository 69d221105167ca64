// Stands in for the game's logic server: the climbing tower (ClimbingAction 5501-5524), an allied (1) and an axis (2) tower climbed floor by floor against Data/enemyShip ships.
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
        /// <summary>The ships (Data/warship ids) climbing it; null until first asked: the fleet's ships of the tower's camp.</summary>
        public List<ushort> ships;
    }

    public partial class PlayerState
    {
        public Tower[] towers = { new Tower(), new Tower() };
    }

    public static class ClimbingModule
    {
        const int TopFloor = 80;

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
                    b.WriteByte(0);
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
                ushort code = tw.cleared >= TopFloor ? (ushort)32004 : tw.ships.Count == 0 ? (ushort)31003 : tw.surplus == 0 ? (ushort)24003 : (ushort)0;
                if (code != 0)
                {
                    s.Tip(code);
                    return;
                }
                tw.fightGroup = g;
                ByteBuffer b = new ByteBuffer();
                b.WriteByte(g);
                foreach (Dictionary<string, string> e in Enemies(tw.cleared + 1, g)) b.WriteUInt16((ushort)Tables.Int(e, "id"));
                s.Send(5510, b);
            });
            // 5511 the fight ended (tower, won, stars, skipped) → 5512 won, stars, top reached, no bonuses nor stage rewards, this fight's rewards; a lost fight sinks the climbing ships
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
                tw.surplus--;
                stars = win == 1 ? Math.Min(Math.Max(stars, (byte)1), (byte)3) : (byte)0;
                int[] rewards = new int[0];
                if (win == 1)
                {
                    tw.cleared++;
                    tw.gotStar += stars;
                    tw.stars += stars;
                    rewards = new[] { 1, 2, 500 * tw.cleared * stars, 3, 2114 - g, 1 };
                    ActivityModule.Give(s, rewards);
                }
                else tw.ships.Clear();
                ByteBuffer b = new ByteBuffer();
                b.WriteByte(win);
                b.WriteByte(stars);
                b.WriteByte((byte)(tw.cleared >= TopFloor ? 1 : 0));
                b.WriteByte(0);
                b.WriteByte(0);
                b.WriteByte((byte)(rewards.Length / 3));
                for (int i = 0; i < rewards.Length; i += 3)
                {
                    b.WriteByte((byte)rewards[i]);
                    b.WriteUInt16((ushort)rewards[i + 1]);
                    b.WriteInt32(rewards[i + 2]);
                }
                s.Send(5512, b);
            });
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

        /// <summary>5506/5508: count, ids; no helping champion ship (id, helps, fight power).</summary>
        static ByteBuffer Ships(Tower tw)
        {
            ByteBuffer b = new ByteBuffer();
            b.WriteByte((byte)tw.ships.Count);
            foreach (ushort id in tw.ships) b.WriteUInt16(id);
            b.WriteUInt16(0);
            b.WriteByte(0);
            b.WriteInt32(0);
            return b;
        }

        /// <summary>5502: per tower its type, open, attempts left, floors cleared, stars got and to spend, champion (the player with most floors) name and icon, helped, top reached, 5 bonuses; then no bonuses to choose nor stage rewards.</summary>
        static ByteBuffer Data(PlayerState p)
        {
            ByteBuffer b = new ByteBuffer();
            for (byte t = 1; t <= 2; t++)
            {
                Tower tw = Get(p, t);
                PlayerState champion = null;
                foreach (PlayerState o in World.Players.Values)
                    if (o.towers[t - 1].cleared > 0 && (champion == null || o.towers[t - 1].cleared > champion.towers[t - 1].cleared)) champion = o;
                b.WriteByte(t);
                b.WriteByte(1);
                b.WriteByte(tw.surplus);
                b.WriteInt16(tw.cleared);
                b.WriteInt32(tw.gotStar);
                b.WriteInt32(tw.stars);
                b.WriteStringByInt16(champion == null ? string.Empty : champion.name);
                b.WriteByte(champion == null ? (byte)0 : champion.iconId);
                b.WriteByte(0);
                b.WriteByte((byte)(tw.cleared >= TopFloor ? 1 : 0));
                for (int i = 0; i < 5; i++) b.WriteInt32(0);
            }
            b.WriteByte(0);
            b.WriteByte(0);
            return b;
        }
    }
}
