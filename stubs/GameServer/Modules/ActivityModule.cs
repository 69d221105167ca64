// Stands in for the game's logic server: the online-time reward (PersistTimeAction 3501→3502) and the activities' new-reward count (ActivityAction 5663→5664).
using System;
using Util;

namespace GameServer
{
    public partial class PlayerState
    {
        public byte onlineRewardsTaken;
        /// <summary>When the next online-time reward is due (unix seconds).</summary>
        public int onlineRewardAt = World.Now + 600;
        public byte newRewards;
    }

    public static class ActivityModule
    {
        public static void Register()
        {
            LogicServer.On(PersistTimeAction.APPLY_PERSIST_TIME, (s, r) =>
            {
                ByteBuffer b = new ByteBuffer();
                b.WriteByte(s.player.onlineRewardsTaken);
                b.WriteInt32(Math.Max(0, s.player.onlineRewardAt - World.Now));
                s.Send(PersistTimeAction.ON_APPLY_PERSIST_TIME, b);
            });
            LogicServer.On(5663, (s, r) =>
            {
                ByteBuffer b = new ByteBuffer();
                b.WriteByte(s.player.newRewards);
                s.Send(5664, b);
            });
        }
    }
}
