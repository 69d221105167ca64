/*
 * Shows the friend-point shop. Show asks the server for the goods list through ApplyFriendShop.
 * Refresh puts the current point balance and FriendController.friendGoodsList into a pool of six
 * FriendGoodsItem cells, calling SetItem on each.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 好友商店面板
/// </summary>
public class FriendShopPanel : BasePanel {

    /// <summary>
    /// 好友购物点数
    /// </summary>
    public UILabel label_point;

    public UIGrid MallGrid;
    /// <summary>
    /// 箭头物体
    /// </summary>
    public GameObject arrowObj;

    private FriendController friendController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Friend) as FriendController; }
    }

    private Player player
    {
        get { return GameManager.GetInstance().GetPlayer(); }
    }
    private UIItemListPool itemListPool = new UIItemListPool();

    public override IEnumerator Init()
    {
        // Init yields at once after building the six-cell pool; base.Init is not run.
        itemListPool.Init(Config.FriendGoodsItem, 6, this.MallGrid.gameObject);
        yield break;

    }

    public override IEnumerator Show()
    {
        PlayerTitle.GetInstance().ShowPlayerTitle(false);
        FriendAction.GetInstance().ApplyFriendShop();
        return base.Show();
    }

    public override void Refresh()
    {
        base.Refresh();
        label_point.text = player.FriendPiont.ToString();
        itemListPool.Refresh(friendController.friendGoodsList, "SetItem");
        // The arrow shows when there are more goods than the six pooled cells; for example, 7
        // goods turns it on and 6 turns it off.
        if(friendController.friendGoodsList.Count>6)
        {
            arrowObj.SetActive(true);
        }
        else
        {
            arrowObj.SetActive(false);
        }
        MallGrid.Reposition();
    }

}
