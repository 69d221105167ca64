// Stands in for the game's logic server: the backpack's items and warship equipment (BackpackAction 1400-1499), pushed as 1410 on entering; use 1401/1407, sell 1403, compose 1402, sell equipment 1404, speed-up cards 1406, buying exp items 1408 (the test button's items, 1405, are TestPanelModule's); items got are pushed as 446, used ones as 447.
using System;
using System.Collections.Generic;
using Util;

namespace GameServer
{
    public class Equip
    {
        public int id;
        public ushort infoId;
        public byte level = 1, star;
        public int exp, starExp;
    }

    public partial class PlayerState
    {
        /// <summary>Item id (Data/item) → count.</summary>
        public SortedDictionary<ushort, int> items = new SortedDictionary<ushort, int>();
        public List<Equip> equips = new List<Equip>();
        public int nextEquipId = 1;

        public void AddItem(ushort id, int num)
        {
            int n;
            items.TryGetValue(id, out n);
            if (n + num > 0) items[id] = n + num; else items.Remove(id);
        }
    }

    public static class BackpackModule
    {
        public static void Register()
        {
            // a new player starts with a few of the first items of Data/item and two pieces of Data/warshipEquip
            World.OnNewPlayer.Add(p =>
            {
                List<Dictionary<string, string>> rows = Tables.Rows("item");
                for (int i = 0; i < rows.Count && i < 4; i++) p.AddItem((ushort)Tables.Int(rows[i], "id"), 5);
                List<Dictionary<string, string>> equips = Tables.Rows("warshipEquip");
                for (int i = 0; i < equips.Count && i < 2; i++) p.equips.Add(new Equip { id = p.nextEquipId++, infoId = (ushort)Tables.Int(equips[i], "id") });
                Dictionary<string, string> pack = Tables.Find("item", "typeId", "4");     // and two of the first resource pack
                if (pack != null) p.AddItem((ushort)Tables.Int(pack, "id"), 2);
                Dictionary<string, string> part = Tables.Find("item", "clientTypeId", "3");     // and five of the first part
                if (part != null) p.AddItem((ushort)Tables.Int(part, "id"), 5);
            });
            LogicServer.On(1401, (s, r) =>
            {
                short id;
                int target;
                r.ReadInt16(out id);
                r.ReadInt32(out target);
                if (!Use(s, (ushort)id, 1)) return;
                Dictionary<string, string> row = Tables.Find("item", "id", id.ToString());
                if (Tables.Int(row, "typeId") == 1) OfficerModule.AddExp(s, target, Tables.Int(row, "effect"));   // an exp book, for the captain target
                ByteBuffer o = new ByteBuffer();
                o.WriteInt16(id);
                s.Send(1401, o);
            });
            LogicServer.On(1407, (s, r) =>
            {
                ushort num, id;
                r.ReadUInt16(out num);
                r.ReadUInt16(out id);
                if (!Use(s, id, num)) return;
                ByteBuffer o = new ByteBuffer();
                o.WriteUInt16(num);
                o.WriteUInt16(id);
                s.Send(1407, o);
            });
            // 1403 (id, count): sold for sellCurrencyNum gold each; answered with the same id and count
            LogicServer.On(1403, (s, r) =>
            {
                short id, num;
                r.ReadInt16(out id);
                r.ReadInt16(out num);
                Dictionary<string, string> row = Tables.Find("item", "id", id.ToString());
                if (row == null || num <= 0 || Count(s.player, (ushort)id) < num) { s.Tip(8); return; }
                s.player.AddItem((ushort)id, -num);
                s.player.gold += num * Tables.Int(row, "sellCurrencyNum");
                BuildingModule.SendCurrencies(s, 2);
                ByteBuffer o = new ByteBuffer();
                o.WriteInt16(id);
                o.WriteInt16(num);
                s.Send(1403, o);
            });
            // 1402 (id, pay): the item id of Data/item made of its composeGoodsIds (',' lists, composeGoodsNums each) for composeGoldNum gold (what is lacking from diamonds when pay is 1); parts and gold are taken (447, 445), the item given (446), then 1402 id
            LogicServer.On(1402, (s, r) =>
            {
                short id;
                byte pay;
                r.ReadInt16(out id);
                r.ReadByte(out pay);
                Dictionary<string, string> row = Tables.Find("item", "id", id.ToString());
                if (row == null || row["composeGoodsIds"].Length == 0) { s.Tip(2); return; }
                string[] parts = row["composeGoodsIds"].Split(','), nums = row["composeGoodsNums"].Split(',');
                for (int i = 0; i < parts.Length; i++)
                    if (Count(s.player, ushort.Parse(parts[i])) < int.Parse(nums[i])) { s.Tip(8); return; }
                string[] cost = { "2" }, gold = { row["composeGoldNum"] };
                int dim = BuildingModule.LackInDiamonds(s.player, cost, gold);
                if (dim > 0 && pay == 0) { s.Tip(5); return; }
                if (dim > s.player.diamond) { s.Tip(3); return; }
                BuildingModule.Pay(s, cost, gold, dim);
                ByteBuffer d = new ByteBuffer();
                d.WriteByte((byte)parts.Length);
                for (int i = 0; i < parts.Length; i++)
                {
                    s.player.AddItem(ushort.Parse(parts[i]), -int.Parse(nums[i]));
                    d.WriteUInt16(ushort.Parse(parts[i]));
                    d.WriteInt16(short.Parse(nums[i]));
                }
                s.Send(CodeAction.DropGoodsCmd, d);
                s.player.AddItem((ushort)id, 1);
                s.Send(CodeAction.TakeGoodsCmd, TakeGoods((ushort)id, 1));
                ByteBuffer o = new ByteBuffer();
                o.WriteInt16(id);
                s.Send(1402, o);
            });
            // 1404 (id, count): a piece of equipment sold for its sellCurrencyNum of sellCurrencyTypeId (Data/warshipEquip); answered with the same id and count
            LogicServer.On(1404, (s, r) =>
            {
                int id, num;
                r.ReadInt32(out id);
                r.ReadInt32(out num);
                Equip e = s.player.equips.Find(x => x.id == id);
                if (e == null || num != 1) { s.Tip(8); return; }
                Dictionary<string, string> row = Tables.Find("warshipEquip", "id", e.infoId.ToString());
                byte cur = (byte)Tables.Int(row, "sellCurrencyTypeId");
                s.player.equips.Remove(e);
                BuildingModule.SetAmount(s.player, cur, BuildingModule.Amount(s.player, cur) + Tables.Int(row, "sellCurrencyNum"));
                BuildingModule.SendCurrencies(s, cur);
                ByteBuffer o = new ByteBuffer();
                o.WriteInt32(id);
                o.WriteInt32(num);
                s.Send(1404, o);
            });
            // 1406 (id, count, target): count speed-up cards (Data/item typeId 2) take effect seconds each off the running timer the target names
            // (1$ a blueprint's development, 2$building id-infoId, 3$ship id-part type-part id, 4$research type-level); taken (447), then 1406 id, count, target, seconds left
            LogicServer.On(1406, (s, r) =>
            {
                short id, num;
                string target;
                r.ReadInt16(out id);
                r.ReadInt16(out num);
                r.ReadStringByInt16(out target);
                Dictionary<string, string> row = Tables.Find("item", "id", id.ToString());
                if (row == null || Tables.Int(row, "typeId") != 2) { s.Tip(2); return; }
                if (num <= 0 || Count(s.player, (ushort)id) < num) { s.Tip(8); return; }
                string[] f = target.Split('$');
                string[] ids = f.Length > 1 ? f[1].Split('-') : new string[0];
                PlayerState p = s.player;
                int cut = num * Tables.Int(row, "effect"), left = -1;
                switch (f[0])
                {
                    case "1":
                        if (p.developing != 0) left = p.developEnd = Math.Max(World.Now, p.developEnd - cut);
                        break;
                    case "2":
                        Building b = p.buildings.Find(x => x.id.ToString() == ids[0] && x.state == 2);
                        if (b != null) left = b.upEnd = Math.Max(World.Now, b.upEnd - cut);
                        break;
                    case "3":
                        Ship ship = p.GetShip(int.Parse(ids[0]));
                        List<ShipUnit> units = ship == null ? new List<ShipUnit>() : ship.units.FindAll(u => u.type.ToString() == ids[1] && u.upEnd != 0);
                        foreach (ShipUnit u in units) left = u.upEnd = Math.Max(World.Now, u.upEnd - cut);
                        break;
                    case "4":
                        Project x = p.projects.Find(o => o.state == 2 && Tables.Find("institutetech", "id", o.infoId.ToString())["type"] == ids[0]);
                        if (x != null) left = x.endTime = Math.Max(World.Now, x.endTime - cut);
                        break;
                }
                if (left < 0) { s.Tip(2); return; }
                Take(s, (ushort)id, num);
                ByteBuffer o = new ByteBuffer();
                o.WriteInt16(id);
                o.WriteInt16(num);
                o.WriteStringByInt16(target);
                o.WriteInt32(left - World.Now);
                s.Send(1406, o);
            });
            // 1408 (id, count): count exp items bought at the price of their Data/mallGoods row (normalBuyPrice of currencyTypeId for goodNums) → 445, 446; no reply
            LogicServer.On(1408, (s, r) =>
            {
                short id;
                int num;
                r.ReadInt16(out id);
                r.ReadInt32(out num);
                Dictionary<string, string> row = Tables.Find("mallGoods", "goodIds", id.ToString());
                if (row == null || num <= 0) { s.Tip(2); return; }
                byte cur = (byte)Tables.Int(row, "currencyTypeId");
                int price = num * Tables.Int(row, "normalBuyPrice") / Tables.Int(row, "goodNums");
                if (BuildingModule.Amount(s.player, cur) < price) { s.Tip(cur == 1 ? (ushort)3 : (ushort)5); return; }
                BuildingModule.SetAmount(s.player, cur, BuildingModule.Amount(s.player, cur) - price);
                BuildingModule.SendCurrencies(s, cur);
                s.player.AddItem((ushort)id, num);
                s.Send(CodeAction.TakeGoodsCmd, TakeGoods((ushort)id, num));
            });
            LogicServer.OnEnter.Add(s => s.Send((ushort)OpCodes.Backpack, Backpack(s.player)));
        }

        /// <summary>1410: item count, per item id and count; equipment count, per piece infoId, count, id, level, exp, star, star exp.</summary>
        public static ByteBuffer Backpack(PlayerState p)
        {
            ByteBuffer b = new ByteBuffer();
            b.WriteUInt16((ushort)p.items.Count);
            foreach (KeyValuePair<ushort, int> kv in p.items)
            {
                b.WriteUInt16(kv.Key);
                b.WriteUInt16((ushort)kv.Value);
            }
            b.WriteInt32(p.equips.Count);
            foreach (Equip e in p.equips)
            {
                b.WriteUInt16(e.infoId);
                b.WriteUInt16(1);
                b.WriteInt32(e.id);
                b.WriteByte(e.level);
                b.WriteInt32(e.exp);
                b.WriteByte(e.star);
                b.WriteInt32(e.starExp);
            }
            return b;
        }

        static int Count(PlayerState p, ushort id)
        {
            int n;
            p.items.TryGetValue(id, out n);
            return n;
        }

        /// <summary>Uses num of an item marked usable (Data/item use 1): takes them (447) and gives a pack's contents (typeId 4: effect gold each).</summary>
        static bool Use(Session s, ushort id, int num)
        {
            Dictionary<string, string> row = Tables.Find("item", "id", id.ToString());
            if (row == null || Tables.Int(row, "use") != 1) { s.Tip(2); return false; }
            if (num <= 0 || Count(s.player, id) < num) { s.Tip(8); return false; }
            Take(s, id, num);
            if (Tables.Int(row, "typeId") == 4) ActivityModule.Give(s, new[] { 1, 2, num * Tables.Int(row, "effect") });
            return true;
        }

        /// <summary>Takes num of an item from the player and pushes 447 (CodeAction.DropGoodsCmd: count, per item id and count).</summary>
        public static void Take(Session s, ushort id, int num)
        {
            s.player.AddItem(id, -num);
            ByteBuffer d = new ByteBuffer();
            d.WriteByte(1);
            d.WriteUInt16(id);
            d.WriteInt16((short)num);
            s.Send(CodeAction.DropGoodsCmd, d);
        }

        /// <summary>446 (CodeAction.OnAddItem), pushed when items are got: count, per item id and count.</summary>
        public static ByteBuffer TakeGoods(ushort id, int num)
        {
            ByteBuffer b = new ByteBuffer();
            b.WriteInt16(1);
            b.WriteUInt16(id);
            b.WriteInt16((short)num);
            return b;
        }
    }
}
