// Stands in for the game's logic server: the guide (tutorial) progress (GuideAction 2800-2899), a bit per finished guide.
using Util;

namespace GameServer
{
    public partial class PlayerState
    {
        /// <summary>Finished guides, one bit per GuideType; -1: all finished (a new player's under GuidesDone).</summary>
        public int guideData = GuideModule.GuidesDone ? -1 : 0;
        public bool guideBoxTaken;
    }

    public static class GuideModule
    {
        /// <summary>Set by --guides-done: new players start with every guide finished.</summary>
        public static bool GuidesDone;

        /// <summary>The guide box (the new player's pack the Mission guide opens): type, id, count each (1 a currency: 2 gold; 3 an item: 2002 Exp book).</summary>
        static readonly int[] Box = { 1, 2, 5000, 3, 2002, 2 };

        public static void Register()
        {
            LogicServer.OnEnter.Add(s =>
            {
                ByteBuffer b = new ByteBuffer();
                b.WriteInt32(s.player.guideData);
                s.Send((ushort)MessageId.GUIDE_LOAD_RESULT, b);
            });
            // the client's new guide bits; it reads no reply
            LogicServer.On((ushort)MessageId.GUIDE_GUIDE_INFO, (s, r) => r.ReadInt32(out s.player.guideData));
            // ApplyGuideBox(): the box once; a second claim gets an empty list
            LogicServer.On((ushort)MessageId.GUIDE_APPLY_NEWPLAYER_FUND, (s, r) =>
            {
                ByteBuffer b = new ByteBuffer();
                if (s.player.guideBoxTaken)
                {
                    b.WriteByte(0);
                }
                else
                {
                    s.player.guideBoxTaken = true;
                    ActivityModule.Give(s, Box);
                    b.WriteByte((byte)(Box.Length / 3));
                    for (int i = 0; i < Box.Length; i += 3)
                    {
                        b.WriteByte((byte)Box[i]);
                        b.WriteUInt16((ushort)Box[i + 1]);
                        b.WriteInt32(Box[i + 2]);
                    }
                }
                s.Send((ushort)MessageId.GUIDE_RECEIVE_NEWPLAYER_FUND, b);
            });
        }
    }
}
