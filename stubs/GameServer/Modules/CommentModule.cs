// Stands in for the game's logic server: the store comment and the fan-page visit (SystemOptionAction 3411, PlayerAction 1019: byte type 1 comment, 2 fan page); the first of each type is rewarded (3406 rewards, 445 currencies).
using System.Collections.Generic;
using Util;

namespace GameServer
{
    public partial class PlayerState
    {
        /// <summary>The comment types (1 store comment, 2 fan page) the player has done.</summary>
        public HashSet<byte> comments = new HashSet<byte>();
    }

    public static class CommentModule
    {
        /// <summary>Diamonds given for the first comment of a type.</summary>
        public const int Reward = 50;

        public static void Register()
        {
            LogicServer.On(3411, Comment);
            LogicServer.On(1019, Comment);
        }

        static void Comment(Session s, ByteBuffer r)
        {
            byte type;
            r.ReadByte(out type);
            if (!s.player.comments.Add(type)) return;
            ActivityModule.Give(s, new[] { 1, 1, Reward });
            ByteBuffer b = new ByteBuffer();
            b.WriteByte(1);
            b.WriteByte(1);          // a currency
            b.WriteUInt16(1);        // diamonds
            b.WriteInt32(Reward);
            s.Send(3406, b);
        }
    }
}
