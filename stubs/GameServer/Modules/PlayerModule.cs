// Stands in for the game's logic server: PlayerAction's messages (ActionId 1000-1099): entering the game, the player's data, name, icon, server time.
using System;
using System.Linq;
using Util;

namespace GameServer
{
    public static class PlayerModule
    {
        const ushort NameTaken = 10, RenameCard = 2616;
        /// <summary>The `--roles-on-entry` setting: InitPlacer makes a missing role under the account's name instead of answering 0 (the client's role creation).</summary>
        public static bool RolesOnEntry;

        public static void Register()
        {
            // a new player's energy is full (Data/playerLevel maxEnergy)
            World.OnNewPlayer.Add(p => { var row = Tables.Find("playerLevel", "level", p.level.ToString()); if (row != null) p.energy = (short)Tables.Int(row, "maxEnergy"); });
            LogicServer.On((ushort)ActionId.InitPlacer, InitPlacer);
            LogicServer.On((ushort)ActionId.RegistPlayer, RegistPlayer);
            // 1005 (name) → 1006 the name: a name another player of the server has shows tip 10; a rename card (2616) is taken, dropped from the client's backpack (447)
            LogicServer.On((ushort)ActionId.SetPlayerName, (s, r) =>
            {
                string name;
                r.ReadStringByInt16(out name);
                foreach (PlayerState o in World.Players.Values)
                    if (o != s.player && o.logicId == s.player.logicId && o.name == name) { s.Tip(NameTaken); return; }
                if (name.Length > 0 && s.player.items.ContainsKey(RenameCard))
                {
                    s.player.name = name;
                    BackpackModule.Take(s, RenameCard, 1);
                }
                ByteBuffer b = new ByteBuffer();
                b.WriteStringByInt16(s.player.name);
                s.Send((ushort)ActionId.SetPlayerNameResult, b);
            });
            LogicServer.On((ushort)ActionId.SetPlayerTeam, (s, r) =>
            {
                r.ReadByte(out s.player.school);
                ByteBuffer b = new ByteBuffer();
                b.WriteByte(s.player.school);
                s.Send((ushort)ActionId.SetPlayerTeamResult, b);
            });
            LogicServer.On((ushort)ActionId.ChangePlayerIconId, (s, r) =>
            {
                r.ReadByte(out s.player.iconId);
                ByteBuffer b = new ByteBuffer();
                b.WriteByte(s.player.iconId);
                s.Send((ushort)ActionId.GetPlayerIconId, b);
            });
            LogicServer.On((ushort)ActionId.DelAccount, (s, r) =>
            {
                s.account.players.Remove(s.player.logicId);
                World.Players.Remove(s.player.id);
                ByteBuffer b = new ByteBuffer();
                b.WriteByte(1);
                s.Send((ushort)ActionId.DelAccountResult, b);
            });
            LogicServer.On((ushort)ActionId.GetLvMax, (s, r) =>
            {
                ByteBuffer b = new ByteBuffer();
                b.WriteByte((byte)Math.Max(1, Tables.Rows("playerLevel").Count));   // the levels of Data/playerLevel
                s.Send((ushort)ActionId.GetLvMaxResult, b);
            });
            LogicServer.On((ushort)ActionId.GetFunctionState, (s, r) =>
            {
                ByteBuffer b = new ByteBuffer();
                b.WriteByte((byte)s.player.functionState.Count);
                foreach (var kv in s.player.functionState) { b.WriteByte(kv.Key); b.WriteByte(kv.Value); }
                s.Send((ushort)ActionId.GetFunctionStateResult, b);
            });
            LogicServer.On((ushort)ActionId.GetServerTime, (s, r) =>
            {
                ByteBuffer b = new ByteBuffer();
                b.WriteInt32(World.Now);
                s.Send((ushort)ActionId.GetServerTimeResult, b);
            });
        }

        /// <summary>InitPlacer(account id, mess, channel, server id, isGM): the role on that server, then its data; 0 when the account has none there (made from the account's name under RolesOnEntry).</summary>
        static void InitPlacer(Session s, ByteBuffer r)
        {
            uint accountId;
            string mess;
            int channel, logicId;
            r.ReadUInt32(out accountId);
            r.ReadStringByInt16(out mess);
            r.ReadInt32(out channel);
            r.ReadInt32(out logicId);
            Account a = World.GetAccount(accountId);
            ByteBuffer b = new ByteBuffer();
            if (mess.Length > 0 && a.mess != mess)
            {
                Console.WriteLine("logic: account " + accountId + " gave a wrong mess");
                b.WriteUInt32(0);
                s.Send((ushort)ActionId.InitPlacerResult, b);
                return;
            }
            PlayerState p;
            if (!a.players.TryGetValue(logicId, out p) && RolesOnEntry) p = World.NewPlayer(a, logicId, a.name);
            s.account = a;
            if (p == null)
            {
                b.WriteUInt32(0);
                s.Send((ushort)ActionId.InitPlacerResult, b);
                return;
            }
            s.player = p;
            b.WriteUInt32(p.id);
            s.Send((ushort)ActionId.InitPlacerResult, b);
            Enter(s, channel);
        }

        /// <summary>RegistPlayer(account id, mess, name, channel, server id): makes the role, then the client sends InitPlacer; an empty or taken name is refused with its tip and 0.</summary>
        static void RegistPlayer(Session s, ByteBuffer r)
        {
            uint accountId;
            string mess, name;
            int channel, logicId;
            r.ReadUInt32(out accountId);
            r.ReadStringByInt16(out mess);
            r.ReadStringByInt16(out name);
            r.ReadInt32(out channel);
            r.ReadInt32(out logicId);
            Account a = World.GetAccount(accountId);
            PlayerState p;
            if (!a.players.TryGetValue(logicId, out p))
            {
                if (name.Length == 0) s.Tip(50016);                                             // "Please enter a name."
                else if (World.Players.Values.Any(o => o.name == name)) s.Tip(NameTaken);      // "This name is already taken."
                else p = World.NewPlayer(a, logicId, name);
            }
            ByteBuffer b = new ByteBuffer();
            b.WriteUInt32(p == null ? 0 : p.id);
            s.Send((ushort)ActionId.RegistPlayerResult, b);
        }

        /// <summary>Pushes AddPlayer (the fields in OnApplyPlayer's order), then what each module sends on entering.</summary>
        static void Enter(Session s, int channel)
        {
            PlayerState p = s.player;
            ByteBuffer b = new ByteBuffer();
            b.WriteUInt32(p.id);
            b.WriteStringByInt16(p.name);
            b.WriteInt32((int)p.accountId);
            b.WriteInt32(p.exp);
            b.WriteByte(p.level);
            b.WriteInt32(p.feat);
            b.WriteInt64(p.lastTime);
            b.WriteByte(p.school);
            b.WriteUInt16(7);                 // the number of currencies that follow
            b.WriteInt32(p.diamond);
            b.WriteInt32(p.gold);
            b.WriteInt32(p.iron);
            b.WriteInt32(p.oil);
            b.WriteInt32(p.colorMetal);
            b.WriteInt32(p.partsSpare);
            b.WriteInt32(p.score);
            b.WriteInt16(p.energy);
            b.WriteInt16(0);
            b.WriteInt16(p.fuel);
            b.WriteInt32(p.prestige);
            b.WriteInt32(0);                  // build count, build condition: skipped by the client
            b.WriteInt32(0);
            b.WriteByte(p.iconId);
            b.WriteInt32(p.pvpPoint);
            b.WriteInt32(p.guildPoint);
            b.WriteInt32(p.captainPoint);
            b.WriteInt32(p.friendPoint);
            b.WriteInt32(p.sailorSoul);
            if (channel == 9) b.WriteInt32(p.vipLevel);
            s.Send((ushort)ActionId.AddPlayer, b);
            p.lastTime = World.Now;
            foreach (Action<Session> push in LogicServer.OnEnter) push(s);
        }
    }
}
