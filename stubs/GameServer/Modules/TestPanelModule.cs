// Stands in for the game's logic server: the test panel's requests (TestBtn): 1405 (BackpackAction.AddItem) adds an item of Data/item to the backpack (446).
using Util;

namespace GameServer
{
    public static class TestPanelModule
    {
        public static void Register()
        {
            LogicServer.On(1405, (s, r) =>
            {
                short id;
                byte num;
                r.ReadInt16(out id);
                r.ReadByte(out num);
                if (Tables.Find("item", "id", id.ToString()) == null) { s.Tip(2); return; }
                ActivityModule.Give(s, new[] { 3, id, num });
            });
        }
    }
}
