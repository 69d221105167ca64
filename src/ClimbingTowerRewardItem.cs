/*
 * Shows one ranking reward tier: a name and a row of item labels filled from the pool.
 */
using UnityEngine;

public class ClimbingTowerRewardItem : MonoBehaviour,IItemValue {

    public UILabel rewardName;
    private ClimbingRankAwardInfo info;
    public UIGrid table;
    private bool isInit;
    private UIItemListPool itemListPool = new UIItemListPool();

    public void SetItemValue(object item)
    {
        // Activated first because Unity cannot start a coroutine on an inactive object; the pool
        // is set up only on the first call.
        NGUITools.SetActive(gameObject, true);
        if (isInit == false)
        {
			itemListPool.Init(Config.CurrencyOrItemLabel, 1, table.gameObject);
            isInit = true;
        }
        info = (ClimbingRankAwardInfo)item;
        rewardName.text = info.laoWang;
        StartCoroutine(itemListPool.RefreshAsyn(info.awardItemList, "SetItem", string.Empty));
    }

    public object GetItemValue()
    {
        // Returns null rather than the stored award info.
        return null;
    }

}
