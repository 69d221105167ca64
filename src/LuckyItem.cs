/*
 * One item-prize entry in the lucky-treasure list: the list pool hands it a LuckyTreasureInfo
 * through SetItemValue, and it shows the prize icon, name and taken/maximum shares, and selects
 * itself on click.
 */
using UnityEngine;

/// <summary>
/// 夺宝列表中奖品为道具的一格: the item, the shares taken of the stage and the join button
/// </summary>
public class LuckyItem : AbsLuckyTreasureActivityItem, IItemValue
{
    public UIIcon Icon;
    public UILabel ItemName;
    public UILabel CurrentCount;

    public void SetItemValue(object item)
    {
        InitData(item);
    }

    public object GetItemValue()
    {
        return TreasureData;
    }

    protected override void InitData(object obj)
    {
        // The cast throws if the pool passes anything else; SetDataInfo runs before the reward
        // fields are read.
        TreasureData = (LuckyTreasureInfo)obj;
        TreasureData.SetDataInfo();
        MaxCount = GetCMaxCount();
        UpdataToggle();
        Icon.SetIcon<object>(TreasureData.rewarData.GetRewardInfo());
        ItemName.text = TreasureData.rewarData.GetRewardName();
        CurrentCount.text = TreasureData.Currentcount + "/" + MaxCount;
        // The join button is shown only while ItemState() returns 0.
        NGUITools.SetActive(PlayBtn.gameObject, TreasureData.ItemState() == 0);
    }

    public override void OnPlayClick()
    {
        // The selection is recorded on the controller, where LuckyTreasurePanel.Refresh and the
        // number view's paging read it.
        luckTreasureController.CurrentLuckyTreasureInfo = TreasureData;
        // GetCurrentPanel is cast directly, so this must run while LuckyTreasurePanel is the
        // current panel.
        LuckyTreasurePanel panel = (LuckyTreasurePanel)PanelManager.GetInstance().GetCurrentPanel();
        panel.CloseOtherToggle(GetComponent<UIToggle>());
        ShowProgress(TreasureData);
    }

    public override void OnEventTrigger()
    {
        OnPlayClick();
    }
}
