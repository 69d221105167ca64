/*
 * Shows one limited-purchase offer: discount text, countdown, reward grid, price and VIP text from
 * the recharge table, and the remaining count. Buy forwards the stored offer to
 * LimitActivityAction.
 */
using UnityEngine;

public class LimitBuyItem : MonoBehaviour
{
    public UILabel proLabel;
    public UILabel timeLabel;
    public UIGrid itemGtid;
    public UITexture bgTexture;
    public GameObject btnObj;
    public UILabel moneyLabel;
    public UILabel vipLabel;
    public UILabel leftLabel;

    private LimitBuyData data;
    private UIItemListPool itemListPool = new UIItemListPool();
    public void SetItem(LimitBuyData tData)
    {
        // The pool is initialized only on the first SetItem, with 3 reward slots.
        if(itemListPool.GetItemList().Count == 0)
        {
            itemListPool.Init(Config.LimitBuyRewardItem, 3, itemGtid.gameObject);
        }

        data = tData;

        // proVaule2 takes priority; proVaule is used only when proVaule2 is zero, and zero in both
        // hides the label.
        if(data.proVaule2 != 0)
        {
            proLabel.gameObject.SetActive(true);
            proLabel.text = "" + data.proVaule2 / 100 + "% off";
        }
        else if(data.proVaule == 0)
        {
            proLabel.gameObject.SetActive(false);
        }
        else
        {
            proLabel.gameObject.SetActive(true);
            proLabel.text = "" + data.proVaule * 100 + "% off";
        }
        timeLabel.text = TimeManager.TimeToString((int)data.time.currentTime);
        itemListPool.Refresh(data.rewardList, "SetItem", string.Empty);
        itemGtid.Reposition();
        // Six rewards fit per row: 7 rewards give 2 rows and a height of 88 + 250 = 338, which
        // puts the button at y 170 - 298 = -128.
        int line = Mathf.CeilToInt((float)(data.rewardList.Count) / 6f);
        bgTexture.height = 88 + line * 125;
        btnObj.transform.localPosition = new Vector3(0f, 170 - (bgTexture.height - 40), 0);
        ChongZhiInfo tChongZhiInfo = RechargePool.GetChongZhiInfo(data.rechargeType);
        // Without a matching recharge entry, both the price label and the VIP label are cleared.
        if(tChongZhiInfo != null)
        {
            moneyLabel.text = tChongZhiInfo.fuhao + tChongZhiInfo.money;
            vipLabel.text = Config.ConfigString[2722].Replace("{A}", tChongZhiInfo.vipexp.ToString());
        }
        else
        {
            moneyLabel.text = string.Empty;
            vipLabel.text = string.Empty;
        }
        
        leftLabel.text = data.leftCount.ToString();
    }

    public void Buy()
    {
        LimitActivityAction.GetInstance().BuyLimit(data);
    }

    /// <summary>
    /// Refreshes the countdown every frame; SetItem must have run first so that data is set.
    /// </summary>
    void Update()
    {
        timeLabel.text = TimeManager.TimeToString((int)data.time.currentTime);
    }
}
