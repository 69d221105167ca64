// Stand-in for the UniCloud analytics SDK's statistics helper: keeps the tracked content and builds each event's parameter dictionary from it.
using System.Collections.Generic;
using System.Globalization;

namespace com.pritadex.unicloud.unitysdk
{
    /// <summary>
    /// The static TrackContent and the three Stats hold values that Init replaces with empty ones.
    /// Every Create method starts from CreateParameter, which copies the extra parameters and adds
    /// the user and role values. Because Put never overwrites, extra parameters win over all later
    /// values, so an extra level of 9 beats a role level of 3. A null argument falls back to the
    /// matching stored value. Attributes are joined with "|" and added only when there is at least
    /// one.
    /// </summary>
    public static class UCStats
    {
        public static UCTrackContent TrackContent = new UCTrackContent();
        public static UCTrackContent.PurchaseCoin PurchaseCoin = new UCTrackContent.PurchaseCoin();
        public static UCTrackContent.Stats Partner = new UCTrackContent.Stats();
        public static UCTrackContent.Stats Skill = new UCTrackContent.Stats();
        public static UCTrackContent.Stats Equipment = new UCTrackContent.Stats();

        public static void Init()
        {
            TrackContent = new UCTrackContent();
            PurchaseCoin = new UCTrackContent.PurchaseCoin();
            Partner = new UCTrackContent.Stats();
            Skill = new UCTrackContent.Stats();
            Equipment = new UCTrackContent.Stats();
        }

        /// <summary>The user and role values, plus the extra parameters.</summary>
        public static Dictionary<string, string> CreateParameter(Dictionary<string, string> extraParameter = null)
        {
            Dictionary<string, string> p = extraParameter != null ? new Dictionary<string, string>(extraParameter) : new Dictionary<string, string>();
            UCTrackContent.User user = TrackContent.user;
            UCTrackContent.Role role = TrackContent.role;
            Put(p, "channel", user.Channel);
            Put(p, "uuid", user.UUID);
            Put(p, "user_id", user.ID);
            Put(p, "age", user.Age.ToString(CultureInfo.InvariantCulture));
            Put(p, "gender", user.Gender.ToString(CultureInfo.InvariantCulture));
            Put(p, "custom_id", user.Customid);
            Put(p, "nickname", user.Nickname);
            Put(p, "role_id", role.RoleID);
            Put(p, "server", role.Server);
            Put(p, "level", role.Level.ToString(CultureInfo.InvariantCulture));
            return p;
        }

        public static Dictionary<string, string> CreatePaymentParameter(string orderNum, string item, double money, int coin, string provide, string currency, Dictionary<string, string> extraParameter)
        {
            Dictionary<string, string> p = CreateParameter(extraParameter);
            Put(p, "order_num", orderNum);
            Put(p, "item", item);
            Put(p, "money", money.ToString(CultureInfo.InvariantCulture));
            Put(p, "coin", coin.ToString(CultureInfo.InvariantCulture));
            Put(p, "provide", provide ?? PurchaseCoin.Provide);
            Put(p, "currency", currency ?? PurchaseCoin.Currency);
            return p;
        }

        public static Dictionary<string, string> CreateGameCoinParameter(string coinType, long coinAmount, long balance, string itemType, string item, Dictionary<string, string> extraParameter)
        {
            Dictionary<string, string> p = CreateParameter(extraParameter);
            Put(p, "coin_type", coinType);
            Put(p, "coin_amount", coinAmount.ToString(CultureInfo.InvariantCulture));
            Put(p, "balance", balance.ToString(CultureInfo.InvariantCulture));
            Put(p, "item_type", itemType);
            Put(p, "item", item);
            return p;
        }

        /// <summary>Values not given are taken from Partner (set through UniCloud.setPartnerXxx).</summary>
        public static Dictionary<string, string> CreatePartnerParameter(string identifier, string type, string nickname, int? level = null, bool? isLeader = null, string myLeader = null, int? experience = null, int? combat = null, string source = null, List<string> attributes = null, Dictionary<string, string> extraParameter = null)
        {
            Dictionary<string, string> p = CreateObjectParameter(Partner, identifier, type, level, isLeader, experience, source, attributes, extraParameter);
            Put(p, "nickname", nickname);
            Put(p, "my_leader", myLeader ?? Partner.myLeader);
            Put(p, "combat", Str(combat ?? Partner.combat));
            return p;
        }

        public static Dictionary<string, string> CreateSkillParameter(string identifier, string type, int? level = null, bool? isLeader = null, int? experience = null, string source = null, List<string> attributes = null, Dictionary<string, string> extraParameter = null)
        {
            return CreateObjectParameter(Skill, identifier, type, level, isLeader, experience, source, attributes, extraParameter);
        }

        public static Dictionary<string, string> CreateEquipmentParameter(string identifier, string type, int? level = null, bool? isLeader = null, int? experience = null, int? fray = null, string source = null, List<string> attributes = null, Dictionary<string, string> extraParameter = null)
        {
            Dictionary<string, string> p = CreateObjectParameter(Equipment, identifier, type, level, isLeader, experience, source, attributes, extraParameter);
            Put(p, "fray", Str(fray ?? Equipment.fray));
            return p;
        }

        static Dictionary<string, string> CreateObjectParameter(UCTrackContent.Stats stats, string identifier, string type, int? level, bool? isLeader, int? experience, string source, List<string> attributes, Dictionary<string, string> extraParameter)
        {
            Dictionary<string, string> p = CreateParameter(extraParameter);
            Put(p, "identifier", identifier);
            Put(p, "type", type);
            Put(p, "object_level", Str(level ?? stats.level));
            bool? leader = isLeader ?? stats.isLeader;
            Put(p, "is_leader", leader.HasValue ? (leader.Value ? "1" : "0") : null);
            Put(p, "experience", Str(experience ?? stats.experience));
            Put(p, "source", source ?? stats.source);
            List<string> attrs = attributes ?? stats.attribute.values;
            if (attrs.Count > 0) p["attributes"] = string.Join("|", attrs);
            return p;
        }

        static string Str(int? v)
        {
            return v.HasValue ? v.Value.ToString(CultureInfo.InvariantCulture) : null;
        }

        static void Put(Dictionary<string, string> p, string key, string value)
        {
            // Null values are skipped, so a key is only present when some value exists. The first
            // writer of a key wins.
            if (value != null && !p.ContainsKey(key)) p[key] = value;
        }
    }
}
