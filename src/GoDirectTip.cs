/*
 * Shows a message with a go action whose target depends on the stored object. A BuildView starts
 * the building controller's jump coroutine, and a string names a panel to open. The shop panel
 * name paired with an int in Special opens the shop on that item's page. GoTo always destroys the
 * tip afterwards, while OnClick and Close only destroy it.
 */
using System;
using UnityEngine;

public class GoDirectTip : MonoBehaviour
{
    private ConstructionController buildingController
    {
        get
        {
            return (ConstructionController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BUILDING);
        }
    }

    public UILabel label;
    /// <summary>
    /// Either a BuildView or a panel-name string. Any other type makes GoTo just close the tip.
    /// </summary>
    public object obj;
    public object Special;

    public void SetValue(string cons, object tobj,object ob2 = null)
    {
        label.text = cons;

        obj = tobj;
        Special = ob2;
    }

    public void GoTo()
    {
        if (obj is BuildView)
        {
            // Started on GameManager so the coroutine keeps running after this tip is destroyed at
            // the end of GoTo.
            GameManager.GetInstance().StartCoroutine(buildingController.GoToDirect((BuildView)obj));
        }
        else if (obj is string)
        {
            if (Special == null)
            {

                PanelManager.GetInstance().ShowPanel((String)obj, false, false);

            }
            else
            {
                // If Special is not null and is not an int, or if it is paired with another panel
                // name, nothing opens.
                if (((String)obj).Equals(Config.ShopPanel) && Special is int)
                {
                    ShopController shopControl = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Shop) as ShopController;
                    int page = shopControl.GetItemPage((int)Special);
                    ShopAction.GetInstance().ApplyShopList(1);
                    ShopAction.GetInstance().GetPlayerGoods();
                    // Shop lists are requested first, then the coroutine shows the page that holds
                    // the item with this id.
                    GameManager.GetInstance().StartCoroutine(shopControl.ShowGoodsOnPage(page));
                }
            }
        }
        NGUITools.Destroy(gameObject);
    }

    public void OnClick()
    {
        NGUITools.Destroy(this.gameObject);
    }

    public void Close()
    {
        NGUITools.Destroy(this.gameObject);
    }
}
