/*
 * Shows a currency's sprite, name and the player's current amount. A temporary Currency is built
 * only to get the sprite and name for the type. Clicking the tip destroys its object.
 */
using UnityEngine;

/// <summary>
/// 货币不足: which currency and how much the player has
/// </summary>
public class CurrencyTip : MonoBehaviour
{
    public UISprite currencySprite;
    public UILabel labName;
    public UILabel labCount;

    public void SetCurrencyTip(Currency.CURRENCY_TYPE currencyType)
    {
        Currency currency = new Currency();
        currency.type = currencyType;
        currencySprite.spriteName = currency.spriteName;
        labName.text = currency.ChineseName;
        labCount.text = GameManager.GetInstance().GetPlayer().GetCurrentCurrencyNum((int)currencyType).ToString();
    }

    public void OnClick()
    {
        NGUITools.Destroy(gameObject);
    }
}
