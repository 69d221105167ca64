// Stands in for the game's logic server: the month check-in (ActivityAction 5801→5802 the month's state, 5803→5804 check in today) and the sign-in panel's opening (AttendancePanel 8901, no reply of its own: the month's state 5802 that the panel shows). The days' rewards are Data/record's row of the month (No1..No30: type$id$count;vip, twice the count from that VIP level).
using System;
using System.Collections.Generic;
using Util;

namespace GameServer
{
    public partial class PlayerState
    {
        /// <summary>The month (yyyymm) the check-ins count in, the days checked in it, the last day checked (days since 1970).</summary>
        public int checkMonth, checkCount, checkDay = -1;
    }

    public static class MonthCheckModule
    {
        public static void Register()
        {
            LogicServer.On(8901, (s, r) => s.Send(5802, Info(s.player)));
            LogicServer.On(5801, (s, r) => s.Send(5802, Info(s.player)));
            // 5803 → the day's reward (445/446) and 5804 1; checked today already (or the month's days all checked) a tip (30202) and 5804 0
            LogicServer.On(5803, (s, r) =>
            {
                PlayerState p = s.player;
                Dictionary<string, string> row = Row();
                ByteBuffer b = new ByteBuffer();
                if (!CanCheck(p) || row == null || !row.ContainsKey("No" + (p.checkCount + 1)))
                {
                    s.Tip(30202);
                    b.WriteByte(0);
                    s.Send(5804, b);
                    return;
                }
                string[] day = row["No" + (p.checkCount + 1)].Split(';');
                string[] reward = day[0].Split('$');
                int vip = int.Parse(day[1]);
                int count = int.Parse(reward[2]) * (vip > 0 && p.vipLevel >= vip ? 2 : 1);
                p.checkCount++;
                p.checkDay = Today;
                ActivityModule.Give(s, new[] { int.Parse(reward[0]), int.Parse(reward[1]), count });
                b.WriteByte(1);
                s.Send(5804, b);
            });
        }

        static int Today { get { return World.Now / 86400; } }

        static int ThisMonth { get { DateTime d = DateTime.UtcNow; return d.Year * 100 + d.Month; } }

        /// <summary>Data/record's row of this month (its id the month's number), else the first.</summary>
        static Dictionary<string, string> Row()
        {
            Dictionary<string, string> row = Tables.Find("record", "id", DateTime.UtcNow.Month.ToString());
            List<Dictionary<string, string>> rows = Tables.Rows("record");
            return row ?? (rows.Count > 0 ? rows[0] : null);
        }

        static bool CanCheck(PlayerState p)
        {
            if (p.checkMonth != ThisMonth) { p.checkMonth = ThisMonth; p.checkCount = 0; }
            return p.checkDay != Today;
        }

        /// <summary>5802: the month's row id, the days checked, 1 when today is not checked yet.</summary>
        static ByteBuffer Info(PlayerState p)
        {
            bool can = CanCheck(p);
            Dictionary<string, string> row = Row();
            ByteBuffer b = new ByteBuffer();
            b.WriteByte((byte)(row == null ? 0 : Tables.Int(row, "id")));
            b.WriteByte((byte)p.checkCount);
            b.WriteByte((byte)(can ? 1 : 0));
            return b;
        }
    }
}
