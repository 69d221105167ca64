/*
 * Lets the player trade items for carrier blueprints. OnNext cycles through the conversion rows.
 * The slider picks a fraction of the largest count the player's stock allows, and Refresh shows
 * that count, the maximum and the number of items it uses. OnExchange sends the chosen count, or
 * shows a tip when the count is zero.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 航母图纸兑换：用道具兑换航母图纸，滑条选择数量
/// </summary>
public class AircraftCarrierExchange : MonoBehaviour
{
    public UISlider silderNum;
    public UILabel labName;
    public UILabel labCount;
    public UILabel labNeed;
    private int selectIndex;

    private BackpackController backpackController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Backpack) as BackpackController; }
    }

    public void Init()
    {
        selectIndex = 0;
        gameObject.SetActive(false);
    }

    public void Show()
    {
        gameObject.SetActive(true);
        silderNum.value = 0;
        Refresh();
    }

    private CvPageConvertInfo SelectInfo
    {
        get
        {
            List<CvPageConvertInfo> list = BattleShipFactoryPool.GetCvPageConvertInfoList();
            if (list.Count == 0)
            {
                return null;
            }
            // Wraps the index into range, so with 2 rows an index of 2 becomes 0.
            selectIndex = (selectIndex % list.Count + list.Count) % list.Count;
            return list[selectIndex];
        }
    }

    /// <summary>
    /// 拥有的道具最多可兑换的数量
    /// </summary>
    private int MaxCount
    {
        get
        {
            CvPageConvertInfo info = SelectInfo;
            // A need of zero or less returns 0 here, which keeps the division below from dividing
            // by zero.
            if (info == null || info.convertNeedItemNum <= 0)
            {
                return 0;
            }
            BackpackData data = backpackController.GetData(info.convertNeedItemId);
            // Integer division rounds down, so 25 items at 10 each allow 2; a missing backpack
            // entry allows 0.
            return data != null ? data.num / info.convertNeedItemNum : 0;
        }
    }

    /// <summary>
    /// The slider value from 0 to 1 is scaled by MaxCount and rounded, so 0.5 of 3 gives 1.5 and
    /// Mathf.RoundToInt turns that into 2.
    /// </summary>
    private int Count { get { return Mathf.RoundToInt(silderNum.value * MaxCount); } }

    public void Refresh()
    {
        CvPageConvertInfo info = SelectInfo;
        if (info == null)
        {
            return;
        }
        BackpackInfo item = ItemPool.GetBackPackInfo(info.convertNeedItemId);
        labName.text = item != null ? item.name : info.convertNeedItemId.ToString();
        labCount.text = Count + "/" + MaxCount;
        labNeed.text = (Count * info.convertNeedItemNum).ToString();
    }

    public void OnSliderChange()
    {
        Refresh();
    }

    public void OnNext()
    {
        selectIndex++;
        // The slider is reset when the row changes, because the old fraction would otherwise apply
        // to a different maximum.
        silderNum.value = 0;
        Refresh();
    }

    /// <summary>
    /// 兑换：数量为 0（道具不足）时提示
    /// </summary>
    public void OnExchange()
    {
        CvPageConvertInfo info = SelectInfo;
        // This also catches a slider left at 0 and a stock too small for even one exchange.
        if (info == null || Count <= 0)
        {
            TipManager.GetInstance().ShowOperationResultTip(Config.ConfigString[12044]);
            return;
        }
        // The row id is narrowed to short for the request.
        ShipFactoryAction.GetInstance().AircraftCarrierExchange((short)info.id, Count);
    }
}
