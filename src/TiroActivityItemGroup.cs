/*
 * Shows the newcomer diamond offer from the controller's tiroData and switches between three
 * states: a recharge button, a claim button, or the isGetObj marker. GetDim sends the claim
 * request and ToChongZhi opens the recharge panel; neither refreshes the view itself, so Refresh
 * has to be called again to show the result.
 */
using UnityEngine;

public class TiroActivityItemGroup : AbsActivityItemGroup
{
    public UILabel tiroLimitTimeLabel;

    public UILabel limitCountLabel;

    public UILabel dimLabel;

    public UILabel totilDimLabel;

    public UILabel countInfoLabel;

    public GameObject getBtn;

    public GameObject chongzhiBtn;

    public GameObject isGetObj;

    private LimitActivityController limitActivityController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.LIMIT_ACTIVITY) as LimitActivityController;
        }
    }

    public override void Init()
    {
    }

    public override void Refresh()
    {
        // When tiroData is null nothing is touched, so the labels and buttons keep whatever the
        // last refresh set.
        TiroData tiroData = limitActivityController.tiroData;
        if (tiroData != null)
        {
            tiroLimitTimeLabel.text = tiroData.tiroLimitTime.ToString();
            limitCountLabel.text = tiroData.limitCount.ToString();
            dimLabel.text = tiroData.dim.ToString();
            totilDimLabel.text = tiroData.totilDim.ToString();
            // isOpen 1 with isCanGet 0 shows only isGetObj; isOpen 1 with any other isCanGet shows
            // only getBtn; any other isOpen shows only chongzhiBtn, so exactly one of the three is
            // active afterwards.
            if (tiroData.isOpen == 1)
            {
                if (tiroData.isCanGet == 0)
                {
                    isGetObj.SetActive(true);
                    chongzhiBtn.SetActive(false);
                    getBtn.SetActive(false);
                }
                else
                {
                    isGetObj.SetActive(false);
                    chongzhiBtn.SetActive(false);
                    getBtn.SetActive(true);
                }
            }
            else
            {
                isGetObj.SetActive(false);
                chongzhiBtn.SetActive(true);
                getBtn.SetActive(false);
            }
            // countInfoLabel is optional; limitCount fills config string 6666 when isOpen is 1 and
            // 6665 otherwise.
            if (countInfoLabel)
            {
                // Any exception from the string lookup or the wildcard replacement is swallowed,
                // leaving the label's previous text in place.
                try
                {
                    if (tiroData.isOpen == 1)
                    {
                        countInfoLabel.text = TipInfo.ReplaceWildcard(Config.ConfigString[6666], tiroData.limitCount.ToString());
                    }
                    else
                    {
                        countInfoLabel.text = TipInfo.ReplaceWildcard(Config.ConfigString[6665], tiroData.limitCount.ToString());
                    }
                }
                catch
                {
                }
            }
        }
    }

    public override ActivityType GetActivityType()
    {
        return ActivityType.TIRO;
    }

    public void GetDim()
    {
        LimitActivityAction.GetInstance().GetTiroDim();
    }

    public void ToChongZhi()
    {
        PanelManager.GetInstance().ShowPanel(Config.ChongZhiPanel, false, false);
    }
}
