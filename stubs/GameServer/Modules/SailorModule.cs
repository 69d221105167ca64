// Stands in for the game's logic server: the player's sailors (SailorAction 5400-5499), pushed as 5402 on entering: training 5403 and its reset 5405/5407, a place on a ship 5409/5413,
// dismissal 5411 and its reward 5425, level-up 5423 and a ship's auto level-up 5427; and their hiring in the school (SchoolAction 2501-2505).
using System.Collections.Generic;
using System.Linq;
using Util;

namespace GameServer
{
    public class Sailor
    {
        public int id;
        public ushort infoId;
        public byte level = 1, currentLv = 1;
        public byte type;                 // SailorType: 1 gunner, 2 seaman (Data/sailor hugeTypeId)
        public ushort atk, hp, hit, dodge, crit, resistCrit;   // upgrades so far
        /// <summary>Each training's six properties (atk, hp, hit, dodge, crit, resistCrit), the first at level 1.</summary>
        public List<ushort[]> trainings = new List<ushort[]>();
    }

    public partial class PlayerState
    {
        public List<Sailor> sailors = new List<Sailor>();
        public int nextSailorId = 1;
        /// <summary>The school's sailors for hire (Data/sailor infoIds, 0 once hired), the list's rolls so far, the free rolls left.</summary>
        public List<ushort> staff = new List<ushort>();
        public int staffRolls, staffFreeRolls = 3;

        public Sailor AddSailor(ushort infoId)
        {
            Dictionary<string, string> row = Tables.Find("sailor", "infoId", infoId.ToString());
            Sailor s = new Sailor { id = nextSailorId++, infoId = infoId, type = (byte)Tables.Int(row, "hugeTypeId") };
            sailors.Add(s);
            return s;
        }
    }

    public static class SailorModule
    {
        public static void Register()
        {
            // a new player starts with one of each sailor of Data/sailor
            World.OnNewPlayer.Add(p =>
            {
                foreach (Dictionary<string, string> row in Tables.Rows("sailor")) p.AddSailor((ushort)Tables.Int(row, "infoId"));
            });
            LogicServer.OnEnter.Add(s => s.Send(5402, Sailors(s.player)));
            // 2501 → 2502 the sailors for hire (the first list rolled on the first ask)
            LogicServer.On(2501, (s, r) =>
            {
                if (s.player.staff.Count == 0) Roll(s.player);
                s.Send(2502, Staff(s.player));
            });
            // 2503 (infoId) → gold (445), 2504 the new sailor's id and infoId; the sailor's recruitFee in gold
            LogicServer.On(2503, (s, r) =>
            {
                ushort infoId;
                r.ReadUInt16(out infoId);
                PlayerState p = s.player;
                int slot = infoId == 0 ? -1 : p.staff.IndexOf(infoId);
                int fee = Tables.Int(Tables.Find("sailor", "infoId", infoId.ToString()), "recruitFee");
                ushort tip = slot < 0 ? (ushort)2 : p.sailors.Count >= Config.MaxSailorCount ? (ushort)9 : p.gold < fee ? (ushort)4 : (ushort)0;
                if (tip != 0)
                {
                    s.Tip(tip);
                    return;
                }
                p.gold -= fee;
                p.staff[slot] = 0;
                Sailor sailor = p.AddSailor(infoId);
                BuildingModule.SendCurrencies(s, 2);
                ByteBuffer b = new ByteBuffer();
                b.WriteInt32(sailor.id);
                b.WriteUInt16(sailor.infoId);
                s.Send(2504, b);
            });
            // 2505 (hire flag) → a new list (2502), free while free rolls are left, else for diamonds (445)
            LogicServer.On(2505, (s, r) =>
            {
                PlayerState p = s.player;
                if (p.staffFreeRolls > 0) p.staffFreeRolls--;
                else if (p.diamond < RollDiamonds)
                {
                    s.Tip(3);
                    return;
                }
                else
                {
                    p.diamond -= RollDiamonds;
                    BuildingModule.SendCurrencies(s, 1);
                }
                Roll(p);
                    s.Send(2502, Staff(p));
            });
            LogicServer.On(5403, Train);
            LogicServer.On(5405, (s, r) => { Sailor sailor = Find(s, r); if (sailor != null) s.Send(5406, Trainings(sailor)); });
            LogicServer.On(5407, ResetTrainings);
            LogicServer.On(5409, Place);
            LogicServer.On(5413, Unplace);
            LogicServer.On(5411, Dismiss);
            // 5425 (count, ids) → 5426 the gold and sailor souls their dismissal gives
            LogicServer.On(5425, (s, r) =>
            {
                List<Sailor> list = ReadList(s, r);
                ByteBuffer b = new ByteBuffer();
                b.WriteInt32(list.Sum(ReturnGold));
                b.WriteInt32(list.Sum(x => Soul(x)));
                s.Send(5426, b);
            });
            LogicServer.On(5423, LevelUp);
            LogicServer.On(5427, AutoLevelUp);
        }

        static Dictionary<string, string> Row(Sailor s) { return Tables.Find("sailor", "infoId", s.infoId.ToString()); }

        /// <summary>The gold a dismissal gives back: 80% of the level-ups' gold.</summary>
        public static int ReturnGold(Sailor s) { return Tables.Int(Row(s), "upLevelNeedGold") * (s.currentLv - 1) * 8 / 10; }

        static int Soul(Sailor s) { return Tables.Int(Row(s), "awardSoldiers"); }

        static Sailor Find(Session s, ByteBuffer r)
        {
            int id;
            r.ReadInt32(out id);
            Sailor sailor = s.player.sailors.Find(x => x.id == id);
            if (sailor == null) s.Tip(2);
            return sailor;
        }

        static List<Sailor> ReadList(Session s, ByteBuffer r)
        {
            ushort n;
            r.ReadUInt16(out n);
            List<Sailor> list = new List<Sailor>();
            for (int i = 0; i < n; i++)
            {
                int id;
                r.ReadInt32(out id);
                Sailor sailor = s.player.sailors.Find(x => x.id == id);
                if (sailor != null) list.Add(sailor);
            }
            return list;
        }

        /// <summary>5403 (id): a training adds a tenth of the sailor's main property and one of its other two (gunner atk, crit, hit; seaman hp, resistCrit, dodge); 5404 id, infoId, level, the six added.</summary>
        static void Train(Session s, ByteBuffer r)
        {
            Sailor sailor = Find(s, r);
            if (sailor == null) return;
            Dictionary<string, string> row = Row(sailor);
            bool gunner = sailor.type == 1;
            ushort[] t = { (ushort)(gunner ? Tables.Int(row, "atk") / 10 : 0), (ushort)(gunner ? 0 : Tables.Int(row, "hpVolume") / 10), (ushort)(gunner ? 1 : 0), (ushort)(gunner ? 0 : 1), (ushort)(gunner ? 1 : 0), (ushort)(gunner ? 0 : 1) };
            sailor.trainings.Add(t);
            sailor.level++;
            Add(sailor, t, 1);
            ByteBuffer b = new ByteBuffer();
            b.WriteInt32(sailor.id);
            b.WriteUInt16(sailor.infoId);
            b.WriteByte(sailor.level);
            foreach (ushort v in t) b.WriteUInt16(v);
            s.Send(5404, b);
        }

        static void Add(Sailor s, ushort[] t, int sign)
        {
            s.atk = (ushort)(s.atk + sign * t[0]);
            s.hp = (ushort)(s.hp + sign * t[1]);
            s.hit = (ushort)(s.hit + sign * t[2]);
            s.dodge = (ushort)(s.dodge + sign * t[3]);
            s.crit = (ushort)(s.crit + sign * t[4]);
            s.resistCrit = (ushort)(s.resistCrit + sign * t[5]);
        }

        /// <summary>5406: id, count, each training's six properties.</summary>
        static ByteBuffer Trainings(Sailor sailor)
        {
            ByteBuffer b = new ByteBuffer();
            b.WriteInt32(sailor.id);
            b.WriteByte((byte)sailor.trainings.Count);
            foreach (ushort[] t in sailor.trainings) foreach (ushort v in t) b.WriteUInt16(v);
            return b;
        }

        /// <summary>5407 (id, count, levels): gives up what the trainings of those levels added; the trainings again (5406).</summary>
        static void ResetTrainings(Session s, ByteBuffer r)
        {
            Sailor sailor = Find(s, r);
            if (sailor == null) return;
            byte n;
            r.ReadByte(out n);
            for (int i = 0; i < n; i++)
            {
                byte level;
                r.ReadByte(out level);
                if (level < 1 || level > sailor.trainings.Count) continue;
                Add(sailor, sailor.trainings[level - 1], -1);
                sailor.trainings[level - 1] = new ushort[6];
            }
            s.Send(5406, Trainings(sailor));
        }

        /// <summary>A request's ship, cabin (sailor type 1 gunner, 2 seaman) and position: the cabin index, or -1 with tip 2.</summary>
        static int Cabin(Session s, ByteBuffer r, out Ship ship, out byte type, out byte pos)
        {
            ushort shipId;
            r.ReadUInt16(out shipId);
            r.ReadByte(out type);
            r.ReadByte(out pos);
            ship = s.player.GetShip(shipId);
            int c = type - 1;
            if (ship == null || c < 0 || c > 1 || pos >= ship.cabinState[c].Length || ship.cabinState[c][pos] == 0) { s.Tip(2); return -1; }
            return c;
        }

        /// <summary>Takes a sailor from the place it has on any ship.</summary>
        static void Unplace(PlayerState p, int sailorId)
        {
            foreach (Ship ship in p.ships)
                for (int c = 0; c < 2; c++)
                    for (int i = 0; i < ship.cabinSailor[c].Length; i++)
                        if (ship.cabinSailor[c][i] == sailorId && ship.cabinState[c][i] == 2) { ship.cabinState[c][i] = 1; ship.cabinSailor[c][i] = 0; }
        }

        /// <summary>5409 (ship, type, position, sailor): puts the sailor there (from where it was), the one there leaves; 5410 ship, type, position, new and old sailor.</summary>
        static void Place(Session s, ByteBuffer r)
        {
            Ship ship;
            byte type, pos;
            int c = Cabin(s, r, out ship, out type, out pos), id;
            r.ReadInt32(out id);
            if (c < 0) return;
            Sailor sailor = s.player.sailors.Find(x => x.id == id);
            if (sailor == null || sailor.type != type) { s.Tip(2); return; }
            int old = ship.cabinState[c][pos] == 2 ? ship.cabinSailor[c][pos] : 0;
            Unplace(s.player, id);
            ship.cabinState[c][pos] = 2;
            ship.cabinSailor[c][pos] = id;
            ByteBuffer b = new ByteBuffer();
            b.WriteUInt16(ship.id);
            b.WriteByte(type);
            b.WriteByte(pos);
            b.WriteInt32(id);
            b.WriteInt32(old);
            s.Send(5410, b);
        }

        /// <summary>5413 (ship, type, position): the sailor there leaves the ship; 5414 ship, type, position.</summary>
        static void Unplace(Session s, ByteBuffer r)
        {
            Ship ship;
            byte type, pos;
            int c = Cabin(s, r, out ship, out type, out pos);
            if (c < 0 || ship.cabinState[c][pos] != 2) { if (c >= 0) s.Tip(2); return; }
            ship.cabinState[c][pos] = 1;
            ship.cabinSailor[c][pos] = 0;
            ByteBuffer b = new ByteBuffer();
            b.WriteUInt16(ship.id);
            b.WriteByte(type);
            b.WriteByte(pos);
            s.Send(5414, b);
        }

        /// <summary>5411 (count, ids): the sailors leave (and their ships) for their return gold and souls (445); 5412 count, ids, the gold, the souls.</summary>
        static void Dismiss(Session s, ByteBuffer r)
        {
            PlayerState p = s.player;
            List<Sailor> list = ReadList(s, r);
            int gold = list.Sum(ReturnGold), soul = list.Sum(x => Soul(x));
            foreach (Sailor sailor in list)
            {
                Unplace(p, sailor.id);
                p.sailors.Remove(sailor);
            }
            p.gold += gold;
            p.sailorSoul += soul;
            BuildingModule.SendCurrencies(s, 2, 18);
            ByteBuffer b = new ByteBuffer();
            b.WriteUInt16((ushort)list.Count);
            foreach (Sailor sailor in list) b.WriteInt32(sailor.id);
            b.WriteInt32(gold);
            b.WriteInt32(soul);
            s.Send(5412, b);
        }

        /// <summary>5423 (id, pay lack in diamonds): a level up for the sailor's upLevelNeedGold (445); 5424 id, infoId, level. Too little gold shows tip 4, too few diamonds tip 3.</summary>
        static void LevelUp(Session s, ByteBuffer r)
        {
            Sailor sailor = Find(s, r);
            byte dim;
            r.ReadByte(out dim);
            if (sailor == null) return;
            string[] ids = { "2" }, nums = { Tables.Int(Row(sailor), "upLevelNeedGold").ToString() };
            int lack = BuildingModule.LackInDiamonds(s.player, ids, nums);
            if (lack > 0 && (dim == 0 || lack > s.player.diamond)) { s.Tip(dim == 0 ? (ushort)4 : (ushort)3); return; }
            BuildingModule.Pay(s, ids, nums, lack);
            sailor.currentLv++;
            ByteBuffer b = new ByteBuffer();
            b.WriteInt32(sailor.id);
            b.WriteUInt16(sailor.infoId);
            b.WriteByte(sailor.currentLv);
            s.Send(5424, b);
        }

        /// <summary>5427 (ship): each sailor aboard levels up to the player's level while the gold lasts (445); 5428 count, per sailor id, infoId, old and new level, crits (none), gold spent, position.</summary>
        static void AutoLevelUp(Session s, ByteBuffer r)
        {
            int shipId;
            r.ReadInt32(out shipId);
            PlayerState p = s.player;
            Ship ship = p.GetShip(shipId);
            ByteBuffer list = new ByteBuffer();
            byte count = 0;
            for (int c = 0; ship != null && c < 2; c++)
                for (byte i = 0; i < ship.cabinSailor[c].Length; i++)
                {
                    Sailor sailor = ship.cabinState[c][i] == 2 ? p.sailors.Find(x => x.id == ship.cabinSailor[c][i]) : null;
                    if (sailor == null) continue;
                    int fee = Tables.Int(Row(sailor), "upLevelNeedGold"), spent = 0;
                    byte old = sailor.currentLv;
                    for (; sailor.currentLv < p.level && p.gold >= fee; sailor.currentLv++, spent += fee) p.gold -= fee;
                    if (spent == 0) continue;
                    count++;
                    list.WriteInt32(sailor.id);
                    list.WriteUInt16(sailor.infoId);
                    list.WriteByte(old);
                    list.WriteByte(sailor.currentLv);
                    list.WriteByte(0);
                    list.WriteInt32(spent);
                    list.WriteByte(i);
                }
            if (count == 0) { s.Tip(4); return; }
            BuildingModule.SendCurrencies(s, 2);
            ByteBuffer b = new ByteBuffer();
            b.WriteByte(count);
            b.WriteByteArray(list.ToArray());
            s.Send(5428, b);
        }

        const ushort RollDiamonds = 20;

        /// <summary>A new list for hire: the sailors of Data/sailor, each roll starting one further.</summary>
        static void Roll(PlayerState p)
        {
            List<Dictionary<string, string>> rows = Tables.Rows("sailor");
            p.staff.Clear();
            for (int i = 0; i < rows.Count; i++) p.staff.Add((ushort)Tables.Int(rows[(p.staffRolls + i) % rows.Count], "infoId"));
            p.staffRolls++;
        }

        /// <summary>2502: the free rolls left, the diamonds of a roll, count, each sailor's infoId.</summary>
        static ByteBuffer Staff(PlayerState p)
        {
            ByteBuffer b = new ByteBuffer();
            b.WriteByte((byte)p.staffFreeRolls);
            b.WriteUInt16(RollDiamonds);
            b.WriteByte((byte)p.staff.Count);
            foreach (ushort id in p.staff) b.WriteUInt16(id);
            return b;
        }

        /// <summary>5402: count, then per sailor id, infoId, level, the six upgraded properties, current level.</summary>
        public static ByteBuffer Sailors(PlayerState p)
        {
            ByteBuffer b = new ByteBuffer();
            b.WriteUInt16((ushort)p.sailors.Count);
            foreach (Sailor s in p.sailors)
            {
                b.WriteInt32(s.id);
                b.WriteUInt16(s.infoId);
                b.WriteByte(s.level);
                b.WriteUInt16(s.atk);
                b.WriteUInt16(s.hp);
                b.WriteUInt16(s.hit);
                b.WriteUInt16(s.dodge);
                b.WriteUInt16(s.crit);
                b.WriteUInt16(s.resistCrit);
                b.WriteByte(s.currentLv);
            }
            return b;
        }
    }
}
