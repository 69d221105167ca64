/*
 * Shows a list of currencies as grid entries along with the diamond cost that covers them, and
 * lets the player pay that cost. SetCurrencyTip must run first. It fills the grid, stores a
 * callback object and method name, and caches the diamond total in dimNum for PayDim to spend. On
 * a successful payment the callback message is sent and the current panel refreshes. The tip
 * destroys itself whether or not the payment succeeds.
 */
using System.Collections.Generic;
using UnityEngine;

public class CurrencyToDimTip : MonoBehaviour
{
    private CurrencyController currencyController
    {
        get
        {
            // Looked up through the player's handler table on every access rather than cached.
            return (CurrencyController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CURRENCY);
        }
    }

    public UIGrid grid;
    public UILabel dimLabel;

    private GameObject currencyOrItemPrb;
    private GameObject backObj;
    private string backFunctionName;

    private int dimNum;

    public void SetCurrencyTip(List<Currency> list,GameObject tBackObj, string tBackFunctionName)
    {
        currencyOrItemPrb = ResManager.LoadExist(Config.ComponentItemPath + Config.CurrencyOrItem) as GameObject;

        for (int i = 0; i < list.Count; i++)
        {
            GameObject obj = NGUITools.AddChild(grid.gameObject, currencyOrItemPrb);
            CurrencyOrItem item = obj.GetComponent<CurrencyOrItem>();
            item.SetItem(list[i]);
        }
        // Repositioning once after the loop lays out all the children just added.
        grid.Reposition();

        backObj = tBackObj;
        backFunctionName = tBackFunctionName;

        // The controller computes one diamond figure for the whole list, and PayDim charges
        // exactly this cached value.
        dimNum = currencyController.GetCoveredDiamondByMulti(list);
        dimLabel.text = dimNum.ToString();
    }

    public void OnClick()
    {
        NGUITools.Destroy(this.gameObject);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void PayDim()
    {
        if (currencyController.UseCurrency(Currency.CURRENCY_TYPE.DIAMOND, dimNum,null,null))
        {
            if (backObj != null)
            {
                backObj.SendMessage(backFunctionName);
            }
            PanelManager.GetInstance().RefrushCurrentPanel(); 
            NGUITools.Destroy(this.gameObject);
        }
        else
        {
            NGUITools.Destroy(this.gameObject);
        }
    }
}
