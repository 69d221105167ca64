// Stands in for the game's logic server: the rest of the ship house (ShipHouseAction): two fleet positions swapped 1207, a part made 1209, replaced 1211, repaired 1213, all parts of ships repaired 1215, ships repaired 1231, a ship's reform 1241 and its success points 1243, its souls 1245, its awakening 1247; equipment put on a ship 1103 and taken off 1105 (WarshipAction).
using System;
using System.Collections.Generic;
using Util;

namespace GameServer
{
    public static class ShipRefitModule
    {
        public static void Register()
        {
            LogicServer.On(1207, ChangePos);
            LogicServer.On(1209, (s, r) => SetPart(s, r, 1210, true));
            LogicServer.On(1211, (s, r) => SetPart(s, r, 1212, false));
            LogicServer.On(1213, RepairUnit);
            LogicServer.On(1215, RepairAllUnits);
            LogicServer.On(1231, RepairShips);
            LogicServer.On(1241, Reform);
            LogicServer.On(1243, SuccessPoint);
            LogicServer.On(1245, Soul);
            LogicServer.On(1247, Awaken);
            LogicServer.On(WarshipAction.ApplyEquipId, (s, r) => Equip(s, r, true));
            LogicServer.On(WarshipAction.ApplyUnEquipId, (s, r) => Equip(s, r, false));
        }

        /// <summary>1207 (fleet, position, position): the ship at the first position goes to the second (swapping with the one there); 1208 (fleet, position, position).</summary>
        static void ChangePos(Session s, ByteBuffer r)
        {
            byte team, from, to;
            r.ReadByte(out team);
            r.ReadByte(out from);
            r.ReadByte(out to);
            ushort[] t;
            if (!s.player.teams.TryGetValue(team, out t) || from >= t.Length || to >= t.Length || t[from] == 0) { s.Tip(2); return; }
            ushort id = t[from];
            t[from] = t[to];
            t[to] = id;
            ByteBuffer o = new ByteBuffer();
            o.WriteByte(team);
            o.WriteByte(from);
            o.WriteByte(to);
            s.Send(1208, o);
        }

        /// <summary>A part row (Data/part, Data/cannon for guns).</summary>
        static Dictionary<string, string> Part(int infoId)
        {
            return Tables.Find("part", "id", infoId.ToString()) ?? Tables.Find("cannon", "id", infoId.ToString());
        }

        /// <summary>1209 (ship, type, part): the ship's parts of that type, being that part (the one OnCreatUnit looks up), are made for its level-up cost; 1211: the ship's parts of that type become that part (of the same type, not above the ship's level); 1210/1212 (ship, type, part, 1).</summary>
        static void SetPart(Session s, ByteBuffer r, ushort reply, bool make)
        {
            short id, type;
            ushort info;   // written as a short: a gun's id is above 32767
            r.ReadInt16(out id);
            r.ReadInt16(out type);
            r.ReadUInt16(out info);
            PlayerState p = s.player;
            Ship ship = p.GetShip(id);
            Dictionary<string, string> row = Part(info), ws = Tables.Find("warship", "id", id.ToString());
            List<ShipUnit> units = ship == null ? new List<ShipUnit>() : ship.units.FindAll(u => u.type == type);
            if (ship == null || row == null || Tables.Int(row, "typeId") != type || !make && units.Count == 0 || Tables.Int(row, "lv") > Tables.Int(ws, "maxLevel") || units.Exists(u => u.upEnd != 0)) { s.Tip(2); return; }
            if (make)
            {
                if (!units.Exists(u => u.infoId == info)) { s.Tip(2); return; }
                string[] ids = Split(row, "upLevelNeedCurrencyTypeIds"), nums = Split(row, "upLevelNeedCurrencyNums");
                if (BuildingModule.LackInDiamonds(p, ids, nums) > 0) { s.Tip(5); return; }
                if (ids.Length > 0) BuildingModule.Pay(s, ids, nums, 0);
            }
            else foreach (ShipUnit u in units) u.infoId = info;
            ByteBuffer o = new ByteBuffer();
            o.WriteUInt16((ushort)id);
            o.WriteUInt16((ushort)type);
            o.WriteUInt16(info);
            o.WriteByte(1);
            s.Send(reply, o);
        }

        static string[] Split(Dictionary<string, string> row, string field)
        {
            string v;
            return row != null && row.TryGetValue(field, out v) && v != "" ? v.Split('$') : new string[0];
        }

        /// <summary>Pays a repair cost (a row's repairNeedCurrency lists, times n), the lack from diamonds, 100 a diamond, when pay is 1; false (with the tip) when it can't.</summary>
        static bool PayRepair(Session s, List<string> ids, List<string> nums, byte pay)
        {
            string[] i = ids.ToArray(), n = nums.ToArray();
            int dim = BuildingModule.LackInDiamonds(s.player, i, n);
            if (dim > 0 && pay == 0) { s.Tip(5); return false; }
            if (dim > s.player.diamond) { s.Tip(3); return false; }
            if (i.Length > 0) BuildingModule.Pay(s, i, n, dim);
            return true;
        }

        /// <summary>Adds a row's repair cost to a sum of costs.</summary>
        static void AddCost(Dictionary<string, string> row, List<string> ids, List<string> nums)
        {
            string[] i = Split(row, "repairNeedCurrencyTypeIds"), n = Split(row, "repairNeedCurrencyNums");
            for (int k = 0; k < i.Length && k < n.Length; k++)
            {
                int at = ids.IndexOf(i[k]);
                if (at < 0) { ids.Add(i[k]); nums.Add(n[k]); }
                else nums[at] = (int.Parse(nums[at]) + int.Parse(n[k])).ToString();
            }
        }

        /// <summary>1213 (ship, type, part): the ship's parts of that type are repaired for the part's repair cost; 1214 (ship, type, part, 1).</summary>
        static void RepairUnit(Session s, ByteBuffer r)
        {
            short id, type;
            ushort info;   // written as a short: a gun's id is above 32767
            r.ReadInt16(out id);
            r.ReadInt16(out type);
            r.ReadUInt16(out info);
            Ship ship = s.player.GetShip(id);
            if (ship == null || !ship.units.Exists(u => u.type == type)) { s.Tip(2); return; }
            List<string> ids = new List<string>(), nums = new List<string>();
            AddCost(Part(info), ids, nums);
            if (!PayRepair(s, ids, nums, 0)) return;
            ByteBuffer o = new ByteBuffer();
            o.WriteUInt16((ushort)id);
            o.WriteUInt16((ushort)type);
            o.WriteUInt16(info);
            o.WriteByte(1);
            s.Send(1214, o);
        }

        /// <summary>Reads (count, ship ids) and the ships the player has among them.</summary>
        static List<Ship> ReadShips(Session s, ByteBuffer r)
        {
            byte n;
            r.ReadByte(out n);
            List<Ship> ships = new List<Ship>();
            for (int i = 0; i < n; i++)
            {
                short id;
                r.ReadInt16(out id);
                Ship ship = s.player.GetShip(id);
                if (ship != null && !ships.Contains(ship)) ships.Add(ship);
            }
            return ships;
        }

        /// <summary>1215 (count, ships): every part of those ships is repaired for the sum of the parts' repair costs; 1216 (count, ships, 1).</summary>
        static void RepairAllUnits(Session s, ByteBuffer r)
        {
            List<Ship> ships = ReadShips(s, r);
            if (ships.Count == 0) { s.Tip(2); return; }
            List<string> ids = new List<string>(), nums = new List<string>();
            foreach (Ship ship in ships) foreach (ShipUnit u in ship.units) AddCost(Part(u.infoId), ids, nums);
            if (!PayRepair(s, ids, nums, 0)) return;
            ByteBuffer o = new ByteBuffer();
            o.WriteByte((byte)ships.Count);
            foreach (Ship ship in ships) o.WriteUInt16(ship.id);
            o.WriteByte(1);
            s.Send(1216, o);
        }

        /// <summary>1231 (count, ships, pay): the ships are repaired for the sum of their Data/warship repair costs (the lack from diamonds when pay is 1); 1232 (count, ships).</summary>
        static void RepairShips(Session s, ByteBuffer r)
        {
            List<Ship> ships = ReadShips(s, r);
            byte pay;
            r.ReadByte(out pay);
            if (ships.Count == 0) { s.Tip(2); return; }
            List<string> ids = new List<string>(), nums = new List<string>();
            foreach (Ship ship in ships) AddCost(Tables.Find("warship", "id", ship.id.ToString()), ids, nums);
            if (!PayRepair(s, ids, nums, pay)) return;
            ByteBuffer o = new ByteBuffer();
            o.WriteByte((byte)ships.Count);
            foreach (Ship ship in ships) o.WriteInt16((short)ship.id);
            s.Send(1232, o);
        }

        /// <summary>The success points that fill WarshipReformPanel's slider (0.2 a point).</summary>
        const int FullPoints = 5;

        /// <summary>1241 (ship, promote, diamonds): a try at the ship's next Data/warshipReform row for that row's cost and pages (Data/item 2301 + the row's warshipStar; the lack of currencies from diamonds when diamonds is 1); a row to be promoted to needs promote 1. The try succeeds once the ship has the row's level - 1 success points (FullPoints at most), and the points go back to 0; a failed one adds a point. 1242 (ship, reform id, success points).</summary>
        static void Reform(Session s, ByteBuffer r)
        {
            ushort id;
            byte promote, dim;
            r.ReadUInt16(out id);
            r.ReadByte(out promote);
            r.ReadByte(out dim);
            PlayerState p = s.player;
            Ship ship = p.GetShip(id);
            Dictionary<string, string> cur = Tables.Find("warshipReform", "id", ship == null ? "-1" : ship.reformId.ToString());
            Dictionary<string, string> next = cur == null ? null : Tables.Find("warshipReform", "id", cur["nextId"]);
            if (next == null || (Tables.Int(next, "isAdvanced") == 1) != (promote == 1)) { s.Tip(2); return; }
            ushort page = (ushort)(2301 + Tables.Int(next, "warshipStar"));
            int pages = Tables.Int(next, "needPageNum"), have;
            p.items.TryGetValue(page, out have);
            if (have < pages) { s.Tip(16024); return; }
            string[] ids = Split(next, "needCurrencyIds"), nums = Split(next, "needCurrencyNums");
            int lack = BuildingModule.LackInDiamonds(p, ids, nums);
            if (lack > 0 && dim == 0) { s.Tip(5); return; }
            if (lack > p.diamond) { s.Tip(3); return; }
            BuildingModule.Pay(s, ids, nums, lack);
            if (pages > 0) BackpackModule.Take(s, page, pages);
            if (ship.successPoint >= Math.Min(Tables.Int(next, "level") - 1, FullPoints)) { ship.reformId = Tables.Int(next, "id"); ship.successPoint = 0; }
            else ship.successPoint++;
            ByteBuffer o = new ByteBuffer();
            o.WriteUInt16(id);
            o.WriteInt32(ship.reformId);
            o.WriteByte(ship.successPoint);
            s.Send(1242, o);
        }

        /// <summary>1243 (ship): 1244 (ship, its reform success points).</summary>
        static void SuccessPoint(Session s, ByteBuffer r)
        {
            ushort id;
            r.ReadUInt16(out id);
            Ship ship = s.player.GetShip(id);
            if (ship == null) { s.Tip(2); return; }
            ByteBuffer o = new ByteBuffer();
            o.WriteUInt16(id);
            o.WriteByte(ship.successPoint);
            s.Send(1244, o);
        }

        /// <summary>1245 (ship, soul, level, diamonds): the ship's soul (Data/warshipGhost id; its place, id - 1, opens at its Data/warshipGhostLimit reform level) goes a level up, to isFunctionOpen's warshipGhostMaxLevel at most, for what WarShipSoulData.GetNeedRewardItemList shows: sailor souls (currency 18; the lack from diamonds, 100 a diamond, when diamonds is 1) and items; 1246 (ship, place, new level).</summary>
        static void Soul(Session s, ByteBuffer r)
        {
            ushort id;
            byte soul, level, dim;
            r.ReadUInt16(out id);
            r.ReadByte(out soul);
            r.ReadByte(out level);
            r.ReadByte(out dim);
            PlayerState p = s.player;
            Ship ship = p.GetShip(id);
            byte index = (byte)(soul - 1);
            Dictionary<string, string> row = Tables.Find("warshipGhost", "id", soul.ToString()), limit = Tables.Find("warshipGhostLimit", "id", soul.ToString());
            Dictionary<string, string> reform = ship == null ? null : Tables.Find("warshipReform", "id", ship.reformId.ToString());
            List<Dictionary<string, string>> open = Tables.Rows("isFunctionOpen");
            int max = open.Count == 0 ? 10 : Tables.Int(open[0], "warshipGhostMaxLevel");
            if (ship == null || row == null || limit == null || reform == null || Soul(ship, index) != level || level >= max
                || Tables.Int(reform, "level") < Tables.Int(limit, "needReformLv")) { s.Tip(2); return; }
            int souls = (int)(Tables.Int(row, "needSoldersNum") / 100f * (10 * Math.Pow(level, 1.4f) - level * 12f + 10f));
            int each = (int)(Tables.Int(row, "needItemNums") / 100f * Math.Max(0f, (level - 10) / 1.1f + 1f));
            string[] items = Split(row, "needItemIds");
            foreach (string it in items)
            {
                int have;
                p.items.TryGetValue(ushort.Parse(it), out have);
                if (have < each) { s.Tip(16024); return; }
            }
            string[] ids = { "18" }, nums = { souls.ToString() };
            int lack = BuildingModule.LackInDiamonds(p, ids, nums);
            if (lack > 0 && dim == 0) { s.Tip(5); return; }
            if (lack > p.diamond) { s.Tip(3); return; }
            BuildingModule.Pay(s, ids, nums, lack);
            if (each > 0) foreach (string it in items) BackpackModule.Take(s, ushort.Parse(it), each);
            ship.souls[index] = (byte)(level + 1);
            ByteBuffer o = new ByteBuffer();
            o.WriteUInt16(id);
            o.WriteByte(index);
            o.WriteByte((byte)(level + 1));
            s.Send(1246, o);
        }

        /// <summary>The level of the ship's soul at a place (0 until raised).</summary>
        public static byte Soul(Ship ship, byte index)
        {
            byte level;
            return ship.souls.TryGetValue(index, out level) ? level : (byte)0;
        }

        /// <summary>1247 (ship, diamonds): the ship's next awakening (Data/warship awakeNeedItemId/awakeNeedItemNum ';' lists of '$' lists, awakeNeedGold '$' list) for its items (a lack from diamonds, CurrencyController.ItemDiamond an item as its ItemToDiamondTip shows, when diamonds is 1) and gold; 1248 (ship, new awakening level).</summary>
        static void Awaken(Session s, ByteBuffer r)
        {
            ushort id;
            byte dim;
            r.ReadUInt16(out id);
            r.ReadByte(out dim);
            PlayerState p = s.player;
            Ship ship = p.GetShip(id);
            Dictionary<string, string> ws = Tables.Find("warship", "id", id.ToString());
            if (ship == null || ws == null) { s.Tip(2); return; }
            string[] golds = Split(ws, "awakeNeedGold");
            string itemsOf = ws != null && ws.ContainsKey("awakeNeedItemId") ? ws["awakeNeedItemId"] : "";
            string[] levels = itemsOf == "" ? new string[0] : itemsOf.Split(';'), levelNums = (ws.ContainsKey("awakeNeedItemNum") ? ws["awakeNeedItemNum"] : "").Split(';');
            int at = ship.awaken;
            if (at >= levels.Length || at >= golds.Length) { s.Tip(2); return; }
            string[] items = levels[at].Split('$'), nums = levelNums[Math.Min(at, levelNums.Length - 1)].Split('$');
            int gold = int.Parse(golds[at]), lack = 0;
            for (int i = 0; i < items.Length; i++)
            {
                int have;
                p.items.TryGetValue(ushort.Parse(items[i]), out have);
                lack += Math.Max(0, int.Parse(nums[i]) - have) * CurrencyController.ItemDiamond;
            }
            if (lack > 0 && dim == 0) { s.Tip(16024); return; }
            if (lack > p.diamond) { s.Tip(3); return; }
            if (p.gold < gold) { s.Tip(4); return; }
            BuildingModule.Pay(s, new[] { "2" }, new[] { gold.ToString() }, lack);
            for (int i = 0; i < items.Length; i++)
            {
                int have;
                p.items.TryGetValue(ushort.Parse(items[i]), out have);
                int take = Math.Min(have, int.Parse(nums[i]));
                if (take > 0) BackpackModule.Take(s, ushort.Parse(items[i]), take);
            }
            ship.awaken++;
            ByteBuffer o = new ByteBuffer();
            o.WriteUInt16(id);
            o.WriteInt32(ship.awaken);
            s.Send(1248, o);
        }

        /// <summary>1103 (ship, equipment): the player's equipment goes onto the ship (off the ship it was on; the ship's one of the same Data/warshipEquip part off; one of the same kind already on the ship: tip 2); 1105 takes it off; 1104/1106 (ship, equipment, 1).</summary>
        static void Equip(Session s, ByteBuffer r, bool on)
        {
            ushort id;
            int equip;
            r.ReadUInt16(out id);
            r.ReadInt32(out equip);
            PlayerState p = s.player;
            Ship ship = p.GetShip(id);
            Equip e = p.equips.Find(x => x.id == equip);
            if (ship == null || e == null || !on && !ship.equips.Contains(equip)) { s.Tip(2); return; }
            if (on)
            {
                string part = Tables.Find("warshipEquip", "id", e.infoId.ToString())["part"];
                if (ship.equips.Exists(x => x != equip && p.equips.Exists(y => y.id == x && y.infoId == e.infoId))) { s.Tip(2); return; }
                foreach (Ship x in p.ships) x.equips.Remove(equip);
                ship.equips.RemoveAll(x => p.equips.Exists(y => y.id == x && Tables.Find("warshipEquip", "id", y.infoId.ToString())["part"] == part));
                ship.equips.Add(equip);
            }
            else ship.equips.Remove(equip);
            ByteBuffer o = new ByteBuffer();
            o.WriteUInt16(id);
            o.WriteInt32(equip);
            o.WriteByte(1);
            s.Send(on ? WarshipAction.OnApplyEquipId : WarshipAction.OnApplyUnEquipId, o);
        }
    }
}

namespace GameServer
{
    public partial class Ship
    {
        /// <summary>A soul's place (its Data/warshipGhost id - 1) → its level.</summary>
        public Dictionary<byte, byte> souls = new Dictionary<byte, byte>();
    }
}
