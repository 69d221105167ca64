// Stands in for the game's logic server: the ship blueprints (ShipBluePrintsAction 1800-1899): pushed as 1802 after the warships, development 1805, its finish 1807, building the ship 1809.
using System;
using System.Collections.Generic;
using Util;

namespace GameServer
{
    public partial class PlayerState
    {
        /// <summary>Developed blueprints (Data/blueprint ids); the one under development and when it ends.</summary>
        public HashSet<int> blueprints = new HashSet<int>();
        public ushort developing;
        public int developEnd;
    }

    public static class BluePrintModule
    {
        public static void Register()
        {
            // the blueprints with no precondition are developed from the start
            World.OnNewPlayer.Add(p => { foreach (var row in Tables.Rows("blueprint")) if (Tables.Int(row, "preCondition") == 0) p.blueprints.Add(Tables.Int(row, "id")); });
            ShipModule.AfterWarships.Add(s =>
            {
                // a ship the player has is a blueprint known; a development whose time ran out is done
                foreach (Ship ship in s.player.ships) if (Tables.Find("blueprint", "id", ship.id.ToString()) != null) s.player.blueprints.Add(ship.id);
                if (s.player.developing != 0 && s.player.developEnd <= World.Now) Done(s.player);
                s.Send(1802, BluePrints(s.player));
            });
            LogicServer.On(1805, Develop);
            LogicServer.On(1807, FinishDev);
            LogicServer.On(1809, Buy);
        }

        /// <summary>1802: developing id, seconds left, then a bit array of the developed ids (bit id - 10000).</summary>
        public static ByteBuffer BluePrints(PlayerState p)
        {
            byte[] bits = new byte[0];
            foreach (int id in p.blueprints)
            {
                int bit = id - 10000;
                if (bit < 0) continue;
                if (bit / 8 >= bits.Length) Array.Resize(ref bits, bit / 8 + 1);
                bits[bit / 8] |= (byte)(1 << (bit % 8));
            }
            ByteBuffer b = new ByteBuffer();
            b.WriteUInt16(p.developing);
            b.WriteInt32(p.developing == 0 ? 0 : Math.Max(0, p.developEnd - World.Now));
            b.WriteByte((byte)bits.Length);
            b.WriteByteArray(bits);
            return b;
        }

        static void Reply(Session s, ushort msg, int id, bool ok)
        {
            ByteBuffer o = new ByteBuffer();
            o.WriteUInt16((ushort)id);
            o.WriteByte((byte)(ok ? 1 : 0));
            s.Send(msg, o);
        }

        static void Done(PlayerState p)
        {
            p.blueprints.Add(p.developing);
            p.developing = 0;
            p.developEnd = 0;
        }

        /// <summary>1805 (id): starts developing a blueprint whose precondition is developed, when the shipyard's level and the prestige reach its row and none is under development; 1806 (id, 1 started / 0 not).</summary>
        static void Develop(Session s, ByteBuffer r)
        {
            short id;
            r.ReadInt16(out id);
            PlayerState p = s.player;
            Dictionary<string, string> row = Tables.Find("blueprint", "id", id.ToString());
            Building yard = p.buildings.Find(b => b.type == 5);
            Dictionary<string, string> info = yard == null ? null : Tables.Find("functionBuilding", "id", yard.infoId.ToString());
            bool ok = row != null && info != null && p.developing == 0 && !p.blueprints.Contains(id)
                && (Tables.Int(row, "preCondition") == 0 || p.blueprints.Contains(Tables.Int(row, "preCondition")))
                && Tables.Int(info, "level") >= Tables.Int(row, "devNeedNavalPortLevel") && p.prestige >= Tables.Int(row, "needPrestige");
            if (ok)
            {
                p.developing = (ushort)id;
                p.developEnd = World.Now + Tables.Int(row, "devNeedTime");
            }
            Reply(s, 1806, id, ok);
        }

        /// <summary>1807 (pay): the development is done when its time is up, or now for a diamond a minute left when pay is 1; 1808 (id, 1 done / 0 not).</summary>
        static void FinishDev(Session s, ByteBuffer r)
        {
            byte pay;
            r.ReadByte(out pay);
            PlayerState p = s.player;
            int id = p.developing;
            if (id == 0 || !BuildingModule.PayTime(s, Math.Max(0, p.developEnd - World.Now), pay, false)) { Reply(s, 1808, id, false); return; }
            Done(p);
            Reply(s, 1808, id, true);
        }

        /// <summary>1809 (id, dim): builds the ship of a developed blueprint not yet had, for its Data/warship buy cost (what is lacking from diamonds, 100 a diamond, when dim is 1); 1810 (id, 1 built / 0 not).</summary>
        static void Buy(Session s, ByteBuffer r)
        {
            short id;
            byte byDim;
            r.ReadInt16(out id);
            r.ReadByte(out byDim);
            PlayerState p = s.player;
            Dictionary<string, string> row = Tables.Find("warship", "id", id.ToString());
            if (row == null || !p.blueprints.Contains(id) || p.GetShip(id) != null) { Reply(s, 1810, id, false); return; }
            string[] ids = row["buyNeedCurrencyTypeIds"].Split('$'), nums = row["buyNeedCurrencyNums"].Split('$');
            int dim = BuildingModule.LackInDiamonds(p, ids, nums);
            if ((dim > 0 && byDim == 0) || dim > p.diamond) { Reply(s, 1810, id, false); return; }
            BuildingModule.Pay(s, ids, nums, dim);
            p.ships.Add(ShipModule.NewShip(row));
            Reply(s, 1810, id, true);
        }
    }
}
