/*
 * Shows the player's main or daily missions in a pooled grid; the tab lives in
 * MissionController.mission_type, so OnMain and OnDaily only set it and call Refresh, which
 * rebuilds the toggles, the finished counts and the list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 任务: the main and daily missions of the chosen tab, finished ones first, each claimed from its MissionItem; the daily ones are refreshed for diamonds
/// </summary>
public class MissionPanel : BasePanel
{
    public UIGrid missionGrid;
    public UIToggle mainToggle;
    public UIToggle dailyToggle;
    public UILabel mainCount;
    public UILabel dailyCount;

    private UIItemListPool missionPool = new UIItemListPool();

    MissionController missionController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.MISSION) as MissionController; }
    }

    public override IEnumerator Init()
    {
        // Six MissionItem objects are made under the grid up front, and each one is initialised
        // once here instead of on every Refresh.
        missionPool.Init(Config.MissionItem, 6, missionGrid.gameObject);
        foreach (GameObject item in missionPool.GetItemList())
        {
            item.GetComponent<MissionItem>().Init();
        }
        return base.Init();
    }

    public override void Refresh()
    {
        // The toggles follow the controller's stored tab, so the panel reopens on whichever tab
        // was chosen last.
        mainToggle.value = missionController.mission_type == MissionController.MissionType.MAIN;
        dailyToggle.value = !mainToggle.value;
        mainCount.text = missionController.GetFinishMainMissionCount().ToString();
        dailyCount.text = missionController.GetFinishDailyMissionCount().ToString();
        // The list is copied before sorting, so the controller's own list keeps its order.
        List<MissionForPlayer> list = new List<MissionForPlayer>(missionController.GetMissionList((int)missionController.mission_type));
        list.Sort();
        missionPool.Refresh(list, "SetItemValue");
    }

    public void OnMain()
    {
        missionController.mission_type = MissionController.MissionType.MAIN;
        Refresh();
    }

    public void OnDaily()
    {
        missionController.mission_type = MissionController.MissionType.DAILY;
        Refresh();
    }

    public void OnRefresh()
    {
        // This only sends the request to MissionAction; it does not redraw the panel.
        MissionAction.GetInstance().RefreshMission();
    }

    public void OnClose()
    {
        PanelManager.GetInstance().ShowPreviousWindow();
        MusicManager.instance.Play(AudioConfig.UI_Return_BT, null);
    }
}
