// Stands in for the game's logic server: the guide (tutorial) progress (GuideAction 2800-2899), a bit per finished guide.
using Util;

namespace GameServer
{
    public partial class PlayerState
    {
        /// <summary>Finished guides, one bit per GuideType; -1: all finished (a new player's under GuidesDone).</summary>
        public int guideData = GuideModule.GuidesDone ? -1 : 0;
    }

    public static class GuideModule
    {
        /// <summary>Set by --guides-done: new players start with every guide finished.</summary>
        public static bool GuidesDone;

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
        }
    }
}
