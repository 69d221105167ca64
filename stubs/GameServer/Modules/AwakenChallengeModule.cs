// Stands in for the game's logic server: the warship awaken challenge (WarShipAwakenChallengeAction 1421-1426): the stage, tries and rival fleet 1421, a fight's result 1423, an exchange shop level's goods 1425.
using System;
using System.Collections.Generic;
using Util;

namespace GameServer
{
    public partial class PlayerState
    {
        /// <summary>The awaken challenge's stage (from 1) and the tries left.</summary>
        public byte awakenStage = 1, awakenTries = AwakenChallengeModule.Tries;
    }

    public static class AwakenChallengeModule
    {
        public const byte Tries = 3;

        public static void Register()
        {
            LogicServer.On(1421, (s, r) => s.Send(1422, Data(s.player)));
            LogicServer.On(1423, Result);
            LogicServer.On(1425, Shop);
        }

        /// <summary>The item a won stage gives (so many as the stage) and the shop takes: the first Data/item row.</summary>
        static ushort Token { get { List<Dictionary<string, string>> rows = Tables.Rows("item"); return rows.Count == 0 ? (ushort)0 : (ushort)Tables.Int(rows[0], "id"); } }

        /// <summary>1422: stage, tries left, the stage's rival fleet (the first stage-many Data/warship rows, at most 5, as WarshipAction.OnApplyEnemyShipData reads them), the rival's level (5 a stage).</summary>
        static ByteBuffer Data(PlayerState p)
        {
            List<Dictionary<string, string>> rows = Tables.Rows("warship");
            int n = Math.Min(Math.Min((int)p.awakenStage, 5), rows.Count);
            ByteBuffer b = new ByteBuffer();
            b.WriteByte(p.awakenStage);
            b.WriteByte(p.awakenTries);
            b.WriteByte((byte)n);
            for (int i = 0; i < n; i++)
            {
                ArenaModule.EnemyShip(b, ShipModule.NewShip(rows[i]));
            }
            b.WriteByte((byte)Math.Min(255, p.awakenStage * 5));
            return b;
        }

        /// <summary>1423 (stage, won): a fight of the current stage takes a try (none left, or another stage: tip 2); a won one opens the next stage and gives stage-many tokens (446). 1424 (stage, tries left, count, per item id and number).</summary>
        static void Result(Session s, ByteBuffer r)
        {
            byte stage, won;
            r.ReadByte(out stage);
            r.ReadByte(out won);
            PlayerState p = s.player;
            if (stage != p.awakenStage || p.awakenTries == 0) { s.Tip(2); return; }
            p.awakenTries--;
            ushort token = Token;
            bool give = won == 1 && token != 0;
            if (won == 1) p.awakenStage++;
            if (give)
            {
                p.AddItem(token, stage);
                s.Send(CodeAction.TakeGoodsCmd, BackpackModule.TakeGoods(token, stage));
            }
            ByteBuffer b = new ByteBuffer();
            b.WriteByte(p.awakenStage);
            b.WriteByte(p.awakenTries);
            b.WriteUInt16((ushort)(give ? 1 : 0));
            if (give)
            {
                b.WriteUInt16(token);
                b.WriteUInt16(stage);
            }
            s.Send(1424, b);
        }

        /// <summary>1425 (shop level, from 1): 1426 (level, count, per goods: id, Data/item id, number (the level), the token and its price (10 a level), exchanges left (5)): the Data/item rows after the token, at most 6.</summary>
        static void Shop(Session s, ByteBuffer r)
        {
            byte level;
            r.ReadByte(out level);
            if (level == 0) { s.Tip(2); return; }
            List<Dictionary<string, string>> rows = Tables.Rows("item");
            int n = Math.Max(0, Math.Min(6, rows.Count - 1));
            ByteBuffer b = new ByteBuffer();
            b.WriteByte(level);
            b.WriteByte((byte)n);
            for (int i = 0; i < n; i++)
            {
                b.WriteInt32(level * 100 + i + 1);
                b.WriteInt32(Tables.Int(rows[i + 1], "id"));
                b.WriteInt32(level);
                b.WriteInt32(Token);
                b.WriteInt32(10 * level);
                b.WriteByte(5);
            }
            s.Send(1426, b);
        }
    }
}
