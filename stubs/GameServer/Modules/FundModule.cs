// Stands in for the game's logic server: the funds and level rewards (FundAction 6105→6106).
using Util;

namespace GameServer
{
    public partial class PlayerState
    {
        public System.Collections.Generic.HashSet<byte> fundsBought = new System.Collections.Generic.HashSet<byte>();
    }

    public static class FundModule
    {
        public static void Register()
        {
            // 6106: type, price, vip level needed, money, bought, then the reward groups (none are set up on this server)
            LogicServer.On(6105, (s, r) =>
            {
                byte type;
                r.ReadByte(out type);
                ByteBuffer b = new ByteBuffer();
                b.WriteByte(type);
                b.WriteInt32(0);
                b.WriteByte(0);
                b.WriteInt32(0);
                b.WriteByte((byte)(s.player.fundsBought.Contains(type) ? 1 : 0));
                b.WriteByte(0);
                s.Send(6106, b);
            });
        }
    }
}
