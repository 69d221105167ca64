// Stands in for the game's logic server: main and daily missions (MissionAction 2900-2999) from Data/mission; both lists are pushed as 2902 on entering.
using System.Collections.Generic;
using Util;

namespace GameServer
{
    public class Mission
    {
        public ushort id;
        public byte type;                 // containerTypeId: 1 main, 2 daily
        public int value;
        public byte finished, awarded;
    }

    public partial class PlayerState
    {
        public List<Mission> missions = new List<Mission>();
        public ushort missionRefreshCount;
    }

    public static class MissionModule
    {
        public static void Register()
        {
            World.OnNewPlayer.Add(p =>
            {
                foreach (Dictionary<string, string> row in Tables.Rows("mission"))
                    if (Tables.Int(row, "conditionTypeId") == 0)
                        p.missions.Add(new Mission { id = (ushort)Tables.Int(row, "id"), type = (byte)Tables.Int(row, "containerTypeId") });
            });
            LogicServer.OnEnter.Add(s => { s.Send(2902, List(s.player, 1)); s.Send(2902, List(s.player, 2)); });
            LogicServer.On(2901, (s, r) =>
            {
                byte type;
                r.ReadByte(out type);
                s.Send(2902, List(s.player, type));
            });
        }

        /// <summary>Progress of the kinds the state knows: 10 player level, 3 a campaign stage passed.</summary>
        static void Update(PlayerState p, Mission m)
        {
            Dictionary<string, string> row = Tables.Find("mission", "id", m.id.ToString());
            int kind = Tables.Int(row, "completeTypeId"), goal = Tables.Int(row, "completeValue");
            Stage st;
            if (kind == 10) m.value = p.level;
            else if (kind == 3) m.value = p.stages.TryGetValue((short)goal, out st) && st.state == 2 ? goal : 0;
            if (m.value >= goal && goal > 0) m.finished = 1;
        }

        /// <summary>2902: type, count, per mission id, value, finished, awarded; daily adds the refresh price and count.</summary>
        public static ByteBuffer List(PlayerState p, byte type)
        {
            List<Mission> list = p.missions.FindAll(m => m.type == type);
            ByteBuffer b = new ByteBuffer();
            b.WriteByte(type);
            b.WriteByte((byte)list.Count);
            foreach (Mission m in list)
            {
                Update(p, m);
                b.WriteUInt16(m.id);
                b.WriteInt32(m.value);
                b.WriteByte(m.finished);
                b.WriteByte(m.awarded);
            }
            if (type == 2)
            {
                b.WriteUInt16((ushort)(10 * (p.missionRefreshCount + 1)));
                b.WriteUInt16(p.missionRefreshCount);
            }
            return b;
        }
    }
}
