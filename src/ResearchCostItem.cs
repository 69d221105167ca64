/*
 * List row for one ResearchCostInfo. SetItemValue stores the info and calls Refresh, which shows
 * the currency sprite, the needed and held amounts formatted by ToChineseK, and an allow or
 * unallow marker based on isCurrencyEnough.
 */
using UnityEngine;

public class ResearchCostItem : MonoBehaviour,IItemValue
{
    public UISprite sprCurrentcyIcon;
    public UILabel labNeedValue;
    public UILabel labNowValue;

    public GameObject allowObj;
    public GameObject unAllowObj;

    private ResearchCostInfo researchCostInfo;

    public void SetItemValue(System.Object item)
    {
        researchCostInfo = (ResearchCostInfo)item;  
        Refresh();
    }

    public System.Object GetItemValue()
    {
        return researchCostInfo;
    }


    public void Refresh()
    {
        if (researchCostInfo != null)
        {
            // A temporary Currency is built only to map the byte type to its sprite name.
            Currency tempCurrency = new Currency();
            tempCurrency.type = (Currency.CURRENCY_TYPE)researchCostInfo.currencyType;

            sprCurrentcyIcon.spriteName = tempCurrency.spriteName;
            labNeedValue.text = GameManager.GetInstance().GetPlayer().ToChineseK(researchCostInfo.needCurrencyNum);
            labNowValue.text = GameManager.GetInstance().GetPlayer().ToChineseK(researchCostInfo.nowCurrencyNum);

            // Needing 500 with 500 held counts as enough and shows allowObj.
            if (researchCostInfo.isCurrencyEnough)
            {
                allowObj.SetActive(true);
                unAllowObj.SetActive(false);
            }
            else
            {
                unAllowObj.SetActive(true);
                allowObj.SetActive(false);
            }
        }
       
    }
}
