// Stands in for the game's logic server: friends (FriendAction 2401-2432): the friend list, players to add, search by id, friend requests agreed or refused, deleting a friend, energy gifts given (friend points earned) and taken (energy gained), the friend shop (cards of Data/item for friend points); kept for every player of the server.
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
        /// <summary>The friends this player gave energy to, the friends whose gift waits to be taken, those whose gift was taken.</summary>
        public HashSet<uint> giftsGiven = new HashSet<uint>(), giftsWaiting = new HashSet<uint>(), giftsTaken = new HashSet<uint>();
    }

    public static class FriendModule
    {
        /// <summary>Friend-point gifts a player may take a day.</summary>
        const byte GiftsPerDay = 20;
        const ushort NoSuchPlayer = 44001, AlreadyFriends = 44002, RequestSent = 44003, NotYourself = 44004, TooFewPoints = 5;
        /// <summary>Friend points earned by a gift given, energy gained by a gift taken.</summary>
        const int PointsPerGift = 10, EnergyPerGift = 1;

        public static void Register()
        {
            LogicServer.OnEnter.Add(s => { if (s.player.friendRequests.Count + s.player.giftsWaiting.Count > 0) s.Send((ushort)MsgID.P_C_AddFriend_Agree_Reject_Refresh_R1, News(s.player)); });
            // 2401 → 2402 count, per friend id, name, level, icon, given, got, taken, combat, guild; the gifts' limit and those taken
            LogicServer.On((ushort)MsgID.P_S_FRIEND_LIST, (s, r) => s.Send((ushort)MsgID.P_C_FRIEND_LIST_R, FriendList(s.player)));
            // 2409 (friend id) → 2410 the same: energy given to that friend, friend points earned
            LogicServer.On((ushort)MsgID.P_S_FRIENDPOINT, (s, r) =>
            {
                int id;
                r.ReadInt32(out id);
                if (!Give(s, (uint)id)) return;
                BuildingModule.SendCurrencies(s, 8);
                ByteBuffer b = new ByteBuffer();
                b.WriteInt32(id);
                s.Send((ushort)MsgID.P_C_FRIENDPOINT_R, b);
            });
            // 2411 → energy given to every friend not given yet; the friend list (2402), then 2412 (no stranger, done) refreshes the panel
            LogicServer.On((ushort)MsgID.P_C_GIVE_FRIENDPOINT_ALL, (s, r) =>
            {
                foreach (uint id in s.player.friends.ToArray()) Give(s, id);
                BuildingModule.SendCurrencies(s, 8);
                s.Send((ushort)MsgID.P_C_FRIEND_LIST_R, FriendList(s.player));
                ByteBuffer b = new ByteBuffer();
                b.WriteInt32(0);
                b.WriteInt32(0);
                b.WriteStringByInt16(string.Empty);
                b.WriteUInt16(0);
                b.WriteByte(0);
                b.WriteByte(0);
                b.WriteByte(1);
                s.Send((ushort)MsgID.P_C_GIVE_FRIENDPOINT_ALL_R, b);
            });
            // 2413 (friend id) → 2414 the same (the client asks the list again): that friend's gift taken, the energy gained
            LogicServer.On((ushort)MsgID.P_S_REWARD_FRIENDPOINT, (s, r) =>
            {
                int id;
                r.ReadInt32(out id);
                if (!Take(s.player, (uint)id)) return;
                BuildingModule.SendCurrencies(s, 11);
                ByteBuffer b = new ByteBuffer();
                b.WriteInt32(id);
                s.Send((ushort)MsgID.P_C_REWARD_FRIENDPOINT_R, b);
            });
            // 2415 → every waiting gift taken up to the day's limit; no reply to parse: the energy (445) and the friend list (2402)
            LogicServer.On((ushort)MsgID.P_C_REWARD_FRIENDPOINT_ALL, (s, r) =>
            {
                foreach (uint id in new List<uint>(s.player.giftsWaiting)) Take(s.player, id);
                BuildingModule.SendCurrencies(s, 11);
                s.Send((ushort)MsgID.P_C_FRIEND_LIST_R, FriendList(s.player));
            });
            // 2427 → 2428 the friend shop: count, per goods type, id, count, price in friend points
            LogicServer.On((ushort)MsgID.P_C_FriendPoint_Exchange_Refresh, (s, r) =>
            {
                ByteBuffer b = new ByteBuffer();
                b.WriteByte((byte)Goods.Count);
                foreach (int[] g in Goods)
                {
                    b.WriteByte((byte)g[0]);
                    b.WriteInt16((short)g[1]);
                    b.WriteInt32(g[2]);
                    b.WriteInt32(g[3]);
                }
                s.Send((ushort)MsgID.P_C_FriendPoint_Exchange_Refresh_R, b);
            });
            // 2429 (goods id) → the price taken from the friend points, the goods given, 2430 the id; too few points show a tip
            LogicServer.On((ushort)MsgID.P_C_FriendPoint_Exchange_Goods, (s, r) =>
            {
                short id;
                r.ReadInt16(out id);
                int[] g = Goods.Find(x => x[1] == id);
                if (g == null) return;
                if (s.player.friendPoint < g[3]) { s.Tip(TooFewPoints); return; }
                s.player.friendPoint -= g[3];
                BuildingModule.SendCurrencies(s, 8);
                ActivityModule.Give(s, new[] { g[0], g[1], g[2] });
                ByteBuffer b = new ByteBuffer();
                b.WriteInt16(id);
                s.Send((ushort)MsgID.P_C_FriendPoint_Exchange_Goods_R, b);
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

        /// <summary>2402: count, per friend id, name, level, icon, given, got, taken, combat, guild; the gifts' limit and those taken.</summary>
        static ByteBuffer FriendList(PlayerState p)
        {
            ByteBuffer b = new ByteBuffer();
            b.WriteByte((byte)p.friends.Count);
            foreach (uint id in p.friends)
            {
                PlayerState f = World.Players[id];
                b.WriteInt32((int)f.id);
                b.WriteStringByInt16(f.name);
                b.WriteByte(f.level);
                b.WriteByte(f.iconId);
                b.WriteByte((byte)(p.giftsGiven.Contains(id) ? 1 : 0));
                b.WriteByte((byte)(p.giftsWaiting.Contains(id) || p.giftsTaken.Contains(id) ? 1 : 0));
                b.WriteByte((byte)(p.giftsTaken.Contains(id) ? 1 : 0));
                b.WriteInt32(Combat(f));
                b.WriteStringByInt16(Guild(f));
            }
            b.WriteByte(GiftsPerDay);
            b.WriteByte((byte)p.giftsTaken.Count);
            return b;
        }

        /// <summary>The friend shop: the speed-up and rename cards of Data/item, one each (type 3), priced at their sellCurrencyNum in friend points.</summary>
        static List<int[]> Goods
        {
            get { return new List<string> { "2001", "2616" }.ConvertAll(id => new[] { 3, int.Parse(id), 1, Tables.Int(Tables.Find("item", "id", id), "sellCurrencyNum") }); }
        }

        /// <summary>Energy given to a friend not given yet today: the gift waits for the friend (told at once if online), the giver earns friend points.</summary>
        static bool Give(Session s, uint id)
        {
            PlayerState f;
            if (!s.player.friends.Contains(id) || !s.player.giftsGiven.Add(id) || !World.Players.TryGetValue(id, out f)) return false;
            f.giftsWaiting.Add(s.player.id);
            s.player.friendPoint += PointsPerGift;
            Session o = ChatModule.Online(f);
            if (o != null) ChatModule.Send(o, (ushort)MsgID.P_C_AddFriend_Agree_Reject_Refresh_R1, News(f));
            return true;
        }

        /// <summary>A friend's waiting gift taken, while the day's limit is not reached: the energy gained.</summary>
        static bool Take(PlayerState p, uint id)
        {
            if (p.giftsTaken.Count >= GiftsPerDay || !p.giftsWaiting.Remove(id)) return false;
            p.giftsTaken.Add(id);
            p.energy += EnergyPerGift;
            return true;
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
            b.WriteByte((byte)p.giftsWaiting.Count);
            return b;
        }

        static ByteBuffer Done()
        {
            ByteBuffer b = new ByteBuffer();
            b.WriteByte(1);
            return b;
        }

        /// <summary>A player's combat: the allCombat of its ships (Data/warship).</summary>
        public static int Combat(PlayerState p)
        {
            int c = 0;
            foreach (Ship ship in p.ships) c += Tables.Int(Tables.Find("warship", "id", ship.id.ToString()), "allCombat");
            return c;
        }

        public static string Guild(PlayerState p)
        {
            GuildRecord g = GuildModule.MyGuild(p);
            return g != null ? g.name : string.Empty;
        }
    }
}
