// Stands in for the game's logic server: the growth fund and the level rewards (FundAction 6105→6106, claim 6109→6110, buy 6111→6112) and the monthly cards (state 3333→3332, claim 3335; goods cards 3337→3338, claim 3339).
using System.Collections.Generic;
using Util;

namespace GameServer
{
    public partial class PlayerState
    {
        public System.Collections.Generic.HashSet<byte> fundsBought = new System.Collections.Generic.HashSet<byte>();
        /// <summary>Fund rewards taken (fund type * 1000 + reward id).</summary>
        public HashSet<int> fundRewardsTaken = new HashSet<int>();
        /// <summary>The monthly card's days left (only a paid card gives them) and the day (unix days) its diamonds were last taken.</summary>
        public int yueKaDays, yueKaTakenDay = -1;
        /// <summary>The goods cards' days left by card type.</summary>
        public Dictionary<byte, int> goodsCardDays = new Dictionary<byte, int>();
    }

    public static class FundModule
    {
        const byte GrowthFund = 7, LevelReward = 8, YueKa = 6;
        /// <summary>Per fund type: price in diamonds, VIP level needed; then its rewards: id, player level, diamonds.</summary>
        static readonly Dictionary<byte, int[]> funds = new Dictionary<byte, int[]> { { GrowthFund, new[] { 300, 0 } }, { LevelReward, new[] { 0, 0 } } };
        static readonly Dictionary<byte, int[][]> rewards = new Dictionary<byte, int[][]>
        {
            { GrowthFund, new[] { new[] { 1, 1, 100 }, new[] { 2, 5, 200 }, new[] { 3, 10, 300 } } },
            { LevelReward, new[] { new[] { 1, 1, 20 }, new[] { 2, 5, 50 } } },
        };
        /// <summary>What a goods card gives a day: item id, count.</summary>
        static readonly int[] goodsCardReward = { 2001, 1 };

        public static void Register()
        {
            // 6105 (type) → 6106: type, all diamonds, VIP level needed, price, bought, then the rewards
            LogicServer.On(6105, (s, r) =>
            {
                byte type;
                r.ReadByte(out type);
                s.Send(6106, FundList(s.player, type));
            });
            // 6111 (type): the fund for its price in diamonds → currencies, 6112 type; a refusal is a tip (444)
            LogicServer.On(6111, (s, r) =>
            {
                byte type;
                r.ReadByte(out type);
                PlayerState p = s.player;
                if (type != GrowthFund || p.vipLevel < funds[type][1]) { s.Tip(2); return; }
                if (p.fundsBought.Contains(type)) { s.Tip(7008); return; }
                if (p.diamond < funds[type][0]) { s.Tip(3); return; }
                p.diamond -= funds[type][0];
                p.fundsBought.Add(type);
                BuildingModule.SendCurrencies(s, 1);
                ByteBuffer b = new ByteBuffer();
                b.WriteByte(type);
                s.Send(6112, b);
            });
            // 6109 (type, reward id): a claimable reward's diamonds → currencies, 6110 type, id
            LogicServer.On(6109, (s, r) =>
            {
                byte type;
                short id;
                r.ReadByte(out type);
                r.ReadInt16(out id);
                PlayerState p = s.player;
                int[] reward = rewards.ContainsKey(type) ? System.Array.Find(rewards[type], x => x[0] == id) : null;
                if (reward == null || !CanClaim(p, type, reward)) { s.Tip(5003); return; }
                p.fundRewardsTaken.Add(type * 1000 + id);
                p.diamond += reward[2];
                BuildingModule.SendCurrencies(s, 1);
                ByteBuffer b = new ByteBuffer();
                b.WriteByte(type);
                b.WriteInt16(id);
                s.Send(6110, b);
            });
            LogicServer.On(3333, (s, r) => s.Send(3332, YueKaState(s.player)));
            // 3335 (card type): a card's diamonds of the day → currencies, then 3332; no card or taken today is a tip
            LogicServer.On(3335, (s, r) =>
            {
                PlayerState p = s.player;
                if (p.yueKaDays <= 0 || p.yueKaTakenDay == World.Now / 86400) { s.Tip(5003); return; }
                p.yueKaDays--;
                p.yueKaTakenDay = World.Now / 86400;
                p.diamond += Tables.Int(Tables.Find("recharge", "rechargeType", YueKa.ToString()), "dayDiamond");
                BuildingModule.SendCurrencies(s, 1);
                s.Send(3332, YueKaState(p));
            });
            LogicServer.On(3337, (s, r) =>
            {
                byte type;
                r.ReadByte(out type);
                s.Send(3338, GoodsCard(s.player, type));
            });
            // 3339 (card type): the goods card's items; without a card a tip
            LogicServer.On(3339, (s, r) =>
            {
                byte type;
                r.ReadByte(out type);
                int days;
                s.player.goodsCardDays.TryGetValue(type, out days);
                if (days <= 0) { s.Tip(5003); return; }
                s.player.goodsCardDays[type] = days - 1;
                s.player.AddItem((ushort)goodsCardReward[0], goodsCardReward[1]);
                s.Send(CodeAction.TakeGoodsCmd, BackpackModule.TakeGoods((ushort)goodsCardReward[0], goodsCardReward[1]));
                s.Send(3338, GoodsCard(s.player, type));
            });
        }

        /// <summary>A fund's reward is claimable once the player's level reaches it, a bought fund's only once bought, and once only.</summary>
        public static bool CanClaim(PlayerState p, byte type, int[] reward)
        {
            return p.level >= reward[1] && (funds[type][0] == 0 || p.fundsBought.Contains(type)) && !p.fundRewardsTaken.Contains(type * 1000 + reward[0]);
        }

        static ByteBuffer FundList(PlayerState p, byte type)
        {
            int[] fund;
            funds.TryGetValue(type, out fund);
            int[][] list = fund == null ? new int[0][] : rewards[type];
            int all = 0;
            foreach (int[] x in list) all += x[2];
            ByteBuffer b = new ByteBuffer();
            b.WriteByte(type);
            b.WriteInt32(all);
            b.WriteByte((byte)(fund == null ? 0 : fund[1]));
            b.WriteInt32(fund == null ? 0 : fund[0]);
            b.WriteByte((byte)(p.fundsBought.Contains(type) ? 1 : 0));
            b.WriteByte((byte)list.Length);
            foreach (int[] x in list)
            {
                b.WriteInt16((short)x[0]);
                b.WriteByte((byte)x[1]);
                b.WriteStringByInt16("1,1," + x[2]);
                b.WriteStringByInt16(string.Empty);
                b.WriteByte((byte)(CanClaim(p, type, x) ? 1 : 0));
                b.WriteByte((byte)(p.fundRewardsTaken.Contains(type * 1000 + x[0]) ? 1 : 0));
            }
            return b;
        }

        /// <summary>3332: days left, taken today (1), card type.</summary>
        static ByteBuffer YueKaState(PlayerState p)
        {
            ByteBuffer b = new ByteBuffer();
            b.WriteInt16((short)p.yueKaDays);
            b.WriteByte((byte)(p.yueKaTakenDay == World.Now / 86400 ? 1 : 0));
            b.WriteByte(YueKa);
            return b;
        }

        /// <summary>3338: type, days left, claimable (1), VIP level, then the rewards of a day.</summary>
        static ByteBuffer GoodsCard(PlayerState p, byte type)
        {
            int days;
            p.goodsCardDays.TryGetValue(type, out days);
            ByteBuffer b = new ByteBuffer();
            b.WriteByte(type);
            b.WriteInt16((short)days);
            b.WriteByte((byte)(days > 0 ? 1 : 0));
            b.WriteByte((byte)p.vipLevel);
            b.WriteByte(1);
            b.WriteUInt16((ushort)goodsCardReward[0]);
            b.WriteInt32(goodsCardReward[1]);
            b.WriteByte(3);
            return b;
        }
    }
}
