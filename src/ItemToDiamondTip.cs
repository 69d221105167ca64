/*
 * Offers to replace an item with a set diamond cost. SetTip shows the item icon and price and
 * stores the callback. PayDim spends the diamonds; on success it sends the callback message and
 * refreshes the panel. In every case it then destroys the tip.
 */
using UnityEngine;

public class ItemToDiamondTip : MonoBehaviour
{
    private CurrencyController currencyController
    {
        get
        {
            return (CurrencyController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CURRENCY);
        }
    }

    public UIIcon icon;
    public UILabel dimLabel;

    private GameObject backObj;
    private string backFunctionName;

    private int dimNum;

    public void SetTip(int itemId,int needDiamonNum, GameObject tBackObj, string tBackFunctionName)
    {
        icon.SetIcon(ItemPool.GetBackPackInfo(itemId));

        backObj = tBackObj;
        backFunctionName = tBackFunctionName;

        // The cost is taken as given, with no conversion, and is the exact amount PayDim charges.
        dimNum = needDiamonNum;
        dimLabel.text = needDiamonNum.ToString();
    }

    public void OnClick()
    {
        NGUITools.Destroy(this.gameObject);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void PayDim()
    {
        if (currencyController.UseCurrency(Currency.CURRENCY_TYPE.DIAMOND, dimNum, null, null))
        {
            if (backObj != null)
            {
                // SendMessage calls the named method on every component of backObj that defines
                // it.
                backObj.SendMessage(backFunctionName);
            }
            PanelManager.GetInstance().RefrushCurrentPanel(); 
        }
        NGUITools.Destroy(this.gameObject);
    }
}
