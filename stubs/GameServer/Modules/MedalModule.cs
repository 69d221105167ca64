// Stands in for the game's logic server: medals (MedalAction 6500-6599) from Data/medal, medalLvUp and medalLimit: the data 6501, wearing 6503, buying 6505, upgrading 6507 with the medal item.
using System;
using System.Collections.Generic;
using Util;

namespace GameServer
{
    public partial class PlayerState
    {
        /// <summary>Bought medals (Data/medal ids) → level; the medal worn in each place of Data/medalLimit (0 none).</summary>
        public SortedDictionary<ushort, byte> medals = new SortedDictionary<ushort, byte>();
        public List<ushort> wornMedals = new List<ushort>();
    }

    public static class MedalModule
    {
        /// <summary>The item a medal's level-up takes (MedalDetail), 10 diamonds each where lacking (CurrencyController.ItemDiamond).</summary>
        const ushort MedalItem = 2382;

        public static void Register()
        {
            World.OnNewPlayer.Add(p => p.AddItem(MedalItem, 3));
            LogicServer.On(6501, (s, r) => s.Send(6502, Data(s.player)));
            // 6503 (count, per place the medal id): the bought medals worn in the open places → 6504 places
            LogicServer.On(6503, (s, r) =>
            {
                byte n;
                r.ReadByte(out n);
                List<ushort> worn = new List<ushort>();
                for (int i = 0; i < n; i++)
                {
                    ushort id;
                    r.ReadUInt16(out id);
                    worn.Add(id);
                }
                List<Dictionary<string, string>> places = Tables.Rows("medalLimit");
                for (int i = 0; i < worn.Count; i++)
                    if (worn[i] != 0 && (i >= places.Count || !s.player.medals.ContainsKey(worn[i]) || !Open(s.player, places[i]) || worn.IndexOf(worn[i]) != i)) { s.Tip(2); return; }
                s.player.wornMedals = worn;
                s.Send(6504, Places(s.player));
            });
            // 6505 (pay, id): a medal whose level conditions (exchangeConditions 1) are met, for exchangeNeedCurrencyNums of exchangeNeedCurrencyIds → 6506 id, at level 1
            LogicServer.On(6505, (s, r) =>
            {
                byte pay;
                ushort id;
                r.ReadByte(out pay);
                r.ReadUInt16(out id);
                Dictionary<string, string> row = Tables.Find("medal", "medalId", id.ToString());
                if (row == null || s.player.medals.ContainsKey(id)) { s.Tip(2); return; }
                string[] kinds = row["exchangeConditions"].Split('$'), nums = row["exchangeConditionNums"].Split('$');
                for (int i = 0; i < kinds.Length; i++)
                    if (kinds[i] == "1" && s.player.level < int.Parse(nums[i])) { s.Tip(2); return; }
                byte cur = (byte)Tables.Int(row, "exchangeNeedCurrencyIds");
                int price = Tables.Int(row, "exchangeNeedCurrencyNums");
                if (BuildingModule.Amount(s.player, cur) < price) { s.Tip(cur == 1 ? (ushort)3 : (ushort)5); return; }
                BuildingModule.SetAmount(s.player, cur, BuildingModule.Amount(s.player, cur) - price);
                BuildingModule.SendCurrencies(s, cur);
                s.player.medals[id] = 1;
                ByteBuffer o = new ByteBuffer();
                o.WriteUInt16(id);
                s.Send(6506, o);
            });
            // 6507 (pay, id): a level up for the medal items of Data/medalLvUp (its quality, level), those lacking for diamonds when pay is 1 → 447, 445, 6508 id, level
            LogicServer.On(6507, (s, r) =>
            {
                byte pay;
                ushort id;
                r.ReadByte(out pay);
                r.ReadUInt16(out id);
                byte level;
                Dictionary<string, string> row = Tables.Find("medal", "medalId", id.ToString());
                if (row == null || !s.player.medals.TryGetValue(id, out level)) { s.Tip(2); return; }
                Dictionary<string, string> up = Tables.Find("medalLvUp", "medalQuality", row["medalQuality"], "level", level.ToString());
                if (up == null) { s.Tip(7); return; }
                int need = Tables.Int(up, "needItemNum"), have;
                s.player.items.TryGetValue(MedalItem, out have);
                int take = Math.Min(have, need), dim = (need - take) * 10;
                if (dim > 0 && pay == 0) { s.Tip(8); return; }
                if (dim > s.player.diamond) { s.Tip(3); return; }
                BackpackModule.Take(s, MedalItem, take);
                s.player.diamond -= dim;
                BuildingModule.SendCurrencies(s, 1);
                s.player.medals[id] = ++level;
                ByteBuffer o = new ByteBuffer();
                o.WriteUInt16(id);
                o.WriteByte(level);
                s.Send(6508, o);
            });
        }

        static bool Open(PlayerState p, Dictionary<string, string> place) => p.level >= Tables.Int(place, "openNeedLv");

        /// <summary>The places of Data/medalLimit: count, per place open sign and the medal worn.</summary>
        static ByteBuffer Places(PlayerState p)
        {
            List<Dictionary<string, string>> places = Tables.Rows("medalLimit");
            ByteBuffer b = new ByteBuffer();
            b.WriteByte((byte)places.Count);
            for (int i = 0; i < places.Count; i++)
            {
                b.WriteByte((byte)(Open(p, places[i]) ? 1 : 0));
                b.WriteUInt16(i < p.wornMedals.Count ? p.wornMedals[i] : (ushort)0);
            }
            return b;
        }

        /// <summary>6502: the places, the bought medals (id, level), the military rank (none) and the feats.</summary>
        static ByteBuffer Data(PlayerState p)
        {
            ByteBuffer b = Places(p);
            b.WriteByte((byte)p.medals.Count);
            foreach (KeyValuePair<ushort, byte> m in p.medals)
            {
                b.WriteUInt16(m.Key);
                b.WriteByte(m.Value);
            }
            b.WriteByte(0);
            b.WriteInt32(p.feat);
            return b;
        }
    }
}
