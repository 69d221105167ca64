/*
 * Drives the island's building info view. Clicking a building view or a mine shortcut makes that
 * building current and shows it in buildItem, and Refresh redraws it while it is visible.
 * Collecting output and cancelling an upgrade send requests for the current building through
 * ConstructionAction, and ServerToOutPut shows the collected amount once the reply arrives.
 * ReSetData clears the selection for a new main panel.
 */
using UnityEngine;

/// <summary>
/// 岛屿（基地）界面：点击建筑显示建筑信息，收取产出
/// </summary>
public class IslandPanel : BasePanel
{
    public BuildingItem buildItem;
    public UILabel label_outPut;
    Construction curBuilding;
    /// <summary>
    /// Set in Awake, so GetInstance returns null until a panel has awoken, and the panel that awoke
    /// last is the one returned.
    /// </summary>
    static IslandPanel instance;

    ConstructionController buildingController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BUILDING) as ConstructionController; }
    }

    public static IslandPanel GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
    }

    public override void Refresh()
    {
        buildingController.GetLevelUpBuild();   //升级队列
        // Only an open info view is redrawn; a hidden one is filled again when LookAtBuilding
        // shows it.
        if (curBuilding != null && buildItem.gameObject.activeSelf)
        {
            buildItem.SetItemValue(curBuilding);
        }
    }

    /// <summary>A new main panel: the island's building views take the player's buildings.</summary>
    public void ReSetData()
    {
        BuildViewManager.GetInstance().Init();
        curBuilding = null;
        buildItem.gameObject.SetActive(false);
        label_outPut.text = string.Empty;
    }

    public void ClickBuildView(BuildView view)
    {
        LookAtBuilding(view.GetBuilding());
    }

    /// <summary>
    /// 显示建筑信息
    /// </summary>
    public void LookAtBuilding(Construction building)
    {
        curBuilding = building;
        buildingController.GetLevelUpBuild();
        buildItem.gameObject.SetActive(true);
        buildItem.SetItemValue(building);
    }

    public void ShowMineView(BuildingType type)
    {
        LookAtBuilding(buildingController.GetBuilding((int)type));
    }

    /// <summary>
    /// 收取当前矿的产出
    /// </summary>
    public void GetOutPut()
    {
        if (curBuilding is AbsMineConstruction)
        {
            // Only mine buildings send the request; the building id is cast to a byte and the
            // leading 1 is passed as given.
            ConstructionAction.GetInstance().ApplyOutPut(1, (byte)curBuilding.id);
        }
    }

    /// <summary>
    /// 取消升级警告窗口: 确定
    /// </summary>
    public void SureCancelLvUp()
    {
        buildItem.WarningWindow.SetActive(false);
        // curBuilding is used without a null check, so a building must have been shown before this
        // confirm runs.
        ConstructionAction.GetInstance().CancelLevelUp(1, (byte)curBuilding.id);
    }

    /// <summary>
    /// 服务器返回收取的产出
    /// </summary>
    public void ServerToOutPut()
    {
        // Shows the amount the controller holds, e.g. 120 as "+120", then redraws the info view.
        label_outPut.text = "+" + buildingController.OutPutNum;
        Refresh();
    }

    public void CloseBuildItem()
    {
        buildItem.gameObject.SetActive(false);
    }
}
