// Stands in for the game's logic server: the shop, the arena, guild and captain stores, the mall and the trade shop (ShopAction 2000-2099, 2300-2399): their lists, buying and refreshing, paid from the player's currencies.
using System;
using System.Collections.Generic;
using Util;

namespace GameServer
{
    public class ShopSlot
    {
        public ushort goodsId;      // Data/shopGoods id
        public byte num;            // one of its goodsNums
        public bool bought;
    }

    public partial class PlayerState
    {
        /// <summary>The shop's goods by position (1..), rolled each hour and on a paid refresh.</summary>
        public List<ShopSlot> shopSlots = new List<ShopSlot>();
        /// <summary>The arena, guild and captain stores' goods by shop type, then position (1..): the rows of Data/shopGoods paid in the store's currency, each bought once.</summary>
        public Dictionary<byte, List<ShopSlot>> storeSlots = new Dictionary<byte, List<ShopSlot>>();
        public int shopHour, shopRolls, shopDay;
        /// <summary>Today's buys: mall goods id → count; trade shop currency type → free and paid tries.</summary>
        public Dictionary<int, int> mallBought = new Dictionary<int, int>(), tradeFree = new Dictionary<int, int>(), tradePaid = new Dictionary<int, int>();
        /// <summary>Today's energy buys.</summary>
        public int energyBuys;
    }

    public static class ShopModule
    {
        const int RefreshCost = 20, TradeFreeTries = 2, Unlimited = 99, EnergyPerBuy = 60;
        /// <summary>The stores by shop type (ArenaPanel.ArenaShopType 2, ShopType.Guild 3, ShopType.Captain 4) and their currencies: arena, guild and captain points.</summary>
        static readonly Dictionary<byte, byte> StoreCurrency = new Dictionary<byte, byte> { { 2, 15 }, { 3, 16 }, { 4, 17 } };
        /// <summary>Trade shop: currency type and what one try gives a level.</summary>
        static readonly int[,] Trade = { { 2, 5000 }, { 3, 5000 }, { 4, 5000 }, { 5, 1000 }, { 6, 500 } };

        public static void Register()
        {
            // 2001 → 2002 the mall: count, then each goods id and the buys left today
            LogicServer.On(ShopAction.GET_PLAYER_GOODS, (s, r) =>
            {
                NewDay(s.player);
                List<Dictionary<string, string>> rows = Tables.Rows("mallGoods");
                ByteBuffer b = new ByteBuffer();
                b.WriteUInt16((ushort)rows.Count);
                foreach (Dictionary<string, string> row in rows)
                {
                    b.WriteUInt16((ushort)Tables.Int(row, "id"));
                    b.WriteUInt16((ushort)MallLeft(s.player, row));
                }
                s.Send(ShopAction.ON_GET_PLAYER_GOODS, b);
            });
            // 2003 (goods id, count, isDim) → currencies (445), items (446), then 2004 goods id, count, result (1 bought)
            LogicServer.On(ShopAction.BUY_GOODS_IN_SHOP, (s, r) =>
            {
                short id, num;
                byte isDim;
                r.ReadInt16(out id);
                r.ReadInt16(out num);
                r.ReadByte(out isDim);
                PlayerState p = s.player;
                NewDay(p);
                Dictionary<string, string> row = Tables.Find("mallGoods", "id", id.ToString());
                List<byte> paid = new List<byte>();
                bool ok = row != null && num > 0 && num <= MallLeft(p, row)
                    && Pay(p, (byte)Tables.Int(row, "currencyTypeId"), Tables.Int(row, "normalBuyPrice") * num, isDim == 1, paid);
                if (ok)
                {
                    Count(p.mallBought, id, num);
                    Give(s, 3, Tables.Int(row, "goodIds"), Tables.Int(row, "goodNums") * num, paid);
                }
                ByteBuffer b = new ByteBuffer();
                b.WriteUInt16((ushort)id);
                b.WriteUInt16((ushort)num);
                b.WriteByte((byte)(ok ? 1 : 0));
                s.Send(ShopAction.ON_BUY_GOODS_IN_SHOP, b);
            });
            // 2009 → 2010 the energy a buy gives and its price in diamonds
            LogicServer.On(ShopAction.APPLY_GEM_FOR_ENERGY, (s, r) =>
            {
                NewDay(s.player);
                ByteBuffer b = new ByteBuffer();
                b.WriteInt32(EnergyPerBuy);
                b.WriteInt32(EnergyPrice(s.player));
                s.Send(ShopAction.ON_APPLY_GEM_FOR_ENERGY, b);
            });
            // 2007: buys the energy for that price (no reply to parse: the diamonds and the energy come as currencies, 445); too few diamonds is a tip
            LogicServer.On(ShopAction.BUY_ENERGY, (s, r) =>
            {
                PlayerState p = s.player;
                NewDay(p);
                if (p.diamond < EnergyPrice(p)) { s.Tip(3); return; }
                p.diamond -= EnergyPrice(p);
                p.energy += EnergyPerBuy;
                p.energyBuys++;
                BuildingModule.SendCurrencies(s, 1, 11);
            });
            // 2301 (shop type) → 2302 the shop's goods
            LogicServer.On(ShopAction.APPLY_SHOPLIST, (s, r) =>
            {
                byte type;
                r.ReadByte(out type);
                if (type > 4) { Console.WriteLine("logic: shop " + type + " is not kept here"); return; }
                if (!StoreCurrency.ContainsKey(type) && s.player.shopHour != World.Now / 3600) Roll(s.player);
                s.Send(ShopAction.ON_APPLY_SHOPLIST, ShopList(s.player, type));
            });
            // 2303 (shop type, position, goods id, isDim) → currencies, items, then 2304 shop type, position, goods id; a refusal is a tip (444)
            LogicServer.On(ShopAction.BUY_SHOPGOODS, (s, r) =>
            {
                byte type, pos, isDim;
                short id;
                r.ReadByte(out type);
                r.ReadByte(out pos);
                r.ReadInt16(out id);
                r.ReadByte(out isDim);
                if (type > 4) { Console.WriteLine("logic: shop " + type + " is not kept here"); return; }
                PlayerState p = s.player;
                List<ShopSlot> slots = Slots(p, type);
                ShopSlot slot = pos >= 1 && pos <= slots.Count ? slots[pos - 1] : null;
                if (slot == null || slot.goodsId != id) { s.Tip(2); return; }
                if (slot.bought) { s.Tip(7008); return; }
                Dictionary<string, string> row = Tables.Find("shopGoods", "id", id.ToString());
                List<string> nums = new List<string>(row["goodsNums"].Split('$'));
                string[] prices = row["buyNeedCurrencyNums"].Split('$');
                byte cur = (byte)Tables.Int(row, "currencyTypeId");
                List<byte> paid = new List<byte>();
                if (!Pay(p, cur, int.Parse(prices[Math.Max(0, nums.IndexOf(slot.num.ToString()))]), isDim == 1, paid)) { s.Tip((ushort)(cur == 1 ? 3 : cur == 2 ? 4 : 5)); return; }
                slot.bought = true;
                Give(s, Tables.Int(row, "typeID"), Tables.Int(row, "goodIds"), slot.num, paid);
                ByteBuffer b = new ByteBuffer();
                b.WriteByte(type);
                b.WriteByte(pos);
                b.WriteUInt16((ushort)id);
                s.Send(ShopAction.ON_BUY_SHOPGOODS, b);
            });
            // 2305 (shop type): new goods for diamonds → currencies, then 2302
            LogicServer.On(ShopAction.APPLY_REFLESH_SHOP, (s, r) =>
            {
                byte type;
                r.ReadByte(out type);
                List<byte> paid = new List<byte>();
                if (!Pay(s.player, 1, RefreshCost, false, paid)) { s.Tip(3); return; }
                Roll(s.player);
                SendCurrencies(s, paid);
                s.Send(ShopAction.ON_APPLY_SHOPLIST, ShopList(s.player, type));
            });
            // 2331 → 2332 the trade shop: count, per currency type, amount a try, free tries left, diamonds a try; count, then each one's free tries a day
            LogicServer.On(ShopAction.APPLY_TSSHOPLIST, (s, r) =>
            {
                NewDay(s.player);
                ByteBuffer b = new ByteBuffer();
                b.WriteByte((byte)Trade.GetLength(0));
                for (int i = 0; i < Trade.GetLength(0); i++)
                {
                    b.WriteByte((byte)Trade[i, 0]);
                    b.WriteInt32(Trade[i, 1] * s.player.level);
                    b.WriteInt16((short)TradeFreeLeft(s.player, Trade[i, 0]));
                    b.WriteInt32(TradePrice(s.player, Trade[i, 0]));
                }
                b.WriteByte((byte)Trade.GetLength(0));
                for (int i = 0; i < Trade.GetLength(0); i++) b.WriteInt16(TradeFreeTries);
                s.Send(ShopAction.ON_APPLY_TSSHOPLIST, b);
            });
            // 2333 (currency type): a free try, else one for diamonds → currencies, then 2334 type, amount got, free tries left, a day, diamonds paid, the next try's diamonds, a day
            LogicServer.On(ShopAction.BUY_APPLY_TSSHOP, (s, r) =>
            {
                byte type;
                r.ReadByte(out type);
                PlayerState p = s.player;
                NewDay(p);
                int i = 0;
                while (i < Trade.GetLength(0) && Trade[i, 0] != type) i++;
                if (i == Trade.GetLength(0)) { s.Tip(2); return; }
                List<byte> paid = new List<byte>();
                int price = 0;
                if (TradeFreeLeft(p, type) > 0) Count(p.tradeFree, type, 1);
                else if (Pay(p, 1, price = TradePrice(p, type), false, paid)) Count(p.tradePaid, type, 1);
                else { s.Tip(3); return; }
                int amount = Trade[i, 1] * p.level;
                Give(s, 1, type, amount, paid);
                ByteBuffer b = new ByteBuffer();
                b.WriteByte(type);
                b.WriteInt32(amount);
                b.WriteInt16((short)TradeFreeLeft(p, type));
                b.WriteInt16(TradeFreeTries);
                b.WriteInt32(price);
                b.WriteInt16((short)TradePrice(p, type));
                b.WriteInt16(TradeFreeTries);
                s.Send(ShopAction.ON_APPLY_BUYTS, b);
            });
        }

        /// <summary>2302: type, shop id, next refresh hour, rolls, refresh cost, count, then per goods id, count, seconds left, position, bought.</summary>
        static ByteBuffer ShopList(PlayerState p, byte type)
        {
            ByteBuffer b = new ByteBuffer();
            b.WriteByte(type);
            b.WriteInt32(type);
            b.WriteStringByInt16(DateTime.Now.AddHours(1).Hour.ToString("00"));
            b.WriteByte((byte)p.shopRolls);
            b.WriteInt32(RefreshCost);
            List<ShopSlot> slots = Slots(p, type);
            b.WriteByte((byte)slots.Count);
            for (int i = 0; i < slots.Count; i++)
            {
                b.WriteUInt16(slots[i].goodsId);
                b.WriteByte(slots[i].num);
                b.WriteInt32(3600 - World.Now % 3600);
                b.WriteByte((byte)(i + 1));
                b.WriteByte((byte)(slots[i].bought ? 1 : 0));
            }
            return b;
        }

        /// <summary>A shop type's goods: a store's (each row paid in its currency, its first pack size), else the shop's.</summary>
        static List<ShopSlot> Slots(PlayerState p, byte type)
        {
            byte currency;
            if (!StoreCurrency.TryGetValue(type, out currency)) return p.shopSlots;
            List<ShopSlot> slots;
            if (!p.storeSlots.TryGetValue(type, out slots))
            {
                p.storeSlots[type] = slots = new List<ShopSlot>();
                foreach (Dictionary<string, string> row in Tables.Rows("shopGoods"))
                    if (Tables.Int(row, "currencyTypeId") == currency)
                        slots.Add(new ShopSlot { goodsId = (ushort)Tables.Int(row, "id"), num = byte.Parse(row["goodsNums"].Split('$')[0]) });
            }
            return slots;
        }

        /// <summary>New goods: each row of Data/shopGoods not of the arena store (six at most), its pack size turning with each roll.</summary>
        static void Roll(PlayerState p)
        {
            p.shopSlots.Clear();
            foreach (Dictionary<string, string> row in Tables.Rows("shopGoods"))
            {
                if (StoreCurrency.ContainsValue((byte)Tables.Int(row, "currencyTypeId"))) continue;
                string[] nums = row["goodsNums"].Split('$');
                if (p.shopSlots.Count < 6) p.shopSlots.Add(new ShopSlot { goodsId = (ushort)Tables.Int(row, "id"), num = byte.Parse(nums[(p.shopRolls + p.shopSlots.Count) % nums.Length]) });
            }
            p.shopRolls++;
            p.shopHour = World.Now / 3600;
        }

        /// <summary>A new day clears the day's mall buys and trade tries.</summary>
        static void NewDay(PlayerState p)
        {
            if (p.shopDay == World.Now / 86400) return;
            p.shopDay = World.Now / 86400;
            p.mallBought.Clear();
            p.tradeFree.Clear();
            p.tradePaid.Clear();
            p.energyBuys = 0;
        }

        /// <summary>Buys left today: the daily limit (buyLimits 4) less today's buys, else unlimited.</summary>
        static int MallLeft(PlayerState p, Dictionary<string, string> row)
        {
            string[] limits = row["buyLimits"].Split('$'), values = row["buyLimitValues"].Split('$');
            int i = Array.IndexOf(limits, "4"), n;
            if (i < 0) return Unlimited;
            p.mallBought.TryGetValue(Tables.Int(row, "id"), out n);
            return Math.Max(0, int.Parse(values[i]) - n);
        }

        static void Count(Dictionary<int, int> d, int key, int n) { int had; d.TryGetValue(key, out had); d[key] = had + n; }

        static int TradeFreeLeft(PlayerState p, int type) { int n; p.tradeFree.TryGetValue(type, out n); return TradeFreeTries - n; }

        static int TradePrice(PlayerState p, int type) { int n; p.tradePaid.TryGetValue(type, out n); return 10 * (n + 1); }

        /// <summary>Each energy buy of the day costs 50 diamonds more than the one before.</summary>
        static int EnergyPrice(PlayerState p) { return 50 * (p.energyBuys + 1); }

        /// <summary>Takes a price; with isDim what is lacking of a resource (gold to parts) is paid in diamonds, 100 a diamond, as the client's CurrencyController reckons it.</summary>
        static bool Pay(PlayerState p, byte type, int price, bool isDim, List<byte> paid)
        {
            ref int have = ref BuildingModule.Money(p, type);
            int dim = have >= price ? 0 : isDim && type >= 2 && type <= 6 ? (price - have + 99) / 100 : -1;
            if (dim < 0 || dim > p.diamond) return false;
            p.diamond -= dim;
            have = Math.Max(0, have - price);
            paid.Add(type);
            if (dim > 0) paid.Add(1);
            return true;
        }

        /// <summary>Gives a reward (RewardType 1 currency, 3 item) and sends the changed currencies (445) and the items got (446).</summary>
        static void Give(Session s, int rewardType, int id, int num, List<byte> changed)
        {
            if (rewardType == 1) { BuildingModule.Money(s.player, (byte)id) += num; changed.Add((byte)id); }
            SendCurrencies(s, changed);
            if (rewardType != 3) return;
            s.player.AddItem((ushort)id, num);
            s.Send(CodeAction.TakeGoodsCmd, BackpackModule.TakeGoods((ushort)id, num));
        }

        static void SendCurrencies(Session s, List<byte> types)
        {
            BuildingModule.SendCurrencies(s, new List<byte>(new HashSet<byte>(types)).ToArray());
        }
    }
}
