// Stands in for the game's logic server: the limited-time activities (LimitActivityAction); none runs on this server, so their red points are off.
using Util;

namespace GameServer
{
    public static class LimitActivityModule
    {
        /// <summary>Limited activities open on this server (none).</summary>
        public static int Open = 0;

        public static void Register()
        {
            LogicServer.On(6827, (s, r) => s.Send(6828, Flag(Open > 0)));     // any activity open
            LogicServer.On(6829, (s, r) => s.Send(6830, Flag(Open > 0)));     // a newcomer reward to take
        }

        public static ByteBuffer Flag(bool on)
        {
            ByteBuffer b = new ByteBuffer();
            b.WriteByte((byte)(on ? 1 : 0));
            return b;
        }
    }
}
