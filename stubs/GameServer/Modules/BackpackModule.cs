// Stands in for the game's logic server: the backpack's items and warship equipment (BackpackAction 1400-1499), pushed as 1410 on entering; items got are pushed as 446.
using System.Collections.Generic;
using Util;

namespace GameServer
{
    public class Equip
    {
        public int id;
        public ushort infoId;
        public byte level = 1, star;
        public int exp, starExp;
    }

    public partial class PlayerState
    {
        /// <summary>Item id (Data/item) → count.</summary>
        public SortedDictionary<ushort, int> items = new SortedDictionary<ushort, int>();
        public List<Equip> equips = new List<Equip>();
        public int nextEquipId = 1;

        public void AddItem(ushort id, int num)
        {
            int n;
            items.TryGetValue(id, out n);
            if (n + num > 0) items[id] = n + num; else items.Remove(id);
        }
    }

    public static class BackpackModule
    {
        public static void Register()
        {
            // a new player starts with a few of the first items of Data/item and one piece of Data/warshipEquip
            World.OnNewPlayer.Add(p =>
            {
                List<Dictionary<string, string>> rows = Tables.Rows("item");
                for (int i = 0; i < rows.Count && i < 4; i++) p.AddItem((ushort)Tables.Int(rows[i], "id"), 5);
                List<Dictionary<string, string>> equips = Tables.Rows("warshipEquip");
                if (equips.Count > 0) p.equips.Add(new Equip { id = p.nextEquipId++, infoId = (ushort)Tables.Int(equips[0], "id") });
            });
            LogicServer.OnEnter.Add(s => s.Send((ushort)OpCodes.Backpack, Backpack(s.player)));
        }

        /// <summary>1410: item count, per item id and count; equipment count, per piece infoId, count, id, level, exp, star, star exp.</summary>
        public static ByteBuffer Backpack(PlayerState p)
        {
            ByteBuffer b = new ByteBuffer();
            b.WriteUInt16((ushort)p.items.Count);
            foreach (KeyValuePair<ushort, int> kv in p.items)
            {
                b.WriteUInt16(kv.Key);
                b.WriteUInt16((ushort)kv.Value);
            }
            b.WriteInt32(p.equips.Count);
            foreach (Equip e in p.equips)
            {
                b.WriteUInt16(e.infoId);
                b.WriteUInt16(1);
                b.WriteInt32(e.id);
                b.WriteByte(e.level);
                b.WriteInt32(e.exp);
                b.WriteByte(e.star);
                b.WriteInt32(e.starExp);
            }
            return b;
        }

        /// <summary>446 (CodeAction.OnAddItem), pushed when items are got: count, per item id and count.</summary>
        public static ByteBuffer TakeGoods(ushort id, int num)
        {
            ByteBuffer b = new ByteBuffer();
            b.WriteInt16(1);
            b.WriteUInt16(id);
            b.WriteInt16((short)num);
            return b;
        }
    }
}
