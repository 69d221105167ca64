// Stands in for the game's logic server and its payment service: recharge (ShopAction 2005/2011/2023, ChongZhiAction 2013-2025) and the recharge ranking (StoredValueRankingAction 9741).
// No payment service is here, so every order stays unpaid: nothing is credited unless an order is marked paid, which only a test does.
using System;
using System.Collections.Generic;
using Util;

namespace GameServer
{
    /// <summary>A recharge the client started: its Data/recharge type; paid only when the payment service (here: a test) says so.</summary>
    public class Order
    {
        public int rechargeType;
        public bool paid, credited;
    }

    public partial class PlayerState
    {
        public List<Order> orders = new List<Order>();
        /// <summary>Diamonds recharged in all (the ranking's value) and the buys of each recharge type.</summary>
        public int recharged;
        public Dictionary<int, int> rechargeBuys = new Dictionary<int, int>();
    }

    public static class RechargeModule
    {
        const byte NotPaid = 1;

        public static void Register()
        {
            // 2013 → 2014 the address the channel's payment service notifies: the login server on this machine
            LogicServer.On(ChongZhiAction.APPLY_PAY_IP_PORT, (s, r) =>
            {
                ByteBuffer b = new ByteBuffer();
                b.WriteStringByInt16("http://127.0.0.1:" + LoginServer.Port + "/pay");
                s.Send(ChongZhiAction.ON_APPLY_PAY_IP_PORT, b);
            });
            // 2015 → 2016: count, then per Data/recharge row its type, extra diamonds and the buys left (0: no limit)
            LogicServer.On(ChongZhiAction.APPLY_CHONGZHI_DATA, (s, r) =>
            {
                List<Dictionary<string, string>> rows = Tables.Rows("recharge");
                ByteBuffer b = new ByteBuffer();
                b.WriteByte((byte)rows.Count);
                foreach (Dictionary<string, string> row in rows)
                {
                    b.WriteInt32(Tables.Int(row, "rechargeType"));
                    b.WriteInt32(Tables.Int(row, "extraDim"));
                    b.WriteByte((byte)BuysLeft(s.player, row));
                }
                s.Send(ChongZhiAction.ON_APPLY_CHONGZHI_DATA, b);
            });
            // 2005 (money, channel, code) → 2006 handled: an order, unpaid
            LogicServer.On(ShopAction.RECHARGE, (s, r) =>
            {
                string money, channel, code;
                r.ReadStringByInt16(out money);
                r.ReadStringByInt16(out channel);
                r.ReadStringByInt16(out code);
                NewOrder(s.player, TypeOfMoney(money));
                ByteBuffer b = new ByteBuffer();
                b.WriteByte(NotPaid);
                s.Send(ShopAction.ON_RECHARGE, b);
            });
            // 2011 → 2012: 0 when a paid order was credited now (currencies and VIP sent first), else not paid
            LogicServer.On(ShopAction.APPLY_ISPAYED, (s, r) =>
            {
                bool credited = CreditPaid(s.player);
                if (credited) SendCredit(s);
                ByteBuffer b = new ByteBuffer();
                b.WriteInt16((short)(credited ? 0 : 1));
                s.Send(ShopAction.ON_APPLY_ISPAYED, b);
            });
            // 2017 (money) and 2019 (card type): the test top-ups are orders too, unpaid → 2018
            LogicServer.On(ChongZhiAction.BUY_MONEY_TEST, (s, r) =>
            {
                string money;
                r.ReadStringByInt16(out money);
                NewOrder(s.player, TypeOfMoney(money));
                s.Send(ChongZhiAction.ON_BUY_TEST, NotPaidBody(s.player));
            });
            LogicServer.On(ChongZhiAction.BUY_ALL_CARD_TEST, (s, r) =>
            {
                byte index;
                r.ReadByte(out index);
                NewOrder(s.player, index);
                s.Send(ChongZhiAction.ON_BUY_TEST, NotPaidBody(s.player));
            });
            // 2021 (the Tencent tokens) → 2022 taken
            LogicServer.On(ChongZhiAction.APPLY_TENCENT_USER_TOKEN, (s, r) =>
            {
                ByteBuffer b = new ByteBuffer();
                b.WriteByte(0);
                s.Send(ChongZhiAction.ON_APPLY_TENCENT_USER_TOKEN, b);
            });
            // 2025 (recharge index, tokens, zone) → 2026: the Tencent payment is not paid here
            LogicServer.On(ChongZhiAction.APPLY_TENCENT_CHONGZHI, (s, r) =>
            {
                byte index;
                r.ReadByte(out index);
                NewOrder(s.player, index);
                s.Send(ChongZhiAction.ON_APPLY_TENCENT_CHONGZHI, NotPaidBody(s.player));
            });
            // 2023 (product index, receipt): a store receipt with no reply; the store is not here, so its order stays unpaid
            LogicServer.On(ShopAction.WINDOWPHONE_BUY, (s, r) =>
            {
                byte index;
                r.ReadByte(out index);
                NewOrder(s.player, index);
            });
            // 9741 → 9742: own rank and recharged diamonds, then the server's players by recharged diamonds (ten at most)
            LogicServer.On(StoredValueRankingAction.APPLY_RANKING, (s, r) =>
            {
                List<PlayerState> ranked = Ranking();
                ByteBuffer b = new ByteBuffer();
                b.WriteUInt16((ushort)(ranked.IndexOf(s.player) + 1));
                b.WriteInt32(s.player.recharged);
                int n = Math.Min(10, ranked.Count);
                b.WriteByte((byte)n);
                for (int i = 0; i < n; i++)
                {
                    b.WriteUInt16((ushort)(i + 1));
                    b.WriteStringByInt16(ranked[i].name);
                    b.WriteInt32(ranked[i].recharged);
                }
                s.Send(StoredValueRankingAction.ON_RANKING, b);
            });
        }

        public static Order NewOrder(PlayerState p, int rechargeType)
        {
            Order o = new Order { rechargeType = rechargeType };
            p.orders.Add(o);
            return o;
        }

        /// <summary>The recharge type of an amount of money (Data/recharge money), 0 when none.</summary>
        static int TypeOfMoney(string money)
        {
            Dictionary<string, string> row = Tables.Rows("recharge").Find(x => x["money"] == money);
            return row == null ? 0 : Tables.Int(row, "rechargeType");
        }

        static int BuysLeft(PlayerState p, Dictionary<string, string> row)
        {
            int limit = Tables.Int(row, "buyLimit"), n;
            p.rechargeBuys.TryGetValue(Tables.Int(row, "rechargeType"), out n);
            return limit == 0 ? 0 : Math.Max(0, limit - n);
        }

        /// <summary>Credits the paid orders not yet credited: their diamonds and extra diamonds, VIP exp and level, a monthly card's days; true when any was.</summary>
        public static bool CreditPaid(PlayerState p)
        {
            bool any = false;
            foreach (Order o in p.orders)
            {
                Dictionary<string, string> row = Tables.Find("recharge", "rechargeType", o.rechargeType.ToString());
                if (!o.paid || o.credited || row == null) continue;
                o.credited = any = true;
                bool extra = Tables.Int(row, "buyLimit") == 0 || BuysLeft(p, row) > 0;
                int dim = Tables.Int(row, "diamond") + (extra ? Tables.Int(row, "extraDim") : 0);
                p.diamond += dim;
                p.recharged += dim;
                int n;
                p.rechargeBuys.TryGetValue(o.rechargeType, out n);
                p.rechargeBuys[o.rechargeType] = n + 1;
                if (Tables.Int(row, "type") == 2) p.yueKaDays += 30;
                VipModule.AddExp(p, Tables.Int(row, "vipexp"));
            }
            return any;
        }

        static void SendCredit(Session s)
        {
            BuildingModule.SendCurrencies(s, 1);
            s.Send(3202, VipModule.Exp(s.player));
        }

        /// <summary>2018/2026 for a new order: not paid (no payment service answers here), then the diamonds the player has.</summary>
        static ByteBuffer NotPaidBody(PlayerState p)
        {
            ByteBuffer b = new ByteBuffer();
            b.WriteByte(NotPaid);
            b.WriteInt32(p.diamond);
            return b;
        }

        /// <summary>The server's players by diamonds recharged, most first.</summary>
        static List<PlayerState> Ranking()
        {
            List<PlayerState> all = new List<PlayerState>(World.Players.Values);
            all.Sort((a, b) => a.recharged != b.recharged ? b.recharged.CompareTo(a.recharged) : a.id.CompareTo(b.id));
            return all;
        }
    }
}
