// Stands in for the game's logic server: the lucky draw and the lucky treasure (LuckyDrawAction 9711-9722, LuckyTreasureAction 9190-9209); neither runs on this server.
using Util;

namespace GameServer
{
    public static class LuckyDrawModule
    {
        public static bool DrawOpen = false;

        public static void Register()
        {
            LogicServer.On(LuckyDrawAction.APPLY_RED_POINT, (s, r) => s.Send(LuckyDrawAction.ON_RED_POINT, LimitActivityModule.Flag(false)));
            LogicServer.On(LuckyDrawAction.APPLY_STATUS, (s, r) => s.Send(LuckyDrawAction.ON_STATUS, LimitActivityModule.Flag(DrawOpen)));
            // 9198: the treasure categories running (count, per category type and stage): none
            LogicServer.On(9197, (s, r) =>
            {
                ByteBuffer b = new ByteBuffer();
                b.WriteByte(0);
                s.Send(9198, b);
            });
        }
    }
}
