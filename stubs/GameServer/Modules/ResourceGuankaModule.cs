// Stands in for the game's logic server: the resource stages (ResourceGuankaAction 7600-7699): a type's stages and tries 7601, a fight's start 7603 and end 7605/7607, the sweep 7609. The stages, their tries, energy and rewards are Data/resourceGuanka's rows.
using System.Collections.Generic;
using Util;

namespace GameServer
{
    public partial class PlayerState
    {
        /// <summary>Resource stage id → tries left today; the stage whose fight was started and not yet ended, 0 none.</summary>
        public Dictionary<short, byte> resourceTries = new Dictionary<short, byte>();
        public short resourceFight;
    }

    public static class ResourceGuankaModule
    {
        public static void Register()
        {
            World.OnNewPlayer.Add(p =>
            {
                foreach (Dictionary<string, string> row in Tables.Rows("resourceGuanka"))
                    p.resourceTries[(short)Tables.Int(row, "id")] = (byte)Tables.Int(row, "times");
            });
            // 7601 a type's stages (byte type) → 7602 count, each its type, id (uint16) and tries left
            LogicServer.On(7601, (s, r) =>
            {
                byte type;
                r.ReadByte(out type);
                List<Dictionary<string, string>> rows = Tables.Rows("resourceGuanka").FindAll(row => Tables.Int(row, "type") == type);
                ByteBuffer b = new ByteBuffer();
                b.WriteByte((byte)rows.Count);
                foreach (Dictionary<string, string> row in rows)
                {
                    b.WriteByte(type);
                    b.WriteUInt16((ushort)Tables.Int(row, "id"));
                    b.WriteByte(s.player.resourceTries[(short)Tables.Int(row, "id")]);
                }
                s.Send(7602, b);
            });
            // 7603 start a fight (byte type, int16 id) → 7604 type, id; below the stage's level, no tries left or too little energy → 444 with the tip
            LogicServer.On(7603, (s, r) =>
            {
                byte type;
                short id;
                r.ReadByte(out type);
                r.ReadInt16(out id);
                PlayerState p = s.player;
                Dictionary<string, string> row = Tables.Find("resourceGuanka", "id", id.ToString());
                if (row == null) return;
                ushort code = p.level < Tables.Int(row, "needLv") ? (ushort)24007 : p.resourceTries[id] == 0 ? (ushort)24003
                    : p.energy < Tables.Int(row, "needEnergy") ? (ushort)24001 : (ushort)0;
                if (code != 0)
                {
                    s.Tip(code);
                    return;
                }
                DailyActivityModule.SpendEnergy(s, Tables.Int(row, "needEnergy"));
                p.resourceFight = id;
                BuildingModule.SendCurrencies(s, 11);
                ByteBuffer b = new ByteBuffer();
                b.WriteByte(type);
                b.WriteUInt16((ushort)id);
                s.Send(7604, b);
            });
            // 7605 the fight was won (byte type, int16 id) → 7606 type, id, tries left, exp, currencies (byte type, int32 each), items (uint16 id and count each); 445/446/251 for what changed
            LogicServer.On(7605, (s, r) =>
            {
                byte type;
                short id;
                r.ReadByte(out type);
                r.ReadInt16(out id);
                PlayerState p = s.player;
                if (p.resourceFight != id)
                {
                    s.Tip(2);
                    return;
                }
                p.resourceFight = 0;
                p.resourceTries[id]--;
                int exp;
                Dictionary<byte, int> gains;
                List<ushort> drops;
                GuankaModule.Win(p, Tables.Find("resourceGuanka", "id", id.ToString()), out exp, out gains, out drops);
                ByteBuffer b = new ByteBuffer();
                b.WriteByte(type);
                b.WriteUInt16((ushort)id);
                b.WriteByte(p.resourceTries[id]);
                WriteWin(b, exp, gains, drops);
                s.Send(7606, b);
                GuankaModule.SendWin(s, gains, drops);
            });
            // 7607 the fight was lost (byte type, int16 id) → 7608 type, id; the try is kept
            LogicServer.On(7607, (s, r) =>
            {
                byte type;
                short id;
                r.ReadByte(out type);
                r.ReadInt16(out id);
                s.player.resourceFight = 0;
                ByteBuffer b = new ByteBuffer();
                b.WriteByte(type);
                b.WriteUInt16((ushort)id);
                s.Send(7608, b);
            });
            // 7609 sweep a stage's tries left (byte type, int16 id) → 7610 the sweeps, each its exp, currencies and items, then the tries left; none left or too little energy → 444 with the tip
            LogicServer.On(7609, (s, r) =>
            {
                byte type;
                short id;
                r.ReadByte(out type);
                r.ReadInt16(out id);
                PlayerState p = s.player;
                Dictionary<string, string> row = Tables.Find("resourceGuanka", "id", id.ToString());
                if (row == null) return;
                byte times = p.resourceTries[id];
                ushort code = times == 0 ? (ushort)24003 : p.energy < Tables.Int(row, "needEnergy") * times ? (ushort)24001 : (ushort)0;
                if (code != 0)
                {
                    s.Tip(code);
                    return;
                }
                DailyActivityModule.SpendEnergy(s, Tables.Int(row, "needEnergy") * times);
                p.resourceTries[id] = 0;
                ByteBuffer b = new ByteBuffer();
                b.WriteByte(times);
                Dictionary<byte, int> all = new Dictionary<byte, int>();
                List<ushort> allDrops = new List<ushort>();
                for (int t = 0; t < times; t++)
                {
                    int exp;
                    Dictionary<byte, int> gains;
                    List<ushort> drops;
                    GuankaModule.Win(p, row, out exp, out gains, out drops);
                    WriteWin(b, exp, gains, drops);
                    foreach (KeyValuePair<byte, int> g in gains) all[g.Key] = g.Value;
                    allDrops.AddRange(drops);
                }
                b.WriteByte(0);
                BuildingModule.SendCurrencies(s, 11);
                s.Send(7610, b);
                GuankaModule.SendWin(s, all, allDrops);
            });
        }

        /// <summary>A won fight's part of 7606 and of each sweep in 7610: exp, currencies (byte type, int32 each), items (uint16 id and count each).</summary>
        static void WriteWin(ByteBuffer b, int exp, Dictionary<byte, int> gains, List<ushort> drops)
        {
            b.WriteInt32(exp);
            b.WriteByte((byte)gains.Count);
            foreach (KeyValuePair<byte, int> g in gains) { b.WriteByte(g.Key); b.WriteInt32(g.Value); }
            b.WriteUInt16((ushort)drops.Count);
            foreach (ushort d in drops) { b.WriteUInt16(d); b.WriteUInt16(1); }
        }
    }
}
