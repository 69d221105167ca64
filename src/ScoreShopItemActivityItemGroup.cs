/*
 * Lists the voucher shop goods in a pooled grid, writes the ways of earning vouchers into
 * wayLabel, and resizes the clipped panel so the list starts below that text. The player's Score
 * is shown as the voucher balance.
 */
using UnityEngine;

public class ScoreShopItemActivityItemGroup : AbsActivityItemGroup
{
    public UILabel wayLabel;

    public UILabel voucherLabel;

    public GameObject obj;

    public UIPanel panel;

    public UISprite panelSprite;

    private UIItemListPool goodsItemListPool = new UIItemListPool();

    public override void Init()
    {
        // Prebuilds 6 ScoreShopGoodsItem instances under grid; Refresh calls SetItem on one item
        // per goods entry.
        goodsItemListPool.Init(Config.ScoreShopGoodsItem, 6, grid.gameObject);
    }

    public override void Refresh()
    {
        ScoreShop scoreShop = limitActivityController.scoreShop;
        goodsItemListPool.Refresh(scoreShop.goodsList, "SetItem", string.Empty);
        grid.Reposition();
        wayLabel.text = string.Empty;
        int num = 0;
        int num2 = 1;
        // num goes back to 0 after every entry, so each way lands on its own line, and num2 ends
        // as the line count, which is at least 1 even for an empty list.
        for (int i = 0; i < scoreShop.voucherGetWayList.Count; i++)
        {
            wayLabel.text += scoreShop.voucherGetWayList[i].ToString();
            num++;
            if (num >= 1)
            {
                num = 0;
                if (i < scoreShop.voucherGetWayList.Count - 1)
                {
                    wayLabel.text += "\n";
                    num2++;
                }
            }
            else if (i < scoreShop.voucherGetWayList.Count - 1)
            {
                wayLabel.text += ",";
            }
        }
        // Each line takes 24 units. With three ways, num2 is 3 and num3 is -72: obj moves to y
        // -72, the clip region is centred at y 36 with height 304, and panelSprite sits at y -21
        // with height 304.
        int num3 = -num2 * 24;
        obj.transform.localPosition = new Vector3(0f, (float)num3, 0f);
        panel.baseClipRegion = new Vector4(0f, (float)(-num3 / 2), 690f, (float)(376 + num3));
        panelSprite.transform.localPosition = new Vector3(62f, (float)(-57 - num3 / 2), 0f);
        panelSprite.width = 690;
        panelSprite.height = 376 + num3;
        voucherLabel.text = GameManager.GetInstance().GetPlayer().Score.ToString();
    }

    public override ActivityType GetActivityType()
    {
        return ActivityType.SCORE_SHOP;
    }

    private LimitActivityController limitActivityController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.LIMIT_ACTIVITY) as LimitActivityController;
        }
    }
}
