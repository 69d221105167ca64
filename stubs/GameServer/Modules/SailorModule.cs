// Stands in for the game's logic server: the player's sailors (SailorAction 5400-5499), pushed as 5402 on entering, and their hiring in the school (SchoolAction 2501-2505).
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
        /// <summary>The school's sailors for hire (Data/sailor infoIds, 0 once hired), the list's rolls so far, the free rolls left.</summary>
        public List<ushort> staff = new List<ushort>();
        public int staffRolls, staffFreeRolls = 3;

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
            // 2501 → 2502 the sailors for hire (the first list rolled on the first ask)
            LogicServer.On(2501, (s, r) =>
            {
                if (s.player.staff.Count == 0) Roll(s.player);
                s.Send(2502, Staff(s.player));
            });
            // 2503 (infoId) → gold (445), 2504 the new sailor's id and infoId; the sailor's recruitFee in gold
            LogicServer.On(2503, (s, r) =>
            {
                ushort infoId;
                r.ReadUInt16(out infoId);
                PlayerState p = s.player;
                int slot = infoId == 0 ? -1 : p.staff.IndexOf(infoId);
                int fee = Tables.Int(Tables.Find("sailor", "infoId", infoId.ToString()), "recruitFee");
                ushort tip = slot < 0 ? (ushort)2 : p.sailors.Count >= Config.MaxSailorCount ? (ushort)9 : p.gold < fee ? (ushort)4 : (ushort)0;
                if (tip != 0)
                {
                    s.Tip(tip);
                    return;
                }
                p.gold -= fee;
                p.staff[slot] = 0;
                Sailor sailor = p.AddSailor(infoId);
                BuildingModule.SendCurrencies(s, 2);
                ByteBuffer b = new ByteBuffer();
                b.WriteInt32(sailor.id);
                b.WriteUInt16(sailor.infoId);
                s.Send(2504, b);
            });
            // 2505 (hire flag) → a new list (2502), free while free rolls are left, else for diamonds (445)
            LogicServer.On(2505, (s, r) =>
            {
                PlayerState p = s.player;
                if (p.staffFreeRolls > 0) p.staffFreeRolls--;
                else if (p.diamond < RollDiamonds)
                {
                    s.Tip(3);
                    return;
                }
                else
                {
                    p.diamond -= RollDiamonds;
                    BuildingModule.SendCurrencies(s, 1);
                }
                Roll(p);
                s.Send(2502, Staff(p));
            });
        }

        const ushort RollDiamonds = 20;

        /// <summary>A new list for hire: the sailors of Data/sailor, each roll starting one further.</summary>
        static void Roll(PlayerState p)
        {
            List<Dictionary<string, string>> rows = Tables.Rows("sailor");
            p.staff.Clear();
            for (int i = 0; i < rows.Count; i++) p.staff.Add((ushort)Tables.Int(rows[(p.staffRolls + i) % rows.Count], "infoId"));
            p.staffRolls++;
        }

        /// <summary>2502: the free rolls left, the diamonds of a roll, count, each sailor's infoId.</summary>
        static ByteBuffer Staff(PlayerState p)
        {
            ByteBuffer b = new ByteBuffer();
            b.WriteByte((byte)p.staffFreeRolls);
            b.WriteUInt16(RollDiamonds);
            b.WriteByte((byte)p.staff.Count);
            foreach (ushort id in p.staff) b.WriteUInt16(id);
            return b;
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
