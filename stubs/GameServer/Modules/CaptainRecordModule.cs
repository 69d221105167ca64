// Stands in for the game's logic server: the captain record (ActivityAction 5901→5902 the record, 5903 refreshed for diamonds: 5902 again, 5905→5906 a recruit). The record holds three of the captains below; a recruit gives pieces (Data/item 2311-2314) of one of them: for diamonds (type 0), for gold a few times a day (type 1), ten for diamonds (type 2).
using System;
using System.Collections.Generic;
using Util;

namespace GameServer
{
    public partial class PlayerState
    {
        /// <summary>The record's captains (Data/captain ids), the day it was made, gold recruits used that day.</summary>
        public List<int> captainRecord = new List<int>();
        public int captainRecordDay = -1, captainGoldUsed;
    }

    public static class CaptainRecordModule
    {
        /// <summary>The captains a record draws from and the piece item of each.</summary>
        static readonly int[] captains = { 6001, 6002, 6007, 6203 };
        static readonly ushort[] pieces = { 2311, 2312, 2313, 2314 };
        const int RefreshPrice = 20, MinPiece = 1, MaxPiece = 3, GoldPrice = 10000, DiamondPrice = 50, TenPrice = 450, GoldTimes = 3, RecordSize = 3;
        static readonly Random random = new Random();

        public static void Register()
        {
            LogicServer.On(5901, (s, r) => s.Send(5902, Record(s.player)));
            // 5903: a new record for diamonds; too few diamonds tip 3
            LogicServer.On(5903, (s, r) =>
            {
                PlayerState p = s.player;
                Record(p);
                if (p.diamond < RefreshPrice) { s.Tip(3); return; }
                p.diamond -= RefreshPrice;
                BuildingModule.SendCurrencies(s, 1);
                Draw(p);
                s.Send(5902, Record(p));
            });
            // 5905 (type): the pieces (446), 5906; too few diamonds or gold tip 3, no gold recruit left tip 5003
            LogicServer.On(5905, (s, r) =>
            {
                byte type;
                r.ReadByte(out type);
                PlayerState p = s.player;
                Record(p);
                if (type == 1 && p.captainGoldUsed >= GoldTimes) { s.Tip(5003); return; }
                byte currency = type == 1 ? (byte)2 : (byte)1;
                int price = type == 1 ? GoldPrice : type == 2 ? TenPrice : DiamondPrice;
                if (BuildingModule.Amount(p, currency) < price) { s.Tip(3); return; }
                BuildingModule.SetAmount(p, currency, BuildingModule.Amount(p, currency) - price);
                if (type == 1) p.captainGoldUsed++;
                BuildingModule.SendCurrencies(s, currency);
                int times = type == 2 ? 10 : 1;
                ByteBuffer b = new ByteBuffer();
                b.WriteByte((byte)times);
                for (int i = 0; i < times; i++)
                {
                    int captain, count;
                    lock (random)
                    {
                        captain = p.captainRecord[random.Next(p.captainRecord.Count)];
                        count = random.Next(MinPiece, MaxPiece + 1);
                    }
                    ushort piece = pieces[Array.IndexOf(captains, captain)];
                    p.AddItem(piece, count);
                    s.Send(CodeAction.TakeGoodsCmd, BackpackModule.TakeGoods(piece, count));
                    b.WriteUInt16(piece);
                    b.WriteByte((byte)count);
                }
                if (times == 1) b.WriteByte((byte)(GoldTimes - p.captainGoldUsed));
                s.Send(5906, b);
            });
        }

        static void Draw(PlayerState p)
        {
            List<int> left = new List<int>(captains);
            p.captainRecord.Clear();
            lock (random)
                while (p.captainRecord.Count < RecordSize)
                {
                    int i = random.Next(left.Count);
                    p.captainRecord.Add(left[i]);
                    left.RemoveAt(i);
                }
        }

        /// <summary>5902: seconds until the day's new record, refresh price, pieces a recruit (min, max), gold price, diamond price, ten's price, gold recruits left, the captains. A new day draws a new record.</summary>
        static ByteBuffer Record(PlayerState p)
        {
            int today = World.Now / 86400;
            if (p.captainRecordDay != today) { p.captainRecordDay = today; p.captainGoldUsed = 0; Draw(p); }
            ByteBuffer b = new ByteBuffer();
            b.WriteInt32((today + 1) * 86400 - World.Now);
            b.WriteUInt16(RefreshPrice);
            b.WriteByte(MinPiece);
            b.WriteByte(MaxPiece);
            b.WriteInt32(GoldPrice);
            b.WriteUInt16(DiamondPrice);
            b.WriteUInt16(TenPrice);
            b.WriteByte((byte)(GoldTimes - p.captainGoldUsed));
            b.WriteByte((byte)p.captainRecord.Count);
            foreach (int c in p.captainRecord) b.WriteInt32(c);
            return b;
        }
    }
}
