using GameClientNet;
using Util;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The rules a new role rests on, in-process: where RegistPlayer's reply goes and which branch its id picks.
    /// Only the branches that need no running game are reached here; the rest is NewRoleTests' path.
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
        public void ARefusedRegistrationLeavesTheAccountWithoutANewRole()
        {
            Assert.Same(PlayerAction.GetInstance(), NetMsg.GetAction((ushort)ActionId.RegistPlayerResult));
            PlayerAction.GetInstance().isRegisterPlayer = false;
            NetMsg.Dispatch((ushort)ActionId.RegistPlayerResult, Reply(0));   // an empty or taken name: the server answers 0 after its tip
            Assert.False(PlayerAction.GetInstance().isRegisterPlayer);     // the first-login steps of a created role stay off, no login follows
        }
    }
}
