// Stands in for the game's logic server: the campaign's chapters and stages (GuankaAction 1600-1699), pushed as 1602 on entering; a stage's info, start and end of its battle, sweeping, buying more tries, a chapter's star boxes.
using System;
using System.Collections.Generic;
using Util;

namespace GameServer
{
    public class Stage
    {
        public byte state, stars, resets = 3;     // GuankaState: 0 closed, 1 open, 2 passed; resets: the times more tries may be bought
        public ushort challenges;

        /// <summary>The diamonds the next reset of the tries costs: 20 more for each one bought.</summary>
        public short ResetPrice { get { return (short)(20 * (4 - resets)); } }
    }

    public partial class PlayerState
    {
        /// <summary>Chapter (Data/openScene id) → state and its three boxes (SceneBoxState: 1 not taken, 2 taken).</summary>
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
                    p.chapters[(short)Tables.Int(row, "id")] = new byte[] { (byte)(p.chapters.Count == 0 ? 1 : 0), 1, 1, 1 };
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
                b.WriteInt16(st.ResetPrice);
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
                int cost = (Tables.Int(row, "costEnergy") * LimitPagesModule.Share(p, 34) + 9999) / 10000;   // the energy discount (34) halves a fight's energy, rounded up, as the stage's detail shows
                ushort code = !p.stages.TryGetValue((short)id, out st) || st.state == 0 ? (ushort)24007
                    : st.challenges == 0 ? (ushort)24003 : p.energy < cost ? (ushort)24001 : (ushort)0;
                if (code != 0)
                {
                    s.Tip(code);
                    return;
                }
                DailyActivityModule.SpendEnergy(s, cost);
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
                int exp;
                Dictionary<byte, int> gains;
                List<ushort> drops;
                Win(p, row, out exp, out gains, out drops);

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
                SendWin(s, gains, drops);
            });
            // 1613 sweep a stage (int16 id, byte times) → 1614 id, tries left, sweeps done (uint16 each), times and each one's exp, currencies, drops; too few tries or energy → 444 with the tip
            LogicServer.On(1613, (s, r) =>
            {
                short id;
                byte times;
                r.ReadInt16(out id);
                r.ReadByte(out times);
                PlayerState p = s.player;
                Stage st;
                if (!p.stages.TryGetValue(id, out st) || st.state != 2) return;
                Dictionary<string, string> row = Tables.Find("guanka", "id", id.ToString());
                int cost = Tables.Int(row, "costEnergy") * times;
                ushort code = st.challenges < times ? (ushort)24003 : p.energy < cost ? (ushort)24001 : (ushort)0;
                if (code != 0)
                {
                    s.Tip(code);
                    return;
                }
                DailyActivityModule.SpendEnergy(s, cost);
                st.challenges -= times;
                p.sweepCount += times;
                ByteBuffer b = new ByteBuffer();
                b.WriteInt16(id);
                b.WriteUInt16(st.challenges);
                b.WriteUInt16((ushort)p.sweepCount);
                b.WriteByte(times);
                Dictionary<byte, int> all = new Dictionary<byte, int>();
                List<ushort> allDrops = new List<ushort>();
                for (int t = 0; t < times; t++)
                {
                    int exp;
                    Dictionary<byte, int> gains;
                    List<ushort> drops;
                    Win(p, row, out exp, out gains, out drops);
                    b.WriteInt32(exp);
                    b.WriteByte((byte)gains.Count);
                    foreach (KeyValuePair<byte, int> g in gains) { b.WriteByte(g.Key); b.WriteInt32(g.Value); all[g.Key] = g.Value; }
                    b.WriteByte((byte)drops.Count);
                    foreach (ushort d in drops) { b.WriteUInt16(d); b.WriteUInt16(1); }
                    allDrops.AddRange(drops);
                }
                BuildingModule.SendCurrencies(s, 11);
                s.Send(1614, b);
                SendWin(s, all, allDrops);
            });
            // 1615 buy a stage's tries again (int16 id) → 1616 id, resets left, the next reset's diamonds; too few diamonds → tip 3, none left → tip 24003
            LogicServer.On(1615, (s, r) =>
            {
                short id;
                r.ReadInt16(out id);
                PlayerState p = s.player;
                Stage st;
                if (!p.stages.TryGetValue(id, out st)) return;
                ushort code = st.resets == 0 ? (ushort)24003 : p.diamond < st.ResetPrice ? (ushort)3 : (ushort)0;
                if (code != 0)
                {
                    s.Tip(code);
                    return;
                }
                p.diamond -= st.ResetPrice;
                st.resets--;
                st.challenges = (ushort)Tables.Int(Tables.Find("guanka", "id", id.ToString()), "challengeMaxNum");
                BuildingModule.SendCurrencies(s, 1);
                ByteBuffer b = new ByteBuffer();
                b.WriteInt16(id);
                b.WriteByte(st.resets);
                b.WriteInt16(st.ResetPrice);
                s.Send(1616, b);
            });
            // 1619 open a chapter's star box (int16 chapter, byte box 1-3, each 6 stars more) → 1620 chapter, box; its rewards (Data/sceneReward, id$count: a currency below 100, else an item) are given; too few stars → tip 32006, taken → tip 30301
            LogicServer.On(1619, (s, r) =>
            {
                short id;
                byte box;
                r.ReadInt16(out id);
                r.ReadByte(out box);
                PlayerState p = s.player;
                byte[] chapter;
                if (!p.chapters.TryGetValue(id, out chapter) || box < 1 || box > 3) return;
                int stars = 0;
                foreach (Dictionary<string, string> row in Tables.Rows("guanka"))
                    if (Tables.Int(row, "sceneId") == id) stars += p.stages[(short)Tables.Int(row, "id")].stars;
                ushort code = stars < box * 6 ? (ushort)32006 : chapter[box] == 2 ? (ushort)30301 : (ushort)0;
                if (code != 0)
                {
                    s.Tip(code);
                    return;
                }
                chapter[box] = 2;
                ByteBuffer b = new ByteBuffer();
                b.WriteUInt16((ushort)id);
                b.WriteByte(box);
                s.Send(1620, b);
                List<int> rewards = new List<int>();
                foreach (string piece in Tables.Find("sceneReward", "sceneId", id.ToString())[box == 1 ? "firstBin" : box == 2 ? "secondBin" : "thirdBin"].Split(';'))
                {
                    string[] pair = piece.Split('$');
                    rewards.AddRange(new[] { int.Parse(pair[0]) < 100 ? 1 : 3, int.Parse(pair[0]), int.Parse(pair[1]) });
                }
                ActivityModule.Give(s, rewards.ToArray());
            });
        }

        /// <summary>A won stage's rewards given to the player: its exp, currencies (Data/guanka winCurrencyIds/Nums) and drops (dropshow), one of each.</summary>
        internal static void Win(PlayerState p, Dictionary<string, string> row, out int exp, out Dictionary<byte, int> gains, out List<ushort> drops)
        {
            exp = Tables.Int(row, "winExperience");
            p.exp += exp;
            gains = new Dictionary<byte, int>();
            string[] ids = row["winCurrencyIds"].Split('$'), nums = row["winCurrencyNums"].Split('$');
            for (int i = 0; i < ids.Length && i < nums.Length; i++) gains[byte.Parse(ids[i])] = int.Parse(nums[i]);
            foreach (KeyValuePair<byte, int> g in gains) BuildingModule.Money(p, g.Key) += g.Value;
            drops = new List<ushort>();
            string dropshow;
            if (row.TryGetValue("dropshow", out dropshow))
                foreach (string d in dropshow.Split('$')) { drops.Add(ushort.Parse(d)); p.AddItem(ushort.Parse(d), 1); }
        }

        /// <summary>What won stages changed: the player's level (Data/playerLevel exp) and 251, the currencies and exp (445), the items (446, one of each drop).</summary>
        internal static void SendWin(Session s, Dictionary<byte, int> gains, List<ushort> drops)
        {
            PlayerState p = s.player;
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
