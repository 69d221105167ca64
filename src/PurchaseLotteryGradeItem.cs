/*
 * Grade button: shows the tier's money, highlights itself when the shared curGradeMoney matches,
 * and shows a red dot while draws remain. Select writes the tier's money to that shared value and
 * redraws the current panel.
 */
using UnityEngine;

public class PurchaseLotteryGradeItem : MonoBehaviour
{
    private PurchaseLotteryGrade purchaseLotteryGrade;

    public UILabel moneyLabel;
    public UILabel moneyLabel2;

    public GameObject selectObj;

    public GameObject redPointObj;
    public void SetItem(PurchaseLotteryGrade tPurchaseLotteryGrade)
    {
        purchaseLotteryGrade = tPurchaseLotteryGrade;


        moneyLabel.text = purchaseLotteryGrade.money.ToString() + Config.ConfigString[628];
        moneyLabel2.text = purchaseLotteryGrade.money.ToString() + Config.ConfigString[628];

        // Grades are matched by money, so two grades with equal money would both appear selected.
        if(limitActivityController.purchaseLotteryManager.curGradeMoney == purchaseLotteryGrade.money)
        {
            selectObj.SetActive(true);
        }
        else
        {
            selectObj.SetActive(false);
        }

        if(tPurchaseLotteryGrade.lastCount > 0 )
        {
            redPointObj.SetActive(true);
        }
        else
        {
            redPointObj.SetActive(false);
        }
    }


    public void Select()
    {
        limitActivityController.purchaseLotteryManager.curGradeMoney = purchaseLotteryGrade.money;
        // The panel redraw is what moves the highlight; this item does not change its own
        // selectObj here.
        PanelManager.GetInstance().RefrushCurrentPanel();
    }


    public PurchaseLotteryGrade GetPurchaseLotteryGrade()
    {
        return purchaseLotteryGrade;
    }






    LimitActivityController limitActivityController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.LIMIT_ACTIVITY) as LimitActivityController;
        }
    }
}
