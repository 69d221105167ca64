// Stands in for the game's logic server: the player's sailors (SailorAction 5400-5499), pushed as 5402 on entering.
using System.Collections.Generic;
using Util;

namespace GameServer
{
    public class Sailor
    {
        public int id;
        public ushort infoId;
        public byte level = 1, currentLv = 1;
        public byte type;                 // SailorType: 1 gunner, 2 seaman (Data/sailor hugeTypeId)
        public ushort atk, hp, hit, dodge, crit, resistCrit;   // upgrades so far
    }

    public partial class PlayerState
    {
        public List<Sailor> sailors = new List<Sailor>();
        public int nextSailorId = 1;

        public Sailor AddSailor(ushort infoId)
        {
            Dictionary<string, string> row = Tables.Find("sailor", "infoId", infoId.ToString());
            Sailor s = new Sailor { id = nextSailorId++, infoId = infoId, type = (byte)Tables.Int(row, "hugeTypeId") };
            sailors.Add(s);
            return s;
        }
    }

    public static class SailorModule
    {
        public static void Register()
        {
            // a new player starts with one of each sailor of Data/sailor
            World.OnNewPlayer.Add(p =>
            {
                foreach (Dictionary<string, string> row in Tables.Rows("sailor")) p.AddSailor((ushort)Tables.Int(row, "infoId"));
            });
            LogicServer.OnEnter.Add(s => s.Send(5402, Sailors(s.player)));
        }

        /// <summary>5402: count, then per sailor id, infoId, level, the six upgraded properties, current level.</summary>
        public static ByteBuffer Sailors(PlayerState p)
        {
            ByteBuffer b = new ByteBuffer();
            b.WriteUInt16((ushort)p.sailors.Count);
            foreach (Sailor s in p.sailors)
            {
                b.WriteInt32(s.id);
                b.WriteUInt16(s.infoId);
                b.WriteByte(s.level);
                b.WriteUInt16(s.atk);
                b.WriteUInt16(s.hp);
                b.WriteUInt16(s.hit);
                b.WriteUInt16(s.dodge);
                b.WriteUInt16(s.crit);
                b.WriteUInt16(s.resistCrit);
                b.WriteByte(s.currentLv);
            }
            return b;
        }
    }
}
