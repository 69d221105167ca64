// Stands in for the game's logic server: the rank lists (RankAction 2601-2612): the players of the server by fight power (their ships' allCombat) or by stage stars, a player checked (ships, a ship's captain and sailors), the share of players the player surpasses.
using System;
using System.Collections.Generic;
using Util;

namespace GameServer
{
    public static class RankModule
    {
        /// <summary>The players a list shows at most.</summary>
        const int ListLength = 20;

        public static void Register()
        {
            // 2601 (RankType 1 fight power / 2 stars) → 2602 type, count, per player id, name, level, power, icon, guild; own rank, own power
            //                                          → 2604 type, count, per player id, name, level, stars, icon, stages passed; own rank
            LogicServer.On((ushort)MsgId.RankList, (s, r) =>
            {
                byte type;
                r.ReadByte(out type);
                bool stars = type == (byte)RankType.GuanKaStar;
                List<PlayerState> list = Ranked(s.player, stars ? (Func<PlayerState, int>)Stars : FriendModule.Combat);
                ByteBuffer b = new ByteBuffer();
                b.WriteByte(type);
                b.WriteByte((byte)Math.Min(ListLength, list.Count));
                foreach (PlayerState p in list.GetRange(0, Math.Min(ListLength, list.Count)))
                {
                    b.WriteInt32((int)p.id);
                    b.WriteStringByInt16(p.name);
                    b.WriteByte(p.level);
                    b.WriteInt32(stars ? Stars(p) : FriendModule.Combat(p));
                    b.WriteByte(p.iconId);
                    if (stars) b.WriteInt16((short)PassedStages(p));
                    else b.WriteStringByInt16(FriendModule.Guild(p));
                }
                b.WriteInt32(list.IndexOf(s.player) + 1);
                if (!stars) b.WriteInt32(FriendModule.Combat(s.player));
                s.Send((ushort)(stars ? MsgId.GuankaRankListResult : MsgId.RankListResult), b);
            });
            // 2605 (player id, type) → 2606 that player's ships (id, combat), no medals, per ship its reform and awakening
            LogicServer.On((ushort)MsgId.CheckPlayer, (s, r) =>
            {
                PlayerState p = Find(r);
                if (p == null) return;
                ByteBuffer b = new ByteBuffer();
                b.WriteByte((byte)p.ships.Count);
                foreach (Ship ship in p.ships)
                {
                    b.WriteUInt16(ship.id);
                    b.WriteInt32(Tables.Int(Tables.Find("warship", "id", ship.id.ToString()), "allCombat"));
                }
                b.WriteByte(0);
                foreach (Ship ship in p.ships)
                {
                    b.WriteInt32(ship.reformId);
                    b.WriteInt32(ship.awaken);
                }
                s.Send((ushort)MsgId.CheckPlayerResult, b);
            });
            // 2607 (player id, ship id) → 2608 the ship's captain (info id, level, 0 none), its sailors' info ids, the captain's promotion star, learn and rank levels
            LogicServer.On((ushort)MsgId.CheckCaptianOrSailor, (s, r) =>
            {
                PlayerState p = Find(r);
                ushort shipId;
                r.ReadUInt16(out shipId);
                Ship ship = p == null ? null : p.ships.Find(x => x.id == shipId);
                if (ship == null) return;
                Captain c = p.captains.Find(x => x.id == ship.captainId);
                List<ushort> sailors = new List<ushort>();
                for (int k = 0; k < 2; k++)
                    for (int i = 0; i < 6; i++)
                    {
                        Sailor sailor = ship.cabinState[k][i] == 2 ? p.sailors.Find(x => x.id == ship.cabinSailor[k][i]) : null;
                        if (sailor != null) sailors.Add(sailor.infoId);
                    }
                ByteBuffer b = new ByteBuffer();
                b.WriteUInt16((ushort)(c == null ? 0 : c.infoId));
                b.WriteByte(c == null ? (byte)0 : c.level);
                b.WriteByte((byte)sailors.Count);
                foreach (ushort id in sailors) b.WriteUInt16(id);
                b.WriteByte(c == null ? (byte)0 : c.promotionStar);
                b.WriteByte(c == null ? (byte)0 : c.learnLv);
                b.WriteByte(c == null ? (byte)0 : c.rankLv);
                s.Send((ushort)MsgId.CheckCaptianOrSailorResult, b);
            });
            // 2609 → 2610 own stars, own rank by stars
            LogicServer.On((ushort)MsgId.SurpassStar, (s, r) =>
            {
                ByteBuffer b = new ByteBuffer();
                b.WriteInt32(Stars(s.player));
                b.WriteInt32(Ranked(s.player, Stars).IndexOf(s.player) + 1);
                s.Send((ushort)MsgId.SurpassStarResult, b);
            });
            // 2611 → 2612 own fight power, own rank by it, the percent of the other players ranked below
            LogicServer.On((ushort)MsgId.SurpassFightPower, (s, r) =>
            {
                List<PlayerState> list = Ranked(s.player, FriendModule.Combat);
                int rank = list.IndexOf(s.player) + 1;
                ByteBuffer b = new ByteBuffer();
                b.WriteInt32(FriendModule.Combat(s.player));
                b.WriteInt32(rank);
                b.WriteUInt16((ushort)(list.Count > 1 ? (list.Count - rank) * 100 / (list.Count - 1) : 100));
                s.Send((ushort)MsgId.SurpassFightPowerResult, b);
            });
        }

        /// <summary>The players of p's server, the highest value first (the earlier player first among equals).</summary>
        static List<PlayerState> Ranked(PlayerState p, Func<PlayerState, int> value)
        {
            List<PlayerState> list = new List<PlayerState>();
            foreach (PlayerState o in World.Players.Values) if (o.logicId == p.logicId) list.Add(o);
            List<PlayerState> order = new List<PlayerState>(list);
            list.Sort((a, b) => value(a) != value(b) ? value(b).CompareTo(value(a)) : order.IndexOf(a).CompareTo(order.IndexOf(b)));
            return list;
        }

        static int Stars(PlayerState p)
        {
            int n = 0;
            foreach (Stage st in p.stages.Values) n += st.stars;
            return n;
        }

        static int PassedStages(PlayerState p)
        {
            int n = 0;
            foreach (Stage st in p.stages.Values) if (st.state == 2) n++;
            return n;
        }

        /// <summary>The player of the id read from the request, or null.</summary>
        static PlayerState Find(ByteBuffer r)
        {
            int id;
            PlayerState p;
            r.ReadInt32(out id);
            return World.Players.TryGetValue((uint)id, out p) ? p : null;
        }
    }
}
