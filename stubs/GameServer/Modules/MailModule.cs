// Stands in for the game's logic server: the mailbox (MailAction 9761-9768): a new player's welcome mail, reading and taking attachments.
using System.Collections.Generic;
using Util;

namespace GameServer
{
    public class Mail
    {
        public int id, time;
        public string title, sender, content;
        public byte read, taken;
        /// <summary>Attachment: reward type (1 currency, 3 item), id, count.</summary>
        public List<int[]> attachments = new List<int[]>();
    }

    public partial class PlayerState
    {
        public List<Mail> mails = new List<Mail>();
    }

    public static class MailModule
    {
        public static void Register()
        {
            World.OnNewPlayer.Add(p =>
            {
                Mail m = new Mail { id = 1, time = World.Now, title = "Welcome, Admiral!", sender = "Admiralty", content = "Your harbour is ready. Take these supplies to start." };
                m.attachments.Add(new[] { 1, 1, 100 });
                m.attachments.Add(new[] { 1, 2, 5000 });
                m.attachments.Add(new[] { 3, 2001, 2 });
                p.mails.Add(m);
            });
            // 9761 → 9762 whether a mail is unread
            LogicServer.On(MailAction.APPLY_STATE, (s, r) => SendState(s));
            // 9763 → 9764 count, then each mail
            LogicServer.On(MailAction.APPLY_LIST, (s, r) =>
            {
                ByteBuffer b = new ByteBuffer();
                b.WriteUInt16((ushort)s.player.mails.Count);
                foreach (Mail m in s.player.mails) Write(b, m);
                s.Send(MailAction.ON_LIST, b);
            });
            // 9765 (mail id) → 9766 the mail, now read, and 9762
            LogicServer.On(MailAction.READ_MAIL, (s, r) =>
            {
                Mail m = Find(s, r);
                if (m == null) { s.Tip(2); return; }
                m.read = 1;
                ByteBuffer b = new ByteBuffer();
                Write(b, m);
                s.Send(MailAction.ON_READ_MAIL, b);
                SendState(s);
            });
            // 9767 (mail id) → currencies (445), items (446), then 9768 the mail, now taken
            LogicServer.On(MailAction.TAKE_ATTACHMENT, (s, r) =>
            {
                Mail m = Find(s, r);
                if (m == null || m.attachments.Count == 0 || m.taken == 1) { s.Tip(2); return; }
                List<byte> currencies = new List<byte>();
                foreach (int[] a in m.attachments)
                {
                    if (a[0] == 1)
                    {
                        BuildingModule.SetAmount(s.player, (byte)a[1], BuildingModule.Amount(s.player, (byte)a[1]) + a[2]);
                        currencies.Add((byte)a[1]);
                    }
                    else s.player.AddItem((ushort)a[1], a[2]);
                }
                if (currencies.Count > 0) BuildingModule.SendCurrencies(s, currencies.ToArray());
                foreach (int[] a in m.attachments) if (a[0] == 3) s.Send(CodeAction.TakeGoodsCmd, BackpackModule.TakeGoods((ushort)a[1], a[2]));
                m.read = m.taken = 1;
                ByteBuffer b = new ByteBuffer();
                Write(b, m);
                s.Send(MailAction.ON_TAKE_ATTACHMENT, b);
                SendState(s);
            });
        }

        static Mail Find(Session s, ByteBuffer r)
        {
            int id;
            r.ReadInt32(out id);
            return s.player.mails.Find(m => m.id == id);
        }

        static void SendState(Session s)
        {
            ByteBuffer b = new ByteBuffer();
            b.WriteByte((byte)(s.player.mails.Exists(m => m.read == 0) ? 1 : 0));
            s.Send(MailAction.ON_STATE, b);
        }

        /// <summary>A mail as MailAction.ReadMail reads it: id, title, sender, text, time, read, taken, attachment count, per type, id, count.</summary>
        static void Write(ByteBuffer b, Mail m)
        {
            b.WriteInt32(m.id);
            b.WriteStringByInt16(m.title);
            b.WriteStringByInt16(m.sender);
            b.WriteStringByInt16(m.content);
            b.WriteInt32(m.time);
            b.WriteByte(m.read);
            b.WriteByte(m.taken);
            b.WriteByte((byte)m.attachments.Count);
            foreach (int[] a in m.attachments)
            {
                b.WriteByte((byte)a[0]);
                b.WriteUInt16((ushort)a[1]);
                b.WriteInt32(a[2]);
            }
        }
    }
}
