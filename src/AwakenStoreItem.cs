/*
 * One row of the awaken exchange shop: the item gained and the item spent, each shown as name and
 * count, plus the exchanges remaining.
 */
using UnityEngine;

/// <summary>
/// 觉醒挑战兑换商店的一件商品 (Config.AwakenChallengeExchangeItem)：得到的道具、消耗与剩余次数
/// </summary>
public class AwakenStoreItem : MonoBehaviour
{
    public UILabel labName;
    public UILabel labNeed;
    public UILabel labTimes;

    public void SetItemValue(AwakenExchangeShopItemWarp item)
    {
        // Ids are cast to ushort for the item table lookup; an id that is not found is shown as
        // its number.
        BackpackInfo info = ItemPool.GetBackPackInfo((ushort)item.itemId);
        BackpackInfo need = ItemPool.GetBackPackInfo((ushort)item.needItemId);
        labName.text = (info != null ? info.name : item.itemId.ToString()) + " x" + item.itemNum;
        labNeed.text = (need != null ? need.name : item.needItemId.ToString()) + " x" + item.needItemNum;
        labTimes.text = item.remainTimes.ToString();
    }
}
