/*
 * Lists all limited-purchase offers. Show requests the data, and Refresh builds one item per entry
 * in the controller's limitBuyDataList, calling SetItem on each.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LimitBuyPanel : BasePanel
{
    public UITable table;
    public GameObject tweenSprite;

    private UIItemListPool itemListPool = new UIItemListPool();
    
    public override IEnumerator Init()
    {
        itemListPool.Init(Config.LimitBuyItem, 1, table.gameObject);
        yield break;
    }

    public override IEnumerator Show()
    {
        LimitActivityAction.GetInstance().ApplyLimitBuyData();
        yield break;
    }

    public override void Refresh()
    {
        itemListPool.Refresh(limitActivityController.limitBuyDataList, "SetItem", string.Empty);
        // The tween sprite is hidden when the table has one child or none, and shown otherwise.
        if (table.gameObject.transform.childCount <= 1)
        {
            tweenSprite.SetActive(false);
        }
        else
        {
            tweenSprite.SetActive(true);
        }

        table.Reposition();

        base.Refresh();
    }


    LimitActivityController limitActivityController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.LIMIT_ACTIVITY) as LimitActivityController;
        }
    }


}
