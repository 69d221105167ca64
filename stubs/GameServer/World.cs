// Stands in for the game's servers: the in-memory world (accounts and their players), kept for the server's lifetime.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public class Account
    {
        public uint id;
        public string name, password;
        public byte isGM;
        public string mess;                       // the login token handed to the client, checked by InitPlacer
        /// <summary>The account's role on each logic server (logic id → player).</summary>
        public Dictionary<int, PlayerState> players = new Dictionary<int, PlayerState>();
    }

    /// <summary>The player's state. A module file adds its own part (ships, guild, ...) as another `partial class PlayerState`.</summary>
    public partial class PlayerState
    {
        public uint id;
        public uint accountId;
        public int logicId;
        public string name;
        public byte level = 1, school, iconId = 1;
        public int exp, feat, diamond = 500, gold = 20000, iron = 20000, oil = 20000, colorMetal = 1000, partsSpare = 500, score;
        public short energy = 100, fuel = 50;
        public int prestige, pvpPoint, guildPoint, captainPoint, friendPoint, sailorSoul;
        public int vipLevel, vipExp;
        public long lastTime;
        /// <summary>Functions switched off on this server (FunctionShieldType id → state); none by default.</summary>
        public Dictionary<byte, byte> functionState = new Dictionary<byte, byte>();
    }

    public static class World
    {
        public static readonly object Lock = new object();
        public static readonly Dictionary<uint, Account> Accounts = new Dictionary<uint, Account>();
        public static readonly Dictionary<uint, PlayerState> Players = new Dictionary<uint, PlayerState>();
        /// <summary>Run on each new player, in module order: each module gives it its starting things.</summary>
        public static readonly List<Action<PlayerState>> OnNewPlayer = new List<Action<PlayerState>>();
        static uint nextAccount = 1001, nextPlayer = 10000;

        public static int Now { get { return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(); } }

        public static Account FindAccount(string name)
        {
            foreach (Account a in Accounts.Values) if (a.name == name) return a;
            return null;
        }

        public static Account GetAccount(uint id)
        {
            Account a;
            if (!Accounts.TryGetValue(id, out a))
            {
                // an account id typed in the test build's picker: made on first use
                a = new Account { id = id, name = "test" + id, password = string.Empty };
                Accounts[id] = a;
                if (id >= nextAccount) nextAccount = id + 1;
            }
            return a;
        }

        public static Account NewAccount(string name, string password)
        {
            while (Accounts.ContainsKey(nextAccount)) nextAccount++;
            Account a = new Account { id = nextAccount++, name = name, password = password };
            Accounts[a.id] = a;
            return a;
        }

        public static PlayerState NewPlayer(Account a, int logicId, string name)
        {
            PlayerState p = new PlayerState { id = nextPlayer++, accountId = a.id, logicId = logicId, name = name, lastTime = Now };
            a.players[logicId] = p;
            Players[p.id] = p;
            foreach (Action<PlayerState> init in OnNewPlayer) init(p);
            return p;
        }
    }
}
