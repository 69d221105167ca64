/*
 * Describes one reward by a type byte and an id, and resolves it on demand into the matching info
 * object from the static pools. Every display query calls GetRewardInfo again and branches on the
 * runtime type of the result in a fixed order. These queries cover the name, colored name, border
 * sprites, quality and owned count. Nothing is cached, so a changed rewardId or rewardType shows
 * at the next call. Owned counts come from the current player's handlers and are 0 when there is
 * no player.
 */
using UnityEngine;

public class RewardData
{
    //对应的物品ID
    //很重要。因为发奖枚举是RewardType类型和物品id直接发奖的
    public ushort rewardId;

    /// <summary>
    /// Read as a RewardType by GetRewardInfo; a value matching no handled case sends every query to
    /// its fallback branch.
    /// </summary>
    public byte rewardType = 3;

    //军官临时数据
    private Officer officer;
    //军官，水手名字.（现在活动中用到：限时购买）
    public string name = string.Empty;
    //军官，水手的Info
    private SailorData Sailor;

    /// <summary>
    /// Recomputed on every read through GetRewardName, so each access does a fresh pool lookup.
    /// </summary>
    public string rewardName { get { return GetRewardName(); } }

    //活动的抽奖消耗
    public int LuckyDrawCost;

    //领取物品或资源的数量
    //VIP也是通过这个字段来表示的。VIP的图片但名字可以根据这个字段填写出VIP2,VIP3...这种。
    public int rewardCount;


    /// <summary>
    /// Claim flag; IsNewClaim treats only 1 as claimable.
    /// </summary>
    public byte gotReward;

    /// <summary>
    /// 得到奖励的物品信息
    /// 货币，水手信息，物品，军官，这之一的类型的Info
    /// </summary>
    /// <returns></returns>
    public object GetRewardInfo()
    {
        // The enum cast does no range check, so an undefined type value reaches the default branch
        // and yields null.
        switch ((RewardType)rewardType)
        {
            case RewardType.CURRENCY:
                // Only the low byte of rewardId picks the currency; rewardId 258 becomes 2.
                return new Currency()
                {
                    type = (Currency.CURRENCY_TYPE)((byte)rewardId)
                };
            case RewardType.ITEM:
                // An item id is first looked up as warship equipment, and the backpack item pool
                // is used only when that returns null.
                WarshipEquipInfo wInfo = WarshipEquipPool.GetWarshipEquipInfo(rewardId);
                if (wInfo != null)
                {
                    return wInfo;
                }
                return ItemPool.GetBackPackInfo((ushort)rewardId);
            case RewardType.SAILOR:
                return SailorPool.GetSailorInfo((ushort)rewardId);
            case RewardType.CAPTAIN:
                return OfficerPool.GetInfo((ushort)rewardId);
            case RewardType.WARSHIP:
                return WarshipPool.GetWarshipInfo((ushort)rewardId);
            case RewardType.VIP:
                // VIP rewards have no pooled data; the name methods take the level from
                // rewardCount.
                VipRewardInfo vipInfo = new VipRewardInfo();
                return vipInfo;
            default:
                return null;
        }
    }

    /// <summary>
    /// 得到奖励的名字
    /// 根据Info来判断名字
    /// </summary>
    /// <returns></returns>
    public string GetRewardName()
    {
        // Type checks run in this order; null info or an unhandled type leaves the name empty.
        object info = GetRewardInfo();
        string name = string.Empty;

        if (info is BackpackInfo)
        {
            BackpackInfo iteminfo = (BackpackInfo)info;
            name = iteminfo.name;
        }
        else if (info is SailorInfo)
        {
            SailorInfo sailorinfo = (SailorInfo)info;
            name = sailorinfo.name;
        }
        else if (info is OfficerInfo)
        {
            OfficerInfo officerinfo = (OfficerInfo)info;
            name = officerinfo.name;
        }
        else if (info is WarshipInfo)
        {
            WarshipInfo shipinfo = (WarshipInfo)info;
            name = shipinfo.chineseName;
        }
        else if (info is Currency)
        {
            Currency cur = (Currency)info;
            name = cur.ChineseName;
        }
        else if (info is VipRewardInfo)
        {
            // rewardCount 3 gives "VIP3".
            name = "VIP" + rewardCount;
        }
        return name;
    }

    /// <summary>
    /// 得到物品奖励的后面带颜色的名字
    /// Vip不显示颜色
    /// </summary>
    /// <returns></returns>
    public string GetRewardNameWithColor()
    {
        object info = GetRewardInfo();
        string name = string.Empty;
        // Stays empty for VIP or unknown info, so the result is just the name plus the color end
        // tag, for example "VIP3[-]".
        string colorName = string.Empty;
        if (info is BackpackInfo)
        {
            BackpackInfo iteminfo = (BackpackInfo)info;
            colorName = Config.GetColorNotShip(iteminfo.quality);
            name = iteminfo.name;
        }
        else if (info is SailorInfo)
        {
            SailorInfo sailorinfo = (SailorInfo)info;
            colorName = Config.GetColorNotShip(sailorinfo.quality);
            name = sailorinfo.name;
        }
        else if (info is OfficerInfo)
        {
            OfficerInfo officerinfo = (OfficerInfo)info;
            colorName = Config.GetColorNotShip(officerinfo.quality);
            name = officerinfo.name;
        }
        else if (info is WarshipInfo)
        {
            WarshipInfo shipinfo = (WarshipInfo)info;
            // Warships take their color from level through a separate Config method; other kinds
            // go through the not-ship quality mapping.
            colorName = Config.GetColorFormLv(shipinfo.lv);
            name = shipinfo.chineseName;
        }
        else if (info is Currency)
        {
            Currency cur = (Currency)info;
            // Currencies always use quality 3 for their color.
            colorName = Config.GetColorNotShip(3);
            name = cur.ChineseName;
        }
        else if (info is VipRewardInfo)
        {
            name = "VIP" + rewardCount;
        }

        //添加后缀带上颜色结束符
        return colorName + name + "[-]";
    }

    /// <summary>
    /// 得到奖励品质边框，根据info 中的quality来判断品质
    /// </summary>
    /// <returns></returns>
    public string GetQualityBorderSpriteName()
    {
        object info = GetRewardInfo();
        string name = string.Empty;

        // Warships pass their level where other kinds pass quality, and currencies pass a fixed 3;
        // VIP or unknown info returns an empty string.
        if (info is BackpackInfo)
        {
            BackpackInfo iteminfo = (BackpackInfo)info;
            name = Config.GetQualityForSpriteName(iteminfo.quality);
        }
        else if (info is SailorInfo)
        {
            SailorInfo sailorinfo = (SailorInfo)info;
            name = Config.GetQualityForSpriteName(sailorinfo.quality);
        }
        else if (info is OfficerInfo)
        {
            OfficerInfo officerinfo = (OfficerInfo)info;
            name = Config.GetQualityForSpriteName(officerinfo.quality);
        }
        else if (info is WarshipInfo)
        {
            WarshipInfo warshipinfo = (WarshipInfo)info;
            name = Config.GetQualityForSpriteName(warshipinfo.lv);
        }
        else if (info is Currency)
        {
            name = Config.GetQualityForSpriteName(3);
        }

        return name;
    }

    /// <summary>
    /// 得到奖励具体到活动中的图片边框根据info 中的quality来判断品质
    /// </summary>
    /// <returns></returns>
    public string GetActivityBorder()
    {
        object info = GetRewardInfo();
        string name = string.Empty;

        // Non-ship kinds use the NoShip mapping by quality, while warships use the other mapping
        // by level; VIP or unknown info yields an empty string.
        if (info is BackpackInfo)
        {
            BackpackInfo iteminfo = (BackpackInfo)info;
            name = Config.GetActivityBorderSpriteNameNoShip(iteminfo.quality);
        }
        else if (info is SailorInfo)
        {
            SailorInfo sailorinfo = (SailorInfo)info;
            name = Config.GetActivityBorderSpriteNameNoShip(sailorinfo.quality);
        }
        else if (info is OfficerInfo)
        {
            OfficerInfo officerinfo = (OfficerInfo)info;
            name = Config.GetActivityBorderSpriteNameNoShip(officerinfo.quality);
        }
        else if (info is WarshipInfo)
        {
            WarshipInfo warshipinfo = (WarshipInfo)info;
            name = Config.GetActivityBorderSpriteName(warshipinfo.lv);
        }
        else if (info is Currency)
        {
            //这个问题关系到icon边框色。这里修改为小红龙显示二级绿边框。
            name = Config.GetActivityBorderSpriteName(2);
        }

        return name;
    }

    /// <summary>
    /// 是否可以领取
    /// </summary>
    /// <returns></returns>
    public bool IsNewClaim()
    {
        // Any value other than 1 returns false.
        if (gotReward == 1)
        {
            return true;
        }
        return false;
    }

    public void SetOfficer(Officer tData)
    {
        officer = tData;
    }

    public void SetSailor(SailorData tData)
    {
        Sailor = tData;
    }

    public Officer GetOfficer()
    {
        return officer;
    }

    public SailorData GetSailor()
    {
        return Sailor;
    }

    /// <summary>
    /// 获得军官或水手的品质图片名
    /// </summary>
    public string GetQualitySpriteName()
    {
        // Each branch calls GetRewardInfo again, so a match costs two lookups. Anything other than
        // an officer or sailor logs an error and returns null.
        if (GetRewardInfo() is OfficerInfo)
        {
            OfficerInfo officerinfo = (OfficerInfo)GetRewardInfo();
            return officerinfo.GetQualitySpriteName();
        }
        else if (GetRewardInfo() is SailorInfo)
        {
            SailorInfo sailorinfo = (SailorInfo)GetRewardInfo();
            return sailorinfo.GetQualitySpriteName();
        }
        else
        {
            Debug.LogError("This Rewardata is not Captain or Sailor");
            return null;
        }
    }

    /// <summary>
    /// 根据Info来返回边框
    /// </summary>
    /// <returns></returns>
    public string GetBorderSpriteName()
    {
        // For the kinds it handles, this gives the same sprite as GetQualityBorderSpriteName. VIP
        // or unknown info reaches the error branch and returns null instead of an empty string.
        if (GetRewardInfo() is OfficerInfo)
        {
            OfficerInfo officerinfo = (OfficerInfo)GetRewardInfo();
            return Config.GetQualityForSpriteName(officerinfo.quality);
        }
        else if (GetRewardInfo() is SailorInfo)
        {
            SailorInfo sailorinfo = (SailorInfo)GetRewardInfo();
            return Config.GetQualityForSpriteName(sailorinfo.quality);
        }
        else if (GetRewardInfo() is Currency)
        {
            return Config.GetQualityForSpriteName(3);
        }
        else if (GetRewardInfo() is WarshipInfo)
        {
            WarshipInfo warshipInfo = (WarshipInfo)GetRewardInfo();
            return Config.GetQualityForSpriteName(warshipInfo.lv);
        }
        else if (GetRewardInfo() is BackpackInfo)
        {
            BackpackInfo backpackInfo = (BackpackInfo)GetRewardInfo();
            return Config.GetQualityForSpriteName(backpackInfo.quality);
        }
        else
        {
            Debug.LogError("Can't find info");
            return null;
        }
    }

    public int GetQuality()
    {
        // Warships return their level; currencies, VIP, unknown info and null all return 2.
        object info = GetRewardInfo();
        if (info is BackpackInfo)
        {
            BackpackInfo iteminfo = (BackpackInfo)info;
            return iteminfo.quality;
        }
        else if (info is SailorInfo)
        {
            SailorInfo sailorinfo = (SailorInfo)info;
            return sailorinfo.quality;
        }
        else if (info is OfficerInfo)
        {
            OfficerInfo officerinfo = (OfficerInfo)info;
            return officerinfo.quality;
        }
        else if (info is WarshipInfo)
        {
            WarshipInfo shipinfo = (WarshipInfo)info;
            return shipinfo.lv;
        }
        else if (info is Currency)
        {
            //这个问题关系到icon边框色。这里修改为小红龙显示二级绿边框。
            return 2;
        }
        return 2;
    }

    /// <summary>
    /// 得到仓库中已经有的数量
    /// </summary>
    /// <returns></returns>
    public int GetHaveRewardCount()
    {
        // Stays 0 when there is no player, the handler is missing, or the reward is VIP or
        // unknown.
        int num = 0;
        object info =GetRewardInfo();
        if (info is BackpackInfo)
        {
            if (backpackController != null)
            {
                // Backpack items report the stored count for rewardId, or 0 when the player holds
                // none.
                BackpackData Thisdata = backpackController.GetData(rewardId);
                if (Thisdata != null)
                {
                    num = Thisdata.num;
                }
            }
        }
        else if (info is SailorInfo)
        {
            if (sailorController != null)
            {
                // Sailors and officers count once per owned instance whose infoId equals rewardId,
                // so three copies give 3.
                foreach (SailorData s in sailorController.GetAllSailorsList())
                {
                    if (s != null && s.infoId == rewardId)
                    {
                        num++;
                    }
                }
            }
        }
        else if (info is OfficerInfo)
        {
            if (officerController != null)
            {
                foreach (Officer o in officerController.GetOfficerList())
                {
                    if (o != null && o.infoId == rewardId)
                    {
                        num++;
                    }
                }
            }
        }
        else if (info is WarshipInfo)
        {
            if (warshipController != null)
            {
                // A warship counts as 0 or 1, depending on whether the player owns one with that
                // id.
                if (warshipController.GetWarship(rewardId) != null)
                {
                    num++;
                }
            }
        }
        else if (info is Currency)
        {
            if (currencyController != null)
            {
                // Uses the same low-byte conversion as GetRewardInfo and returns the player's
                // amount of that currency.
                num = currencyController.GetCurrencyAmount((Currency.CURRENCY_TYPE)((byte)rewardId));
            }
        }

        return num;
    }

    /// <summary>
    /// Each handler property returns null when no player exists. The as cast also gives null when
    /// the handler is not of the expected class. GetHaveRewardCount skips its branch on null.
    /// </summary>
    private BackpackController backpackController
    {
        get
        {
            if (GameManager.GetInstance().GetPlayer() != null)
            {
                return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Backpack) as BackpackController;
            }
            return null;
        }
    }

    private SailorController sailorController
    {
        get
        {
            if (GameManager.GetInstance().GetPlayer() != null)
            {
                return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Sailor) as SailorController;
            }

            return null;
        }
    }

    private OfficerHandler officerController
    {
        get
        {
            if (GameManager.GetInstance().GetPlayer() != null)
            {
                return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Officer) as OfficerHandler;
            }

            return null;
        }
    }

    private WarshipController warshipController
    {
        get
        {
            if (GameManager.GetInstance().GetPlayer() != null)
            {
                return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController;
            }

            return null;
        }
    }

    private CurrencyController currencyController
    {
        get
        {
            if (GameManager.GetInstance().GetPlayer() != null)
            {
                return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CURRENCY) as CurrencyController;
            }

            return null;
        }
    }
}
