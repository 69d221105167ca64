// Stands in for the game's logic server: the activities (ActivityAction: open list 5661→5662 with the VIP gifts 3203→3204, seven-day login rewards 5621→5622 and their claim 5623, new-reward flag 5663→5664) and the online-time reward (PersistTimeAction 3501/3503→3502/3504).
using System;
using System.Collections.Generic;
using Util;

namespace GameServer
{
    public partial class PlayerState
    {
        public byte onlineRewardsTaken;
        /// <summary>When the next online-time reward is due (unix seconds).</summary>
        public int onlineRewardAt;
        /// <summary>The seven-day rewards' first day (unix seconds) and the days taken (bit day-1).</summary>
        public int sevenDayFrom = World.Now;
        public byte sevenDayTaken;
    }

    public static class ActivityModule
    {
        /// <summary>The activities open on this server (ActivityType ids; the client adds the VIP gifts and the supply card (17, before the drinking, 2) itself).</summary>
        static readonly byte[] open = { 1, 13, 16, 2, 4, 5, 3, 6, 8, 7, 12, 11, 15, 20, 21, 9, 27 };
        /// <summary>The seven-day login rewards, a day each: reward type (1 currency, 3 item), id, count.</summary>
        static readonly int[][] sevenDay =
        {
            new[] { 1, 1, 50, 3, 2001, 2 }, new[] { 1, 2, 5000 }, new[] { 3, 2002, 3 }, new[] { 1, 3, 5000 },
            new[] { 3, 2111, 1 }, new[] { 1, 4, 5000 }, new[] { 1, 1, 200, 3, 2019, 1 },
        };

        public static void Register()
        {
            World.OnNewPlayer.Add(p => p.onlineRewardAt = World.Now + OnlineRewardTime(1));
            LogicServer.On(PersistTimeAction.APPLY_PERSIST_TIME, (s, r) => s.Send(PersistTimeAction.ON_APPLY_PERSIST_TIME, OnlineReward(s.player)));
            // 3503: the online-time reward due (Data/onlineReward row taken+1); not yet due is a tip (444)
            LogicServer.On(PersistTimeAction.APPLY_PERSIST_REWARD, (s, r) =>
            {
                PlayerState p = s.player;
                Dictionary<string, string> row = Tables.Find("onlineReward", "id", (p.onlineRewardsTaken + 1).ToString());
                if (row == null || World.Now < p.onlineRewardAt) { s.Tip(5003); return; }
                string reward;
                row.TryGetValue("reward", out reward);
                List<int> list = new List<int>();
                foreach (string one in (reward ?? "").Split(';'))
                    foreach (string n in one.Split('$')) if (n.Length > 0) list.Add(int.Parse(n));
                Give(s, list.ToArray());
                p.onlineRewardsTaken++;
                p.onlineRewardAt = World.Now + OnlineRewardTime(p.onlineRewardsTaken + 1);
                s.Send(PersistTimeAction.ON_APPLY_PERSIST_REWARD, OnlineReward(p));
            });
            LogicServer.On(5661, (s, r) =>
            {
                ByteBuffer b = new ByteBuffer();
                b.WriteByte((byte)open.Length);
                foreach (byte id in open) b.WriteByte(id);
                s.Send(5662, b);
            });
            // the VIP gifts (the page the open list adds, 3203) are pushed on entering too, so that the list's red points find them
            LogicServer.OnEnter.Add(s => s.Send(3204, VipGifts(s.player)));
            LogicServer.On(3203, (s, r) => s.Send(3204, VipGifts(s.player)));
            LogicServer.On(5621, (s, r) => s.Send(5622, SevenDayList(s.player)));
            // 5623 day: a day reached and not taken gives its rewards (445/446) and the list again (5622); else a tip (444)
            LogicServer.On(5623, (s, r) =>
            {
                byte day;
                r.ReadByte(out day);
                byte state = day >= 1 && day <= 7 ? SevenDayState(s.player, day) : (byte)0;
                if (state != 1) { s.Tip((ushort)(state == 2 ? 30202 : 5003)); return; }
                s.player.sevenDayTaken |= (byte)(1 << (day - 1));
                Give(s, sevenDay[day - 1]);
                s.Send(5622, SevenDayList(s.player));
            });
            LogicServer.On(5663, (s, r) =>
            {
                byte any = 0;
                for (int d = 1; d <= 7; d++) if (SevenDayState(s.player, d) == 1) any = 1;
                ByteBuffer b = new ByteBuffer();
                b.WriteByte(any);
                s.Send(5664, b);
            });
        }

        /// <summary>3204: per VIP level of Data/vip its gift: the items of awardItemId (one each) for awardCredit diamonds, and whether the player bought it.</summary>
        static ByteBuffer VipGifts(PlayerState p)
        {
            List<Dictionary<string, string>> rows = Tables.Rows("vip").FindAll(v => Tables.Int(v, "level") > 0);
            ByteBuffer b = new ByteBuffer();
            b.WriteByte((byte)rows.Count);
            foreach (Dictionary<string, string> v in rows)
            {
                string[] items = v["awardItemId"].Split(new[] { '$' }, StringSplitOptions.RemoveEmptyEntries);
                b.WriteByte((byte)Tables.Int(v, "level"));
                b.WriteByte((byte)items.Length);
                foreach (string id in items)
                {
                    b.WriteUInt16(ushort.Parse(id));
                    b.WriteInt32(1);
                    b.WriteByte(3);
                }
                b.WriteInt32(Tables.Int(v, "awardCredit"));
                b.WriteByte((byte)(p.vipGiftsBought.Contains(Tables.Int(v, "level")) ? 1 : 0));
            }
            return b;
        }

        static int OnlineRewardTime(int id)
        {
            return Tables.Int(Tables.Find("onlineReward", "id", id.ToString()), "time");
        }

        /// <summary>3502/3504: rewards taken, seconds until the next is due.</summary>
        static ByteBuffer OnlineReward(PlayerState p)
        {
            ByteBuffer b = new ByteBuffer();
            b.WriteByte(p.onlineRewardsTaken);
            b.WriteInt32(Math.Max(0, p.onlineRewardAt - World.Now));
            return b;
        }

        /// <summary>0 not reached yet, 1 to take, 2 taken.</summary>
        public static byte SevenDayState(PlayerState p, int day)
        {
            if ((p.sevenDayTaken & (1 << (day - 1))) != 0) return 2;
            return (byte)(SevenDayReached(p, day) ? 1 : 0);
        }

        public static bool SevenDayReached(PlayerState p, int day)
        {
            return (World.Now - p.sevenDayFrom) / 86400 + 1 >= day;
        }

        /// <summary>5622: days, per day its state, rewards (id, count, type), then the day's discount (DailyActivityModule: state, reward, price).</summary>
        public static ByteBuffer SevenDayList(PlayerState p)
        {
            ByteBuffer b = new ByteBuffer();
            b.WriteByte((byte)sevenDay.Length);
            for (int d = 1; d <= sevenDay.Length; d++)
            {
                int[] rewards = sevenDay[d - 1];
                b.WriteByte(SevenDayState(p, d));
                b.WriteByte((byte)(rewards.Length / 3));
                for (int i = 0; i + 2 < rewards.Length; i += 3)
                {
                    b.WriteUInt16((ushort)rewards[i + 1]);
                    b.WriteInt32(rewards[i + 2]);
                    b.WriteByte((byte)rewards[i]);
                }
                DailyActivityModule.WriteSevenDayDiscount(b, p, d);
            }
            return b;
        }

        /// <summary>Gives rewards (type, id, count each: 1 a currency, 3 an item) and sends the new currencies (445) and the items got (446).</summary>
        public static void Give(Session s, int[] rewards)
        {
            List<byte> currencies = new List<byte>();
            for (int i = 0; i + 2 < rewards.Length; i += 3)
            {
                if (rewards[i] == 1)
                {
                    byte type = (byte)rewards[i + 1];
                    BuildingModule.SetAmount(s.player, type, BuildingModule.Amount(s.player, type) + rewards[i + 2]);
                    currencies.Add(type);
                }
                else if (rewards[i] == 3)
                {
                    s.player.AddItem((ushort)rewards[i + 1], rewards[i + 2]);
                    s.Send(CodeAction.TakeGoodsCmd, BackpackModule.TakeGoods((ushort)rewards[i + 1], rewards[i + 2]));
                }
            }
            if (currencies.Count > 0) BuildingModule.SendCurrencies(s, currencies.ToArray());
        }
    }
}
