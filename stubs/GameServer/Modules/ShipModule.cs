// Stands in for the game's logic server: the player's warships and their parts (WarshipAction 1101→1102) and fleets (pushed as 1202).
using System;
using System.Collections.Generic;
using Util;

namespace GameServer
{
    public partial class Ship
    {
        public ushort id;                 // the Data/warship id (a player has one of each)
        public int reformId, captainId;
        public byte successPoint, awaken;
        /// <summary>Gunner [0] and seaman [1] cabins: per position 0 locked, 1 empty, 2 taken, and the sailor there.</summary>
        public byte[][] cabinState = { new byte[6], new byte[6] };
        public int[][] cabinSailor = { new int[6], new int[6] };
        public List<int> equips = new List<int>();
        public List<ShipUnit> units = new List<ShipUnit>();
    }

    /// <summary>A part of a ship: its UnitType, number among that type, Data/part (or cannon) id, and the end of its running level-up (0 none).</summary>
    public class ShipUnit
    {
        public byte type, id;
        public ushort infoId;
        public int upEnd;
    }

    public partial class PlayerState
    {
        public List<Ship> ships = new List<Ship>();
        /// <summary>Fleet id (0-5, 1 is the main fleet) → ship id per position (0 is the flagship), 0 empty.</summary>
        public Dictionary<byte, ushort[]> teams = new Dictionary<byte, ushort[]>();

        public Ship GetShip(int id) { return ships.Find(s => s.id == id); }
    }

    public static class ShipModule
    {
        /// <summary>The Data/warship field of each default part and its UnitType (as the client's WarshipPool fits them).</summary>
        static readonly string[] unitFields = { "mainGunId", "assistGunId", "", "isolationRoomId", "mainArmorId", "waterArmorId", "deckId", "", "", "commanderTowerId", "", "", "boilerId", "steamTurbineId", "radarId", "rangeFinderId", "fireCommandAnalyzerId", "", "", "", "", "radarInterferenceId" };

        /// <summary>Run after the warships are sent (messages the client reads against its ships).</summary>
        public static readonly List<Action<Session>> AfterWarships = new List<Action<Session>>();

        public static void Register()
        {
            // a new player starts with the first ship of Data/warship, its first captain and sailors aboard, as flagship of fleet 1, and the second ship in the harbour
            World.OnNewPlayer.Add(p =>
            {
                List<Dictionary<string, string>> rows = Tables.Rows("warship");
                if (rows.Count == 0) return;
                if (rows.Count > 1) p.ships.Add(NewShip(rows[1]));
                Ship ship = NewShip(rows[0]);
                if (p.captains.Count > 0) ship.captainId = p.captains[0].id;
                for (int c = 0; c < 2; c++)
                {
                    ship.cabinState[c][0] = 1;
                    Sailor s = p.sailors.Find(x => x.type == c + 1);
                    if (s != null) { ship.cabinState[c][0] = 2; ship.cabinSailor[c][0] = s.id; }
                }
                if (p.equips.Count > 0) ship.equips.Add(p.equips[0].id);
                p.ships.Insert(0, ship);
                p.teams[1] = new ushort[] { ship.id, 0, 0, 0, 0 };
            });
            LogicServer.On(WarshipAction.ApplyWarshipsId, (s, r) =>
            {
                s.Send(WarshipAction.OnApplyWarshipsId, Warships(s.player));
                s.Send(1202, Teams(s.player));
                foreach (Action<Session> a in AfterWarships) a(s);
            });
        }

        /// <summary>A ship of a Data/warship row with its default parts: the main gun as many times as it has turrets, one of each other.</summary>
        public static Ship NewShip(Dictionary<string, string> row)
        {
            Ship ship = new Ship { id = (ushort)Tables.Int(row, "id") };
            for (int t = 0; t < unitFields.Length; t++)
            {
                int info = unitFields[t] == "" ? 0 : Tables.Int(row, unitFields[t]);
                for (int i = 1; info != 0 && i <= (t == 0 ? Tables.Int(row, "mainTurretNum") : 1); i++) ship.units.Add(new ShipUnit { type = (byte)(t + 1), id = (byte)i, infoId = (ushort)info });
            }
            return ship;
        }

        /// <summary>1102: count, then per ship id, reform id, reform points, awaken level, captain id, parts (type, number, id, level-up state, seconds left), souls (each place of Data/warshipGhostLimit and its level), both cabins, equipment ids.</summary>
        public static ByteBuffer Warships(PlayerState p)
        {
            ByteBuffer b = new ByteBuffer();
            b.WriteByte((byte)p.ships.Count);
            foreach (Ship s in p.ships)
            {
                b.WriteUInt16(s.id);
                b.WriteInt32(s.reformId);
                b.WriteByte(s.successPoint);
                b.WriteByte(s.awaken);
                b.WriteInt32(s.captainId);
                b.WriteByte((byte)s.units.Count);
                foreach (ShipUnit u in s.units)
                {
                    if (u.upEnd != 0 && u.upEnd <= World.Now) ShipHouseModule.Finish(u);
                    b.WriteByte(u.type);
                    b.WriteByte(u.id);
                    b.WriteUInt16(u.infoId);
                    b.WriteByte((byte)(u.upEnd > World.Now ? 1 : 0));
                    b.WriteInt32(Math.Max(0, u.upEnd - World.Now));
                }
                int souls = Tables.Rows("warshipGhostLimit").Count;
                b.WriteByte((byte)souls);
                for (byte i = 0; i < souls; i++) { b.WriteByte(i); b.WriteByte(ShipRefitModule.Soul(s, i)); }
                for (int c = 0; c < 2; c++)
                {
                    b.WriteByte((byte)s.cabinState[c].Length);
                    for (int i = 0; i < s.cabinState[c].Length; i++)
                    {
                        b.WriteByte(s.cabinState[c][i]);
                        b.WriteInt32(s.cabinSailor[c][i]);
                    }
                }
                b.WriteByte((byte)s.equips.Count);
                foreach (int e in s.equips) b.WriteInt32(e);
            }
            return b;
        }

        /// <summary>1202: fleet count, then per fleet id, state (0 free), count, per ship position and ship id.</summary>
        public static ByteBuffer Teams(PlayerState p)
        {
            ByteBuffer b = new ByteBuffer();
            b.WriteByte((byte)p.teams.Count);
            foreach (KeyValuePair<byte, ushort[]> t in p.teams)
            {
                b.WriteByte(t.Key);
                b.WriteByte(0);
                List<byte> taken = new List<byte>();
                for (byte i = 0; i < t.Value.Length; i++) if (t.Value[i] != 0) taken.Add(i);
                b.WriteByte((byte)taken.Count);
                foreach (byte i in taken)
                {
                    b.WriteByte(i);
                    b.WriteUInt16(t.Value[i]);
                }
            }
            return b;
        }
    }
}
