// Stands in for the game's logic server: the harbour's buildings (ConstructionAction 1300-1399): the list pushed as 1302 on entering, level-up 1303, finish 1305, cancel 1307, a mine's output 1309.
using System;
using System.Collections.Generic;
using Util;

namespace GameServer
{
    public class Building
    {
        public byte id, type, x, y, state;
        public short infoId;
        public int upEnd;          // end of the running level-up (unix seconds), 0 when none
        public int minedSince;     // a mine's output counts from here
        public Dictionary<byte, int> paid = new Dictionary<byte, int>();   // the running level-up's resources, given back on cancel
    }

    public partial class PlayerState
    {
        public List<Building> buildings = new List<Building>();
        /// <summary>Length of the level-up queue.</summary>
        public byte buildQueue = 1;
    }

    public static class BuildingModule
    {
        /// <summary>The buildings of a normal harbour (NormalHarbour), in its order.</summary>
        static readonly byte[] types = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13 };

        public static bool IsMine(byte type) { return type >= 6 && type <= 10; }

        public static void Register()
        {
            World.OnNewPlayer.Add(p =>
            {
                for (int i = 0; i < types.Length; i++)
                {
                    // a new harbour's mines start full
                    Building b = new Building { id = (byte)(i + 1), type = types[i], x = (byte)(i % 4), y = (byte)(i / 4), minedSince = World.Now - 86400 };
                    Dictionary<string, string> row = Tables.Find(IsMine(b.type) ? "mineBuilding" : "functionBuilding", "type", b.type.ToString(), "level", "1");
                    b.infoId = (short)(row != null ? Tables.Int(row, "id") : b.type * 100 + 1);
                    p.buildings.Add(b);
                }
                Open(p);
            });
            LogicServer.OnEnter.Add(s => { Open(s.player); FinishDue(s.player); s.Send(1302, BuildingList(s.player)); });
            LogicServer.On(1303, LevelUp);
            LogicServer.On(1305, FinishLevelUp);
            LogicServer.On(1307, CancelLevelUp);
            LogicServer.On(1309, (s, r) =>
            {
                Building b = Read(s, r);
                if (b == null || !IsMine(b.type)) { s.Tip(2); return; }
                int income = Output(b);
                byte cur = (byte)(b.type - 4);          // gold, steel, oil, colour metal and parts mines: currencies 2-6
                SetAmount(s.player, cur, Amount(s.player, cur) + income);
                b.minedSince = World.Now;
                SendCurrencies(s, cur);
                ByteBuffer o = Head(b);
                o.WriteInt32(income);
                s.Send(1310, o);
            });
        }

        static Dictionary<string, string> Info(Building b)
        {
            return Tables.Find(IsMine(b.type) ? "mineBuilding" : "functionBuilding", "id", b.infoId.ToString());
        }

        /// <summary>A request's island id and building id: the player's building.</summary>
        static Building Read(Session s, ByteBuffer r)
        {
            short island;
            byte id;
            r.ReadInt16(out island);
            r.ReadByte(out id);
            return s.player.buildings.Find(x => x.id == id);
        }

        static ByteBuffer Head(Building b)
        {
            ByteBuffer o = new ByteBuffer();
            o.WriteInt16(1);
            o.WriteByte(b.id);
            return o;
        }

        /// <summary>1303 (island, id, pay): takes the next level's resources (what is lacking from diamonds, 100 a diamond, when pay is 1) and starts the timer; 1304 (island, id, seconds).</summary>
        static void LevelUp(Session s, ByteBuffer r)
        {
            Building b = Read(s, r);
            byte pay;
            r.ReadByte(out pay);
            PlayerState p = s.player;
            Dictionary<string, string> row = b == null ? null : Info(b);
            if (row == null || b.state != 1) { s.Tip(2); return; }
            if (Tables.Int(row, "nextLevelId") == 0) { s.Tip(7); return; }
            if (p.buildings.FindAll(x => x.state == 2).Count >= p.buildQueue) { s.Tip(1003); return; }
            string[] ids = row["upLevelNeedCurrencyTypeIds"].Split('$'), nums = row["upLevelNeedCurrencyNums"].Split('$');
            int dim = LackInDiamonds(p, ids, nums);
            if (dim > 0 && pay == 0) { s.Tip(5); return; }
            if (dim > p.diamond) { s.Tip(3); return; }
            b.paid.Clear();
            Pay(s, ids, nums, dim, b.paid);
            b.state = 2;
            b.upEnd = World.Now + Tables.Int(row, "upLevelNeedTime");
            ByteBuffer o = Head(b);
            o.WriteInt32(b.upEnd - World.Now);
            s.Send(1304, o);
        }

        /// <summary>1305 (island, id, pay): done when the time is up, or now for a diamond a minute left when pay is 1; 1306 (0, island, id). Too early: 1316 with the time left.</summary>
        static void FinishLevelUp(Session s, ByteBuffer r)
        {
            Building b = Read(s, r);
            byte pay;
            r.ReadByte(out pay);
            if (b == null || b.state != 2) { s.Tip(2); return; }
            int left = Math.Max(0, b.upEnd - World.Now);
            if (!PayTime(s, left, pay))
            {
                ByteBuffer t = Head(b);
                t.WriteInt32(left);
                s.Send(1316, t);
                return;
            }
            Finish(b);
            ByteBuffer o = new ByteBuffer();
            o.WriteByte(0);
            o.WriteInt16(1);
            o.WriteByte(b.id);
            s.Send(1306, o);
        }

        /// <summary>1307 (island, id): stops the level-up and gives its resources back; 1308 (island, id).</summary>
        static void CancelLevelUp(Session s, ByteBuffer r)
        {
            Building b = Read(s, r);
            if (b == null || b.state != 2) { s.Tip(2); return; }
            Refund(s, b.paid);
            b.state = 1;
            b.upEnd = 0;
            s.Send(1308, Head(b));
        }

        static void Finish(Building b)
        {
            b.infoId = (short)Tables.Int(Info(b), "nextLevelId");
            b.state = 1;
            b.upEnd = 0;
            b.paid.Clear();
        }

        /// <summary>Level-ups whose time ran out while the player was away.</summary>
        static void FinishDue(PlayerState p)
        {
            foreach (Building b in p.buildings) if (b.state == 2 && b.upEnd <= World.Now) Finish(b);
        }

        /// <summary>The player's amount of a currency (Currency.CURRENCY_TYPE); one the stand-in does not keep reads 0 and takes nothing.</summary>
        public static ref int Money(PlayerState p, byte type)
        {
            switch (type)
            {
                case 1: return ref p.diamond;
                case 2: return ref p.gold;
                case 3: return ref p.iron;
                case 4: return ref p.oil;
                case 5: return ref p.colorMetal;
                case 6: return ref p.partsSpare;
                case 7: return ref p.exp;
                case 8: return ref p.friendPoint;
                case 9: return ref p.feat;
                case 10: return ref p.score;
                case 13: return ref p.prestige;
                case 15: return ref p.pvpPoint;
                case 16: return ref p.guildPoint;
                case 17: return ref p.captainPoint;
                case 18: return ref p.sailorSoul;
            }
            none = 0;
            return ref none;
        }

        static int none;

        public static int Amount(PlayerState p, byte type) => type == 11 ? p.energy : Money(p, type);   // 11: energy, a short

        public static void SetAmount(PlayerState p, byte type, int v) => Money(p, type) = v;

        /// <summary>The diamonds that cover what the player lacks of a cost (a row's '$' lists of currency ids and amounts), 100 of a currency a diamond.</summary>
        public static int LackInDiamonds(PlayerState p, string[] ids, string[] nums)
        {
            int dim = 0;
            for (int i = 0; i < ids.Length; i++) dim += (Math.Max(0, int.Parse(nums[i]) - Amount(p, byte.Parse(ids[i]))) + 99) / 100;
            return dim;
        }

        /// <summary>Takes a cost: what the player has of each currency (kept in paid, when given, to be given back) and the lack as dim diamonds; sends the changed amounts.</summary>
        public static void Pay(Session s, string[] ids, string[] nums, int dim, Dictionary<byte, int> paid = null)
        {
            PlayerState p = s.player;
            byte[] changed = new byte[ids.Length + 1];
            for (int i = 0; i < ids.Length; i++)
            {
                byte t = changed[i] = byte.Parse(ids[i]);
                int have = Amount(p, t), take = Math.Min(have, int.Parse(nums[i]));
                if (paid != null) paid[t] = take;
                SetAmount(p, t, have - take);
            }
            p.diamond -= dim;
            changed[ids.Length] = 1;
            SendCurrencies(s, changed);
        }

        /// <summary>Whether a timer with left seconds may end now: when its time is up, or for a diamond a minute left, taken here, when pay is 1 (too few diamonds show tip 3 when tip is set).</summary>
        public static bool PayTime(Session s, int left, byte pay, bool tip = true)
        {
            int dim = (left + 59) / 60;
            if (left <= 1) return true;
            if (pay == 0 || dim > s.player.diamond)
            {
                if (pay != 0 && tip) s.Tip(3);
                return false;
            }
            s.player.diamond -= dim;
            SendCurrencies(s, 1);
            return true;
        }

        /// <summary>Gives back what a cancelled level-up or research paid, and sends the changed amounts.</summary>
        public static void Refund(Session s, Dictionary<byte, int> paid)
        {
            foreach (KeyValuePair<byte, int> kv in paid) SetAmount(s.player, kv.Key, Amount(s.player, kv.Key) + kv.Value);
            SendCurrencies(s, new List<byte>(paid.Keys).ToArray());
            paid.Clear();
        }

        /// <summary>445 (CodeAction.OnCurrency): count, then each currency's type and new amount.</summary>
        public static void SendCurrencies(Session s, params byte[] types)
        {
            ByteBuffer o = new ByteBuffer();
            o.WriteInt16((short)types.Length);
            foreach (byte t in types)
            {
                o.WriteByte(t);
                o.WriteInt32(Amount(s.player, t));
            }
            s.Send(445, o);
        }

        /// <summary>Opens the buildings whose level (Data/constructionOpen) the player has reached.</summary>
        public static void Open(PlayerState p)
        {
            foreach (Building b in p.buildings)
            {
                Dictionary<string, string> open = Tables.Find("constructionOpen", "id", b.type.ToString());
                if (b.state == 0 && p.level >= Math.Max(1, Tables.Int(open, "lv"))) b.state = 1;
            }
        }

        /// <summary>A mine's stored output: outPut an hour (Data/mineBuilding) since minedSince, up to maxCapacity.</summary>
        public static int Output(Building b)
        {
            Dictionary<string, string> row = Tables.Find("mineBuilding", "id", b.infoId.ToString());
            long made = (long)Tables.Int(row, "outPut") * (World.Now - b.minedSince) / 3600;
            return (int)Math.Min(made, Tables.Int(row, "maxCapacity"));
        }

        /// <summary>1302: queue length, then per building id, type, x, y, state, time left, infoId (and a mine's output).</summary>
        public static ByteBuffer BuildingList(PlayerState p)
        {
            ByteBuffer b = new ByteBuffer();
            b.WriteByte(p.buildQueue);
            foreach (Building x in p.buildings)
            {
                b.WriteByte(x.id);
                b.WriteByte(x.type);
                b.WriteByte(x.x);
                b.WriteByte(x.y);
                b.WriteByte(x.state);
                b.WriteInt32(Math.Max(0, x.upEnd - World.Now));
                b.WriteInt16(x.infoId);
                if (IsMine(x.type)) b.WriteInt32(Output(x));
            }
            return b;
        }
    }
}
