// Stands in for the game's logic server: a reconnection (CodeAction.Reconnection 5001) takes the player back and renews its key (448).
using System;
using Util;

namespace GameServer
{
    public partial class PlayerState
    {
        /// <summary>The last reconnection key handed out (none before the first reconnection).</summary>
        public string reconnectKey = string.Empty;
    }

    public static class ReconnectModule
    {
        public static void Register()
        {
            // 5001: player id, then the player id followed by the last key
            LogicServer.On(5001, (s, r) =>
            {
                uint id;
                string key;
                r.ReadUInt32(out id);
                r.ReadStringByInt16(out key);
                PlayerState p;
                if (!World.Players.TryGetValue(id, out p) || key != id + p.reconnectKey)
                {
                    Console.WriteLine("logic: reconnection of player " + id + " with a wrong key, not answered");
                    return;
                }
                s.player = p;
                s.account = World.Accounts[p.accountId];
                p.reconnectKey = Guid.NewGuid().ToString("N");
                ByteBuffer b = new ByteBuffer();
                b.WriteStringByInt16(p.reconnectKey);
                s.Send(448, b);
            });
        }
    }
}
