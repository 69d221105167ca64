/*
 * Shows one requirement for a Currency, BackpackData or RewardData. Currencies get a sprite, and
 * items and rewards get an icon. The required amount is then compared with what the player owns,
 * and the count turns red on a shortfall. The passed object is kept so GetItem can hand it back to
 * whoever built the list.
 */
using UnityEngine;

/// <summary>
/// 一项货币或道具的需求: icon and amount, red when the player has too little
/// </summary>
public class CurrencyOrItem : MonoBehaviour
{
    public UISprite currencySprite;
    public UIIcon icon;
    public UILabel labName;
    public UILabel labCount;

    private object item;

    /// <summary>Currency, BackpackData or RewardData</summary>
    public void SetItem(object obj)
    {
        // Stored before the type checks, so GetItem returns any object. An object of another type
        // leaves both visuals unchanged and shows a count for zero.
        item = obj;
        Player player = GameManager.GetInstance().GetPlayer();
        string name = string.Empty;
        int need = 0;
        int have = 0;
        if (obj is Currency)
        {
            Currency currency = (Currency)obj;
            currencySprite.gameObject.SetActive(true);
            icon.gameObject.SetActive(false);
            currencySprite.spriteName = currency.spriteName;
            name = currency.ChineseName;
            need = currency.restAmount;
            // The owned amount is read from the Player by the type's numeric value.
            have = player.GetCurrentCurrencyNum((int)currency.type);
        }
        else if (obj is BackpackData)
        {
            BackpackData data = (BackpackData)obj;
            BackpackInfo info = data.GetInfo();
            currencySprite.gameObject.SetActive(false);
            icon.gameObject.SetActive(true);
            icon.SetIcon<BackpackInfo>(info);
            name = info == null ? string.Empty : info.name;
            need = data.num;
            BackpackController backpack = player.GetHandler(HandlerType.Backpack) as BackpackController;
            // The required count comes from the passed data. The owned count comes from the
            // player's own backpack entry with the same id, and a missing entry counts as zero.
            BackpackData own = backpack.GetData(data.id);
            have = own == null ? 0 : own.num;
        }
        else if (obj is RewardData)
        {
            RewardData data = (RewardData)obj;
            currencySprite.gameObject.SetActive(false);
            icon.gameObject.SetActive(true);
            icon.SetIcon<object>(data.GetRewardInfo());
            name = data.GetRewardName();
            need = data.rewardCount;
            // Rewards are received, not spent, so owned is set equal to required and the count is
            // never red.
            have = need;
        }
        // The name label is optional in a layout.
        if (labName != null)
            labName.text = name;
        // The NGUI colour prefix "[ff0000]" marks a shortfall, and the amount is formatted by
        // Currency.ToChineseK.
        labCount.text = (have < need ? "[ff0000]" : string.Empty) + Currency.ToChineseK(need);
    }

    public object GetItem()
    {
        return item;
    }
}
