// Stands in for the game's logic server: the mailbox state (MailAction 9761→9762).
using Util;

namespace GameServer
{
    public partial class PlayerState
    {
        public int unreadMail;
    }

    public static class MailModule
    {
        public static void Register()
        {
            LogicServer.On(MailAction.APPLY_STATE, (s, r) =>
            {
                ByteBuffer b = new ByteBuffer();
                b.WriteByte((byte)(s.player.unreadMail > 0 ? 1 : 0));
                s.Send(MailAction.ON_STATE, b);
            });
        }
    }
}
