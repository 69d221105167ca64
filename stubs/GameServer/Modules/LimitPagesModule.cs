// Stands in for the game's logic server: the pages of the limited activities (LimitActivityAction): the limited shop 6601/6603, the tiro diamonds 6701/6703,
// the purchase lottery 6801/6803, the VIP day and week gifts 6805-6811, the discount 6813, the score shop 6815/6817, the recharge rebate 6819,
// the limited buy 6821/6823 and the spring festival exchange 6901/6903. They run for a player from level 10 (Pages), listed by LimitActivityModule's 6102.
using System;
using System.Collections.Generic;
using Util;

namespace GameServer
{
    public partial class PlayerState
    {
        /// <summary>The limited shop's and the score shop's goods bought (goods id → count).</summary>
        public Dictionary<ushort, int> limitShopBought = new Dictionary<ushort, int>(), scoreShopBought = new Dictionary<ushort, int>();
        /// <summary>The tiro diamonds taken.</summary>
        public int tiroTaken;
        /// <summary>The day the score shop's login score was given.</summary>
        public DateTime scoreLoginDay;
        /// <summary>The VIP day and week gifts bought (VIP level; the week's as 100 + level).</summary>
        public HashSet<int> vipDateGiftBought = new HashSet<int>();
        /// <summary>The spring festival rows exchanged (row id → count).</summary>
        public Dictionary<int, int> springExchanged = new Dictionary<int, int>();
        /// <summary>The purchase lottery's draws taken (tier money → count).</summary>
        public Dictionary<int, int> lotteryDrawn = new Dictionary<int, int>();
    }

    public static class LimitPagesModule
    {
        /// <summary>The level from which the pages run.</summary>
        public const int Level = 10;

        /// <summary>The activity types whose page runs (ActivityType): limited shop 33, purchase lottery 32, energy halved 34, VIP day 38, VIP week 39, score shop 40, recharge rebate 41, spring festival 42, tiro 22,
        /// the limited captain 19 and ship 29 (their pages are CaptainExerciseModule's 9751/9753), the limited buy 71 (6821).</summary>
        public static readonly byte[] Pages = { 33, 32, 34, 38, 39, 40, 41, 42, 22, 19, 29, 71 };

        /// <summary>The limited shop: goods id (an item, type 3), count, original price, price (diamonds), limit.</summary>
        static readonly int[][] shop = { new[] { 2002, 2, 100, 60, 2 }, new[] { 2001, 5, 800, 400, 1 } };
        /// <summary>The score shop: item id, count, original score, score, limit.</summary>
        static readonly int[][] scoreShop = { new[] { 2002, 1, 30, 20, 3 }, new[] { 2001, 2, 60, 50, 1 } };
        /// <summary>The VIP gifts: VIP level, original price, price (diamonds), reward item id, count; the week's cost three times the day's.</summary>
        static readonly int[][] vipGifts = { new[] { 0, 100, 50, 2002, 1 }, new[] { 1, 300, 150, 2001, 3 } };
        /// <summary>The purchase lottery: money recharged for a draw, then the prizes (type, id, count).</summary>
        static readonly int[][] lottery = { new[] { 60, 1, 1, 100, 3, 2002, 2 }, new[] { 300, 1, 1, 600, 3, 2001, 5 } };
        /// <summary>The limited buys: id, value, recharge type (Data/recharge), limit, reward item id, count; their names in buyNames.</summary>
        static readonly int[][] buys = { new[] { 1, 3, 1, 1, 2002, 5 }, new[] { 2, 2, 2, 2, 2001, 3 } };
        static readonly string[] buyNames = { "Starter pack", "Captain pack" };
        /// <summary>The spring festival rows: row id, the items asked (id, count), then the reward (item id, count) and the times it can be exchanged.</summary>
        static readonly int[][] spring = { new[] { 1, 2002, 2, 2001, 1, 3 }, new[] { 2, 2001, 3, 2002, 5, 1 } };
        /// <summary>The tiro: diamonds a take (the first; each later one 50 more), times.</summary>
        const int TiroDim = 100, TiroTimes = 3;
        /// <summary>The score a day's login gives while the score shop runs.</summary>
        const int LoginScore = 30;
        /// <summary>The draws a lottery tier gives at most.</summary>
        const int LotteryDraws = 3;

        static readonly DateTime from = DateTime.UtcNow.Date;

        public static void Register()
        {
            // 6602: goods each type, id, count, original price, price, limit left
            LogicServer.On(6601, (s, r) =>
            {
                ByteBuffer b = new ByteBuffer();
                b.WriteByte((byte)shop.Length);
                foreach (int[] g in shop)
                {
                    b.WriteByte(3);
                    b.WriteUInt16((ushort)g[0]);
                    b.WriteInt32(g[1]);
                    b.WriteInt32(g[2]);
                    b.WriteInt32(g[3]);
                    b.WriteInt16((short)(g[4] - Bought(s.player.limitShopBought, (ushort)g[0])));
                }
                s.Send(6602, b);
            });
            // 6603 goods id: past its limit tip 7002, too few diamonds tip 3; else the price taken (445), the goods given to the state, 6604 id and the limit left
            LogicServer.On(6603, (s, r) =>
            {
                ushort id;
                r.ReadUInt16(out id);
                int[] g = Array.Find(shop, x => x[0] == id);
                if (g == null || !Runs(s.player, 33)) { s.Tip(2); return; }
                Buy(s, s.player.limitShopBought, id, g[4], 1, g[3], g[1], 6604, false);   // the client adds the goods itself (OnBuyLimitShopGoods)
            });
            LogicServer.On(6701, (s, r) => s.Send(6702, Tiro(s.player, true)));
            // 6703: a take left gives its diamonds (445) and 6704 can-get, the next take's diamonds, the takes left; none left is tip 5003
            LogicServer.On(6703, (s, r) =>
            {
                PlayerState p = s.player;
                if (!Runs(p, 22) || p.tiroTaken >= TiroTimes) { s.Tip(5003); return; }
                ActivityModule.Give(s, new[] { 1, 1, TiroDim + 50 * p.tiroTaken });
                p.tiroTaken++;
                s.Send(6704, Tiro(p, false));
            });
            // 6802: per tier its money, prizes (pos from 0, type, id, count), draws left (a draw each recharge of its money, LotteryDraws at most, less those taken), draws still to earn
            LogicServer.On(6801, (s, r) =>
            {
                ByteBuffer b = new ByteBuffer();
                b.WriteByte((byte)lottery.Length);
                foreach (int[] t in lottery)
                {
                    b.WriteInt32(t[0]);
                    b.WriteByte((byte)((t.Length - 1) / 3));
                    for (int i = 1, pos = 0; i + 2 < t.Length; i += 3, pos++)
                    {
                        b.WriteByte((byte)pos);
                        b.WriteByte((byte)t[i]);
                        b.WriteUInt16((ushort)t[i + 1]);
                        b.WriteInt32(t[i + 2]);
                    }
                    b.WriteByte((byte)(Earned(s.player, t) - Bought(s.player.lotteryDrawn, t[0])));
                    b.WriteByte((byte)(LotteryDraws - Earned(s.player, t)));
                }
                s.Send(6802, b);
            });
            // 6803 tier money: with no draw left tip 5003; else the tier's prizes in turn (the n-th draw the n-th prize), given to the state
            // (the client adds it itself), 6804 the money, the prize's pos and the draws left
            LogicServer.On(6803, (s, r) =>
            {
                int money;
                r.ReadInt32(out money);
                PlayerState p = s.player;
                int[] t = Array.Find(lottery, x => x[0] == money);
                if (t == null || Earned(p, t) - Bought(p.lotteryDrawn, money) <= 0) { s.Tip(5003); return; }
                int pos = Bought(p.lotteryDrawn, money) % ((t.Length - 1) / 3), i = 1 + 3 * pos;
                if (t[i] == 1) BuildingModule.SetAmount(p, (byte)t[i + 1], BuildingModule.Amount(p, (byte)t[i + 1]) + t[i + 2]);
                else p.AddItem((ushort)t[i + 1], t[i + 2]);
                p.lotteryDrawn[money] = Bought(p.lotteryDrawn, money) + 1;
                ByteBuffer b = new ByteBuffer();
                b.WriteInt32(money);
                b.WriteByte((byte)pos);
                b.WriteByte((byte)(Earned(p, t) - p.lotteryDrawn[money]));
                s.Send(6804, b);
            });
            LogicServer.On(6805, (s, r) => s.Send(6806, VipGifts(s.player, false)));
            LogicServer.On(6807, (s, r) => s.Send(6808, VipGifts(s.player, true)));
            LogicServer.On(6809, (s, r) => BuyVipGift(s, r, false));
            LogicServer.On(6811, (s, r) => BuyVipGift(s, r, true));
            // 6813 activity type → 6814 the type and the share of the price paid in 1/10000 (half while its activity runs)
            LogicServer.On(6813, (s, r) =>
            {
                byte type;
                r.ReadByte(out type);
                ByteBuffer b = new ByteBuffer();
                b.WriteByte(type);
                b.WriteInt32(Share(s.player, type));
                s.Send(6814, b);
            });
            // 6815: the day's login score (LoginScore, once a day while the shop runs) given (445);
            // 6816: the ways to earn score (way: 1 arena wins, 4 login days; count), then the goods (type, id, count, original score, score, limit left)
            LogicServer.On(6815, (s, r) =>
            {
                PlayerState p = s.player;
                if (Runs(p, 40) && p.scoreLoginDay != DateTime.UtcNow.Date)
                {
                    p.scoreLoginDay = DateTime.UtcNow.Date;
                    p.score += LoginScore;
                    BuildingModule.SendCurrencies(s, 10);
                }
                ByteBuffer b = new ByteBuffer();
                b.WriteByte(2);
                b.WriteByte(1); b.WriteByte(10);
                b.WriteByte(4); b.WriteByte(1);
                b.WriteByte((byte)scoreShop.Length);
                foreach (int[] g in scoreShop)
                {
                    b.WriteByte(3);
                    b.WriteUInt16((ushort)g[0]);
                    b.WriteInt32(g[1]);
                    b.WriteInt32(g[2]);
                    b.WriteInt32(g[3]);
                    b.WriteInt16((short)(g[4] - Bought(s.player.scoreShopBought, (ushort)g[0])));
                }
                s.Send(6816, b);
            });
            // 6817 goods id: past its limit tip 7002, too little score tip 5; else the score taken (currency 10), the goods given, 6818 id and the limit left
            LogicServer.On(6817, (s, r) =>
            {
                ushort id;
                r.ReadUInt16(out id);
                int[] g = Array.Find(scoreShop, x => x[0] == id);
                if (g == null || !Runs(s.player, 40)) { s.Tip(2); return; }
                Buy(s, s.player.scoreShopBought, id, g[4], 10, g[3], g[1], 6818);
            });
            // 6820: the rebate percent, its cap and the diamonds rebated so far (the percent of the diamonds recharged)
            LogicServer.On(6819, (s, r) =>
            {
                ByteBuffer b = new ByteBuffer();
                b.WriteByte(10);
                b.WriteInt32(5000);
                b.WriteInt32(Math.Min(5000, Recharged(s.player) * 10 / 100));
                s.Send(6820, b);
            });
            // 6822: the limited buys (id, name, value, seconds left, recharge type, rewards), then per buy its id, limit and times bought (a buy is a recharge: none)
            LogicServer.On(6821, (s, r) =>
            {
                ByteBuffer b = new ByteBuffer();
                bool on = Runs(s.player, 71);
                b.WriteByte((byte)(on ? buys.Length : 0));
                for (int i = 0; on && i < buys.Length; i++)
                {
                    b.WriteInt32(buys[i][0]);
                    b.WriteStringByInt16(buyNames[i]);
                    b.WriteInt16((short)buys[i][1]);
                    b.WriteInt32((int)(from.AddDays(1) - DateTime.UtcNow).TotalSeconds);
                    b.WriteByte((byte)buys[i][2]);
                    b.WriteByte(1);
                    b.WriteByte(3); b.WriteUInt16((ushort)buys[i][4]); b.WriteInt32(buys[i][5]);
                }
                foreach (int[] g in on ? buys : new int[0][])
                {
                    b.WriteInt32(g[0]);
                    b.WriteByte((byte)g[3]);
                    b.WriteByte(0);
                }
                s.Send(6822, b);
            });
            // 6824: seconds to the next limited buy's start (the next day)
            LogicServer.On(6823, (s, r) =>
            {
                ByteBuffer b = new ByteBuffer();
                b.WriteInt32((int)(from.AddDays(1) - DateTime.UtcNow).TotalSeconds);
                s.Send(6824, b);
            });
            LogicServer.On(6901, (s, r) => s.Send(6902, Spring(s.player)));
            // 6903 row id: the items asked taken, the reward given, 6904 row, exchanges left, reward; too few items or none left: 6904 row 0 (the client's tip 31001)
            LogicServer.On(6903, (s, r) =>
            {
                int row;
                r.ReadInt32(out row);
                PlayerState p = s.player;
                int[] t = Array.Find(spring, x => x[0] == row);
                ByteBuffer b = new ByteBuffer();
                if (t == null || !Runs(p, 42) || SpringLeft(p, t) <= 0 || (p.items.TryGetValue((ushort)t[1], out int have) ? have : 0) < t[2])
                {
                    b.WriteInt32(0);
                    s.Send(6904, b);
                    return;
                }
                BackpackModule.Take(s, (ushort)t[1], t[2]);
                p.springExchanged[row] = Bought(p.springExchanged, row) + 1;
                ActivityModule.Give(s, new[] { 3, t[3], t[4] });
                b.WriteInt32(row);
                b.WriteInt16((short)SpringLeft(p, t));
                b.WriteByte(3);
                b.WriteUInt16((ushort)t[3]);
                b.WriteInt32(t[4]);
                s.Send(6904, b);
            });
        }

        /// <summary>Whether an activity type's page runs for the player.</summary>
        public static bool Runs(PlayerState p, byte type) => p.level >= Level && Array.IndexOf(Pages, type) >= 0;

        /// <summary>The share of the price paid while a discount's activity runs (6814), in 1/10000: half, else all.</summary>
        public static int Share(PlayerState p, byte type) => Runs(p, type) ? 5000 : 10000;

        /// <summary>Whether the tiro has diamonds to take.</summary>
        public static bool TiroCanGet(PlayerState p) => Runs(p, 22) && p.tiroTaken < TiroTimes;

        /// <summary>The diamonds the player recharged (only a paid order adds to them: RechargeModule.CreditPaid).</summary>
        static int Recharged(PlayerState p) => p.recharged;

        /// <summary>The draws a lottery tier's recharges earned: one each recharge of its money, LotteryDraws at most.</summary>
        static int Earned(PlayerState p, int[] tier) => Math.Min(LotteryDraws, Recharged(p) / tier[0]);

        static int Bought<T>(Dictionary<T, int> bought, T id) => bought.TryGetValue(id, out int n) ? n : 0;

        /// <summary>A buy of count of an item (its id) for price of a currency, limit times; the item is pushed (446) unless the client adds it itself; replies reply with the id and the limit left.</summary>
        static void Buy(Session s, Dictionary<ushort, int> bought, ushort id, int limit, byte currency, int price, int count, ushort reply, bool push = true)
        {
            PlayerState p = s.player;
            if (Bought(bought, id) >= limit) { s.Tip(7002); return; }
            if (BuildingModule.Amount(p, currency) < price) { s.Tip((ushort)(currency == 1 ? 3 : 5)); return; }
            BuildingModule.SetAmount(p, currency, BuildingModule.Amount(p, currency) - price);
            BuildingModule.SendCurrencies(s, currency);
            bought[id] = Bought(bought, id) + 1;
            if (push) ActivityModule.Give(s, new[] { 3, id, count });
            else p.AddItem(id, count);
            ByteBuffer b = new ByteBuffer();
            b.WriteUInt16(id);
            b.WriteInt16((short)(limit - bought[id]));
            s.Send(reply, b);
        }

        /// <summary>6702 (whole: open, can get, diamonds, takes left, diamonds taken, times) or 6704 (can get, diamonds, takes left).</summary>
        static ByteBuffer Tiro(PlayerState p, bool whole)
        {
            ByteBuffer b = new ByteBuffer();
            bool open = Runs(p, 22), can = TiroCanGet(p);
            int taken = 0;
            for (int i = 0; i < p.tiroTaken; i++) taken += TiroDim + 50 * i;
            if (whole) b.WriteByte((byte)(open ? 1 : 0));
            b.WriteByte((byte)(can ? 1 : 0));
            b.WriteInt32(can ? TiroDim + 50 * p.tiroTaken : 0);
            b.WriteByte((byte)(TiroTimes - p.tiroTaken));
            if (whole)
            {
                b.WriteInt32(taken);
                b.WriteByte(TiroTimes);
            }
            return b;
        }

        /// <summary>6806/6808: per gift its VIP level, state (1 may be bought), original price, price, rewards.</summary>
        static ByteBuffer VipGifts(PlayerState p, bool week)
        {
            ByteBuffer b = new ByteBuffer();
            b.WriteByte((byte)vipGifts.Length);
            foreach (int[] g in vipGifts)
            {
                b.WriteByte((byte)g[0]);
                b.WriteByte((byte)(VipGiftOpen(p, g, week) ? 1 : 0));
                b.WriteInt32(g[1] * (week ? 3 : 1));
                b.WriteInt32(g[2] * (week ? 3 : 1));
                b.WriteByte(1);
                b.WriteByte(3);
                b.WriteUInt16((ushort)g[3]);
                b.WriteInt32(g[4] * (week ? 3 : 1));
            }
            return b;
        }

        static bool VipGiftOpen(PlayerState p, int[] g, bool week) => p.vipLevel >= g[0] && !p.vipDateGiftBought.Contains(g[0] + (week ? 100 : 0));

        /// <summary>6809/6811 VIP level: a gift of a level not reached is tip 2, bought tip 7008, too few diamonds tip 3; else bought (445/446), 6810/6812 the level and its new state.</summary>
        static void BuyVipGift(Session s, ByteBuffer r, bool week)
        {
            byte lv;
            r.ReadByte(out lv);
            PlayerState p = s.player;
            int[] g = Array.Find(vipGifts, x => x[0] == lv);
            if (g == null || p.vipLevel < lv || !Runs(p, (byte)(week ? 39 : 38))) { s.Tip(2); return; }
            if (!VipGiftOpen(p, g, week)) { s.Tip(7008); return; }
            int price = g[2] * (week ? 3 : 1);
            if (p.diamond < price) { s.Tip(3); return; }
            p.diamond -= price;
            BuildingModule.SendCurrencies(s, 1);
            p.vipDateGiftBought.Add(lv + (week ? 100 : 0));
            ActivityModule.Give(s, new[] { 3, g[3], g[4] * (week ? 3 : 1) });
            ByteBuffer b = new ByteBuffer();
            b.WriteByte(lv);
            b.WriteByte(0);
            s.Send(week ? (ushort)6812 : (ushort)6810, b);
        }

        static int SpringLeft(PlayerState p, int[] t) => t[5] - Bought(p.springExchanged, t[0]);

        /// <summary>6902: rows (0 when not running), festival type, per row its id, the items asked (type, id, short count), the reward, exchanges left; the end date.</summary>
        static ByteBuffer Spring(PlayerState p)
        {
            ByteBuffer b = new ByteBuffer();
            if (!Runs(p, 42)) { b.WriteByte(0); return b; }
            b.WriteByte((byte)spring.Length);
            b.WriteByte(1);
            foreach (int[] t in spring)
            {
                b.WriteInt32(t[0]);
                b.WriteByte(1);
                b.WriteByte(3);
                b.WriteUInt16((ushort)t[1]);
                b.WriteInt16((short)t[2]);
                b.WriteByte(3);
                b.WriteUInt16((ushort)t[3]);
                b.WriteInt32(t[4]);
                b.WriteInt16((short)SpringLeft(p, t));
            }
            b.WriteStringByInt16("Spring festival");
            return b;
        }
    }
}
