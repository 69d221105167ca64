using UnityEngine;

/// <summary>
/// A tip telling what a currency is and how much the player has of it.
/// </summary>
public class TipGetTsObjInfoItem : MonoBehaviour
{
    public UISprite icon;
    public UILabel labName;
    public UILabel labNum;

    public void SetVaule(Currency currency)
    {
        if (currency == null) return;
        if (icon != null) icon.spriteName = currency.spriteName;
        if (labName != null) labName.text = currency.context;
        Player p = GameManager.GetInstance().GetPlayer();
        if (labNum != null) labNum.text = Currency.ToChineseK(p != null ? p.GetCurrentCurrencyNum((int)currency.type) : currency.restAmount);
    }

    public void Close()
    {
        Destroy(gameObject);
    }
}
