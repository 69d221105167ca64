/*
 * Base for one entry of a treasure list. Subclasses fill TreasureData through InitData and handle
 * clicks. The shared helpers split the total count over stages, tick the entry's toggle when it is
 * the controller's current entry, and show the open LuckyTreasurePanel's progress view for a given
 * entry.
 */
using UnityEngine;

/// <summary>
/// 夺宝列表中的一格: keeps its entry and opens the progress view of the LuckyTreasurePanel
/// </summary>
public abstract class AbsLuckyTreasureActivityItem : MonoBehaviour
{
    public LuckyTreasureInfo TreasureData;
    /// <summary>本期总份数</summary>
    public int MaxCount;
    public UIButton PlayBtn;

    protected LuckyTreasureController luckTreasureController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.LuckyTreasure) as LuckyTreasureController; }
    }

    protected abstract void InitData(object obj);

    /// <summary>参与按钮</summary>
    public abstract void OnPlayClick();

    /// <summary>点击格子</summary>
    public abstract void OnEventTrigger();

    /// <summary>每一期的份数 (总份数/期数)</summary>
    protected int GetCMaxCount()
    {
        // Uses integer division, so MaxCount 100 over MaxStage 3 gives 33. A MaxStage of 0 or less
        // returns MaxCount whole instead of dividing.
        return TreasureData.MaxStage > 0 ? TreasureData.MaxCount / TreasureData.MaxStage : TreasureData.MaxCount;
    }

    /// <summary>当前选中的条目勾选自己</summary>
    protected void UpdataToggle()
    {
        UIToggle toggle = GetComponent<UIToggle>();
        if (toggle != null)
            toggle.value = TreasureData == luckTreasureController.CurrentLuckyTreasureInfo;
    }

    protected void ShowProgress(LuckyTreasureInfo info)
    {
        LuckyTreasurePanel panel = PanelManager.GetInstance().GetCurrentPanel() as LuckyTreasurePanel;
        // Does nothing when the current panel is not a LuckyTreasurePanel.
        if (panel == null)
            return;
        panel.ShowProgress();
        panel.GetProgress().GetComponent<TreasureprogressItem>().InitData(info);
    }
}
