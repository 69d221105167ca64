// Stands in for the game's logic server: the battleship factory (ShipFactoryAction 7200-7499): blueprint drawing 7201/7203, the factory's stages 7301, their fights 7303/7305/7307 and sweep 7309, the blueprint list 7401, conversion 7403, building 7405, development 7407 and the carrier page exchange 7409.
using System;
using System.Collections.Generic;
using Util;

namespace GameServer
{
    public partial class PlayerState
    {
        /// <summary>Factory stage level (Data/warshipFactory) → fights left; the stages won.</summary>
        public Dictionary<byte, byte> factoryFights = new Dictionary<byte, byte>();
        public HashSet<byte> factoryCleared = new HashSet<byte>();
        /// <summary>The blueprints (Data/warshipConvert blueprintId) the player has; the blueprint draws made.</summary>
        public HashSet<ushort> blueMaps = new HashSet<ushort>();
        public int draws;
    }

    public static class FactoryModule
    {
        /// <summary>Every fifth draw is perfect: the blueprint of the draw's level instead of pages.</summary>
        public const int PerfectEvery = 5;

        public static void Register()
        {
            LogicServer.On(7201, (s, r) => s.Send(7202, DrawData(s.player)));
            LogicServer.On(7203, Draw);
            LogicServer.On(7301, (s, r) => s.Send(7302, Stages(s.player)));
            LogicServer.On(7307, Fight);
            LogicServer.On(7303, (s, r) => EndFight(s, r, true));
            LogicServer.On(7305, (s, r) => EndFight(s, r, false));
            LogicServer.On(7309, Sweep);
            LogicServer.On(7401, (s, r) =>
            {
                ByteBuffer o = new ByteBuffer();
                o.WriteByte((byte)s.player.blueMaps.Count);
                foreach (ushort id in s.player.blueMaps) o.WriteUInt16(id);
                s.Send(7402, o);
            });
            LogicServer.On(7403, Convert);
            LogicServer.On(7405, Build);
            LogicServer.On(7407, Develop);
            LogicServer.On(7409, Exchange);
        }

        /// <summary>7202: per Data/mapping row its level, open (1 when the player's level reaches needLv), free draws (none here), the price of one and of ten draws.</summary>
        static ByteBuffer DrawData(PlayerState p)
        {
            List<Dictionary<string, string>> rows = Tables.Rows("mapping");
            ByteBuffer o = new ByteBuffer();
            o.WriteByte((byte)rows.Count);
            foreach (Dictionary<string, string> row in rows)
            {
                o.WriteByte((byte)Tables.Int(row, "level"));
                o.WriteByte((byte)(p.level >= Tables.Int(row, "needLv") ? 1 : 0));
                o.WriteByte(0);
                o.WriteUInt16((ushort)Tables.Int(row, "price"));
                o.WriteUInt16((ushort)(Tables.Int(row, "price") * 10));
            }
            return o;
        }

        /// <summary>
        /// 7203 (level, count 1 or 10): takes the price in diamonds (too few: tip 3) and draws: every fifth draw of the player gives the
        /// blueprint of a Data/warshipConvert row of that star, the others that row's pages, level of them; 7204 (level, 0 swaps, count, per
        /// draw perfect, item, number, free draws). The items go to the player's backpack (the client adds them itself).
        /// </summary>
        static void Draw(Session s, ByteBuffer r)
        {
            byte level, count;
            r.ReadByte(out level);
            r.ReadByte(out count);
            PlayerState p = s.player;
            Dictionary<string, string> row = Tables.Find("mapping", "level", level.ToString());
            if (row == null || (count != 1 && count != 10)) { s.Tip(2); return; }
            if (p.level < Tables.Int(row, "needLv")) { s.Tip(6); return; }
            int cost = Tables.Int(row, "price") * count;
            if (cost > p.diamond) { s.Tip(3); return; }
            p.diamond -= cost;
            BuildingModule.SendCurrencies(s, 1);
            ByteBuffer o = new ByteBuffer();
            o.WriteByte(level);
            o.WriteByte(0);
            o.WriteByte(count);
            for (int i = 0; i < count; i++)
            {
                ushort item, num;
                bool perfect = DrawOne(p, level, out item, out num);
                p.AddItem(item, num);
                o.WriteByte((byte)(perfect ? 1 : 0));
                o.WriteUInt16(item);
                o.WriteUInt16(num);
            }
            o.WriteByte(0);
            s.Send(7204, o);
        }

        /// <summary>One draw at a level: counts it, and gives the blueprint (one) on every PerfectEvery-th draw, else level pages.</summary>
        public static bool DrawOne(PlayerState p, byte level, out ushort item, out ushort num)
        {
            List<Dictionary<string, string>> rows = Tables.Rows("warshipConvert").FindAll(x => Tables.Int(x, "warshipStar") == level);
            if (rows.Count == 0) rows = Tables.Rows("warshipConvert");
            Dictionary<string, string> row = rows[p.draws / PerfectEvery % rows.Count];
            bool perfect = ++p.draws % PerfectEvery == 0;
            item = (ushort)Tables.Int(row, perfect ? "blueprintId" : "needPageId");
            num = perfect ? (ushort)1 : level;
            return perfect;
        }

        /// <summary>7302: per Data/warshipFactory row its level, open (the player's level reaches needPlayerLevel) and fights left (maxFightTime a day).</summary>
        static ByteBuffer Stages(PlayerState p)
        {
            List<Dictionary<string, string>> rows = Tables.Rows("warshipFactory");
            ByteBuffer o = new ByteBuffer();
            o.WriteByte((byte)rows.Count);
            foreach (Dictionary<string, string> row in rows)
            {
                byte level = (byte)Tables.Int(row, "level");
                o.WriteByte(level);
                o.WriteByte((byte)(p.level >= Tables.Int(row, "needPlayerLevel") ? 1 : 0));
                o.WriteByte(FightsLeft(p, row));
            }
            return o;
        }

        static byte FightsLeft(PlayerState p, Dictionary<string, string> row)
        {
            byte level = (byte)Tables.Int(row, "level"), left;
            return p.factoryFights.TryGetValue(level, out left) ? left : (byte)Tables.Int(row, "maxFightTime");
        }

        /// <summary>A request's stage: its row when open to the player with fights left, else null (tip 6 or 27008, no attempts left, sent).</summary>
        static Dictionary<string, string> OpenStage(Session s, byte level)
        {
            Dictionary<string, string> row = Tables.Find("warshipFactory", "level", level.ToString());
            if (row == null || s.player.level < Tables.Int(row, "needPlayerLevel")) { s.Tip(6); return null; }
            if (FightsLeft(s.player, row) == 0) { s.Tip(27008); return null; }
            return row;
        }

        /// <summary>7307 (level): the fight starts (the client fights the stage's enemy ships); 7308 (1).</summary>
        static void Fight(Session s, ByteBuffer r)
        {
            byte level;
            r.ReadByte(out level);
            if (OpenStage(s, level) == null) return;
            ByteBuffer o = new ByteBuffer();
            o.WriteByte(1);
            s.Send(7308, o);
        }

        /// <summary>7303 (level), won: a fight is used, the stage is cleared and its dropShow items given, one each; 7304 (level, fights left, rewards). 7305 (level), lost: 7306 (level).</summary>
        static void EndFight(Session s, ByteBuffer r, bool won)
        {
            byte level;
            r.ReadByte(out level);
            Dictionary<string, string> row = OpenStage(s, level);
            if (row == null) return;
            ByteBuffer o = new ByteBuffer();
            o.WriteByte(level);
            if (!won) { s.Send(7306, o); return; }
            byte left = (byte)(FightsLeft(s.player, row) - 1);
            s.player.factoryFights[level] = left;
            s.player.factoryCleared.Add(level);
            string[] drops = row["dropShow"].Split('$');
            o.WriteByte(left);
            WriteDrops(s, o, drops);
            s.Send(7304, o);
        }

        /// <summary>Gives a fight's drops (one of each, pushed as 446) and writes them: count, per item id and number.</summary>
        static void WriteDrops(Session s, ByteBuffer o, string[] drops)
        {
            o.WriteUInt16((ushort)drops.Length);
            foreach (string d in drops)
            {
                ActivityModule.Give(s, new[] { 3, int.Parse(d), 1 });
                o.WriteUInt16(ushort.Parse(d));
                o.WriteUInt16(1);
            }
        }

        /// <summary>7309 (level, count): a cleared stage's fights are won at once, count of them (at most those left); 7310 (1, count, per fight its drops).</summary>
        static void Sweep(Session s, ByteBuffer r)
        {
            byte level, count;
            r.ReadByte(out level);
            r.ReadByte(out count);
            Dictionary<string, string> row = OpenStage(s, level);
            if (row == null) return;
            if (!s.player.factoryCleared.Contains(level)) { s.Tip(2); return; }
            count = Math.Min(count, FightsLeft(s.player, row));
            s.player.factoryFights[level] = (byte)(FightsLeft(s.player, row) - count);
            ByteBuffer o = new ByteBuffer();
            o.WriteByte(1);
            o.WriteByte(count);
            for (int i = 0; i < count; i++) WriteDrops(s, o, row["dropShow"].Split('$'));
            s.Send(7310, o);
        }

        /// <summary>Takes num of an item from the player (false, tip 8, when it has fewer) and pushes 447.</summary>
        static bool Take(Session s, ushort id, int num)
        {
            int have;
            s.player.items.TryGetValue(id, out have);
            if (have < num) { s.Tip(8); return false; }
            BackpackModule.Take(s, id, num);
            return true;
        }

        /// <summary>Answers id with msg when the blueprint is added to the player's.</summary>
        static void Have(Session s, ushort msg, ushort id)
        {
            s.player.blueMaps.Add(id);
            ByteBuffer o = new ByteBuffer();
            o.WriteUInt16(id);
            s.Send(msg, o);
        }

        static Dictionary<string, string> ConvertRow(ushort id)
        {
            return Tables.Find("warshipConvert", "blueprintId", id.ToString());
        }

        /// <summary>7403 (blueprint): takes its needPageNum pages and gives the blueprint; 7404 (blueprint).</summary>
        static void Convert(Session s, ByteBuffer r)
        {
            ushort id;
            r.ReadUInt16(out id);
            Dictionary<string, string> row = ConvertRow(id);
            if (row == null || s.player.blueMaps.Contains(id)) { s.Tip(2); return; }
            if (Take(s, (ushort)Tables.Int(row, "needPageId"), Tables.Int(row, "needPageNum"))) Have(s, 7404, id);
        }

        /// <summary>7407 (blueprint): develops a blueprint item of the backpack (it is used up); 7408 (blueprint).</summary>
        static void Develop(Session s, ByteBuffer r)
        {
            ushort id;
            r.ReadUInt16(out id);
            if (ConvertRow(id) == null || s.player.blueMaps.Contains(id)) { s.Tip(2); return; }
            if (Take(s, id, 1)) Have(s, 7408, id);
        }

        /// <summary>7405 (blueprint, dim): builds the ship of a blueprint the player has and whose ship it has not, for the row's buy cost (what is lacking from diamonds, 100 a diamond, when dim is 1); the warships and fleets are sent again (1102, 1202), then 7406 (blueprint).</summary>
        static void Build(Session s, ByteBuffer r)
        {
            ushort id;
            byte byDim;
            r.ReadUInt16(out id);
            r.ReadByte(out byDim);
            PlayerState p = s.player;
            Dictionary<string, string> row = ConvertRow(id);
            Dictionary<string, string> ship = row == null ? null : Tables.Find("warship", "id", row["warshipId"]);
            if (ship == null || !p.blueMaps.Contains(id) || p.GetShip(Tables.Int(ship, "id")) != null) { s.Tip(2); return; }
            string[] ids = row["buyNeedCurrencyTypeIds"].Split('$'), nums = row["buyNeedCurrencyNums"].Split('$');
            int dim = BuildingModule.LackInDiamonds(p, ids, nums);
            if (dim > 0 && byDim == 0) { s.Tip(5); return; }
            if (dim > p.diamond) { s.Tip(3); return; }
            BuildingModule.Pay(s, ids, nums, dim);
            p.ships.Add(ShipModule.NewShip(ship));
            s.Send(WarshipAction.OnApplyWarshipsId, ShipModule.Warships(p));
            s.Send(1202, ShipModule.Teams(p));
            ByteBuffer o = new ByteBuffer();
            o.WriteUInt16(id);
            s.Send(7406, o);
        }

        /// <summary>7409 (Data/cvPageConvert id, count): takes count times its convertNeedItemNum of convertNeedItemId and gives count pages of the carrier's blueprint (the warshipConvert row of a typeId 4 warship), pushed as 446; 7410 (id, count).</summary>
        static void Exchange(Session s, ByteBuffer r)
        {
            short id;
            int count;
            r.ReadInt16(out id);
            r.ReadInt32(out count);
            Dictionary<string, string> row = Tables.Find("cvPageConvert", "id", id.ToString());
            Dictionary<string, string> carrier = Tables.Rows("warshipConvert").Find(x => Tables.Int(Tables.Find("warship", "id", x["warshipId"]), "typeId") == 4);
            if (row == null || carrier == null || count <= 0) { s.Tip(2); return; }
            if (!Take(s, (ushort)Tables.Int(row, "convertNeedItemId"), count * Tables.Int(row, "convertNeedItemNum"))) return;
            ActivityModule.Give(s, new[] { 3, Tables.Int(carrier, "needPageId"), count });
            ByteBuffer o = new ByteBuffer();
            o.WriteInt16(id);
            o.WriteInt32(count);
            s.Send(7410, o);
        }
    }
}
