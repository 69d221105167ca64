// Stands in for the game's logic server: the player's captains (OfficerAction 1500-1599), pushed as 1512 on entering, and their recruiting in the school (SchoolAction 2507-2512).
using System;
using System.Collections.Generic;
using Util;

namespace GameServer
{
    public class Captain
    {
        public int id;
        public short infoId;
        public byte promotionStar, learnLv, rankLv, star = 1, level = 1;
        public int exp;
    }

    public partial class PlayerState
    {
        public List<Captain> captains = new List<Captain>();
        public int nextCaptainId = 1;
        /// <summary>School recruiting: recruits so far, the lit middle/advanced places (LightenRecruitType 2, 3), free special recruits left.</summary>
        public int captainRecruits, freeSpecialRecruits = 1;
        public bool[] recruitLit = new bool[4];

        public Captain AddCaptain(short infoId)
        {
            Captain c = new Captain { id = nextCaptainId++, infoId = infoId };
            captains.Add(c);
            return c;
        }
    }

    public static class OfficerModule
    {
        public static void Register()
        {
            // a new player starts with the first two captains of Data/captain
            World.OnNewPlayer.Add(p =>
            {
                List<Dictionary<string, string>> rows = Tables.Rows("captain");
                for (int i = 0; i < rows.Count && i < 2; i++) p.AddCaptain((short)Tables.Int(rows[i], "id"));
            });
            LogicServer.OnEnter.Add(s => s.Send(1512, Captains(s.player)));
            // 2507 → 2508 the prices: count, then each recruit type's index, gold, one and ten recruits' diamonds
            LogicServer.On(2507, (s, r) =>
            {
                ByteBuffer b = new ByteBuffer();
                b.WriteByte((byte)Gold.Length);
                for (byte i = 0; i < Gold.Length; i++)
                {
                    b.WriteByte(i);
                    b.WriteInt32(Gold[i]);
                    b.WriteUInt16(i == 3 ? OneDiamonds : (ushort)0);
                    b.WriteUInt16(i == 3 ? TenDiamonds : (ushort)0);
                }
                s.Send(2508, b);
            });
            LogicServer.On(2509, (s, r) => s.Send(2510, Lighten(s.player)));
            LogicServer.On(2511, Recruit);
        }

        /// <summary>Gold of the basic, middle, advanced and special (lit) recruits; diamonds of one and ten special recruits.</summary>
        static readonly int[] Gold = { 2000, 5000, 10000, 20000 };
        const ushort OneDiamonds = 280, TenDiamonds = 2500;

        /// <summary>2510: count, each place's type (1..4) and whether it is lit, the free special recruits, the progress bar.</summary>
        static ByteBuffer Lighten(PlayerState p)
        {
            ByteBuffer b = new ByteBuffer();
            b.WriteByte(4);
            for (byte t = 1; t <= 4; t++)
            {
                b.WriteByte(t);
                b.WriteByte((byte)(t == 1 || p.recruitLit[t - 1] ? 1 : 0));
            }
            b.WriteByte((byte)p.freeSpecialRecruits);
            b.WriteFloat(0f);
            return b;
        }

        /// <summary>
        /// 2511 (type: 0 basic, 1 middle, 2 advanced, 3 special for gold, 4 one special, 5 ten special) → currencies (445),
        /// 2512 type, count, each captain as 1512 has it, then the places (2510). A recruit lights the next place and uses up its own.
        /// </summary>
        static void Recruit(Session s, ByteBuffer r)
        {
            byte type;
            r.ReadByte(out type);
            PlayerState p = s.player;
            int count = type == 5 ? 10 : 1;
            bool free = type == 4 && p.freeSpecialRecruits > 0;
            int gold = type < 4 ? Gold[type] : 0, diamonds = type == 5 ? TenDiamonds : type == 4 && !free ? OneDiamonds : 0;
            ushort tip = type > 5 || (type > 0 && type < 4 && !p.recruitLit[type]) ? (ushort)2
                : p.captains.Count + count > Config.MaxCaptainCount ? (ushort)22011 : p.gold < gold ? (ushort)4 : p.diamond < diamonds ? (ushort)3 : (ushort)0;
            if (tip != 0)
            {
                s.Tip(tip);
                return;
            }
            p.gold -= gold;
            p.diamond -= diamonds;
            if (free) p.freeSpecialRecruits--;
            if (type > 0 && type < 3) p.recruitLit[type] = false;
            if (type < 2) p.recruitLit[type + 1] = true;
            BuildingModule.SendCurrencies(s, 1, 2);
            ByteBuffer b = new ByteBuffer();
            b.WriteByte(type);
            b.WriteByte((byte)count);
            for (int i = 0; i < count; i++) Write(b, p.AddCaptain(Pick(p, type)));
            s.Send(2512, b);
            s.Send(2510, Lighten(p));
        }

        /// <summary>A captain of Data/captain in the type's quality band (basic 2-3, middle 3-4, advanced 4-5, special 5): the first the player lacks, else each in turn.</summary>
        static short Pick(PlayerState p, byte type)
        {
            int min = Math.Min(type + 2, 5), max = Math.Min(type + 3, 5);
            List<Dictionary<string, string>> band = Tables.Rows("captain").FindAll(row => Tables.Int(row, "quality") >= min && Tables.Int(row, "quality") <= max);
            Dictionary<string, string> pick = band.Find(row => !p.captains.Exists(c => c.infoId == Tables.Int(row, "id")));
            return (short)Tables.Int(pick ?? band[p.captainRecruits++ % band.Count], "id");
        }

        /// <summary>1512: count, then per captain id, infoId, promotion star, learn lv, rank lv, star, skills (none: the client adds the defaults), level, exp.</summary>
        public static ByteBuffer Captains(PlayerState p)
        {
            ByteBuffer b = new ByteBuffer();
            b.WriteUInt16((ushort)p.captains.Count);
            foreach (Captain c in p.captains) Write(b, c);
            return b;
        }

        static void Write(ByteBuffer b, Captain c)
        {
            b.WriteInt32(c.id);
            b.WriteInt16(c.infoId);
            b.WriteByte(c.promotionStar);
            b.WriteByte(c.learnLv);
            b.WriteByte(c.rankLv);
            b.WriteByte(c.star);
            b.WriteByte(0);
            b.WriteByte(c.level);
            b.WriteInt32(c.exp);
        }
    }
}
