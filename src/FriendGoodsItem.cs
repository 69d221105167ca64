/*
 * Shows one friend-shop offer: SetItem stores the goods, fills its count, price, name and currency
 * sprite, and calls SetIcon to choose the icon size, nationality badge, quality frame and
 * background from the reward's info type. It reads the shared FriendController to play a purchase
 * animation once, on the item that matches the last successful buy. Buy sends only the goods id to
 * the server, and ShowDetil opens a detail tip for the reward.
 */
using UnityEngine;
/// <summary>
/// 好友商店物品
/// </summary>
public class FriendGoodsItem : MonoBehaviour {

    /// <summary>
    /// Set only by SetItem; SetIcon, ShowDetil and Buy all read it, so SetItem must run before any
    /// of them.
    /// </summary>
    FriendGoods goods;
    public UINum count;
    public UIIcon icon;
    public UILabel Label_Count;
    public UILabel cost;
    public UILabel Label_Name;
    public UILabel Label_Num;
    public UIIcon icon_ani;
    public UISprite Bg;
    public UISprite CurrencySprite;
    public GameObject Mall;
    public GameObject Shop;
    public GameObject Btn_Buy;
    public UIIcon nationalityIcon;
    public UISprite qualitySprite;
    private FriendController friendController
    {
        // Looked up on every access rather than cached, so it always reflects the player's current
        // Friend handler.
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Friend) as FriendController; }
    }
    public void SetItem(FriendGoods item)
    {
        this.goods = item;
        RewardData rewardData = goods.rewardData;
        // The quantity is prefixed with "X", so a count of 5 shows as "X5".
        Label_Num.text = "X" + goods.count.ToString();
        // Shop-style items always show the Mall layout and hide the Shop layout.
        Mall.SetActive(true);
        Shop.SetActive(false);
        cost.text = Currency.ToChineseK(goods.price);
        Label_Name.text = rewardData.rewardName;
        SetIcon();
        CurrencySprite.spriteName = Currency.GetspriteName(goods.currencyTypeId);
        if (Btn_Buy)
        {
            Btn_Buy.SetActive(true);
        }
        // Plays the bought animation only for the entry whose id matches the last purchase and
        // only while BuySucces is set. It then clears BuySucces, so later refreshes of the list do
        // not replay it. The flag is cleared only when an Animation component is present.
        if (friendController.buyFriendGoods !=null && friendController.BuySucces && friendController.buyFriendGoods.id == goods.id)
        {
            if (GetComponent<Animation>()) {
                GetComponent<Animation>().Play();
                friendController.BuySucces = false;
            }
        }
    }
    public void SetIcon()
    {
        RewardData rewardData = goods.rewardData;
        // The branch is chosen by the numeric reward type. Type 5 is read as an OfficerInfo and
        // gets a nationality badge, a quality sprite and a 120x120 icon. Type 4 is read as a
        // WarshipInfo and gets a badge and a 120x120 icon but no quality sprite. Every other type
        // gets an 80x80 icon and no badge.
        if (rewardData.rewardType == 5)
        {
            OfficerInfo officerInfo = rewardData.GetRewardInfo() as OfficerInfo;
            if (nationalityIcon)
            {
                nationalityIcon.gameObject.SetActive(true);
                nationalityIcon.SetIcon(Config.CountryIconPath + OfficerPool.GetCountrySpriteName(officerInfo.nationality), -1, -1, -1, -1, -1);
            }
            icon.SetIcon(officerInfo, 120, 120);
            icon_ani.SetIcon(officerInfo, 120, 120);
            qualitySprite.gameObject.SetActive(true);
            qualitySprite.spriteName = officerInfo.GetQualitySpriteName();
        }
        else if (rewardData.rewardType == 4)
        {
            WarshipInfo warshipInfo = rewardData.GetRewardInfo() as WarshipInfo;
            if (nationalityIcon)
            {
                nationalityIcon.gameObject.SetActive(true);
                // The warship nationality is cast to int, so it can go through the same country
                // sprite lookup as officers.
                nationalityIcon.SetIcon(Config.CountryIconPath + OfficerPool.GetCountrySpriteName((int)warshipInfo.nationality), -1, -1, -1, -1, -1);
            }
            icon.SetIcon(warshipInfo, 120, 120);
            icon_ani.SetIcon(warshipInfo, 120, 120);
            qualitySprite.gameObject.SetActive(false);
        }
        else
        {
            if (nationalityIcon)
            {
                nationalityIcon.gameObject.SetActive(false);
            }
            icon.SetIcon(rewardData.GetRewardInfo(), 80, 80);
            icon_ani.SetIcon(rewardData.GetRewardInfo(), 80, 80);
            qualitySprite.gameObject.SetActive(false);
        }
        // The background frame depends on the runtime class of the reward info, not on rewardType.
        // Currency always uses quality 0, and warships use their lv as the quality index. Any
        // other class leaves the previous sprite name in place.
        if (Bg)
        {
            if (rewardData.GetRewardInfo() is Currency)
            {
                Bg.spriteName = Config.GetQualityForSpriteName(0);
            }
            else if (rewardData.GetRewardInfo() is BackpackInfo)
            {
                BackpackInfo item = (BackpackInfo)rewardData.GetRewardInfo();
                Bg.spriteName = Config.GetQualityForSpriteName(item.quality);
            }
            else if (rewardData.GetRewardInfo() is WarshipInfo)
            {
                WarshipInfo info = (WarshipInfo)rewardData.GetRewardInfo();
                Bg.spriteName = Config.GetQualityForSpriteName(info.lv);
            }
            else if (rewardData.GetRewardInfo() is SailorInfo)
            {
                SailorInfo info = (SailorInfo)rewardData.GetRewardInfo();
                Bg.spriteName = Config.GetQualityForSpriteName(info.quality);
            }
            else if (rewardData.GetRewardInfo() is OfficerInfo)
            {
                OfficerInfo info = (OfficerInfo)rewardData.GetRewardInfo();
                Bg.spriteName = Config.GetQualityForSpriteName(info.quality);
            }
        }
    }
    public object GetItemValue()
    {
        return this.goods;
    }

   

    public void ShowDetil()
    {
        TipManager.GetInstance().ShowAllGoodsDetailTip(goods.rewardData.GetRewardInfo());
    }

    public void Buy()
    {
        FriendAction.GetInstance().BuyFriendShop(goods.id);
    }
}
