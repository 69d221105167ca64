// Stands in for the game's logic server: chat (ChatAction 2101-2108, 2151): the players online, a world message relayed to each of them on the sender's server, a private one to its receiver, a guild one to the guild's members, a team one to the players of the sender's team (school), a rolling message to everyone on the server; `--level N` starts new players at level N (world chat opens at 9).
using System;
using System.Collections.Generic;
using Util;

namespace GameServer
{
    public static class ChatModule
    {
        /// <summary>The sessions of the players in the game, the latest one of each player.</summary>
        static readonly List<Session> online = new List<Session>();

        public static void Register()
        {
            string[] args = Environment.GetCommandLineArgs();
            int i = Array.IndexOf(args, "--level");
            byte level;
            if (i >= 0 && i + 1 < args.Length && byte.TryParse(args[i + 1], out level)) World.OnNewPlayer.Insert(0, p => p.level = level);
            LogicServer.OnEnter.Add(s => { online.RemoveAll(o => o.player == s.player); online.Add(s); });
            // 2101 (text, is a common phrase) → 2102 to the others on the server: sender id, name, text, icon (the sender shows its own line itself)
            LogicServer.On((ushort)ChatOpCode.SendChatWorldMsg, (s, r) =>
            {
                string text;
                r.ReadStringByInt16(out text);
                text = text.Trim();
                if (text.Length == 0) return;
                ByteBuffer b = new ByteBuffer();
                b.WriteInt32((int)s.player.id);
                b.WriteStringByInt16(s.player.name);
                b.WriteStringByInt16(text);
                b.WriteByte(s.player.iconId);
                Relay(s, o => true, (ushort)ChatOpCode.BackChatWorldMsg, b);
            });
            // 2103 (receiver id, text) → 2104 to the receiver: to me 0, sender id, name, is leader, text, icon
            LogicServer.On((ushort)ChatOpCode.SendChatPrivateMsg, (s, r) =>
            {
                int id;
                string text;
                r.ReadInt32(out id);
                r.ReadStringByInt16(out text);
                ByteBuffer b = new ByteBuffer();
                b.WriteByte(0);
                b.WriteInt32((int)s.player.id);
                b.WriteStringByInt16(s.player.name);
                b.WriteByte(0);
                b.WriteStringByInt16(text);
                b.WriteByte(s.player.iconId);
                Relay(s, o => o.player.id == (uint)id, (ushort)ChatOpCode.BackChatPrivateMsg, b);
            });
            // 2105 (text) → 2106 to the other members of the sender's guild: sender id, name, text, icon
            LogicServer.On((ushort)ChatOpCode.SendChatGuildMsg, (s, r) =>
            {
                string text;
                r.ReadStringByInt16(out text);
                ByteBuffer b = new ByteBuffer();
                b.WriteInt32((int)s.player.id);
                b.WriteStringByInt16(s.player.name);
                b.WriteStringByInt16(text);
                b.WriteByte(s.player.iconId);
                if (s.player.guildId != 0) Relay(s, o => o.player.guildId == s.player.guildId, (ushort)ChatOpCode.BackChatGuildMsg, b);
            });
            // 2107 (text) → 2108 to the others of the sender's team: one line of team, sender id, name, text, icon
            LogicServer.On((ushort)ChatOpCode.SendChatTeamMsg, (s, r) =>
            {
                string text;
                r.ReadStringByInt16(out text);
                ByteBuffer b = new ByteBuffer();
                b.WriteByte(1);
                b.WriteByte(s.player.school);
                b.WriteInt32((int)s.player.id);
                b.WriteStringByInt16(s.player.name);
                b.WriteStringByInt16(text);
                b.WriteByte(s.player.iconId);
                Relay(s, o => o.player.school == s.player.school, (ushort)ChatOpCode.BackChatTeamMsg, b);
            });
            // 2151 (text) → 2152 the rolling message to everyone on the server, the sender too
            LogicServer.On((ushort)ManagerOpCode.ApplyRoll, (s, r) =>
            {
                string text;
                r.ReadStringByInt16(out text);
                ByteBuffer b = new ByteBuffer();
                b.WriteStringByInt16(text);
                Send(s, (ushort)ManagerOpCode.NotifyRoll, b);
                Relay(s, o => true, (ushort)ManagerOpCode.NotifyRoll, b);
            });
        }

        /// <summary>The session of a player in the game, or null.</summary>
        public static Session Online(PlayerState p)
        {
            return online.Find(o => o.player == p);
        }

        /// <summary>Sends to the other players online on the sender's server that match.</summary>
        static void Relay(Session s, Predicate<Session> to, ushort id, ByteBuffer b)
        {
            foreach (Session o in online.ToArray())
                if (o != s && o.player.logicId == s.player.logicId && to(o)) Send(o, id, b);
        }

        /// <summary>Sends to a session; a closed one leaves the list.</summary>
        public static void Send(Session s, ushort id, ByteBuffer b)
        {
            try { s.Send(id, b); }
            catch (Exception) { online.Remove(s); }
        }
    }
}
