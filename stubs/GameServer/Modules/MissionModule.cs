// Stands in for the game's logic server: main and daily missions (MissionAction 2900-2999) from Data/mission; both lists are pushed as 2902 on entering; claiming (2903), refreshing the daily list for diamonds (2905) and finishing a daily one for diamonds (2907).
using System;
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
            // 2903 (type, id): a finished mission's reward (Data/mission, daily ones by Data/dayMissionReward) → currencies (445), items (446), then 2904 type, id
            LogicServer.On(2903, (s, r) =>
            {
                Mission m = Read(s, r, true);
                if (m == null) return;
                Update(s.player, m);
                if (m.finished == 0 || m.awarded == 1) { s.Tip(2); return; }
                Dictionary<string, string> row = Tables.Find("mission", "id", m.id.ToString());
                string currencies = Tables.Int(row, "containerTypeId") == 1 ? row["awardCurrencys"]
                    : Tables.Find("dayMissionReward", "playerLv", s.player.level.ToString())[new[] { "green", "blue", "purple" }[Math.Max(1, Math.Min(3, Tables.Int(row, "quality"))) - 1]];
                List<byte> types = new List<byte>();
                foreach (string c in currencies.Split(';', StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] f = c.Split('$');
                    byte t = byte.Parse(f[0]);
                    BuildingModule.SetAmount(s.player, t, BuildingModule.Amount(s.player, t) + int.Parse(f[1]));
                    types.Add(t);
                }
                BuildingModule.SendCurrencies(s, types.ToArray());
                foreach (string g in row["awardGoods"].Split(';', StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] f = g.Split('$');
                    s.player.AddItem(ushort.Parse(f[1]), int.Parse(f[2]));
                    s.Send(CodeAction.TakeGoodsCmd, BackpackModule.TakeGoods(ushort.Parse(f[1]), int.Parse(f[2])));
                }
                m.awarded = 1;
                ByteBuffer b = new ByteBuffer();
                b.WriteByte(m.type);
                b.WriteUInt16(m.id);
                s.Send(2904, b);
            });
            // 2905: the daily missions not finished give way to as many daily rows of Data/mission the player does not hold, for 10 diamonds more each refresh → 2906 ids, next price, count
            LogicServer.On(2905, (s, r) =>
            {
                PlayerState p = s.player;
                int price = 10 * (p.missionRefreshCount + 1);
                if (p.diamond < price) { s.Tip(3); return; }
                p.diamond -= price;
                p.missionRefreshCount++;
                BuildingModule.SendCurrencies(s, 1);
                List<Mission> held = p.missions.FindAll(m => m.type == 2 && m.awarded == 0);
                int n = p.missions.RemoveAll(m => m.type == 2 && m.finished == 0 && m.awarded == 0);
                foreach (Dictionary<string, string> row in Tables.Rows("mission"))
                {
                    ushort id = (ushort)Tables.Int(row, "id");
                    if (n > 0 && Tables.Int(row, "containerTypeId") == 2 && !held.Exists(m => m.id == id))
                    {
                        p.missions.Add(new Mission { id = id, type = 2 });
                        n--;
                    }
                }
                List<Mission> list = p.missions.FindAll(m => m.type == 2 && m.awarded == 0);
                ByteBuffer b = new ByteBuffer();
                b.WriteByte((byte)list.Count);
                foreach (Mission m in list) b.WriteUInt16(m.id);
                b.WriteUInt16((ushort)(10 * (p.missionRefreshCount + 1)));
                b.WriteUInt16(p.missionRefreshCount);
                s.Send(2906, b);
            });
            // 2907 (id): a daily mission finished for 5/10/15 diamonds by quality → currencies, then 2908 type, id; too few diamonds is tip 3
            LogicServer.On(2907, (s, r) =>
            {
                Mission m = Read(s, r, false);
                if (m == null || m.type != 2 || m.finished == 1) { s.Tip(2); return; }
                int price = 5 * Tables.Int(Tables.Find("mission", "id", m.id.ToString()), "quality");
                if (s.player.diamond < price) { s.Tip(3); return; }
                s.player.diamond -= price;
                m.finished = 1;
                BuildingModule.SendCurrencies(s, 1);
                ByteBuffer b = new ByteBuffer();
                b.WriteByte(m.type);
                b.WriteUInt16(m.id);
                s.Send(2908, b);
            });
        }

        /// <summary>A request's (type and) mission id: the player's mission not yet claimed.</summary>
        static Mission Read(Session s, ByteBuffer r, bool withType)
        {
            byte type = 0;
            short id;
            if (withType) r.ReadByte(out type);
            r.ReadInt16(out id);
            return s.player.missions.Find(m => m.id == id && (!withType || m.type == type) && m.awarded == 0);
        }

        /// <summary>Progress of the kinds the state knows: 10 player level, 3 a campaign stage passed, 4 the level of the building of type progress.</summary>
        static void Update(PlayerState p, Mission m)
        {
            Dictionary<string, string> row = Tables.Find("mission", "id", m.id.ToString());
            int kind = Tables.Int(row, "completeTypeId"), goal = Tables.Int(row, "completeValue");
            Stage st;
            if (kind == 10) m.value = p.level;
            else if (kind == 3) m.value = p.stages.TryGetValue((short)goal, out st) && st.state == 2 ? goal : 0;
            else if (kind == 4)
            {
                Building b = p.buildings.Find(x => x.type == Tables.Int(row, "progress"));
                m.value = b == null ? 0 : Tables.Int(Tables.Find(BuildingModule.IsMine(b.type) ? "mineBuilding" : "functionBuilding", "id", b.infoId.ToString()), "level");
            }
            if (m.value >= goal && goal > 0) m.finished = 1;
        }

        /// <summary>2902: type, count, per mission not yet claimed id, value, finished, awarded; daily adds the refresh price and count.</summary>
        public static ByteBuffer List(PlayerState p, byte type)
        {
            List<Mission> list = p.missions.FindAll(m => m.type == type && m.awarded == 0);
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
