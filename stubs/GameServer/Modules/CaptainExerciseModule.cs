// Stands in for the game's logic server: the captain exercise (CaptainExerciseAction 9601→9602 its state, 9603→9604 an exercise of a captain in a Data/CaptainExercise area)
// and the limited captain and ship activities (LimitCaptainAction 9751→9752, 9753→9754).
using System;
using System.Collections.Generic;
using Util;

namespace GameServer
{
    public partial class PlayerState
    {
        /// <summary>The captain exercise: the free one not yet used, the paid ones so far.</summary>
        public bool exerciseFree = true;
        public short exercises;
    }

    public static class CaptainExerciseModule
    {
        const short MaxExercises = 10;

        public static void Register()
        {
            LogicServer.On(9601, (s, r) => s.Send(9602, State(s.player)));
            LogicServer.On(9603, Exercise);
            LogicServer.On(9751, (s, r) => s.Send(9752, Limit(s.player, LimitCaptain)));
            LogicServer.On(9753, (s, r) => s.Send(9754, Limit(s.player, LimitShip)));
        }

        /// <summary>9602: free (1) or not, seconds to the next free one (none), exercises so far, ten-exercises so far, the day's most.</summary>
        static ByteBuffer State(PlayerState p)
        {
            ByteBuffer b = new ByteBuffer();
            b.WriteByte((byte)(p.exerciseFree ? 1 : 0));
            b.WriteInt32(0);
            b.WriteInt16(p.exercises);
            b.WriteByte(0);
            b.WriteInt16(MaxExercises);
            return b;
        }

        /// <summary>
        /// 9603 (area, captain, count, free): count exercises, the free one when free, else each for the area's price of its turn (the last price past the list) in diamonds;
        /// each gives the area's rewards at the player's level and one of the captain's card (cyId) (445/446); 9604 count, each reward type, id, count.
        /// Beyond the day's most tip 2, too few diamonds tip 3.
        /// </summary>
        static void Exercise(Session s, ByteBuffer r)
        {
            byte area, count, free;
            short captainId;
            r.ReadByte(out area);
            r.ReadInt16(out captainId);
            r.ReadByte(out count);
            r.ReadByte(out free);
            PlayerState p = s.player;
            Dictionary<string, string> row = Tables.Find("CaptainExercise", "TypeID", area.ToString());
            Captain c = p.captains.Find(x => x.id == captainId);
            bool useFree = free == 1 && p.exerciseFree && count == 1;
            string[] prices = row == null ? new string[0] : row["price"].Split('$');
            int dim = 0;
            for (int i = 0; !useFree && i < count; i++) dim += int.Parse(prices[Math.Min(p.exercises + i, prices.Length - 1)]);
            ushort tip = row == null || c == null || count == 0 || (!useFree && p.exercises + count > MaxExercises) ? (ushort)2 : p.diamond < dim ? (ushort)3 : (ushort)0;
            if (tip != 0) { s.Tip(tip); return; }
            if (useFree) p.exerciseFree = false; else p.exercises += count;
            p.diamond -= dim;
            List<int> rewards = new List<int> { 3, Tables.Int(Tables.Find("captain", "id", c.infoId.ToString()), "cyId"), count };
            foreach (string reward in row["reward"].Split(';'))
            {
                string[] f = reward.Split('$');
                rewards.AddRange(new[] { int.Parse(f[0]), int.Parse(f[1]), count * (int.Parse(f[2]) + int.Parse(f[3]) * p.level) });
            }
            if (dim > 0) BuildingModule.SendCurrencies(s, 1);
            ActivityModule.Give(s, rewards.ToArray());
            ByteBuffer b = new ByteBuffer();
            b.WriteInt32(rewards.Count / 3);
            for (int i = 0; i < rewards.Count; i += 3)
            {
                b.WriteByte((byte)rewards[i]);
                b.WriteInt16((short)rewards[i + 1]);
                b.WriteInt32(rewards[i + 2]);
            }
            s.Send(9604, b);
        }

        /// <summary>The limited captain's (Data/captain id) and ship's (Data/warship id) activities: a week from the server's start.</summary>
        const ushort LimitCaptain = 1001, LimitShip = 10051;
        static readonly DateTime from = DateTime.UtcNow.Date;

        /// <summary>9752/9754: start, end, seconds left, own rank and score, free draws, one and ten draws' diamonds, level, the captain or ship, not ended (1), the rank list of the players by score (count, each rank, name, score).</summary>
        static ByteBuffer Limit(PlayerState p, ushort id)
        {
            List<PlayerState> players = new List<PlayerState>(World.Players.Values);
            players.Sort((a, b) => b.score.CompareTo(a.score));
            ByteBuffer o = new ByteBuffer();
            o.WriteStringByInt16(from.ToString("yyyy-MM-dd"));
            o.WriteStringByInt16(from.AddDays(7).ToString("yyyy-MM-dd"));
            o.WriteInt32((int)(from.AddDays(7) - DateTime.UtcNow).TotalSeconds);
            o.WriteUInt16((ushort)(players.IndexOf(p) + 1));
            o.WriteInt32(p.score);
            o.WriteByte(1);
            o.WriteUInt16(280);
            o.WriteUInt16(2500);
            o.WriteByte(p.level);
            o.WriteUInt16(id);
            o.WriteByte(1);
            int n = Math.Min(players.Count, 10);
            o.WriteByte((byte)n);
            for (int i = 0; i < n; i++)
            {
                o.WriteUInt16((ushort)(i + 1));
                o.WriteStringByInt16(players[i].name);
                o.WriteInt32(players[i].score);
            }
            return o;
        }
    }
}
