// Stands in for the game's logic server: the harbour's buildings (ConstructionAction 1300-1399), pushed as 1302 on entering.
using System;
using System.Collections.Generic;
using Util;

namespace GameServer
{
    public class Building
    {
        public byte id, type, x, y, state;
        public short infoId;
        public int upEnd;          // end of the running level-up (unix seconds), 0 when none
        public int minedSince;     // a mine's output counts from here
    }

    public partial class PlayerState
    {
        public List<Building> buildings = new List<Building>();
        /// <summary>Length of the level-up queue.</summary>
        public byte buildQueue = 1;
    }

    public static class BuildingModule
    {
        /// <summary>The buildings of a normal harbour (NormalHarbour), in its order.</summary>
        static readonly byte[] types = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13 };

        public static bool IsMine(byte type) { return type >= 6 && type <= 10; }

        public static void Register()
        {
            World.OnNewPlayer.Add(p =>
            {
                for (int i = 0; i < types.Length; i++)
                {
                    Building b = new Building { id = (byte)(i + 1), type = types[i], x = (byte)(i % 4), y = (byte)(i / 4), minedSince = World.Now };
                    Dictionary<string, string> row = Tables.Find(IsMine(b.type) ? "mineBuilding" : "functionBuilding", "type", b.type.ToString(), "level", "1");
                    b.infoId = (short)(row != null ? Tables.Int(row, "id") : b.type * 100 + 1);
                    p.buildings.Add(b);
                }
                Open(p);
            });
            LogicServer.OnEnter.Add(s => { Open(s.player); s.Send(1302, BuildingList(s.player)); });
        }

        /// <summary>Opens the buildings whose level (Data/constructionOpen) the player has reached.</summary>
        public static void Open(PlayerState p)
        {
            foreach (Building b in p.buildings)
            {
                Dictionary<string, string> open = Tables.Find("constructionOpen", "id", b.type.ToString());
                if (b.state == 0 && p.level >= Math.Max(1, Tables.Int(open, "lv"))) b.state = 1;
            }
        }

        /// <summary>A mine's stored output: outPut an hour (Data/mineBuilding) since minedSince, up to maxCapacity.</summary>
        public static int Output(Building b)
        {
            Dictionary<string, string> row = Tables.Find("mineBuilding", "id", b.infoId.ToString());
            long made = (long)Tables.Int(row, "outPut") * (World.Now - b.minedSince) / 3600;
            return (int)Math.Min(made, Tables.Int(row, "maxCapacity"));
        }

        /// <summary>1302: queue length, then per building id, type, x, y, state, time left, infoId (and a mine's output).</summary>
        public static ByteBuffer BuildingList(PlayerState p)
        {
            ByteBuffer b = new ByteBuffer();
            b.WriteByte(p.buildQueue);
            foreach (Building x in p.buildings)
            {
                b.WriteByte(x.id);
                b.WriteByte(x.type);
                b.WriteByte(x.x);
                b.WriteByte(x.y);
                b.WriteByte(x.state);
                b.WriteInt32(Math.Max(0, x.upEnd - World.Now));
                b.WriteInt16(x.infoId);
                if (IsMine(x.type)) b.WriteInt32(Output(x));
            }
            return b;
        }
    }
}
