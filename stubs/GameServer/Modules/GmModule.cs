// Stands in for the game's logic server: the GM questions (SystemOptionAction 3481→3482 list, 3483→3484 send, 3485→3486 reply state).
using System.Collections.Generic;
using Util;

namespace GameServer
{
    public partial class PlayerState
    {
        /// <summary>The player's GM questions, newest first.</summary>
        public List<GmQuestion> gmQuestions = new List<GmQuestion>();
    }

    public class GmQuestion
    {
        public int id;
        /// <summary>1: answered and not yet seen in the list; 0: seen.</summary>
        public byte state;
        public byte type;
        public string title, desc, reply;
    }

    public static class GmModule
    {
        /// <summary>Questions a player may have listed (the panel shows n/10).</summary>
        const int Limit = 10;
        static readonly string[] kinds = { "bug report", "system question", "payment question", "suggestion" };
        static int nextId = 1;

        public static void Register()
        {
            LogicServer.On(3481, (s, r) =>
            {
                PlayerState p = s.player;
                ByteBuffer b = new ByteBuffer();
                b.WriteByte((byte)(Limit - p.gmQuestions.Count));
                b.WriteByte((byte)p.gmQuestions.Count);
                for (int i = 0; i < p.gmQuestions.Count; i++)
                {
                    GmQuestion q = p.gmQuestions[i];
                    b.WriteInt32(q.id);
                    b.WriteByte(q.state);
                    b.WriteByte((byte)(i == 0 ? 1 : 0));   // the newest one is the one the panel opens on
                    b.WriteByte(q.type);
                    b.WriteStringByInt16(q.title);
                    b.WriteStringByInt16(q.desc);
                    b.WriteStringByInt16(q.reply);
                    q.state = 0;
                }
                s.Send(3482, b);
            });
            LogicServer.On(3483, (s, r) =>
            {
                PlayerState p = s.player;
                GmQuestion q = new GmQuestion { id = nextId++, state = 1 };
                r.ReadByte(out q.type);
                r.ReadStringByInt16(out q.title);
                r.ReadStringByInt16(out q.desc);
                if (p.gmQuestions.Count < Limit)
                {
                    q.reply = "Thank you for your " + kinds[q.type % kinds.Length] + " \"" + q.title + "\", admiral: the GM has read it.";
                    p.gmQuestions.Insert(0, q);
                }
                ByteBuffer b = new ByteBuffer();
                b.WriteByte((byte)(Limit - p.gmQuestions.Count));
                s.Send(3484, b);
            });
            LogicServer.On(3485, (s, r) =>
            {
                ByteBuffer b = new ByteBuffer();
                b.WriteByte((byte)(s.player.gmQuestions.Exists(q => q.state == 1) ? 1 : 0));
                s.Send(3486, b);
            });
        }
    }
}
