// Stands in for the game's logic server: the limited-time activities (LimitActivityAction: list 6101→6102 (and on entry), claim 6103→6104, red points 6827, 6829 the tiro's): a level gift whose tiers open with the player's level, and from level 10 the pages of LimitPagesModule.
using System;
using System.Collections.Generic;
using Util;

namespace GameServer
{
    public partial class PlayerState
    {
        /// <summary>The limited activities' tiers taken (activity ids).</summary>
        public HashSet<ushort> limitClaimed = new HashSet<ushort>();
    }

    public static class LimitActivityModule
    {
        /// <summary>The level gift (ActivityType.PLAYER_LEVEL), a tier a row: activity id, level needed, then rewards as type (1 currency, 3 item), id, count.</summary>
        static readonly int[][] tiers =
        {
            new[] { 401, 1, 1, 2, 2000 }, new[] { 402, 5, 3, 2002, 2 }, new[] { 403, 10, 1, 1, 100 },
        };
        static readonly DateTime from = DateTime.UtcNow.Date;

        public static void Register()
        {
            LogicServer.On(6101, (s, r) => s.Send(6102, List(s.player)));
            LogicServer.OnEnter.Add(s => s.Send(6102, List(s.player)));
            // 6103 activity id: a tier reached and not taken gives its rewards (445/446) and 6104 the id; else a tip (444)
            LogicServer.On(6103, (s, r) =>
            {
                ushort id;
                r.ReadUInt16(out id);
                int[] t = Array.Find(tiers, x => x[0] == id);
                if (t == null || s.player.limitClaimed.Contains(id) || s.player.level < t[1]) { s.Tip((ushort)(t != null && s.player.limitClaimed.Contains(id) ? 30202 : 5003)); return; }
                s.player.limitClaimed.Add(id);
                ActivityModule.Give(s, t[2..]);
                ByteBuffer b = new ByteBuffer();
                b.WriteUInt16(id);
                s.Send(6104, b);
            });
            LogicServer.On(6827, (s, r) => s.Send(6828, Flag(Array.Exists(tiers, t => s.player.level >= t[1] && !s.player.limitClaimed.Contains((ushort)t[0])))));
            LogicServer.On(6829, (s, r) => s.Send(6830, Flag(LimitPagesModule.TiroCanGet(s.player))));     // the tiro's diamonds to take
        }

        /// <summary>6102: tiers, each type, id, start, end, day, price, finishNum (level needed), can claim, claimed, rewards (type, id, count, name), seconds left; then no recharge days.</summary>
        static ByteBuffer List(PlayerState p)
        {
            ByteBuffer b = new ByteBuffer();
            bool pages = p.level >= LimitPagesModule.Level;
            b.WriteByte((byte)(tiers.Length + (pages ? LimitPagesModule.Pages.Length : 0)));
            if (pages)
                foreach (byte type in LimitPagesModule.Pages)
                {
                    b.WriteByte(type);
                    b.WriteUInt16((ushort)(500 + type));
                    b.WriteStringByInt16(from.ToString("yyyy-MM-dd"));
                    b.WriteStringByInt16(from.AddDays(7).ToString("yyyy-MM-dd"));
                    b.WriteByte((byte)((DateTime.UtcNow - from).Days + 1));
                    b.WriteInt32(0);
                    b.WriteInt32(0);
                    b.WriteByte(0);
                    b.WriteByte(0);
                    b.WriteByte(0);
                    b.WriteInt32((int)(from.AddDays(7) - DateTime.UtcNow).TotalSeconds);
                }
            foreach (int[] t in tiers)
            {
                bool claimed = p.limitClaimed.Contains((ushort)t[0]);
                b.WriteByte((byte)ActivityType.PLAYER_LEVEL);
                b.WriteUInt16((ushort)t[0]);
                b.WriteStringByInt16(from.ToString("yyyy-MM-dd"));
                b.WriteStringByInt16(from.AddDays(7).ToString("yyyy-MM-dd"));
                b.WriteByte((byte)((DateTime.UtcNow - from).Days + 1));
                b.WriteInt32(0);
                b.WriteInt32(t[1]);
                b.WriteByte((byte)(p.level >= t[1] && !claimed ? 1 : 0));
                b.WriteByte((byte)(claimed ? 1 : 0));
                b.WriteByte((byte)((t.Length - 2) / 3));
                for (int i = 2; i + 2 < t.Length; i += 3)
                {
                    b.WriteByte((byte)t[i]);
                    b.WriteUInt16((ushort)t[i + 1]);
                    b.WriteInt32(t[i + 2]);
                    b.WriteStringByInt16(string.Empty);
                }
                b.WriteInt32((int)(from.AddDays(7) - DateTime.UtcNow).TotalSeconds);
            }
            b.WriteByte(0);
            return b;
        }

        public static ByteBuffer Flag(bool on)
        {
            ByteBuffer b = new ByteBuffer();
            b.WriteByte((byte)(on ? 1 : 0));
            return b;
        }
    }
}
