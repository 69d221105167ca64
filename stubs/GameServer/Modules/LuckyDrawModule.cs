// Stands in for the game's logic server: the lucky draw (LuckyDrawAction 9711-9722: info, prize pool, a draw of 1/10/50 for diamonds or a free one, an exchange for credit)
// and the lucky treasure (LuckyTreasureAction 9191-9200: a category's treasures, a pay for tickets, the past stages' winners, the player's ticket numbers).
using System;
using System.Collections.Generic;
using Util;

namespace GameServer
{
    public partial class PlayerState
    {
        /// <summary>The lucky draw's credit and free draws taken.</summary>
        public int drawCredit, drawFreeTaken;
        /// <summary>The lucky treasure's tickets the player holds (stage id → count).</summary>
        public Dictionary<int, int> treasureTickets = new Dictionary<int, int>();
    }

    public static class LuckyDrawModule
    {
        public static bool DrawOpen = true;

        /// <summary>The draw's prize pool (type, id, count each), drawn in turn from the player's draws so far.</summary>
        static readonly int[][] pool = { new[] { 3, 2002, 1 }, new[] { 1, 2, 1000 }, new[] { 3, 2001, 2 }, new[] { 1, 1, 20 } };
        /// <summary>The exchanges: credit cost, reward (type, id, count).</summary>
        static readonly int[][] exchanges = { new[] { 30, 3, 2001, 1 }, new[] { 100, 3, 2002, 5 } };
        const int OneCost = 50, TenCost = 450, FiftyCost = 2000, Free = 1, CreditADraw = 10;

        /// <summary>The lucky treasure's categories (LuckyTreasureType) and their stage; each category's treasures: category, stage id, item type, item id, count, tickets a stage, price (diamonds a ticket), the stage's number.</summary>
        static readonly int[] categories = { 3 };
        static readonly int[][] treasures = { new[] { 3, 7, 3, 2002, 10, 20, 5, 3 }, new[] { 3, 8, 3, 2001, 5, 10, 10, 2 } };
        /// <summary>Tickets bought by the other players of a stage.</summary>
        const int OthersTickets = 4;

        public static void Register()
        {
            LogicServer.On(LuckyDrawAction.APPLY_RED_POINT, (s, r) => s.Send(LuckyDrawAction.ON_RED_POINT, LimitActivityModule.Flag(DrawOpen && s.player.drawFreeTaken < Free)));
            LogicServer.On(LuckyDrawAction.APPLY_STATUS, (s, r) => s.Send(LuckyDrawAction.ON_STATUS, LimitActivityModule.Flag(DrawOpen)));
            // 9712: title, picture, credit, the 1/10/50 draws' diamonds, free draws left, the exchanges (reward, credit)
            LogicServer.On(LuckyDrawAction.APPLY_INFO, (s, r) =>
            {
                ByteBuffer b = new ByteBuffer();
                b.WriteStringByInt16("Lucky draw");
                b.WriteStringByInt16(string.Empty);
                b.WriteInt32(s.player.drawCredit);
                b.WriteInt32(OneCost);
                b.WriteInt32(TenCost);
                b.WriteInt32(FiftyCost);
                b.WriteByte((byte)(Free - s.player.drawFreeTaken));
                b.WriteByte((byte)exchanges.Length);
                foreach (int[] e in exchanges)
                {
                    WriteReward(b, e, 1);
                    b.WriteInt32(e[0]);
                }
                s.Send(LuckyDrawAction.ON_INFO, b);
            });
            LogicServer.On(LuckyDrawAction.APPLY_LIST, (s, r) =>
            {
                ByteBuffer b = new ByteBuffer();
                b.WriteByte((byte)pool.Length);
                foreach (int[] e in pool) WriteReward(b, e, 0);
                s.Send(LuckyDrawAction.ON_LIST, b);
            });
            // 9715 times (1/10/50): a free draw when one is left and times is 1, else its diamonds (tip 3 when too few); each draw gives the next prize and 10 credit;
            // 9716 credit, free draws left, the prizes
            LogicServer.On(LuckyDrawAction.APPLY_DRAW, (s, r) =>
            {
                byte times;
                r.ReadByte(out times);
                PlayerState p = s.player;
                int cost = times == 1 ? OneCost : times == 10 ? TenCost : times == 50 ? FiftyCost : -1;
                if (!DrawOpen || cost < 0) { s.Tip(2); return; }
                if (times == 1 && p.drawFreeTaken < Free) { p.drawFreeTaken++; cost = 0; }
                if (p.diamond < cost) { s.Tip(3); return; }
                if (cost > 0)
                {
                    p.diamond -= cost;
                    BuildingModule.SendCurrencies(s, 1);
                }
                int first = p.drawCredit / CreditADraw;
                List<int> got = new List<int>();
                for (int i = 0; i < times; i++) got.AddRange(pool[(first + i) % pool.Length]);
                p.drawCredit += times * CreditADraw;
                ActivityModule.Give(s, got.ToArray());
                ByteBuffer b = new ByteBuffer();
                b.WriteInt32(p.drawCredit);
                b.WriteByte((byte)(Free - p.drawFreeTaken));
                b.WriteByte(times);
                for (int i = 0; i < times; i++) WriteReward(b, pool[(first + i) % pool.Length], 0);
                s.Send(LuckyDrawAction.ON_DRAW, b);
            });
            // 9717 credit cost (names the exchange): too little credit tip 5; else the credit taken, the reward given, 9718 credit and the reward
            LogicServer.On(LuckyDrawAction.APPLY_EXCHANGE, (s, r) =>
            {
                int cost;
                r.ReadInt32(out cost);
                int[] e = Array.Find(exchanges, x => x[0] == cost);
                if (e == null) { s.Tip(2); return; }
                if (s.player.drawCredit < cost) { s.Tip(5); return; }
                s.player.drawCredit -= cost;
                ActivityModule.Give(s, e[1..]);
                ByteBuffer b = new ByteBuffer();
                b.WriteInt32(s.player.drawCredit);
                WriteReward(b, e, 1);
                s.Send(LuckyDrawAction.ON_EXCHANGE, b);
            });

            // 9198: the treasure categories running, per category its type and stage
            LogicServer.On(9197, (s, r) =>
            {
                ByteBuffer b = new ByteBuffer();
                b.WriteByte((byte)categories.Length);
                foreach (int c in categories)
                {
                    b.WriteByte((byte)c);
                    b.WriteInt32(1);
                }
                s.Send(9198, b);
            });
            // 9191 category → 9192 its treasures: stage id, key, item type, id, count, the stages' tickets (a stage's times the stages), tickets sold, the player's, winning number, winner id and name, stages, price
            LogicServer.On(9191, (s, r) =>
            {
                byte type;
                r.ReadByte(out type);
                ByteBuffer b = new ByteBuffer();
                int[][] list = Array.FindAll(treasures, t => t[0] == type);
                b.WriteInt32(list.Length);
                foreach (int[] t in list)
                {
                    int mine = Tickets(s.player, t[1]);
                    b.WriteInt32(t[1]);
                    b.WriteStringByInt16(Key(t));
                    b.WriteByte((byte)t[2]);
                    b.WriteInt32(t[3]);
                    b.WriteInt32(t[4]);
                    b.WriteInt32(t[5] * t[7]);
                    b.WriteInt32(OthersTickets + mine);
                    b.WriteInt32(mine);
                    b.WriteStringByInt16(string.Empty);
                    b.WriteInt32(0);
                    b.WriteStringByInt16(string.Empty);
                    b.WriteInt32(t[7]);
                    b.WriteInt16((short)t[6]);
                }
                s.Send(9192, b);
            });
            // 9193 key, count, stage id: tickets past those left tip 7002, too few diamonds tip 3; else the price taken (445), the tickets the player's, 9194
            LogicServer.On(9193, (s, r) =>
            {
                string key;
                int count, id;
                r.ReadStringByInt16(out key);
                r.ReadInt32(out count);
                r.ReadInt32(out id);
                PlayerState p = s.player;
                int[] t = Array.Find(treasures, x => x[1] == id && Key(x) == key);
                if (t == null || count <= 0) { s.Tip(2); return; }
                if (OthersTickets + Tickets(p, id) + count > t[5]) { s.Tip(7002); return; }
                if (p.diamond < count * t[6]) { s.Tip(3); return; }
                p.diamond -= count * t[6];
                BuildingModule.SendCurrencies(s, 1);
                p.treasureTickets[id] = Tickets(p, id) + count;
                s.Send(9194, new ByteBuffer());
            });
            // 9195 stage id, item id → 9196 the stages before this one (number, winner, winning number), newest first
            LogicServer.On(9195, (s, r) =>
            {
                int id, item;
                r.ReadInt32(out id);
                r.ReadInt32(out item);
                ByteBuffer b = new ByteBuffer();
                int[] t = Array.Find(treasures, x => x[1] == id);
                int past = t == null ? 0 : t[7] - 1;
                b.WriteInt32(past);
                for (int i = past; i >= 1; i--)
                {
                    b.WriteInt32(i);
                    b.WriteStringByInt16("Captain" + (item % 100 + i));
                    b.WriteStringByInt16((10000001 + (item + i) % OthersTickets).ToString());
                }
                s.Send(9196, b);
            });
            // 9199 stage id, key, player, page size, page → 9200 the player's tickets' count, page size, page, then that page's numbers
            LogicServer.On(9199, (s, r) =>
            {
                int id, player;
                string key;
                byte size, page;
                r.ReadInt32(out id);
                r.ReadStringByInt16(out key);
                r.ReadInt32(out player);
                r.ReadByte(out size);
                r.ReadByte(out page);
                int mine = Tickets(s.player, id);
                if (size == 0) size = 10;
                int from = Math.Max(0, page - 1) * size, n = Math.Max(0, Math.Min(size, mine - from));
                ByteBuffer b = new ByteBuffer();
                b.WriteInt32(mine);
                b.WriteByte(size);
                b.WriteByte(page);
                b.WriteByte((byte)n);
                for (int i = 0; i < n; i++) b.WriteStringByInt16((10000001 + OthersTickets + from + i).ToString());
                s.Send(9200, b);
            });
        }

        static string Key(int[] t) => "T" + t[1];

        static int Tickets(PlayerState p, int id) => p.treasureTickets.TryGetValue(id, out int n) ? n : 0;

        /// <summary>A reward (type byte, id ushort, count int) from e[at..].</summary>
        static void WriteReward(ByteBuffer b, int[] e, int at)
        {
            b.WriteByte((byte)e[at]);
            b.WriteUInt16((ushort)e[at + 1]);
            b.WriteInt32(e[at + 2]);
        }
    }
}
