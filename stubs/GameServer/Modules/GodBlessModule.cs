// Stands in for the game's logic server: the god bless of a ship (GodBlessAction: 9701 a ship's bless data → 9702, 9703 a bless for wish points or diamonds → 9704).
using System.Collections.Generic;
using Util;

namespace GameServer
{
    public partial class PlayerState
    {
        /// <summary>Per ship id its blessing: attack, armour, crit, crit resistance, wish points, blesses.</summary>
        public Dictionary<int, int[]> blessings = new Dictionary<int, int[]>();
    }

    public static class GodBlessModule
    {
        /// <summary>A ship's wish points at first, a bless's cost in wish points and in diamonds, the wish points a diamond bless gives back.</summary>
        const int StartPoints = 20, PointCost = 10, DiamondCost = 20, PointsBack = 5;

        public static void Register()
        {
            LogicServer.On(9701, (s, r) =>
            {
                short ship;
                r.ReadInt16(out ship);
                ByteBuffer b = new ByteBuffer();
                WriteShip(b, ship, Of(s.player, ship));
                s.Send(9702, b);
            });
            // 9703 ship, type (1 wish points, 2 diamonds), at once: a ship the player lacks is tip 2, too few wish points tip 5, too few diamonds tip 3;
            // else the cost taken and the ship's stats raised by the bless's step (1, 2, 3 in turn) times 10/8/2/2; 9704 the rises, the wish points got back, the ship's data
            LogicServer.On(9703, (s, r) =>
            {
                short ship;
                byte type, now;
                r.ReadInt16(out ship);
                r.ReadByte(out type);
                r.ReadByte(out now);
                PlayerState p = s.player;
                if (p.GetShip(ship) == null || (type != 1 && type != 2)) { s.Tip(2); return; }
                int[] d = Of(p, ship);
                if (type == 1 && d[4] < PointCost) { s.Tip(5); return; }
                if (type == 2 && p.diamond < DiamondCost) { s.Tip(3); return; }
                int back = 0;
                if (type == 1) d[4] -= PointCost;
                else
                {
                    p.diamond -= DiamondCost;
                    BuildingModule.SendCurrencies(s, 1);
                    back = PointsBack;
                    d[4] += back;
                }
                int step = d[5] % 3 + 1;
                int[] add = { 10 * step, 8 * step, 2 * step, 2 * step };
                for (int i = 0; i < 4; i++) d[i] += add[i];
                d[5]++;
                ByteBuffer b = new ByteBuffer();
                foreach (int a in add) b.WriteInt32(a);
                b.WriteInt32(back);
                WriteShip(b, ship, d);
                s.Send(9704, b);
            });
        }

        static int[] Of(PlayerState p, int ship)
        {
            if (!p.blessings.TryGetValue(ship, out int[] d)) p.blessings[ship] = d = new[] { 0, 0, 0, 0, StartPoints, 0 };
            return d;
        }

        static void WriteShip(ByteBuffer b, short ship, int[] d)
        {
            b.WriteInt16(ship);
            foreach (int v in d) b.WriteInt32(v);
        }
    }
}
