/*
 * Shows the awaken tab for the ship selected in the ship house and starts an awaken. Refresh reads
 * the next level's data from the ship's info. A missing next level means the ship is at max, so
 * the max marker replaces the awaken button. OnAwaken checks each required item and lets the
 * currency controller offer diamonds for any shortfall, then spends gold and sends the request.
 * The diamond path comes back through OnAwakenByDiamond.
 */
using UnityEngine;

/// <summary>
/// 改装界面的觉醒页：当前觉醒等级、下一级的加成与消耗，觉醒
/// </summary>
public class WarShipAwakenPanel : MonoBehaviour
{
    public UILabel labLevel;
    public UILabel labAddAttack;
    public UILabel labAddHp;
    public UILabel labNeedGold;
    public UILabel labNeedItem;
    public GameObject maxObj;
    public GameObject btnAwaken;

    private AbsWarship curShip
    {
        get { return (GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse) as ShipHouseController).curSelectShip; }
    }

    private BackpackController backpackController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Backpack) as BackpackController; }
    }

    public void Refresh()
    {
        AbsWarship ship = curShip;
        if (ship == null)
        {
            return;
        }
        labLevel.text = string.Format(Config.ConfigString[11007], ship.awakenLevel);
        WarShipAwakenInfo next = ship.warshipInfo.GetAwakenInfoByLevel(ship.awakenLevel + 1);
        maxObj.SetActive(next == null);
        btnAwaken.SetActive(next != null);
        if (next == null)
        {
            // All four labels are cleared so values from the previously shown ship do not stay on
            // screen.
            labAddAttack.text = labAddHp.text = labNeedGold.text = labNeedItem.text = string.Empty;
            return;
        }
        labAddAttack.text = "+" + next.awakenAddAttack;
        labAddHp.text = "+" + next.awakenAddHp;
        labNeedGold.text = next.awakenNeedGold.ToString();
        string items = string.Empty;
        for (int i = 0; i < next.awakenNeedItemIdList.Count; i++)
        {
            BackpackInfo info = ItemPool.GetBackPackInfo(next.awakenNeedItemIdList[i]);
            BackpackData data = backpackController.GetData(next.awakenNeedItemIdList[i]);
            // One line per item gives name, owned count and needed count; an item needing 5 with 3
            // in the backpack shows "name 3/5". The raw id is shown when the item has no info, and
            // a missing backpack entry counts as 0.
            items += (info != null ? info.name : next.awakenNeedItemIdList[i].ToString()) + " " + (data != null ? data.num : 0) + "/" + next.awakenNeedItemNumList[i] + "\n";
        }
        labNeedItem.text = items;
    }

    /// <summary>
    /// 觉醒：道具不足时提示用钻石补足，金币不足时提示
    /// </summary>
    public void OnAwaken()
    {
        AbsWarship ship = curShip;
        WarShipAwakenInfo next = ship != null ? ship.warshipInfo.GetAwakenInfoByLevel(ship.awakenLevel + 1) : null;
        if (next == null)
        {
            return;
        }
        CurrencyController currencyController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CURRENCY) as CurrencyController;
        for (int i = 0; i < next.awakenNeedItemIdList.Count; i++)
        {
            // A false return stops the awaken. The method name OnAwakenByDiamond and this
            // gameObject are passed so the diamond top-up can continue there. Items are checked
            // before gold, so a short item stops the flow before gold is checked.
            if (!currencyController.UseItemCoveredDiamond(next.awakenNeedItemNumList[i], next.awakenNeedItemIdList[i], gameObject, "OnAwakenByDiamond"))
            {
                return;
            }
        }
        if (currencyController.UseCurrency(Currency.CURRENCY_TYPE.GOLD, next.awakenNeedGold))
        {
            ShipHouseAction.GetInstance().ApplyWarshipAwaken(ship.id);
        }
    }

    /// <summary>
    /// 道具不足时用钻石补足后觉醒
    /// </summary>
    public void OnAwakenByDiamond()
    {
        if (curShip != null)
        {
            // Sends the awaken request with the extra argument 1, unlike the plain call in
            // OnAwaken, and makes no gold check.
            ShipHouseAction.GetInstance().ApplyWarshipAwaken(curShip.id, 1);
        }
    }
}
