// Stands in for the game's logic server: the institute's researched projects (InstituteAction 7701→7702), pushed on entering.
using System.Collections.Generic;
using Util;

namespace GameServer
{
    public class Project
    {
        public ushort infoId;
        public byte state;
        public int endTime;        // end of the running research (unix seconds), 0 when none
    }

    public partial class PlayerState
    {
        public List<Project> projects = new List<Project>();
    }

    public static class InstituteModule
    {
        public static void Register()
        {
            LogicServer.On(7701, (s, r) => s.Send(7702, Projects(s.player)));
            LogicServer.OnEnter.Add(s => s.Send(7702, Projects(s.player)));
        }

        /// <summary>7702: count, then each project's info id, state and seconds left.</summary>
        static ByteBuffer Projects(PlayerState p)
        {
            ByteBuffer b = new ByteBuffer();
            b.WriteByte((byte)p.projects.Count);
            foreach (Project x in p.projects)
            {
                b.WriteUInt16(x.infoId);
                b.WriteByte(x.state);
                b.WriteInt32(System.Math.Max(0, x.endTime - World.Now));
            }
            return b;
        }
    }
}
