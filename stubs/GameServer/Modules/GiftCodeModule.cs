// Stands in for the game's logic server: the gift code exchange (SystemOptionAction 3401 code [, channel user] → 3402 result: 0 a wrong code, 1 redeemed, 2 used already by this player). The codes this server holds and their rewards are below; each gives its reward once a player.
using System;
using System.Collections.Generic;
using Util;

namespace GameServer
{
    public partial class PlayerState
    {
        public HashSet<string> giftCodesUsed = new HashSet<string>();
    }

    public static class GiftCodeModule
    {
        /// <summary>Code → rewards (type, id, count each: 1 a currency, 3 an item).</summary>
        static readonly Dictionary<string, int[]> codes = new Dictionary<string, int[]>(StringComparer.OrdinalIgnoreCase)
        {
            { "WELCOME2026", new[] { 1, 1, 100, 3, 2002, 2 } },
            { "NAVY100", new[] { 1, 2, 10000 } },
        };

        public static void Register()
        {
            LogicServer.On(3401, (s, r) =>
            {
                string code;
                r.ReadStringByInt16(out code);
                code = (code ?? string.Empty).Trim();
                byte result;
                int[] rewards;
                if (!codes.TryGetValue(code, out rewards)) result = 0;
                else if (!s.player.giftCodesUsed.Add(code.ToUpperInvariant())) result = 2;
                else
                {
                    ActivityModule.Give(s, rewards);
                    result = 1;
                }
                ByteBuffer b = new ByteBuffer();
                b.WriteByte(result);
                s.Send(3402, b);
            });
        }
    }
}
