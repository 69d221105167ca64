using System;
using GameClientNet;
using Util;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The rules a new role rests on, in-process: where the replies of InitPlacer and RegistPlayer go and which branch their id picks.
    /// Only the branches that need no running game are reached here (no GameManager in the test process); the rest is NewRoleTests' path.
    /// </summary>
    public class NewRoleRuleTests
    {
        static ByteBuffer Reply(uint id)
        {
            var b = new ByteBuffer();
            b.WriteUInt32(id);
            b.Reset();
            return b;
        }

        [Fact]
        public void InitPlacersReplyLogsARoleInAndSendsAnAccountWithoutOneToTheDemo()
        {
            Assert.Same(PlayerAction.GetInstance(), NetMsg.GetAction((ushort)ActionId.InitPlacerResult));
            PlayerAction.GetInstance().isRegisterPlayer = false;
            NetMsg.Dispatch((ushort)ActionId.InitPlacerResult, Reply(10000));   // a role: on to ApplyPlayer, the demo (which needs the running game) is not touched
            Assert.False(PlayerAction.GetInstance().isRegisterPlayer);
            // no role: the demo starts, and stops here at the GameManager the test process has not
            Exception demo = Assert.Throws<NullReferenceException>(() => NetMsg.Dispatch((ushort)ActionId.InitPlacerResult, Reply(0)));
            Assert.Contains("FightDemoManger.GreatPlayer", demo.StackTrace);
        }

        [Fact]
        public void ARefusedRegistrationLeavesTheAccountWithoutANewRole()
        {
            Assert.Same(PlayerAction.GetInstance(), NetMsg.GetAction((ushort)ActionId.RegistPlayerResult));
            PlayerAction.GetInstance().isRegisterPlayer = false;
            NetMsg.Dispatch((ushort)ActionId.RegistPlayerResult, Reply(0));   // an empty or taken name: the server answers 0 after its tip
            Assert.False(PlayerAction.GetInstance().isRegisterPlayer);     // the first-login steps of a created role stay off, no login follows
        }
    }
}
