// Stands in for the game's logic server: the campaign's chapters and stages (GuankaAction 1600-1699), pushed as 1602 on entering; a stage's info, start and end of its battle.
using System;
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
        /// <summary>The stage whose battle was started (1607) and not yet ended, 0 none.</summary>
        public short fightStage;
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
                    p.stages[(short)Tables.Int(row, "id")] = new Stage { state = (byte)(Tables.Int(row, "preGuankas") == 0 ? 1 : 0), challenges = (ushort)Tables.Int(row, "challengeMaxNum") };
            });
            LogicServer.OnEnter.Add(s => s.Send(1602, Campaign(s.player)));
            // 1611 a stage's info → 1612 id, challenges (int16), state, stars, resets, the reset's diamonds (int16)
            LogicServer.On(1611, (s, r) =>
            {
                short id;
                r.ReadInt16(out id);
                Stage st;
                if (!s.player.stages.TryGetValue(id, out st)) return;
                ByteBuffer b = new ByteBuffer();
                b.WriteInt16(id);
                b.WriteInt16((short)st.challenges);
                b.WriteByte(st.state);
                b.WriteByte(st.stars);
                b.WriteByte(st.resets);
                b.WriteInt16((short)(20 * (st.resets + 1)));
                s.Send(1612, b);
            });
            // 1607 start a stage's battle (uint16 id) → 1608 the id; a closed stage, no challenge left or too little energy → 444 with the tip
            LogicServer.On(1607, (s, r) =>
            {
                ushort id;
                r.ReadUInt16(out id);
                PlayerState p = s.player;
                Stage st;
                Dictionary<string, string> row = Tables.Find("guanka", "id", id.ToString());
                ushort code = !p.stages.TryGetValue((short)id, out st) || st.state == 0 ? (ushort)24007
                    : st.challenges == 0 ? (ushort)24003 : p.energy < Tables.Int(row, "costEnergy") ? (ushort)24001 : (ushort)0;
                if (code != 0)
                {
                    s.Tip(code);
                    return;
                }
                p.energy -= (short)Tables.Int(row, "costEnergy");
                p.fightStage = (short)id;
                BuildingModule.SendCurrencies(s, 11);
                ByteBuffer b = new ByteBuffer();
                b.WriteUInt16(id);
                s.Send(1608, b);
            });
            // 1617 the battle was lost: the stage stays as it was
            LogicServer.On(1617, (s, r) => s.player.fightStage = 0);
            // 1609 the battle was won (int16 id, byte stars) → 1610 the rewards; the next stages open (1606), currencies (445), items (446), level (251)
            LogicServer.On(1609, (s, r) =>
            {
                short id;
                byte stars;
                r.ReadInt16(out id);
                r.ReadByte(out stars);
                PlayerState p = s.player;
                if (p.fightStage != id)
                {
                    s.Tip(2);
                    return;
                }
                p.fightStage = 0;
                Stage st = p.stages[id];
                Dictionary<string, string> row = Tables.Find("guanka", "id", id.ToString());
                st.state = 2;
                st.stars = Math.Max(st.stars, Math.Min(stars, (byte)3));
                if (st.challenges > 0) st.challenges--;
                int exp = Tables.Int(row, "winExperience");
                p.exp += exp;
                Dictionary<byte, int> gains = new Dictionary<byte, int>();
                string[] ids = row["winCurrencyIds"].Split('$'), nums = row["winCurrencyNums"].Split('$');
                for (int i = 0; i < ids.Length && i < nums.Length; i++) gains[byte.Parse(ids[i])] = int.Parse(nums[i]);
                foreach (KeyValuePair<byte, int> g in gains) BuildingModule.Money(p, g.Key) += g.Value;
                List<ushort> drops = new List<ushort>();
                string dropshow;
                if (row.TryGetValue("dropshow", out dropshow))
                    foreach (string d in dropshow.Split('$')) { drops.Add(ushort.Parse(d)); p.AddItem(ushort.Parse(d), 1); }

                ByteBuffer b = new ByteBuffer();
                b.WriteInt16(id);
                b.WriteUInt16(st.challenges);
                b.WriteByte(0);                          // first-pass goods: none
                b.WriteInt32(exp);
                b.WriteByte((byte)gains.Count);
                foreach (KeyValuePair<byte, int> g in gains) { b.WriteByte(g.Key); b.WriteInt32(g.Value); }
                b.WriteByte((byte)drops.Count);
                foreach (ushort d in drops) { b.WriteInt16((short)d); b.WriteInt16(1); }
                b.WriteInt32(Tables.Int(row, "winPractice"));
                b.WriteByte(0);                          // captains that gained experience: none
                s.Send(1610, b);

                foreach (string next in row["nextGuankaIds"].Split('$'))
                {
                    Stage ns;
                    if (p.stages.TryGetValue(short.Parse(next), out ns) && ns.state == 0)
                    {
                        ns.state = 1;
                        ByteBuffer n = new ByteBuffer();
                        n.WriteInt16(short.Parse(next));
                        s.Send(1606, n);
                    }
                }
                byte level = p.level;
                for (Dictionary<string, string> lv; (lv = Tables.Find("playerLevel", "level", p.level.ToString())) != null && p.exp >= Tables.Int(lv, "exp") && Tables.Find("playerLevel", "level", (p.level + 1).ToString()) != null;)
                {
                    p.exp -= Tables.Int(lv, "exp");
                    p.level++;
                }
                List<byte> changed = new List<byte> { 7 };
                foreach (byte type in gains.Keys) if (type != 7) changed.Add(type);
                BuildingModule.SendCurrencies(s, changed.ToArray());
                ByteBuffer items = new ByteBuffer();
                items.WriteInt16((short)drops.Count);
                foreach (ushort d in drops) { items.WriteUInt16(d); items.WriteInt16(1); }
                if (drops.Count > 0) s.Send(446, items);
                if (p.level != level)
                {
                    ByteBuffer l = new ByteBuffer();
                    l.WriteByte(p.level);
                    s.Send(251, l);
                }
            });
        }

        /// <summary>1602: chapter count (int16), sweeps, chapter count (byte) and per chapter id, state, 3 boxes; the open stages' count, per stage id, challenges, state, stars, resets.</summary>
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
            List<KeyValuePair<short, Stage>> open = new List<KeyValuePair<short, Stage>>();
            foreach (KeyValuePair<short, Stage> st in p.stages) if (st.Value.state != 0) open.Add(st);
            b.WriteInt16((short)open.Count);
            foreach (KeyValuePair<short, Stage> st in open)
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
