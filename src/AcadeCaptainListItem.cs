/*
 * Drives the captain list of the crew screen, filling a pooled grid from OfficerHandler and
 * routing clicks by mode. GetShowList returns the controller's exercise or promote-rank list when
 * those selection modes are on; otherwise it filters all officers by the four nation toggles.
 * Refresh sorts and shows that list and rewires each item's click. A click either toggles the
 * captain in SelectCapList in fire-all mode, hands it to CaptainExerciseController and returns to
 * the previous window, or opens its details.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 管理船员界面的船长列表：按国家筛选，点选查看详情；选择训练船长时点选即选中；一键解雇模式下点选加入解雇队列
/// </summary>
public class AcadeCaptainListItem : MonoBehaviour
{
    public UIToggle toggleJAP;
    public UIToggle toggleNAZI;
    public UIToggle toggleUK;
    public UIToggle toggleUS;
    public UIGrid grid;
    public UILabel labCount;
    //一键解雇模式下的确认按钮
    public GameObject fireObj;
    public UILabel labFireCount;

    private bool isNeedFireAll;
    private UIItemListPool itemPool = new UIItemListPool();

    public bool IsNeedFireAll
    {
        get { return isNeedFireAll; }
    }

    private OfficerHandler captainController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Officer) as OfficerHandler; }
    }

    public void Init()
    {
        // Every nation toggle starts on, so the first Refresh shows all captains. The fire
        // confirmation stays hidden until fire-all mode is entered.
        itemPool.Init(Config.ShiphouseCaptainItem, 0, grid.gameObject);
        toggleJAP.value = true;
        toggleNAZI.value = true;
        toggleUK.value = true;
        toggleUS.value = true;
        fireObj.SetActive(false);
    }

    public UIItemListPool GetItemPool()
    {
        return itemPool;
    }

    private List<Officer> GetShowList()
    {
        // Exercise selection wins over promote-rank selection, and neither applies the nation
        // toggles.
        if (captainController.isSelectCaptainExercose)
        {
            return captainController.GetExerciseCaptainList();
        }
        if (captainController.isSelectPromoteRankCaptain)
        {
            return captainController.GetPromoteRankCaptainList();
        }
        List<Officer> list = new List<Officer>();
        foreach (Officer captain in captainController.GetOfficerList())
        {
            switch ((CaptainCountry)captain.officerInfo.nationality)
            {
                case CaptainCountry.Jeapan: if (toggleJAP.value) list.Add(captain); break;
                case CaptainCountry.Germany: if (toggleNAZI.value) list.Add(captain); break;
                case CaptainCountry.England: if (toggleUK.value) list.Add(captain); break;
                case CaptainCountry.America: if (toggleUS.value) list.Add(captain); break;
                // Captains of any other nationality are shown whatever the toggles say.
                default: list.Add(captain); break;
            }
        }
        return list;
    }

    public void Refresh()
    {
        List<Officer> list = GetShowList();
        list.Sort();
        List<GameObject> items = itemPool.Refresh(list, "SetItemValue", string.Empty);
        foreach (GameObject item in items)
        {
            // onClick is assigned with =, so repeated refreshes replace the handler instead of
            // stacking it.
            UIEventListener.Get(item).onClick = OnClickCaptain;
        }
        // Shows the total number owned, not the filtered count: 12 owned with 3 shown still reads
        // 12 over the cap.
        labCount.text = captainController.GetOfficerList().Count + "/" + Config.MaxCaptainCount;
        fireObj.SetActive(isNeedFireAll);
        labFireCount.text = captainController.SelectCapList.Count.ToString();
        grid.Reposition();
    }

    public void OnCheckToggle()
    {
        Refresh();
    }

    private void OnClickCaptain(GameObject item)
    {
        Officer captain = item.GetComponent<ShiphouseCaptainItem>().GetItemValue() as Officer;
        if (captain == null)
        {
            return;
        }
        if (isNeedFireAll)
        {
            // A second click removes a selected captain. Only captains with no ship can be added,
            // so captains aboard are never queued for firing.
            if (captainController.SelectCapList.Contains(captain))
            {
                captainController.SelectCapList.Remove(captain);
            }
            else if (captain.ship == null)
            {
                captainController.SelectCapList.Add(captain);
            }
            Refresh();
        }
        else if (captainController.isSelectCaptainExercose)
        {
            CaptainExerciseController exercise = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CaptainExercise) as CaptainExerciseController;
            exercise.selectOfficer = captain;
            // Clears the exercise selection mode before going back, so the next opening of the
            // list behaves normally.
            captainController.isSelectCaptainExercose = false;
            PanelManager.GetInstance().ShowPreviousWindow();
        }
        else
        {
            if (captainController.isSelectPromoteRankCaptain)
            {
                captainController.promoteRankOfficer = captain;
            }
            ManagCaptainSailorPanel.GetInstance().ShowDetail(captain);
        }
    }

    //开关一键解雇模式
    public void FireAll()
    {
        isNeedFireAll = !isNeedFireAll;
        // Entering and leaving fire-all mode both empty the selection.
        captainController.SelectCapList.Clear();
        Refresh();
    }

    //解雇选中的船长
    public void OnFireSelected()
    {
        if (captainController.SelectCapList.Count == 0)
        {
            return;
        }
        List<int> ids = new List<int>();
        foreach (Officer captain in captainController.SelectCapList)
        {
            ids.Add(captain.id);
        }
        OfficerAction.GetInstance().ApplyFireCapForGoods(ids);
        // Leaves fire-all mode without clearing SelectCapList or refreshing the list here.
        isNeedFireAll = false;
    }
}
