// Stand-in for the UniCloud analytics SDK's tracked content: the user, role, purchase and partner/skill/equipment values that go with each event.
using System.Collections.Generic;

namespace com.pritadex.unicloud.unitysdk
{
    /// <summary>
    /// Plain holders read by UCStats. ResetPayment clears the order, item and amounts but keeps
    /// Provide and Currency, which CreatePaymentParameter uses when its own arguments are null.
    /// </summary>
    public class UCTrackContent
    {
        public User user = new User();
        public Role role = new Role();

        public class User
        {
            public string Channel;
            public string UUID;
            public string ID;
            public int Age;
            public int Gender;
            public string Customid;
            public string Nickname;
        }

        public class Role
        {
            public string RoleID;
            public string Server;
            public int Level;
        }

        public class PurchaseCoin
        {
            public string OrderNum;
            public string Item;
            public double Money;
            public int Coin;
            public string Provide;
            public string Currency;

            public void ResetPayment()
            {
                OrderNum = null;
                Item = null;
                Money = 0;
                Coin = 0;
            }
        }

        /// <summary>Values kept for the partner/skill/equipment events (fields unused by a kind stay null).</summary>
        public class Stats
        {
            public int? level;
            public bool? isLeader;
            public string myLeader;
            public int? experience;
            public int? combat;
            public int? fray;
            public string source;
            public Attributes attribute = new Attributes();
        }

        public class Attributes
        {
            public List<string> values = new List<string>();

            public void Insert(string value)
            {
                values.Add(value);
            }
        }
    }
}
