// Stands in for the game's logic server: the ship house (ShipHouseAction 1200-1299): a ship into a fleet 1203, out of it 1205, a captain on a ship 1217 and off it 1219, a ship sold 1221, a part's level-up 1223, its cancel 1225 and its finish 1227, a ship's destruction: what it gives 1237, done 1239; the art book's lit entries and a lit ship built again (ArtBookAction 7801, 7803).
using System;
using System.Collections.Generic;
using Util;

namespace GameServer
{
    public static class ShipHouseModule
    {
        public static void Register()
        {
            LogicServer.On(1203, OnTeam);
            LogicServer.On(1205, UnLoad);
            LogicServer.On(1217, (s, r) => Captain(s, r, true));
            LogicServer.On(1219, (s, r) => Captain(s, r, false));
            LogicServer.On(1221, Sell);
            LogicServer.On(1223, LevelUp);
            LogicServer.On(1225, CancelLevelUp);
            LogicServer.On(1227, FinishLevelUp);
            LogicServer.On(1237, (s, r) => Destroy(s, r, false));
            LogicServer.On(1239, (s, r) => Destroy(s, r, true));
            LogicServer.On(7801, ArtBook);
            LogicServer.On(7803, BuildFromArtBook);
        }

        /// <summary>1203 (fleet, ship, position): puts the ship there (a ship of the fleet moving there swaps with the one there); 1204 (fleet, ship, position).</summary>
        static void OnTeam(Session s, ByteBuffer r)
        {
            byte team, pos;
            short id;
            r.ReadByte(out team);
            r.ReadInt16(out id);
            r.ReadByte(out pos);
            ushort[] t;
            if (s.player.GetShip(id) == null || !s.player.teams.TryGetValue(team, out t) || pos >= t.Length) { s.Tip(2); return; }
            int from = Array.IndexOf(t, (ushort)id);
            if (from >= 0) t[from] = t[pos];
            t[pos] = (ushort)id;
            ByteBuffer o = new ByteBuffer();
            o.WriteByte(team);
            o.WriteUInt16((ushort)id);
            o.WriteByte(pos);
            s.Send(1204, o);
        }

        /// <summary>1205 (fleet, position, ship): takes the ship out of the fleet; 1206 (fleet, position, ship).</summary>
        static void UnLoad(Session s, ByteBuffer r)
        {
            byte team, pos;
            short id;
            r.ReadByte(out team);
            r.ReadByte(out pos);
            r.ReadInt16(out id);
            ushort[] t;
            if (!s.player.teams.TryGetValue(team, out t) || pos >= t.Length || t[pos] != id) { s.Tip(2); return; }
            t[pos] = 0;
            ByteBuffer o = new ByteBuffer();
            o.WriteByte(team);
            o.WriteByte(pos);
            o.WriteUInt16((ushort)id);
            s.Send(1206, o);
        }

        /// <summary>A request's ship and part type: the ship's parts of that type.</summary>
        static List<ShipUnit> Read(Session s, ByteBuffer r, out Ship ship, out short type)
        {
            short id;
            r.ReadInt16(out id);
            r.ReadInt16(out type);
            ship = s.player.GetShip(id);
            byte t = (byte)type;
            return ship == null ? new List<ShipUnit>() : ship.units.FindAll(u => u.type == t);
        }

        static ByteBuffer Head(Ship ship, short type)
        {
            ByteBuffer o = new ByteBuffer();
            o.WriteInt16((short)ship.id);
            o.WriteInt16(type);
            return o;
        }

        /// <summary>1223 (ship, type, pay): takes the part's recipe (Data/recipes at the ship's level; what is lacking from diamonds, 100 a diamond, when pay is 1) and starts the timer; 1224 (ship, type, 0: running). One part of the player's ships levels up at a time.</summary>
        static void LevelUp(Session s, ByteBuffer r)
        {
            Ship ship;
            short type;
            List<ShipUnit> units = Read(s, r, out ship, out type);
            byte pay;
            r.ReadByte(out pay);
            PlayerState p = s.player;
            if (units.Count == 0 || units[0].upEnd != 0) { s.Tip(2); return; }
            Dictionary<string, string> part = Part(units[0].infoId), ws = Tables.Find("warship", "id", ship.id.ToString());
            Dictionary<string, string> recipe = Tables.Find("recipes", "id", units[0].infoId.ToString(), "level", ws["lv"]);
            if (Tables.Int(part, "nextLevelId") == 0 || Tables.Int(part, "lv") >= Tables.Int(ws, "maxLevel") || recipe == null) { s.Tip(7); return; }
            if (p.ships.Exists(x => x.units.Exists(u => u.upEnd != 0))) { s.Tip(1003); return; }
            string[] ids = recipe["upLevelNeedCurrencyTypeIds"].Split('$'), nums = recipe["upLevelNeedCurrencyNums"].Split('$');
            int dim = BuildingModule.LackInDiamonds(p, ids, nums);
            if (dim > 0 && pay == 0) { s.Tip(5); return; }
            if (dim > p.diamond) { s.Tip(3); return; }
            BuildingModule.Pay(s, ids, nums, dim, p.unitPaid);
            foreach (ShipUnit u in units) u.upEnd = World.Now + Tables.Int(recipe, "upLevelNeedTime");
            ByteBuffer o = Head(ship, type);
            o.WriteByte(0);
            s.Send(1224, o);
        }

        /// <summary>1225 (ship, type): stops the part's running level-up and gives back what it took; 1226 (ship, type).</summary>
        static void CancelLevelUp(Session s, ByteBuffer r)
        {
            Ship ship;
            short type;
            List<ShipUnit> units = Read(s, r, out ship, out type);
            if (units.Count == 0 || units[0].upEnd == 0) { s.Tip(2); return; }
            foreach (ShipUnit u in units) u.upEnd = 0;
            BuildingModule.Refund(s, s.player.unitPaid);
            s.Send(1226, Head(ship, type));
        }

        /// <summary>1217/1219 (ship, captain): puts the captain on the ship (off the ship it was on, the ship's own one off) or takes it off; 1218/1220 (ship, captain, 1).</summary>
        static void Captain(Session s, ByteBuffer r, bool on)
        {
            short id;
            int captain;
            r.ReadInt16(out id);
            r.ReadInt32(out captain);
            PlayerState p = s.player;
            Ship ship = p.GetShip(id);
            if (ship == null || !p.captains.Exists(c => c.id == captain) || !on && ship.captainId != captain) { s.Tip(2); return; }
            foreach (Ship x in p.ships) if (x.captainId == captain) x.captainId = 0;
            if (on) ship.captainId = captain;
            ByteBuffer o = new ByteBuffer();
            o.WriteUInt16((ushort)id);
            o.WriteInt32(captain);
            o.WriteByte(1);
            s.Send((ushort)(on ? 1218 : 1220), o);
        }

        /// <summary>1221 (ship): a ship out of every fleet is sold for its Data/warship sellReceiveGold; 1222 (ship, 1). One in a fleet or not to be sold: tip 2.</summary>
        static void Sell(Session s, ByteBuffer r)
        {
            short id;
            r.ReadInt16(out id);
            PlayerState p = s.player;
            Ship ship = p.GetShip(id);
            Dictionary<string, string> ws = Tables.Find("warship", "id", id.ToString());
            if (ship == null || Tables.Int(ws, "isCanBeSold") == 0 || new List<ushort[]>(p.teams.Values).Exists(t => Array.IndexOf(t, (ushort)id) >= 0)) { s.Tip(2); return; }
            KeepLit(p, id);
            p.ships.Remove(ship);
            p.gold += Tables.Int(ws, "sellReceiveGold");
            BuildingModule.SendCurrencies(s, 2);
            ByteBuffer o = new ByteBuffer();
            o.WriteUInt16((ushort)id);
            o.WriteByte(1);
            s.Send(1222, o);
        }

        /// <summary>1227 (ship, type, pay): done when the time is up, or now for a diamond a minute left when pay is 1; 1228 (0, ship, type, 1, 0, new part id, number, 0). Too early: 1228 (0, ship, type, 0, seconds left).</summary>
        static void FinishLevelUp(Session s, ByteBuffer r)
        {
            Ship ship;
            short type;
            List<ShipUnit> units = Read(s, r, out ship, out type);
            byte pay;
            r.ReadByte(out pay);
            if (units.Count == 0 || units[0].upEnd == 0) { s.Tip(2); return; }
            int left = Math.Max(0, units[0].upEnd - World.Now);
            ByteBuffer o = new ByteBuffer();
            o.WriteByte(0);
            o.WriteInt16((short)ship.id);
            o.WriteInt16(type);
            if (!BuildingModule.PayTime(s, left, pay))
            {
                o.WriteByte(0);
                o.WriteInt32(left);
                s.Send(1228, o);
                return;
            }
            foreach (ShipUnit u in units) Finish(u);
            o.WriteByte(1);
            o.WriteInt32(0);
            o.WriteUInt16(units[0].infoId);
            o.WriteUInt16(units[0].id);
            o.WriteInt32(0);
            s.Send(1228, o);
        }

        /// <summary>1237 (ship): what destroying it gives, half of its Data/warship buy cost; 1238 (ship, gold, oil, iron, color metal, parts, sailor soul, 0 items). 1239 (ship): destroys it (out of every fleet) and gives that; 1240 (ship).</summary>
        static void Destroy(Session s, ByteBuffer r, bool done)
        {
            short id;
            r.ReadInt16(out id);
            PlayerState p = s.player;
            Ship ship = p.GetShip(id);
            if (ship == null || done && p.ships.Count == 1) { s.Tip(2); return; }
            Dictionary<string, string> ws = Tables.Find("warship", "id", id.ToString());
            string[] ids = ws["buyNeedCurrencyTypeIds"].Split('$'), nums = ws["buyNeedCurrencyNums"].Split('$');
            byte[] types = { 2, 4, 3, 5, 6, 18 };
            ByteBuffer o = new ByteBuffer();
            o.WriteUInt16((ushort)id);
            foreach (byte t in types)
            {
                int i = Array.IndexOf(ids, t.ToString()), give = i < 0 ? 0 : int.Parse(nums[i]) / 2;
                if (done) BuildingModule.SetAmount(p, t, BuildingModule.Amount(p, t) + give);
                else o.WriteInt32(give);
            }
            if (!done)
            {
                o.WriteByte(0);
                s.Send(1238, o);
                return;
            }
            KeepLit(p, id);
            p.ships.Remove(ship);
            foreach (ushort[] t in p.teams.Values) { int at = Array.IndexOf(t, (ushort)id); if (at >= 0) t[at] = 0; }
            BuildingModule.SendCurrencies(s, types);
            s.Send(1240, o);
        }

        /// <summary>7801 (type): the Data/atlas entries of every ship the player has had are lit; 7802 (type, lit ids, ids lit since the last ask).</summary>
        static void ArtBook(Session s, ByteBuffer r)
        {
            byte type;
            r.ReadByte(out type);
            PlayerState p = s.player;
            List<ushort> lit = new List<ushort>();
            foreach (Dictionary<string, string> row in Tables.Rows("atlas"))
                if (p.GetShip(Tables.Int(row, "warShipId")) != null || p.artBookLit.Contains((ushort)Tables.Int(row, "id"))) lit.Add((ushort)Tables.Int(row, "id"));
            List<ushort> fresh = lit.FindAll(id => !p.artBookLit.Contains(id));
            p.artBookLit.AddRange(fresh);
            ByteBuffer o = new ByteBuffer();
            o.WriteByte(type);
            foreach (List<ushort> ids in new[] { lit, fresh })
            {
                o.WriteUInt16((ushort)ids.Count);
                foreach (ushort id in ids) o.WriteUInt16(id);
            }
            s.Send(7802, o);
        }

        /// <summary>A ship that goes keeps its art book entry lit.</summary>
        static void KeepLit(PlayerState p, int id)
        {
            Dictionary<string, string> book = Tables.Find("atlas", "warShipId", id.ToString());
            if (book != null && !p.artBookLit.Contains((ushort)Tables.Int(book, "id"))) p.artBookLit.Add((ushort)Tables.Int(book, "id"));
        }

        /// <summary>7803 (ship, pay): a ship of a lit entry that the player has no more is built again for its Data/warship buy cost (the lack from diamonds, 100 a diamond, when pay is 1); the ships, the fleets, then 7804 (0, ship). Otherwise 7804 (1, ship).</summary>
        static void BuildFromArtBook(Session s, ByteBuffer r)
        {
            short id;
            byte pay;
            r.ReadInt16(out id);
            r.ReadByte(out pay);
            PlayerState p = s.player;
            Dictionary<string, string> ws = Tables.Find("warship", "id", id.ToString()), book = Tables.Find("atlas", "warShipId", id.ToString());
            ByteBuffer o = new ByteBuffer();
            if (ws == null || book == null || !p.artBookLit.Contains((ushort)Tables.Int(book, "id")) || p.GetShip(id) != null)
            {
                o.WriteByte(1);
                o.WriteInt16(id);
                s.Send(7804, o);
                return;
            }
            string[] ids = ws["buyNeedCurrencyTypeIds"].Split('$'), nums = ws["buyNeedCurrencyNums"].Split('$');
            int dim = BuildingModule.LackInDiamonds(p, ids, nums);
            if (dim > 0 && pay == 0) { s.Tip(5); return; }
            if (dim > p.diamond) { s.Tip(3); return; }
            BuildingModule.Pay(s, ids, nums, dim);
            p.ships.Add(ShipModule.NewShip(ws));
            s.Send(WarshipAction.OnApplyWarshipsId, ShipModule.Warships(p));
            s.Send(1202, ShipModule.Teams(p));
            o.WriteByte(0);
            o.WriteInt16(id);
            s.Send(7804, o);
        }

        /// <summary>A part's row: Data/part, or Data/cannon for guns.</summary>
        static Dictionary<string, string> Part(int infoId)
        {
            return Tables.Find("part", "id", infoId.ToString()) ?? Tables.Find("cannon", "id", infoId.ToString());
        }

        public static void Finish(ShipUnit u)
        {
            u.infoId = (ushort)Tables.Int(Part(u.infoId), "nextLevelId");
            u.upEnd = 0;
        }
    }
}

namespace GameServer
{
    public partial class PlayerState
    {
        /// <summary>What the running part level-up took, given back when it is cancelled.</summary>
        public Dictionary<byte, int> unitPaid = new Dictionary<byte, int>();
        /// <summary>The art book's entries lit so far (they stay lit when the ship goes).</summary>
        public List<ushort> artBookLit = new List<ushort>();
    }
}
