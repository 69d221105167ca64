// Stands in for the game's logic server: the campaign's chapters and stages (GuankaAction 1600-1699), pushed as 1602 on entering.
using System.Collections.Generic;
using Util;

namespace GameServer
{
    public class Stage
    {
        public byte state, stars, resets;     // GuankaState: 0 closed, 1 open, 2 passed
        public ushort challenges;
    }

    public partial class PlayerState
    {
        /// <summary>Chapter (Data/openScene id) → state and its three boxes; stage (Data/guanka id) → progress.</summary>
        public SortedDictionary<short, byte[]> chapters = new SortedDictionary<short, byte[]>();
        public SortedDictionary<short, Stage> stages = new SortedDictionary<short, Stage>();
        public short sweepCount;
    }

    public static class GuankaModule
    {
        public static void Register()
        {
            // the first chapter and the stages without a previous one are open
            World.OnNewPlayer.Add(p =>
            {
                foreach (Dictionary<string, string> row in Tables.Rows("openScene"))
                    p.chapters[(short)Tables.Int(row, "id")] = new byte[] { (byte)(p.chapters.Count == 0 ? 1 : 0), 0, 0, 0 };
                foreach (Dictionary<string, string> row in Tables.Rows("guanka"))
                    p.stages[(short)Tables.Int(row, "id")] = new Stage { state = (byte)(Tables.Int(row, "preGuankas") == 0 ? 1 : 0) };
            });
            LogicServer.OnEnter.Add(s => s.Send(1602, Campaign(s.player)));
        }

        /// <summary>1602: chapter count (int16), sweeps, chapter count (byte) and per chapter id, state, 3 boxes; stage count, per stage id, challenges, state, stars, resets.</summary>
        public static ByteBuffer Campaign(PlayerState p)
        {
            ByteBuffer b = new ByteBuffer();
            b.WriteInt16((short)p.chapters.Count);
            b.WriteInt16(p.sweepCount);
            b.WriteByte((byte)p.chapters.Count);
            foreach (KeyValuePair<short, byte[]> c in p.chapters)
            {
                b.WriteInt16(c.Key);
                b.WriteByteArray(c.Value);
            }
            b.WriteInt16((short)p.stages.Count);
            foreach (KeyValuePair<short, Stage> st in p.stages)
            {
                b.WriteInt16(st.Key);
                b.WriteUInt16(st.Value.challenges);
                b.WriteByte(st.Value.state);
                b.WriteByte(st.Value.stars);
                b.WriteByte(st.Value.resets);
            }
            return b;
        }
    }
}
