// Stands in for the game's logic server: advanced shells (AdvancedShellAction 9171-9184): the stock and builds 9171, a build 9173, its speed-up 9175, the shell set for each fight type 9177/9179, both sides' shells at a fight's start 9181 and those a fight spent 9183.
using System;
using System.Collections.Generic;
using Util;

namespace GameServer
{
    /// <summary>A kind of shell of a player: its stock and its running build (count shells, one each Data/advancedShell needTime seconds from start).</summary>
    public class ShellStock
    {
        public int have, count, start;
    }

    public partial class PlayerState
    {
        /// <summary>Data/advancedShell id → stock and build.</summary>
        public SortedDictionary<int, ShellStock> shells = new SortedDictionary<int, ShellStock>();
        /// <summary>Fight type (BattleMode) → the shell set for it (0 none).</summary>
        public SortedDictionary<int, int> shellSets = new SortedDictionary<int, int>();
    }

    public static class AdvancedShellModule
    {
        /// <summary>The fight types a shell can be set for: the campaign, the arena, the peak arena, the tower.</summary>
        static readonly int[] fightTypes = { (int)BattleMode.GUANKA, (int)BattleMode.ArenaFight, (int)BattleMode.PeakArena, (int)BattleMode.ClimbingTower };

        public static void Register()
        {
            LogicServer.On(9171, (s, r) => s.Send(9172, Stock(s.player, true)));
            LogicServer.On(9173, Build);
            LogicServer.On(9175, SpeedUp);
            LogicServer.On(9177, (s, r) => s.Send(9178, Sets(s.player)));
            LogicServer.On(9179, Set);
            LogicServer.On(9181, FightInfo);
            LogicServer.On(9183, Cost);
        }

        static int NeedTime(int id) { return Tables.Int(Tables.Find("advancedShell", "id", id.ToString()), "needTime"); }

        static ShellStock Get(PlayerState p, int id)
        {
            ShellStock st;
            if (!p.shells.TryGetValue(id, out st)) p.shells[id] = st = new ShellStock();
            return st;
        }

        /// <summary>Shells built so far go into the stock; a build that is done ends.</summary>
        static void Settle(PlayerState p)
        {
            foreach (KeyValuePair<int, ShellStock> kv in p.shells)
            {
                ShellStock st = kv.Value;
                if (st.count > 0 && Built(st, kv.Key) >= st.count) { st.have += st.count; st.count = 0; }
            }
        }

        static int Built(ShellStock st, int id) { return Math.Min(st.count, (World.Now - st.start) / Math.Max(1, NeedTime(id))); }

        /// <summary>9172/9174/9176: count, per Data/advancedShell row id, stock (with the shells of the build made so far), building (1/0), seconds passed (9172: in the shell being made; otherwise since the build began), the build's whole time, its count, shells made.</summary>
        static ByteBuffer Stock(PlayerState p, bool current)
        {
            Settle(p);
            List<Dictionary<string, string>> rows = Tables.Rows("advancedShell");
            ByteBuffer b = new ByteBuffer();
            b.WriteByte((byte)rows.Count);
            foreach (Dictionary<string, string> row in rows)
            {
                int id = Tables.Int(row, "id"), need = Tables.Int(row, "needTime");
                ShellStock st = Get(p, id);
                int built = st.count > 0 ? Built(st, id) : 0, passed = st.count > 0 ? World.Now - st.start : 0;
                b.WriteInt32(id);
                b.WriteInt32(st.have + built);
                b.WriteByte((byte)(st.count > 0 ? 1 : 0));
                b.WriteInt32(current ? passed - built * need : passed);
                b.WriteInt32(st.count * need);
                b.WriteInt32(st.count);
                b.WriteInt32(built);
            }
            return b;
        }

        /// <summary>9173 (shell, count): builds count shells for needGold each (one build a kind at a time; too little gold: tip 4); 9174 the stock.</summary>
        static void Build(Session s, ByteBuffer r)
        {
            int id, count;
            r.ReadInt32(out id);
            r.ReadInt32(out count);
            PlayerState p = s.player;
            Dictionary<string, string> row = Tables.Find("advancedShell", "id", id.ToString());
            Settle(p);
            if (row == null || count <= 0 || Get(p, id).count > 0) { s.Tip(2); return; }
            long gold = (long)Tables.Int(row, "needGold") * count;
            if (gold > p.gold) { s.Tip(4); return; }
            p.gold -= (int)gold;
            BuildingModule.SendCurrencies(s, 2);
            ShellStock st = Get(p, id);
            st.count = count;
            st.start = World.Now;
            s.Send(9174, Stock(p, false));
        }

        /// <summary>9175 (shell): its build ends now for a diamond a started minute left (too few: tip 3); 9176 the stock.</summary>
        static void SpeedUp(Session s, ByteBuffer r)
        {
            int id;
            r.ReadInt32(out id);
            PlayerState p = s.player;
            Settle(p);
            ShellStock st;
            if (!p.shells.TryGetValue(id, out st) || st.count == 0) { s.Tip(2); return; }
            int left = Math.Max(0, st.count * NeedTime(id) - (World.Now - st.start)), dim = (left + 59) / 60;
            if (dim > p.diamond) { s.Tip(3); return; }
            p.diamond -= dim;
            BuildingModule.SendCurrencies(s, 1);
            st.have += st.count;
            st.count = 0;
            s.Send(9176, Stock(p, false));
        }

        /// <summary>9178: count (int), per fight type the shell set for it and its stock.</summary>
        static ByteBuffer Sets(PlayerState p)
        {
            Settle(p);
            ByteBuffer b = new ByteBuffer();
            b.WriteInt32(fightTypes.Length);
            foreach (int f in fightTypes)
            {
                int shell = SetFor(p, f);
                b.WriteInt32(f);
                b.WriteInt32(shell);
                b.WriteInt32(shell == 0 ? 0 : Get(p, shell).have);
            }
            return b;
        }

        static int SetFor(PlayerState p, int fight)
        {
            int shell;
            return p.shellSets.TryGetValue(fight, out shell) ? shell : 0;
        }

        /// <summary>9179 (fight type, shell; 0 none): sets it; 9180 (fight type, shell, its stock).</summary>
        static void Set(Session s, ByteBuffer r)
        {
            int fight, shell;
            r.ReadInt32(out fight);
            r.ReadInt32(out shell);
            PlayerState p = s.player;
            if (Array.IndexOf(fightTypes, fight) < 0 || shell != 0 && Tables.Find("advancedShell", "id", shell.ToString()) == null) { s.Tip(2); return; }
            Settle(p);
            p.shellSets[fight] = shell;
            ByteBuffer b = new ByteBuffer();
            b.WriteInt32(fight);
            b.WriteInt32(shell);
            b.WriteInt32(shell == 0 ? 0 : Get(p, shell).have);
            s.Send(9180, b);
        }

        /// <summary>The player of a rival's id on this server, if any.</summary>
        static PlayerState Rival(string id)
        {
            uint n;
            if (!uint.TryParse(id, out n) || n == 0) return null;
            foreach (Account a in World.Accounts.Values) foreach (PlayerState p in a.players.Values) if (p.id == n) return p;
            return null;
        }

        /// <summary>9181 (fight type, rival id, checksum): 9182 (1, own shell for that fight type, its stock), (2, the rival's).</summary>
        static void FightInfo(Session s, ByteBuffer r)
        {
            int fight;
            string rival;
            r.ReadInt32(out fight);
            r.ReadStringByInt16(out rival);
            ByteBuffer b = new ByteBuffer();
            PlayerState[] sides = { s.player, Rival(rival) };
            for (int i = 0; i < 2; i++)
            {
                PlayerState p = sides[i];
                int shell = p == null ? 0 : SetFor(p, fight);
                if (p != null) Settle(p);
                b.WriteByte((byte)(i + 1));
                b.WriteInt32(shell);
                b.WriteInt32(shell == 0 ? 0 : Get(p, shell).have);
            }
            s.Send(9182, b);
        }

        /// <summary>9183 (fight type, own shells fired, rival id, rival's fired, checksum): the fired shells leave the stock of the shell set for that fight type; 9184, whose parser reads nothing and which ends the client's wait.</summary>
        static void Cost(Session s, ByteBuffer r)
        {
            int fight, mine;
            r.ReadInt32(out fight);
            r.ReadInt32(out mine);
            PlayerState p = s.player;
            int shell = SetFor(p, fight);
            if (shell != 0 && mine > 0)
            {
                Settle(p);
                ShellStock st = Get(p, shell);
                st.have = Math.Max(0, st.have - mine);
            }
            s.Send(9184, new ByteBuffer());
        }
    }
}
