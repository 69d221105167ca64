/*
 * A training panel that shows the chosen area, remaining count, cost, chosen captain and rewards,
 * all read from CaptainExerciseController. Init must run before ShowAreaList, because it sets up
 * the area item pool. Picking a captain sets flags, then opens the captain list panel. Training 1
 * or 10 times goes through the controller. When the result arrives, OnSouchCaptain shows the
 * rewards and refreshes.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 学院里的船长训练：选区域、选船长、训练1次或10次
/// </summary>
public class CaptainExercisePanel : MonoBehaviour
{
    public GameObject areaListObj;
    public UIGrid areaGrid;
    public UILabel labArea;
    public UILabel labCount;
    public UILabel labCost;
    public UILabel labOfficer;
    public UILabel labReward;
    public GameObject btnSouch10;

    private UIItemListPool areaPool = new UIItemListPool();

    private CaptainExerciseController exerciseController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CaptainExercise) as CaptainExerciseController; }
    }

    private OfficerHandler captainController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Officer) as OfficerHandler; }
    }

    public void Init()
    {
        // Sets up the pool and starts with the area list hidden.
        areaPool.Init(Config.CaptainExerciseAreaItem, 0, areaGrid.gameObject);
        areaListObj.SetActive(false);
    }

    public void Refresh()
    {
        CaptainExerciseInfo info = OfficerPool.GetCaptainExerciseInfo(exerciseController.selectTypeId);
        labArea.text = info != null ? info.name : string.Empty;
        // Shown as used over maximum, e.g. "3/10".
        labCount.text = exerciseController.exerciseCount + "/" + exerciseController.exerciseMaxCount;
        // Shows the cost of a single training.
        labCost.text = exerciseController.GetCurSouch1Dim().ToString();
        labOfficer.text = exerciseController.selectOfficer != null ? exerciseController.selectOfficer.officerInfo.name : string.Empty;
        string str = string.Empty;
        foreach (RewardData data in exerciseController.GetRewardList())
        {
            str += data.rewardName + " x" + data.rewardCount + "\n";
        }
        labReward.text = str;
        // The 10-times button is shown only when the controller allows it.
        NGUITools.SetActive(btnSouch10, exerciseController.ShowSouch10());
    }

    public void ShowAreaList()
    {
        areaListObj.SetActive(true);
        areaPool.Refresh(OfficerPool.GetCaptainExerciseInfoList(), "SetItem", string.Empty);
    }

    public void HideAreaList()
    {
        areaListObj.SetActive(false);
    }

    //到船长列表里选一个可训练的船长
    public void OnSelectOfficer()
    {
        // Both flags are set before ShowPanel so they are in place when the captain list opens.
        captainController.isSelectCaptainExercose = true;
        SchoolHandler school = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.School) as SchoolHandler;
        school.manageOfficer = OfficialPosition.Captain;
        PanelManager.GetInstance().ShowPanel(Config.ManagCaptainSailorPanel, true);
    }

    public void OnSouch1()
    {
        exerciseController.Souch(1);
    }

    public void OnSouch10()
    {
        exerciseController.Souch(10);
    }

    public void OnSouchCaptain(List<RewardData> rewardDataList)
    {
        TipManager.GetInstance().ShowAddItem(rewardDataList);
        // Refreshes after showing the rewards so the count, cost and reward list reflect the
        // training just done.
        Refresh();
    }
}
