// Stands in for the game's logic server: the smaller activities of ActivityAction and their neighbours: drinking (5601→5602, 5603 drink: energy, 445, and the time again), the medal award (5611→5612, 5613→5614 prestige), the seven-day discount bought (5625, the list 5622 again), treasure boxes opened with keys (5631→5632), the activities' notice (5633→5634), the slot machine (5651→5652, 5653→5654), the turntable (5701→5702, 5703→5704 one turn, 5705→5706 ten), the first purchase (5719→5720; its reward 5721 only after a recharge, which never credits here), the VIP exp bonus (5723→5724, 5725 claim: 3202 and 5724 again), the regression seven days (5741→5742, 5743→5744, 5745 a day's reward, 5744 again), the next-day reward's timer (3505→3506) and energy recovery over time (1109→449, pushed on entering and when energy is spent).
using System;
using System.Collections.Generic;
using Util;

namespace GameServer
{
    public partial class PlayerState
    {
        /// <summary>The drinking window (days since 1970 × 2 + half of the day) last drunk in, -1 none.</summary>
        public int drankWindow = -1;
        /// <summary>The day (days since 1970) the medal award was last taken, -1 never.</summary>
        public int medalAwardDay = -1;
        /// <summary>The seven-day discounts bought (bit day-1).</summary>
        public byte sevenDayBought;
        /// <summary>Slot machine: the day its tries count in, tries used that day.</summary>
        public int slotsDay = -1, slotsUsed;
        /// <summary>Turntable: the day its free turn counts in, free turns used, the jackpot (pos 13).</summary>
        public int turnDay = -1, turnFreeUsed, turnJackpot = 1000, turnsPaid;
        /// <summary>VIP exp bonus: the day it was last claimed, -1 never.</summary>
        public int vipBonusDay = -1;
        /// <summary>Regression seven days: the first day (days since 1970), the days taken (bit day-1).</summary>
        public int regressionFrom;
        public byte regressionTaken;
        /// <summary>The day the player was made (days since 1970): the next-day reward is due the day after.</summary>
        public int createdDay;
        /// <summary>Energy recovery counts from here (unix seconds).</summary>
        public int energyAt;
    }

    public static class DailyActivityModule
    {
        static int Today { get { return World.Now / 86400; } }

        const int DrinkEnergy = 50, SlotsTries = 3, SlotsCost = 30, SlotsMin = 10, SlotsMax = 80, TurnFree = 1, TurnCost = 100, EnergySecond = 360;
        /// <summary>The box types' items (Data/item: box, key) and what one opening gives (item id, count each).</summary>
        static readonly int[][] boxes = { null, new[] { 2101, 2111, 2002, 3, 2001, 2 }, new[] { 2102, 2112, 2002, 2 }, new[] { 2103, 2113, 2001, 1 } };
        /// <summary>The seven-day discounts: per day the item (id, count, type 3) and its diamonds.</summary>
        static readonly int[][] sevenDayDiscount =
        {
            new[] { 2103, 1, 3, 20 }, new[] { 2002, 3, 3, 30 }, new[] { 2001, 10, 3, 40 }, new[] { 2002, 5, 3, 50 },
            new[] { 2111, 1, 3, 60 }, new[] { 2002, 8, 3, 70 }, new[] { 2112, 2, 3, 80 },
        };
        /// <summary>The turntable's 14 places: reward type (1 currency, 3 item), id, count; place 13 the jackpot of diamonds.</summary>
        static readonly int[][] turn =
        {
            new[] { 1, 2, 5000 }, new[] { 3, 2001, 1 }, new[] { 1, 1, 20 }, new[] { 3, 2002, 1 }, new[] { 1, 3, 5000 }, new[] { 3, 2001, 2 },
            new[] { 1, 4, 5000 }, new[] { 3, 2002, 2 }, new[] { 1, 1, 50 }, new[] { 3, 2111, 1 }, new[] { 1, 2, 10000 }, new[] { 3, 2001, 3 },
            new[] { 1, 1, 100 }, new[] { 1, 1, 0 },
        };
        static readonly int[] firstPurchase = { 1, 1, 200, 3, 2002, 5, 3, 2111, 1 };
        static readonly int[][] regression =
        {
            new[] { 1, 1, 50 }, new[] { 1, 2, 10000 }, new[] { 3, 2002, 3 }, new[] { 1, 3, 10000 }, new[] { 3, 2001, 5 }, new[] { 1, 4, 10000 }, new[] { 1, 1, 200 },
        };
        static readonly Random random = new Random();

        public static void Register()
        {
            World.OnNewPlayer.Add(p => { p.createdDay = Today; p.regressionFrom = Today; p.energyAt = World.Now; });

            // drinking: two windows a day (0-12 and 12-24 o'clock UTC), one drink in each
            LogicServer.On(5601, (s, r) => s.Send(5602, Drinking(s.player)));
            LogicServer.On(5603, (s, r) =>
            {
                PlayerState p = s.player;
                if (p.drankWindow == DrinkWindow) { s.Tip(30202); return; }
                p.drankWindow = DrinkWindow;
                p.energy += DrinkEnergy;
                BuildingModule.SendCurrencies(s, 11);
                s.Send(5602, Drinking(p));
            });

            // the medal award: once a day, the Data/shouxun row of the player's level (one a 10 levels) → its prestige
            LogicServer.On(5611, (s, r) => s.Send(5612, Byte((byte)(s.player.medalAwardDay != Today ? 1 : 0))));
            LogicServer.On(5613, (s, r) =>
            {
                byte id;
                r.ReadByte(out id);
                PlayerState p = s.player;
                Dictionary<string, string> row = Tables.Find("shouxun", "id", id.ToString());
                if (row == null || id > MedalAwardId(p)) { s.Tip(5003); return; }
                if (p.medalAwardDay == Today) { s.Tip(30202); return; }
                p.medalAwardDay = Today;
                p.prestige += Tables.Int(row, "awardPrestige");
                BuildingModule.SendCurrencies(s, 13);
                s.Send(5614, Byte(id));
                s.Send(5612, Byte(0));
            });

            // the seven-day discount (day): a day reached and not bought, paid in diamonds → the item and the list again; too few diamonds tip 3
            LogicServer.On(5625, (s, r) =>
            {
                byte day;
                r.ReadByte(out day);
                PlayerState p = s.player;
                byte state = day >= 1 && day <= 7 ? SevenDayBuyState(p, day) : (byte)0;
                if (state != 1) { s.Tip((ushort)(state == 2 ? 30202 : 5003)); return; }
                int[] d = sevenDayDiscount[day - 1];
                if (p.diamond < d[3]) { s.Tip(3); return; }
                p.diamond -= d[3];
                p.sevenDayBought |= (byte)(1 << (day - 1));
                BuildingModule.SendCurrencies(s, 1);
                ActivityModule.Give(s, new[] { d[2], d[0], d[1] });
                s.Send(5622, ActivityModule.SevenDayList(p));
            });

            // boxes (type, count): each opening takes a box and its key and gives the box's items; no box or key tip 30301/30302
            LogicServer.On(5631, (s, r) =>
            {
                byte type, count;
                r.ReadByte(out type);
                r.ReadByte(out count);
                PlayerState p = s.player;
                if (type < 1 || type > 3 || count == 0) { s.Tip(2); return; }
                int[] box = boxes[type];
                int has, keys;
                p.items.TryGetValue((ushort)box[0], out has);
                p.items.TryGetValue((ushort)box[1], out keys);
                if (has < count) { s.Tip(30301); return; }
                if (keys < count) { s.Tip(30302); return; }
                BackpackModule.Take(s, (ushort)box[0], count);
                BackpackModule.Take(s, (ushort)box[1], count);
                ByteBuffer b = new ByteBuffer();
                b.WriteByte(type);
                b.WriteByte(count);
                for (int i = 0; i < count; i++)
                {
                    b.WriteByte((byte)((box.Length - 2) / 2));
                    for (int j = 2; j + 1 < box.Length; j += 2)
                    {
                        b.WriteUInt16((ushort)box[j]);
                        b.WriteByte((byte)box[j + 1]);
                    }
                }
                for (int j = 2; j + 1 < box.Length; j += 2) ActivityModule.Give(s, new[] { 3, box[j], box[j + 1] * count });
                s.Send(5632, b);
            });

            // the activities' notice: each open activity that holds a reward to take now, its name and what waits
            LogicServer.On(5633, (s, r) =>
            {
                PlayerState p = s.player;
                List<string[]> notes = new List<string[]>();
                for (int d = 1; d <= 7; d++)
                    if (ActivityModule.SevenDayState(p, d) == 1) { notes.Add(new[] { "Seven-day login", "The reward of day " + d + " waits.", "1" }); break; }
                if (p.drankWindow != DrinkWindow) notes.Add(new[] { "Drinking", "A drink gives " + DrinkEnergy + " energy now.", "2" });
                if (CanCheck(p)) notes.Add(new[] { "Monthly sign-in", "Today's sign-in is open.", "27" });
                ByteBuffer b = new ByteBuffer();
                b.WriteByte((byte)notes.Count);
                foreach (string[] n in notes)
                {
                    b.WriteStringByInt16(n[0]);
                    b.WriteStringByInt16(n[1]);
                    b.WriteByte(byte.Parse(n[2]));
                }
                s.Send(5634, b);
            });

            // the slot machine: tries a day, each for diamonds, wins diamonds between min and max (the client adds the win itself after its wheels stop)
            LogicServer.On(5651, (s, r) => s.Send(5652, Slots(s.player, null)));
            LogicServer.On(5653, (s, r) =>
            {
                PlayerState p = s.player;
                Slots(p, null);
                if (p.slotsUsed >= SlotsTries) { s.Tip(30401); return; }
                if (p.diamond < SlotsCost) { s.Tip(3); return; }
                int win;
                lock (random) win = random.Next(SlotsMin, SlotsMax + 1);
                p.slotsUsed++;
                p.diamond += win - SlotsCost;
                s.Send(5654, Slots(p, win));
            });

            // the turntable (id 1): one free turn a day, then 100 diamonds a turn (1000 for ten); the client adds the rewards itself
            LogicServer.On(5701, (s, r) => s.Send(5702, Turntable(s.player)));
            LogicServer.On(5703, (s, r) =>
            {
                PlayerState p = s.player;
                Turntable(p);
                bool free = p.turnFreeUsed < TurnFree;
                if (!free && p.diamond < TurnCost) { s.Tip(3); return; }
                if (free) p.turnFreeUsed++;
                else
                {
                    p.diamond -= TurnCost;
                    p.turnJackpot += 10;
                    p.turnsPaid++;
                    BuildingModule.SendCurrencies(s, 1);      // the price; the client adds the reward itself
                }
                int pos = Spin(p);
                ByteBuffer b = new ByteBuffer();
                b.WriteInt32(1);
                b.WriteByte((byte)pos);
                b.WriteInt32(p.turnJackpot);
                s.Send(5704, b);
            });
            LogicServer.On(5705, (s, r) =>
            {
                PlayerState p = s.player;
                if (p.diamond < TurnCost * 10) { s.Tip(3); return; }
                p.diamond -= TurnCost * 10;
                p.turnJackpot += 100;
                p.turnsPaid += 10;
                BuildingModule.SendCurrencies(s, 1);
                ByteBuffer b = new ByteBuffer();
                b.WriteInt32(1);
                b.WriteByte(10);
                for (int i = 0; i < 10; i++) b.WriteByte((byte)Spin(p));
                b.WriteInt32(p.turnJackpot);
                b.WriteInt32(p.turnJackpot);
                s.Send(5706, b);
            });

            // the first purchase: its reward waits for a recharge (no recharge credits here: status 0, the claim is refused with 5003)
            LogicServer.On(5719, (s, r) =>
            {
                ByteBuffer b = new ByteBuffer();
                b.WriteInt16(0);
                b.WriteByte(0);
                b.WriteByte((byte)(firstPurchase.Length / 3));
                for (int i = 0; i + 2 < firstPurchase.Length; i += 3)
                {
                    b.WriteUInt16((ushort)firstPurchase[i + 1]);
                    b.WriteInt32(firstPurchase[i + 2]);
                    b.WriteByte((byte)firstPurchase[i]);
                }
                s.Send(5720, b);
            });
            LogicServer.On(5721, (s, r) => s.Tip(5003));

            // the VIP exp bonus: once a day 10 VIP exp a VIP level (10 at VIP 0), kept up to 100 a level
            LogicServer.On(5723, (s, r) => s.Send(5724, VipBonus(s.player)));
            LogicServer.On(5725, (s, r) =>
            {
                PlayerState p = s.player;
                if (p.vipBonusDay == Today) { s.Tip(30202); return; }
                p.vipBonusDay = Today;
                VipModule.AddExp(p, VipBonusExp(p));
                s.Send(3202, VipModule.Exp(p));
                s.Send(5724, VipBonus(p));
            });

            // the regression seven days: open to every player of this server from the day it was made, a day's reward each day
            LogicServer.On(5741, (s, r) => s.Send(5742, Byte(1)));
            LogicServer.On(5743, (s, r) => s.Send(5744, Regression(s.player)));
            LogicServer.On(5745, (s, r) =>
            {
                byte day;
                r.ReadByte(out day);
                PlayerState p = s.player;
                byte state = day >= 1 && day <= 7 ? RegressionState(p, day) : (byte)0;
                if (state != 1) { s.Tip((ushort)(state == 2 ? 30202 : 5003)); return; }
                p.regressionTaken |= (byte)(1 << (day - 1));
                ActivityModule.Give(s, regression[day - 1]);
                s.Send(5744, Regression(p));
            });

            // the next-day reward: shown until the day after the player was made, the seconds until then
            LogicServer.On(3505, (s, r) =>
            {
                int left = (s.player.createdDay + 1) * 86400 - World.Now;
                ByteBuffer b = new ByteBuffer();
                b.WriteByte((byte)(left > 0 ? 1 : 0));
                b.WriteInt32(Math.Max(0, left));
                s.Send(3506, b);
            });

            // energy: one point each 6 minutes up to the level's maxEnergy (Data/playerLevel); told on entering, when energy is spent and when the client's timer asks
            LogicServer.OnEnter.Add(s => s.Send(CodeAction.TILI_RETIME, Energy(s.player)));
            LogicServer.On(1109, (s, r) => s.Send(CodeAction.TILI_RETIME, Energy(s.player)));
        }

        static ByteBuffer Byte(byte v)
        {
            ByteBuffer b = new ByteBuffer();
            b.WriteByte(v);
            return b;
        }

        static int DrinkWindow { get { return World.Now / 43200; } }

        /// <summary>5602: 1 when this window's drink is not taken, the window's hours, the energy a drink gives.</summary>
        static ByteBuffer Drinking(PlayerState p)
        {
            int start = DrinkWindow % 2 * 12;
            ByteBuffer b = new ByteBuffer();
            b.WriteByte((byte)(p.drankWindow != DrinkWindow ? 1 : 0));
            b.WriteByte((byte)start);
            b.WriteByte((byte)(start + 12));
            b.WriteByte(DrinkEnergy);
            return b;
        }

        /// <summary>The Data/shouxun row due at the player's level: one a 10 levels, the last one above.</summary>
        public static int MedalAwardId(PlayerState p)
        {
            return Math.Max(1, Math.Min(Tables.Rows("shouxun").Count, p.level / 10 + 1));
        }

        /// <summary>0 not reached, 1 to buy, 2 bought.</summary>
        public static byte SevenDayBuyState(PlayerState p, int day)
        {
            if ((p.sevenDayBought & (1 << (day - 1))) != 0) return 2;
            return (byte)(ActivityModule.SevenDayReached(p, day) ? 1 : 0);
        }

        /// <summary>The seven-day discount of a day: state, the item (id, count, type), its diamonds.</summary>
        public static void WriteSevenDayDiscount(ByteBuffer b, PlayerState p, int day)
        {
            int[] d = sevenDayDiscount[day - 1];
            b.WriteByte(SevenDayBuyState(p, day));
            b.WriteUInt16((ushort)d[0]);
            b.WriteInt32(d[1]);
            b.WriteByte((byte)d[2]);
            b.WriteInt16((short)d[3]);
        }

        static bool CanCheck(PlayerState p)
        {
            return p.checkDay != Today;
        }

        /// <summary>5652 (info) / 5654 (a win): [win,] tries left, seconds until the day ends, the price, the highest and lowest win.</summary>
        static ByteBuffer Slots(PlayerState p, int? win)
        {
            if (p.slotsDay != Today) { p.slotsDay = Today; p.slotsUsed = 0; }
            ByteBuffer b = new ByteBuffer();
            if (win.HasValue) b.WriteInt32(win.Value);
            b.WriteByte((byte)(SlotsTries - p.slotsUsed));
            b.WriteInt32((Today + 1) * 86400 - World.Now);
            b.WriteInt32(SlotsCost);
            b.WriteInt32(SlotsMax);
            b.WriteInt32(SlotsMin);
            return b;
        }

        /// <summary>5702: id 1, the 14 places (place, type, id, count), seconds until the day ends, free turns left.</summary>
        static ByteBuffer Turntable(PlayerState p)
        {
            if (p.turnDay != Today) { p.turnDay = Today; p.turnFreeUsed = 0; }
            ByteBuffer b = new ByteBuffer();
            b.WriteInt32(1);
            b.WriteByte((byte)turn.Length);
            for (int i = 0; i < turn.Length; i++)
            {
                b.WriteByte((byte)i);
                b.WriteByte((byte)turn[i][0]);
                b.WriteInt32(turn[i][1]);
                b.WriteInt32(i == 13 ? p.turnJackpot : turn[i][2]);
            }
            b.WriteInt32((Today + 1) * 86400 - World.Now);
            b.WriteByte((byte)(TurnFree - p.turnFreeUsed));
            return b;
        }

        /// <summary>A turn's place (the jackpot one time in a hundred, once ten turns were paid): its reward kept in the player's state (the client shows and adds it itself).</summary>
        static int Spin(PlayerState p)
        {
            int pos;
            lock (random) pos = p.turnsPaid >= 10 && random.Next(100) == 0 ? 13 : random.Next(13);
            if (pos == 13)
            {
                p.diamond += p.turnJackpot;
                p.turnJackpot = 1000;
            }
            else if (turn[pos][0] == 1) BuildingModule.SetAmount(p, (byte)turn[pos][1], BuildingModule.Amount(p, (byte)turn[pos][1]) + turn[pos][2]);
            else p.AddItem((ushort)turn[pos][1], turn[pos][2]);
            return pos;
        }

        static int VipBonusExp(PlayerState p) { return 10 * Math.Max(1, p.vipLevel); }

        /// <summary>5724: the day's exp, the exp taken so far (p.vipExp), the most for this level, VIP level, 1 when today's is to take.</summary>
        static ByteBuffer VipBonus(PlayerState p)
        {
            ByteBuffer b = new ByteBuffer();
            b.WriteUInt16((ushort)VipBonusExp(p));
            b.WriteInt32(p.vipExp);
            b.WriteInt32(100 * Math.Max(1, p.vipLevel));
            b.WriteByte((byte)p.vipLevel);
            b.WriteByte((byte)(p.vipBonusDay != Today ? 1 : 0));
            return b;
        }

        /// <summary>0 not reached, 1 to take, 2 taken.</summary>
        static byte RegressionState(PlayerState p, int day)
        {
            if ((p.regressionTaken & (1 << (day - 1))) != 0) return 2;
            return (byte)(Today - p.regressionFrom + 1 >= day ? 1 : 0);
        }

        /// <summary>5744: the days: state, rewards (id, count, type).</summary>
        static ByteBuffer Regression(PlayerState p)
        {
            ByteBuffer b = new ByteBuffer();
            b.WriteByte((byte)regression.Length);
            for (int d = 1; d <= regression.Length; d++)
            {
                int[] rw = regression[d - 1];
                b.WriteByte(RegressionState(p, d));
                b.WriteByte((byte)(rw.Length / 3));
                for (int i = 0; i + 2 < rw.Length; i += 3)
                {
                    b.WriteUInt16((ushort)rw[i + 1]);
                    b.WriteInt32(rw[i + 2]);
                    b.WriteByte((byte)rw[i]);
                }
            }
            return b;
        }

        /// <summary>Takes energy: what recovered until now is counted first, then 449 tells the energy left, which starts the client's recovery timer.</summary>
        public static void SpendEnergy(Session s, int n)
        {
            Energy(s.player);
            s.player.energy -= (short)n;
            s.Send(CodeAction.TILI_RETIME, Energy(s.player));
        }

        /// <summary>449: the energy after what recovered since the last count (one point each 6 minutes below the level's maxEnergy).</summary>
        static ByteBuffer Energy(PlayerState p)
        {
            int max = Tables.Int(Tables.Find("playerLevel", "level", p.level.ToString()), "maxEnergy");
            int points = (World.Now - p.energyAt) / EnergySecond;
            if (p.energy >= max) p.energyAt = World.Now;
            else
            {
                int got = Math.Min(points, max - p.energy);
                p.energy += (short)got;
                p.energyAt = p.energy >= max ? World.Now : p.energyAt + points * EnergySecond;
            }
            ByteBuffer b = new ByteBuffer();
            b.WriteInt32(p.energy);
            return b;
        }
    }
}
