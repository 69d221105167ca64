// Stands in for the game's logic server: the player's captains (OfficerAction 1500-1599), pushed as 1512 on entering: a skill's refresh 1513 and level-up 1515, firing 1517 and its goods 1527,
// the star 1519, promotion 1529, learning 1531 and rank 1533, exp (1524) from an exp book; and their recruiting in the school (SchoolAction 2507-2512).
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
        /// <summary>The skills the client is sent (Data/captain secondSpellId, thirdSpellId, forthSpellId): id, open (1) or not, level.</summary>
        public List<int[]> skills = new List<int[]>();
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
            Dictionary<string, string> row = Tables.Find("captain", "id", infoId.ToString());
            foreach (string f in new[] { "secondSpellId", "thirdSpellId", "forthSpellId" })
                if (Tables.Int(row, f) != 0) c.skills.Add(new[] { Tables.Int(row, f), c.skills.Count == 0 ? 1 : 0, 1 });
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
            LogicServer.On(1513, RefreshSkill);
            LogicServer.On(1515, UpgradeSkill);
            LogicServer.On(1519, UpgradeStar);
            LogicServer.On(1527, (s, r) =>
            {
                ByteBuffer b = new ByteBuffer();
                WriteFireGoods(b, ReadShortList(s, r));
                s.Send(1528, b);
            });
            LogicServer.On(1517, Fire);
            LogicServer.On(1529, Promote);
            LogicServer.On(1531, Learn);
            LogicServer.On(1533, RankUp);
        }

        static Dictionary<string, string> Row(Captain c) { return Tables.Find("captain", "id", c.infoId.ToString()); }

        static Captain Find(Session s, int id)
        {
            Captain c = s.player.captains.Find(x => x.id == id);
            if (c == null) s.Tip(2);
            return c;
        }

        static Captain Read(Session s, ByteBuffer r)
        {
            int id;
            r.ReadInt32(out id);
            return Find(s, id);
        }

        static List<Captain> ReadShortList(Session s, ByteBuffer r)
        {
            short n;
            r.ReadInt16(out n);
            List<Captain> list = new List<Captain>();
            for (int i = 0; i < n; i++)
            {
                int id;
                r.ReadInt32(out id);
                Captain c = s.player.captains.Find(x => x.id == id);
                if (c != null) list.Add(c);
            }
            return list;
        }

        static int Count(PlayerState p, int item)
        {
            int n;
            p.items.TryGetValue((ushort)item, out n);
            return n;
        }

        /// <summary>1513 (captain, skill index): the skill becomes the next spell of Data/spell the captain lacks; 1514 captain, index, the new skill.</summary>
        static void RefreshSkill(Session s, ByteBuffer r)
        {
            Captain c = Read(s, r);
            byte index;
            r.ReadByte(out index);
            if (c == null) return;
            if (index >= c.skills.Count) { s.Tip(2); return; }
            List<Dictionary<string, string>> spells = Tables.Rows("spell");
            int at = spells.FindIndex(row => Tables.Int(row, "id") == c.skills[index][0]);
            for (int i = 1; i <= spells.Count; i++)
            {
                int id = Tables.Int(spells[(at + i) % spells.Count], "id");
                if (c.skills.Exists(k => k[0] == id)) continue;
                c.skills[index][0] = id;
                break;
            }
            ByteBuffer b = new ByteBuffer();
            b.WriteInt32(c.id);
            b.WriteByte(index);
            b.WriteInt16((short)c.skills[index][0]);
            s.Send(1514, b);
        }

        /// <summary>1515 (captain, skill index, pay lack in diamonds): the skill's level-up for its Data/captainUplevelSpell gold and items (445, 447); 1516 captain, index. Too few items tip 13002, too little gold tip 4, too few diamonds tip 3.</summary>
        static void UpgradeSkill(Session s, ByteBuffer r)
        {
            Captain c = Read(s, r);
            byte index, dim;
            r.ReadByte(out index);
            r.ReadByte(out dim);
            if (c == null) return;
            if (index >= c.skills.Count || c.skills[index][1] == 0 || c.skills[index][2] >= c.level) { s.Tip(22019); return; }
            Dictionary<string, string> row = Tables.Find("captainUplevelSpell", "level", c.skills[index][2].ToString());
            string[] item = row["uplevelNeedItemAndNum"].Split('$'), ids = { "2" }, nums = { row["uplevelNeedGold"] };
            int lack = BuildingModule.LackInDiamonds(s.player, ids, nums);
            ushort tip = Count(s.player, int.Parse(item[0])) < int.Parse(item[1]) ? (ushort)13002 : lack > 0 && dim == 0 ? (ushort)4 : lack > s.player.diamond ? (ushort)3 : (ushort)0;
            if (tip != 0) { s.Tip(tip); return; }
            BuildingModule.Pay(s, ids, nums, lack);
            BackpackModule.Take(s, ushort.Parse(item[0]), int.Parse(item[1]));
            c.skills[index][2]++;
            ByteBuffer b = new ByteBuffer();
            b.WriteInt32(c.id);
            b.WriteByte(index);
            s.Send(1516, b);
        }

        /// <summary>1519 (captain): the star opens the first closed skill for the captain's openSpellNeedItems of that skill (the client's defaults, 447); 1520 captain, star, and 1522 captain, the skill opened. Too few items tip 13002.</summary>
        static void UpgradeStar(Session s, ByteBuffer r)
        {
            Captain c = Read(s, r);
            if (c == null) return;
            int index = c.skills.FindIndex(k => k[1] == 0);
            if (index < 0) { s.Tip(22016); return; }
            string[] need = OpenSpellNeedItems[Math.Max(0, index - 1)].Split('$');
            if (Count(s.player, int.Parse(need[0])) < int.Parse(need[1])) { s.Tip(13002); return; }
            BackpackModule.Take(s, ushort.Parse(need[0]), int.Parse(need[1]));
            c.skills[index][1] = 1;
            c.star++;
            ByteBuffer b = new ByteBuffer();
            b.WriteInt32(c.id);
            b.WriteByte(c.star);
            s.Send(1520, b);
            b = new ByteBuffer();
            b.WriteInt32(c.id);
            b.WriteByte((byte)index);
            s.Send(1522, b);
        }

        /// <summary>The items that open a captain's skills, as the client's OfficerInfo.openSpellNeedItems has them.</summary>
        static readonly string[] OpenSpellNeedItems = { "2020$2", "2019$3", "2019$3", "2019$3", "2019$3" };

        /// <summary>What firing captains gives: half their recruitFee in gold, ten captain points a quality, skill books (2019) as many as the quality, advanced ones (2020) half that, one promotion item (2315).</summary>
        static int[] FireGoods(List<Captain> list)
        {
            int gold = 0, points = 0, books = 0, advanced = 0;
            foreach (Captain c in list)
            {
                int q = Tables.Int(Row(c), "quality");
                gold += Tables.Int(Row(c), "recruitFee") / 2;
                points += 10 * q;
                books += q;
                advanced += q / 2;
            }
            return new[] { gold, points, books, advanced, list.Count };
        }

        /// <summary>The gold, captain points, count, each item id and count (1518 and 1528 end with these).</summary>
        static void WriteFireGoods(ByteBuffer b, List<Captain> list)
        {
            int[] g = FireGoods(list);
            b.WriteInt32(g[0]);
            b.WriteInt32(g[1]);
            int[][] items = { new[] { 2019, g[2] }, new[] { 2020, g[3] }, new[] { 2315, g[4] } };
            int[][] given = Array.FindAll(items, i => i[1] > 0);
            b.WriteByte((byte)given.Length);
            foreach (int[] i in given)
            {
                b.WriteUInt16((ushort)i[0]);
                b.WriteUInt16((ushort)i[1]);
            }
        }

        /// <summary>1517 (count, ids): the captains leave (and their ships) for the goods of 1528 (445, 446); 1518 count, ids, then the goods.</summary>
        static void Fire(Session s, ByteBuffer r)
        {
            List<Captain> list = ReadShortList(s, r);
            int[] g = FireGoods(list);
            foreach (Captain c in list)
            {
                s.player.captains.Remove(c);
                foreach (Ship ship in s.player.ships) if (ship.captainId == c.id) ship.captainId = 0;
            }
            ActivityModule.Give(s, new[] { 1, 2, g[0], 1, 17, g[1], 3, 2019, g[2], 3, 2020, g[3], 3, 2315, g[4] });
            ByteBuffer b = new ByteBuffer();
            b.WriteInt16((short)list.Count);
            foreach (Captain c in list) b.WriteInt32(c.id);
            WriteFireGoods(b, list);
            s.Send(1518, b);
        }

        /// <summary>1529 (captain, consumed ids "a$b"): the promotion star rises for the Data/captain promotionNeedCaptainNums same-named captains and promotionNeedItemNums of item 2315 (447); 1530 captain, the ids, whether its promotion skill opened. Too few tip 13002.</summary>
        static void Promote(Session s, ByteBuffer r)
        {
            Captain c = Read(s, r);
            string ids;
            r.ReadStringByInt16(out ids);
            if (c == null) return;
            List<Captain> consumed = new List<Captain>();
            foreach (string id in ids.Split(new[] { '$' }, StringSplitOptions.RemoveEmptyEntries))
            {
                Captain x = s.player.captains.Find(k => k.id == int.Parse(id) && k.id != c.id && k.infoId == c.infoId);
                if (x != null) consumed.Add(x);
            }
            string[] items = Row(c)["promotionNeedItemNums"].Split('$');
            string[] captains = Row(c)["promotionNeedCaptainNums"].Split('$');
            if (c.promotionStar >= items.Length) { s.Tip(22042); return; }
            int needItems = int.Parse(items[c.promotionStar]);
            if (consumed.Count < int.Parse(captains[c.promotionStar]) || Count(s.player, 2315) < needItems) { s.Tip(13002); return; }
            BackpackModule.Take(s, 2315, needItems);
            foreach (Captain x in consumed) s.player.captains.Remove(x);
            c.promotionStar++;
            ByteBuffer b = new ByteBuffer();
            b.WriteInt32(c.id);
            b.WriteStringByInt16(ids);
            b.WriteByte((byte)(c.promotionStar == 5 ? 1 : 0));
            s.Send(1530, b);
        }

        /// <summary>1532: captain, learn level, rank level, the consumed captains' ids ("a$b").</summary>
        static void SendLearn(Session s, Captain c, string consumed)
        {
            ByteBuffer b = new ByteBuffer();
            b.WriteInt32(c.id);
            b.WriteByte(c.learnLv);
            b.WriteByte(c.rankLv);
            b.WriteStringByInt16(consumed);
            s.Send(1532, b);
        }

        const int LearnGold = 1000, MaxLearnLv = 5;

        /// <summary>1531 (captain): a learn level for 1000 gold (445), up to 5; 1532. Too little gold tip 4, at the top tip 22042.</summary>
        static void Learn(Session s, ByteBuffer r)
        {
            Captain c = Read(s, r);
            if (c == null) return;
            ushort tip = c.learnLv >= MaxLearnLv ? (ushort)22042 : s.player.gold < LearnGold ? (ushort)4 : (ushort)0;
            if (tip != 0) { s.Tip(tip); return; }
            s.player.gold -= LearnGold;
            BuildingModule.SendCurrencies(s, 2);
            c.learnLv++;
            SendLearn(s, c, "");
        }

        /// <summary>1533 (captain, count, consumed ids): at the top learn level, the rank rises (to one Data/captainRank has) for the rankNeedKa of its present rank in other captains; learn starts again (1532 with learn level 0).</summary>
        static void RankUp(Session s, ByteBuffer r)
        {
            Captain c = Read(s, r);
            byte n;
            r.ReadByte(out n);
            List<Captain> consumed = new List<Captain>();
            for (int i = 0; i < n; i++)
            {
                int id;
                r.ReadInt32(out id);
                Captain x = s.player.captains.Find(k => k.id == id);
                if (x != null && c != null && x != c) consumed.Add(x);
            }
            if (c == null) return;
            Dictionary<string, string> rank = Tables.Find("captainRank", "junxian", c.rankLv.ToString());
            if (Tables.Find("captainRank", "junxian", (c.rankLv + 1).ToString()) == null || c.learnLv < MaxLearnLv || consumed.Count < Tables.Int(rank, "rankNeedKa")) { s.Tip(22042); return; }
            foreach (Captain x in consumed) s.player.captains.Remove(x);
            c.rankLv++;
            c.learnLv = 0;
            SendLearn(s, c, string.Join("$", consumed.ConvertAll(x => x.id.ToString())));
        }

        /// <summary>Exp for a captain (an exp book's): levels by Data/captainExp; 1524 captain, level, exp.</summary>
        public static void AddExp(Session s, int captainId, int exp)
        {
            Captain c = Find(s, captainId);
            if (c == null) return;
            c.exp += exp;
            for (Dictionary<string, string> row; (row = Tables.Find("captainExp", "lv", c.level.ToString())) != null && c.exp >= Tables.Int(row, "exp"); c.level++) c.exp -= Tables.Int(row, "exp");
            ByteBuffer b = new ByteBuffer();
            b.WriteInt32(c.id);
            b.WriteByte(c.level);
            b.WriteInt32(c.exp);
            s.Send(1524, b);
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

        /// <summary>1512: count, then per captain id, infoId, promotion star, learn lv, rank lv, star, skills (count, each id, open, level; the client adds the special ones), level, exp.</summary>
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
            b.WriteByte((byte)c.skills.Count);
            foreach (int[] k in c.skills)
            {
                b.WriteInt16((short)k[0]);
                b.WriteByte((byte)k[1]);
                b.WriteByte((byte)k[2]);
            }
            b.WriteByte(c.level);
            b.WriteInt32(c.exp);
        }
    }
}
