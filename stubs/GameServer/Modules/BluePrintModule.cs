// Stands in for the game's logic server: the ship blueprints (ShipBluePrintsAction 1800-1899), pushed as 1802 after the warships.
using System;
using System.Collections.Generic;
using Util;

namespace GameServer
{
    public partial class PlayerState
    {
        /// <summary>Developed blueprints (Data/blueprint ids); the one under development and when it ends.</summary>
        public HashSet<int> blueprints = new HashSet<int>();
        public ushort developing;
        public int developEnd;
    }

    public static class BluePrintModule
    {
        public static void Register()
        {
            // the blueprints with no precondition are developed from the start
            World.OnNewPlayer.Add(p => { foreach (var row in Tables.Rows("blueprint")) if (Tables.Int(row, "preCondition") == 0) p.blueprints.Add(Tables.Int(row, "id")); });
            ShipModule.AfterWarships.Add(s => s.Send(1802, BluePrints(s.player)));
        }

        /// <summary>1802: developing id, seconds left, then a bit array of the developed ids (bit id - 10000).</summary>
        public static ByteBuffer BluePrints(PlayerState p)
        {
            byte[] bits = new byte[0];
            foreach (int id in p.blueprints)
            {
                int bit = id - 10000;
                if (bit < 0) continue;
                if (bit / 8 >= bits.Length) Array.Resize(ref bits, bit / 8 + 1);
                bits[bit / 8] |= (byte)(1 << (bit % 8));
            }
            ByteBuffer b = new ByteBuffer();
            b.WriteUInt16(p.developing);
            b.WriteInt32(p.developing == 0 ? 0 : Math.Max(0, p.developEnd - World.Now));
            b.WriteByte((byte)bits.Length);
            b.WriteByteArray(bits);
            return b;
        }
    }
}
