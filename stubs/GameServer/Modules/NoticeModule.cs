// Stands in for the game's logic server: the scrolling and login notices (NoticeAction 3301→3302, 3303→3304).
using System;
using Util;

namespace GameServer
{
    public static class NoticeModule
    {
        public static string[] Roll = { "Welcome, admiral." };
        /// <summary>Title and text of the notices shown on entering.</summary>
        public static string[][] Login = { new[] { "Notice", "The fleet awaits your orders." } };

        public static void Register()
        {
            LogicServer.On(3301, (s, r) =>
            {
                ByteBuffer b = new ByteBuffer();
                b.WriteByte((byte)Roll.Length);
                foreach (string t in Roll) b.WriteStringByInt16(t);
                s.Send(3302, b);
            });
            LogicServer.On(3303, (s, r) =>
            {
                string today = DateTime.UtcNow.ToString("yyyy-MM-dd"), end = DateTime.UtcNow.AddDays(30).ToString("yyyy-MM-dd");
                ByteBuffer b = new ByteBuffer();
                b.WriteByte((byte)Login.Length);
                foreach (string[] n in Login)
                {
                    b.WriteStringByInt16(n[0]);
                    b.WriteStringByInt16(n[1]);
                    b.WriteStringByInt16(today);
                    b.WriteStringByInt16(end);
                }
                s.Send(3304, b);
            });
        }
    }
}
