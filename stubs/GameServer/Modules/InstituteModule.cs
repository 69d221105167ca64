// Stands in for the game's logic server: the institute's research (InstituteAction 7701-7708): the projects list 7702 (also pushed on entering), research 7703, finish 7705, cancel a waiting one 7707.
using System;
using System.Collections.Generic;
using Util;

namespace GameServer
{
    public class Project
    {
        public ushort infoId;
        public byte state;         // 1 done, 2 researching, 3 waiting for the running one
        public int endTime;        // end of the running research (unix seconds), 0 when none
        public Dictionary<byte, int> paid = new Dictionary<byte, int>();   // given back when a waiting research is cancelled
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
            LogicServer.OnEnter.Add(s => { while (FinishDue(s.player)) { } s.Send(7702, Projects(s.player)); });
            LogicServer.On(7703, Research);
            LogicServer.On(7705, Complete);
            LogicServer.On(7707, (s, r) =>
            {
                Project x = Read(s, r);
                if (x == null || x.state != 3) { s.Tip(2); return; }
                BuildingModule.Refund(s, x.paid);
                x.state = 1;
                ByteBuffer o = new ByteBuffer();
                o.WriteUInt16(x.infoId);
                s.Send(7708, o);
            });
        }

        static Dictionary<string, string> Info(ushort infoId) { return Tables.Find("institutetech", "id", infoId.ToString()); }

        /// <summary>The player's project of the request's type; one not yet researched starts at the type's first row of Data/institutetech.</summary>
        static Project Read(Session s, ByteBuffer r)
        {
            byte type;
            r.ReadByte(out type);
            Project x = s.player.projects.Find(p => Tables.Int(Info(p.infoId), "type") == type);
            Dictionary<string, string> first = Tables.Find("institutetech", "type", type.ToString());
            if (x == null && first != null) s.player.projects.Add(x = new Project { infoId = (ushort)Tables.Int(first, "id"), state = 1 });
            return x;
        }

        /// <summary>7703 (type, pay): takes the level's resources (what is lacking from diamonds, 100 a diamond, when pay is 1) and starts the timer, or queues it behind a running research; 7704 (infoId, state, seconds).</summary>
        static void Research(Session s, ByteBuffer r)
        {
            Project x = Read(s, r);
            byte pay;
            r.ReadByte(out pay);
            PlayerState p = s.player;
            Dictionary<string, string> row = x == null ? null : Info(x.infoId);
            if (row == null || x.state != 1) { s.Tip(2); return; }
            if (Tables.Int(row, "nextLevelId") == 0) { s.Tip(7); return; }
            string[] ids = row["upLevelNeedCurrencyTypeIds"].Split('$'), nums = row["upLevelNeedCurrencyNums"].Split('$');
            int dim = BuildingModule.LackInDiamonds(p, ids, nums);
            if (dim > 0 && pay == 0) { s.Tip(5); return; }
            if (dim > p.diamond) { s.Tip(3); return; }
            BuildingModule.Pay(s, ids, nums, dim, x.paid);
            if (p.projects.Exists(o => o.state == 2)) x.state = 3;
            else Start(x);
            s.Send(7704, State(x));
        }

        static void Start(Project x)
        {
            x.state = 2;
            x.endTime = World.Now + Tables.Int(Info(x.infoId), "upLevelNeedTime");
        }

        static ByteBuffer State(Project x)
        {
            ByteBuffer o = new ByteBuffer();
            o.WriteUInt16(x.infoId);
            o.WriteByte(x.state);
            o.WriteInt32(Math.Max(0, x.endTime - World.Now));
            return o;
        }

        /// <summary>7705 (type, pay): done when the time is up, or now for a diamond a minute left when pay is 1; 7706 (0, old infoId, new infoId), then the next waiting research starts (7702). Too early: 7706 (1, infoId, seconds left).</summary>
        static void Complete(Session s, ByteBuffer r)
        {
            Project x = Read(s, r);
            byte pay;
            r.ReadByte(out pay);
            if (x == null || x.state != 2) { s.Tip(2); return; }
            int left = Math.Max(0, x.endTime - World.Now);
            ByteBuffer o = new ByteBuffer();
            if (!BuildingModule.PayTime(s, left, pay))
            {
                o.WriteByte(1);
                o.WriteUInt16(x.infoId);
                o.WriteInt32(left);
                s.Send(7706, o);
                return;
            }
            o.WriteByte(0);
            o.WriteUInt16(x.infoId);
            Finish(s.player, x);
            o.WriteUInt16(x.infoId);
            s.Send(7706, o);
            if (s.player.projects.Exists(w => w.state == 2)) s.Send(7702, Projects(s.player));
        }

        /// <summary>The project rises to its next level; the first waiting one starts.</summary>
        static void Finish(PlayerState p, Project x)
        {
            x.infoId = (ushort)Tables.Int(Info(x.infoId), "nextLevelId");
            x.state = 1;
            x.endTime = 0;
            x.paid.Clear();
            Project next = p.projects.Find(w => w.state == 3);
            if (next != null) Start(next);
        }

        /// <summary>A research whose time ran out while the player was away.</summary>
        static bool FinishDue(PlayerState p)
        {
            Project x = p.projects.Find(w => w.state == 2 && w.endTime <= World.Now);
            if (x != null) Finish(p, x);
            return x != null;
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
                b.WriteInt32(Math.Max(0, x.endTime - World.Now));
            }
            return b;
        }
    }
}
