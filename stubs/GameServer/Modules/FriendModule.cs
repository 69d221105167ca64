// Stands in for the game's logic server: friends (FriendAction 2401-2432): the friend list, players to add, search by id, friend requests agreed or refused, deleting a friend; kept for every player of the server.
using System;
using System.Collections.Generic;
using Util;

namespace GameServer
{
    public partial class PlayerState
    {
        public List<uint> friends = new List<uint>();
        /// <summary>The players who asked to be this player's friend, in order.</summary>
        public List<uint> friendRequests = new List<uint>();
    }

    public static class FriendModule
    {
        /// <summary>Friend-point gifts a player may take a day.</summary>
        const byte GiftsPerDay = 20;
        const ushort NoSuchPlayer = 44001, AlreadyFriends = 44002, RequestSent = 44003, NotYourself = 44004;

        public static void Register()
        {
            LogicServer.OnEnter.Add(s => { if (s.player.friendRequests.Count > 0) s.Send((ushort)MsgID.P_C_AddFriend_Agree_Reject_Refresh_R1, News(s.player)); });
            // 2401 → 2402 count, per friend id, name, level, icon, given, got, taken, combat, guild; the gifts' limit and those taken
            LogicServer.On((ushort)MsgID.P_S_FRIEND_LIST, (s, r) =>
            {
                ByteBuffer b = new ByteBuffer();
                b.WriteByte((byte)s.player.friends.Count);
                foreach (uint id in s.player.friends)
                {
                    PlayerState f = World.Players[id];
                    b.WriteInt32((int)f.id);
                    b.WriteStringByInt16(f.name);
                    b.WriteByte(f.level);
                    b.WriteByte(f.iconId);
                    b.WriteByte(0);
                    b.WriteByte(0);
                    b.WriteByte(0);
                    b.WriteInt32(Combat(f));
                    b.WriteStringByInt16(Guild(f));
                }
                b.WriteByte(GiftsPerDay);
                b.WriteByte(0);
                s.Send((ushort)MsgID.P_C_FRIEND_LIST_R, b);
            });
            // 2425 → 2426 players of the server to add (not yet friends, at most a page of 4)
            LogicServer.On((ushort)MsgID.P_C_AddFriend_Agree_Reject_Refresh, (s, r) =>
            {
                List<PlayerState> found = new List<PlayerState>();
                foreach (PlayerState p in World.Players.Values)
                    if (found.Count < 4 && p != s.player && p.logicId == s.player.logicId && !s.player.friends.Contains(p.id)) found.Add(p);
                ByteBuffer b = new ByteBuffer();
                b.WriteByte((byte)found.Count);
                foreach (PlayerState p in found) Card(b, p, false);
                s.Send((ushort)MsgID.P_C_AddFriend_Agree_Reject_Refresh_R, b);
            });
            // 2407 (player id) → 2408 that player, or a tip
            LogicServer.On((ushort)MsgID.P_S_SEARCH_FRIEND, (s, r) =>
            {
                PlayerState p = Find(s, r);
                if (p == null) { s.Tip(NoSuchPlayer); return; }
                ByteBuffer b = new ByteBuffer();
                Card(b, p, true);
                s.Send((ushort)MsgID.P_C_SEARCH_FRIEND_R, b);
            });
            // 2403 (player id): a friend request to that player, told at once if online (2432); a tip either way
            LogicServer.On((ushort)MsgID.P_S_MAKE_FRIEND, (s, r) =>
            {
                PlayerState p = Find(s, r);
                ushort refusal = p == null ? NoSuchPlayer : p == s.player ? NotYourself : s.player.friends.Contains(p.id) ? AlreadyFriends : (ushort)0;
                if (refusal != 0) { s.Tip(refusal); return; }
                if (!p.friendRequests.Contains(s.player.id)) p.friendRequests.Add(s.player.id);
                Session o = ChatModule.Online(p);
                if (o != null) ChatModule.Send(o, (ushort)MsgID.P_C_AddFriend_Agree_Reject_Refresh_R1, News(p));
                s.Tip(RequestSent);
            });
            // 2421 → 2422 the requests: count, per player code (its id), name, level, icon, combat, guild
            LogicServer.On((ushort)MsgID.SMSG_PLAPPLY_LIST, (s, r) =>
            {
                ByteBuffer b = new ByteBuffer();
                b.WriteUInt16((ushort)s.player.friendRequests.Count);
                foreach (uint id in s.player.friendRequests)
                {
                    PlayerState p = World.Players[id];
                    b.WriteStringByInt16(p.id.ToString());
                    b.WriteStringByInt16(p.name);
                    b.WriteByte(p.level);
                    b.WriteByte(p.iconId);
                    b.WriteInt32(Combat(p));
                    b.WriteStringByInt16(Guild(p));
                }
                s.Send((ushort)MsgID.SMSG_PLAPPLY_LIST_DATA_R, b);
            });
            // 2423 (code, 1 agree / 2 refuse) → agreed: 2424 the new friend's id
            LogicServer.On((ushort)MsgID.P_S_AddFriend_Agree_Reject, (s, r) =>
            {
                string code;
                byte answer;
                uint id;
                r.ReadStringByInt16(out code);
                r.ReadByte(out answer);
                if (!uint.TryParse(code, out id) || !s.player.friendRequests.Remove(id)) return;
                if (answer != (byte)FriendDispose.Agree || !Befriend(s.player, id)) return;
                ByteBuffer b = new ByteBuffer();
                b.WriteInt32((int)id);
                s.Send((ushort)MsgID.P_C_AddFriend_Agree_Reject_R, b);
            });
            // 2417 → 2418 every request agreed; 2419 → 2420 every request refused
            LogicServer.On((ushort)MsgID.P_S_AGREE_AND_ADDFRIEND, (s, r) =>
            {
                foreach (uint id in s.player.friendRequests) Befriend(s.player, id);
                s.player.friendRequests.Clear();
                s.Send((ushort)MsgID.P_C_AddFriend_Agree_R, Done());
            });
            LogicServer.On((ushort)MsgID.P_C_AddFriend_Agree_Reject_All, (s, r) =>
            {
                s.player.friendRequests.Clear();
                s.Send((ushort)MsgID.P_C_AddFriend_Agree_Reject_All_R, Done());
            });
            // 2405 (friend id) → 2406 the same, gone from both lists
            LogicServer.On((ushort)MsgID.P_S_FRIEND_DELETE, (s, r) =>
            {
                int id;
                r.ReadInt32(out id);
                PlayerState p;
                if (!s.player.friends.Remove((uint)id)) return;
                if (World.Players.TryGetValue((uint)id, out p)) p.friends.Remove(s.player.id);
                ByteBuffer b = new ByteBuffer();
                b.WriteInt32(id);
                s.Send((ushort)MsgID.P_C_FRIEND_DELETE_R, b);
            });
        }

        /// <summary>Both become friends, if the other still plays here.</summary>
        static bool Befriend(PlayerState p, uint id)
        {
            PlayerState o;
            if (!World.Players.TryGetValue(id, out o) || p.friends.Contains(id)) return false;
            p.friends.Add(id);
            o.friends.Add(p.id);
            o.friendRequests.Remove(p.id);
            return true;
        }

        /// <summary>The player of the id read from the request, on the same server.</summary>
        static PlayerState Find(Session s, ByteBuffer r)
        {
            int id;
            PlayerState p;
            r.ReadInt32(out id);
            return World.Players.TryGetValue((uint)id, out p) && p.logicId == s.player.logicId ? p : null;
        }

        /// <summary>A player's id, name, level, icon, (searched: can be added,) combat, guild.</summary>
        static void Card(ByteBuffer b, PlayerState p, bool searched)
        {
            b.WriteInt32((int)p.id);
            b.WriteStringByInt16(p.name);
            b.WriteByte(p.level);
            b.WriteByte(p.iconId);
            if (searched) b.WriteByte(1);
            b.WriteInt32(Combat(p));
            b.WriteStringByInt16(Guild(p));
        }

        /// <summary>2432: the requests waiting, the gifts to take.</summary>
        static ByteBuffer News(PlayerState p)
        {
            ByteBuffer b = new ByteBuffer();
            b.WriteByte((byte)p.friendRequests.Count);
            b.WriteByte(0);
            return b;
        }

        static ByteBuffer Done()
        {
            ByteBuffer b = new ByteBuffer();
            b.WriteByte(1);
            return b;
        }

        /// <summary>A player's combat: the allCombat of its ships (Data/warship).</summary>
        static int Combat(PlayerState p)
        {
            int c = 0;
            foreach (Ship ship in p.ships) c += Tables.Int(Tables.Find("warship", "id", ship.id.ToString()), "allCombat");
            return c;
        }

        static string Guild(PlayerState p)
        {
            GuildRecord g;
            return GuildModule.Guilds.TryGetValue(p.guildId, out g) && g.members.ContainsKey(p.id) ? g.name : string.Empty;
        }
    }
}
