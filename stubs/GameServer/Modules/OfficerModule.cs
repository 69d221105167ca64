// Stands in for the game's logic server: the player's captains (OfficerAction 1500-1599), pushed as 1512 on entering.
using System.Collections.Generic;
using Util;

namespace GameServer
{
    public class Captain
    {
        public int id;
        public short infoId;
        public byte promotionStar, learnLv, rankLv, star = 1, level = 1;
        public int exp;
    }

    public partial class PlayerState
    {
        public List<Captain> captains = new List<Captain>();
        public int nextCaptainId = 1;

        public Captain AddCaptain(short infoId)
        {
            Captain c = new Captain { id = nextCaptainId++, infoId = infoId };
            captains.Add(c);
            return c;
        }
    }

    public static class OfficerModule
    {
        public static void Register()
        {
            // a new player starts with the first two captains of Data/captain
            World.OnNewPlayer.Add(p =>
            {
                List<Dictionary<string, string>> rows = Tables.Rows("captain");
                for (int i = 0; i < rows.Count && i < 2; i++) p.AddCaptain((short)Tables.Int(rows[i], "id"));
            });
            LogicServer.OnEnter.Add(s => s.Send(1512, Captains(s.player)));
        }

        /// <summary>1512: count, then per captain id, infoId, promotion star, learn lv, rank lv, star, skills (none: the client adds the defaults), level, exp.</summary>
        public static ByteBuffer Captains(PlayerState p)
        {
            ByteBuffer b = new ByteBuffer();
            b.WriteUInt16((ushort)p.captains.Count);
            foreach (Captain c in p.captains)
            {
                b.WriteInt32(c.id);
                b.WriteInt16(c.infoId);
                b.WriteByte(c.promotionStar);
                b.WriteByte(c.learnLv);
                b.WriteByte(c.rankLv);
                b.WriteByte(c.star);
                b.WriteByte(0);
                b.WriteByte(c.level);
                b.WriteInt32(c.exp);
            }
            return b;
        }
    }
}
