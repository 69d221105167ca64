/*
 * Drives the advanced shell screen from the shell table and the AdvancedShellController state.
 * Show only sends the stock and setup requests. Refresh rebuilds the stock list and the
 * selected-shell line, and the next, previous, count and tip buttons redraw that line as well.
 * Building and speeding up first take gold or diamonds through the currency controller and send
 * the request only after that succeeds. SetGroup builds one UseTypeGroup row for each fight type.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 先进炮弹界面：炮弹库存与建造、加速，各战斗类型的炮弹装配
/// </summary>
public class AdvancedShellPanel : BasePanel
{
    public UILabel shellListLabel;      //各炮弹库存
    public UILabel shellInfoLabel;      //选中炮弹
    public UILabel buildCountLabel;
    public UILabel buildCostLabel;
    public GameObject buildObjTips;
    public GameObject speedUpTips;
    public GameObject setPanel;
    public UIGrid groupGrid;

    private UIItemListPool groupPool = new UIItemListPool();
    private int selectIndex = 0;

    /// <summary>
    /// The controller is fetched anew on each access instead of being cached.
    /// </summary>
    private AdvancedShellController advancedShellController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.AdvancedShell) as AdvancedShellController; }
    }

    public override IEnumerator Init()
    {
        groupPool.Init("UseTypeGroup", 5, groupGrid.gameObject);
        yield return StartCoroutine(base.Init());
    }

    public override IEnumerator Show()
    {
        AdvancedShellAction.GetInstance().ApplyGetShell();
        AdvancedShellAction.GetInstance().ApplyGetSetInfo();
        yield break;
    }

    private AdvancedShellInfo SelectInfo
    {
        get
        {
            List<AdvancedShellInfo> all = AdvancedShellPool.GetAll();
            if (all.Count == 0)
            {
                return null;
            }
            // Wraps selectIndex into range in both directions, so with 3 shells -1 becomes 2 and 3
            // becomes 0, and writes the wrapped value back so the next and last buttons can step
            // freely.
            selectIndex = (selectIndex % all.Count + all.Count) % all.Count;
            return all[selectIndex];
        }
    }

    public override void Refresh()
    {
        string text = string.Empty;
        foreach (AdvancedShellInfo info in AdvancedShellPool.GetAll())
        {
            AdvancedShellItemInfo item = advancedShellController.GetShellInfo(info.id);
            // A shell with no stock entry is listed as x0.
            text += info.name + " x" + (item != null ? item.totalHaveCount : 0) + "\n";
        }
        shellListLabel.text = text;
        RefreshShellInfo();
    }

    public void RefreshShellInfo()
    {
        AdvancedShellInfo info = SelectInfo;
        if (info == null)
        {
            shellInfoLabel.text = string.Empty;
            return;
        }
        // curSelectID follows whichever shell is shown, and OnSpeedUp later prices the speed-up
        // from it.
        advancedShellController.curSelectID = info.id;
        AdvancedShellItemInfo item = advancedShellController.GetShellInfo(info.id);
        string text = info.name + " x" + (item != null ? item.totalHaveCount : 0);
        // Progress is appended only while a build is running, for example "Name x4 (2/5, 150s)".
        if (item != null && item.buildStatus != 0)
        {
            text += " (" + item.haveBuildCount + "/" + item.totalBuildCount + ", " + advancedShellController.GetBuildRemainTime(info.id) + "s)";
        }
        shellInfoLabel.text = text;
        buildCountLabel.text = advancedShellController.buildCount.ToString();
        // The cost is gold per shell times the build count, so 100 gold and a count of 3 give 300.
        buildCostLabel.text = (info.needGold * advancedShellController.buildCount).ToString();
    }

    public void OnNextShell()
    {
        selectIndex++;
        RefreshShellInfo();
    }

    public void OnLastShell()
    {
        selectIndex--;
        RefreshShellInfo();
    }

    public void OnAddCount()
    {
        advancedShellController.buildCount++;
        RefreshShellInfo();
    }

    public void OnSubCount()
    {
        // The count never drops below 1, while OnAddCount has no upper limit.
        advancedShellController.buildCount = Mathf.Max(1, advancedShellController.buildCount - 1);
        RefreshShellInfo();
    }

    public void ShowBuildTips()
    {
        buildObjTips.SetActive(true);
        RefreshShellInfo();
    }

    /// <summary>
    /// 建造：金币不足时提示
    /// </summary>
    public void OnBuild()
    {
        AdvancedShellInfo info = SelectInfo;
        if (info == null)
        {
            return;
        }
        CurrencyController currencyController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CURRENCY) as CurrencyController;
        // Gold is taken locally before the build request is sent, and if UseCurrency returns false
        // nothing is sent.
        if (currencyController.UseCurrency(Currency.CURRENCY_TYPE.GOLD, info.needGold * advancedShellController.buildCount))
        {
            advancedShellController.curSelectID = info.id;
            AdvancedShellAction.GetInstance().ApplyBuild();
        }
    }

    public void ClosebuildObjTips()
    {
        buildObjTips.SetActive(false);
    }

    public void ShowSpeedUpTips()
    {
        speedUpTips.SetActive(true);
    }

    public void OnSpeedUp()
    {
        CurrencyController currencyController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CURRENCY) as CurrencyController;
        // The diamond price comes from the remaining seconds of the shell in curSelectID, which is
        // the one RefreshShellInfo last showed.
        int dim = currencyController.CostNeedDiamond(advancedShellController.GetBuildRemainTime(advancedShellController.curSelectID));
        if (currencyController.UseCurrency(Currency.CURRENCY_TYPE.DIAMOND, dim))
        {
            AdvancedShellAction.GetInstance().ApplySpeedUp();
        }
    }

    public void CloseSpeedUpTips()
    {
        speedUpTips.SetActive(false);
    }

    /// <summary>
    /// 各战斗类型的装配
    /// </summary>
    public void SetGroup()
    {
        // Rows follow the dictionary's key enumeration order.
        List<int> fightIds = new List<int>(advancedShellController.groupInfoList.Keys);
        List<GameObject> objList = groupPool.Refresh(fightIds.Count);
        for (int i = 0; i < fightIds.Count; i++)
        {
            UseTypeGroup group = objList[i].GetComponent<UseTypeGroup>();
            // A pooled row without a UseTypeGroup component is left unset instead of failing.
            if (group != null)
            {
                group.SetItem(fightIds[i]);
            }
        }
        groupGrid.Reposition();
        setPanel.SetActive(false);
    }

    public void ShowSetPanel()
    {
        setPanel.SetActive(true);
        RefreshShellInfo();
    }

    /// <summary>
    /// 把选中的炮弹装配到选中的战斗类型
    /// </summary>
    public void OnSetShell()
    {
        AdvancedShellInfo info = SelectInfo;
        // With an empty shell table, 0 is sent as the shell id.
        AdvancedShellAction.GetInstance().ApplySetShell(info != null ? info.id : 0);
    }

    public void OnClose()
    {
        ReturnBack();
    }
}
