/*
 * Fills a name label and a count label from a Currency (ChineseName, restAmount) or, when the
 * object is not one, from a BackpackData (info name, num); the count is shown as, for example,
 * "x5".
 */
using UnityEngine;

/// <summary>
/// 解雇船长所得的一项: 货币或道具的名字和数量
/// </summary>
public class FireCaptainResultGoodsItem : MonoBehaviour
{
    public UILabel labName;
    public UILabel labCount;

    /// <summary>Currency or BackpackData</summary>
    public void SetItem(object obj)
    {
        Currency currency = obj as Currency;
        BackpackData data = obj as BackpackData;
        labName.text = currency != null ? currency.ChineseName : data.GetInfo().name;
        labCount.text = "x" + (currency != null ? currency.restAmount : data.num);
    }
}
