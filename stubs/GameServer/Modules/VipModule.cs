// Stands in for the game's logic server: the player's VIP level and exp (VipAction 3201→3202, pushed on entering) and buying a VIP level's gift for diamonds (3205→3206); the gifts' list (3203) is the activity module's.
using System;
using System.Collections.Generic;
using Util;

namespace GameServer
{
    public partial class PlayerState
    {
        /// <summary>The VIP levels whose gift is bought.</summary>
        public HashSet<int> vipGiftsBought = new HashSet<int>();
    }

    public static class VipModule
    {
        public static void Register()
        {
            // 3202 is pushed on entering too: nothing else tells the client its VIP level
            LogicServer.OnEnter.Add(s => s.Send(3202, Exp(s.player)));
            LogicServer.On(3201, (s, r) => s.Send(3202, Exp(s.player)));
            // 3205 (VIP level): the gift of a level reached, once, for its awardCredit diamonds → currencies, items, then 3206 the level; a refusal is a tip (444)
            LogicServer.On(3205, (s, r) =>
            {
                byte lv;
                r.ReadByte(out lv);
                PlayerState p = s.player;
                Dictionary<string, string> row = lv > 0 ? Tables.Find("vip", "level", lv.ToString()) : null;
                if (row == null || p.vipLevel < lv) { s.Tip(2); return; }
                if (p.vipGiftsBought.Contains(lv)) { s.Tip(7008); return; }
                int price = Tables.Int(row, "awardCredit");
                if (p.diamond < price) { s.Tip(3); return; }
                p.diamond -= price;
                p.vipGiftsBought.Add(lv);
                BuildingModule.SendCurrencies(s, 1);
                foreach (string id in row["awardItemId"].Split(new[] { '$' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    p.AddItem(ushort.Parse(id), 1);
                    s.Send(CodeAction.TakeGoodsCmd, BackpackModule.TakeGoods(ushort.Parse(id), 1));
                }
                ByteBuffer b = new ByteBuffer();
                b.WriteByte(lv);
                s.Send(3206, b);
            });
        }

        /// <summary>3202: VIP level, VIP exp.</summary>
        public static ByteBuffer Exp(PlayerState p)
        {
            ByteBuffer b = new ByteBuffer();
            b.WriteByte((byte)p.vipLevel);
            b.WriteInt32(p.vipExp);
            return b;
        }

        /// <summary>Adds VIP exp; each next level of Data/vip takes its needMoney from the exp, so that a level's total is the sum of needMoney up to it (the VIP page's) and the exp left counts toward the next.</summary>
        public static void AddExp(PlayerState p, int exp)
        {
            p.vipExp += exp;
            for (Dictionary<string, string> next; (next = Tables.Find("vip", "level", (p.vipLevel + 1).ToString())) != null && Tables.Int(next, "needMoney") <= p.vipExp; p.vipLevel++)
                p.vipExp -= Tables.Int(next, "needMoney");
        }
    }
}
