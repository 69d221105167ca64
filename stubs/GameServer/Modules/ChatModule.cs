// Stands in for the game's logic server: chat (ChatAction 2101-2108): the players online, a world message relayed to each of them on the sender's server; `--level N` starts new players at level N (world chat opens at 9).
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
                foreach (Session o in online.ToArray())
                    if (o != s && o.player.logicId == s.player.logicId) Send(o, (ushort)ChatOpCode.BackChatWorldMsg, b);
            });
        }

        /// <summary>The session of a player in the game, or null.</summary>
        public static Session Online(PlayerState p)
        {
            return online.Find(o => o.player == p);
        }

        /// <summary>Sends to a session; a closed one leaves the list.</summary>
        public static void Send(Session s, ushort id, ByteBuffer b)
        {
            try { s.Send(id, b); }
            catch (Exception) { online.Remove(s); }
        }
    }
}
