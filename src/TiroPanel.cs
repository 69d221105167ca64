/*
 * Drives the panel that lists limited activities as tab buttons and shows one activity's content
 * group at a time. Show asks the controller for the activity list, picks a current type and
 * requests its data. Refresh rebuilds the buttons from the tiro type list, then
 * RefreshLimitActivityItem activates the matching content group, creating it from a prefab on
 * first use. Update keeps the countdown label current from the activity's remaining time. The
 * controller's currentTiroType is the state this panel shares with the buttons, which change it on
 * click.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TiroPanel : BasePanel {
    /// <summary>
    /// Set in Start and returned by GetInstance; it stays null until this panel has started.
    /// </summary>
    private static TiroPanel instance;

    public UIGrid grid;
    public UILabel timeLabel;
    public GameObject activityParent;
    public GameObject timeObj;

    /// <summary>
    /// Content groups created so far, at most one per activity type; GetActivityItemGroup adds to
    /// it.
    /// </summary>
    private List<AbsActivityItemGroup> activityItemGroupList = new List<AbsActivityItemGroup>();


    /// <summary>
    /// Buttons left active after Refresh; when it is empty, no content group is shown.
    /// </summary>
    private List<GameObject> openItemList = new List<GameObject>();

    private UIItemListPool itemListPool = new UIItemListPool();

    public static TiroPanel GetInstance() {
        return instance;
    }

    void Start() {
        instance = this;
    }

    public override IEnumerator Init() {
        // Groups already in the list are initialised here; groups created later are initialised in
        // GetActivityItemGroup.
        itemListPool.Init(Config.TiroButtonItem, 2, grid.gameObject);
        for(int i = 0; i < activityItemGroupList.Count; i++) {
            activityItemGroupList[i].Init();
        }
        yield break;
    }

    public override IEnumerator Show() {
        limitActivityController.ApplyLimitActivityList();
        // Falls back to the first listed activity when no type is chosen or the chosen type has no
        // data. This indexing needs a non-empty tiro type list.
        if (limitActivityController.currentTiroType == 0 || limitActivityController.GetLimitActivityData((byte)limitActivityController.currentTiroType) == null) {
            limitActivityController.currentTiroType =(ActivityType) limitActivityController.GetTiroTypeList()[0].activityType;
        }
        if (limitActivityController.currentTiroType == ActivityType.TIRO){
            LimitActivityAction.GetInstance().ApplyTiroData();
        }
        else if (limitActivityController.currentTiroType == ActivityType.SLOT_MACHINE){
            activityController.ApplySlotsInfo();
        }
        yield break;
    }

    public override void Refresh() {
        base.Refresh();
        openItemList.Clear();
        List<LimitActivityData> tiroList = limitActivityController.GetTiroTypeList();
        List<GameObject> itemList = itemListPool.Refresh(tiroList.Count);
        for(int i = 0; i < tiroList.Count; i++) {
            itemList[i].GetComponent<TiroButtonItem>().SetItemValue(tiroList[i]);
            // A button stays active only when it was given non-null data, so only those count as
            // open.
            if (itemList[i].activeSelf) {
                openItemList.Add(itemList[i]);
            }
        }
        grid.Reposition();
        RefreshLimitActivityItem();
    }

    private void Update() {
        if (timeLabel) {
            LimitActivityData data = limitActivityController.GetLimitActivityData((byte)limitActivityController.currentTiroType);
            // Runs every frame. While the remaining time is above zero it is shown; missing data
            // or zero time shows the configured fallback text instead.
            if (data != null && data.leftTime != null && data.leftTime.currentTimeByDouble > 0) {
                timeLabel.text = TimeManager.TimeToString((int)data.leftTime.currentTimeByDouble);
            } else {
                timeLabel.text = Config.ConfigString[3532];
            }
        }
    }

    /// <summary>
    /// 刷新积分比赛数据
    /// </summary>
    public void RefreshLimitActivityItem() {
        //若没有开启则直接退出
        if (openItemList.Count == 0) {
            // With no open button, no content group is shown or refreshed.
            return;
        }
        LimitActivityData data = limitActivityController.GetLimitActivityData((byte)limitActivityController.currentTiroType);
        // This call may load and add a new group, so it has to run before the loops over
        // activityItemGroupList.
        AbsActivityItemGroup absItemGroup = GetActivityItemGroup(limitActivityController.currentTiroType);
        NGUITools.SetActive(absItemGroup.gameObject, true);
        absItemGroup.Refresh();
        //其他均设置为不活动状态.
        for (int i = 0; i < activityItemGroupList.Count; i++) {
            if (activityItemGroupList[i] != absItemGroup) {
                NGUITools.SetActive(activityItemGroupList[i].gameObject, false);
            }
        }
        //所有列表均刷新
        for (int i = 0; i < activityItemGroupList.Count; i++) {
            if (activityItemGroupList[i].gameObject.activeSelf) {
                activityItemGroupList[i].Refresh();
            }
        }
        // Sets the time at once instead of waiting for the next Update.
        if (timeLabel && data != null && data.leftTime != null) {
            timeLabel.text = TimeManager.TimeToString((int)data.leftTime.currentTimeByDouble);
        }
        if (timeObj) {
            // The time area is hidden for the slot machine, and for the tiro activity when
            // tiroData.isOpen is 1. Every other type shows it.
            if (limitActivityController.currentTiroType == ActivityType.SLOT_MACHINE) {
                timeObj.SetActive(false);
            } else if (limitActivityController.currentTiroType == ActivityType.TIRO) {
                if (limitActivityController.tiroData.isOpen == (byte)1) {
                    timeObj.SetActive(false);
                } else {
                    timeObj.SetActive(true);
                }
            } else {
                timeObj.SetActive(true);
            }
        }
    }

    public void OnClose() {
        PanelManager.GetInstance().ShowPreviousWindow();
    }

    public override void ReturnBack() {
        base.ReturnBack();
    }


    /// <summary>
    /// 根据类型获取当前面板的UI
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public AbsActivityItemGroup GetActivityItemGroup(ActivityType type) {
        // Reuses an existing group whose GetActivityType matches.
        foreach (AbsActivityItemGroup item in activityItemGroupList) {
            if (item.GetActivityType() == type) {
                return item;
            }
        }

        byte order = (byte)type;
        // The prefab name uses the type's numeric value; for example, a type with value 7 loads
        // Activity/7Activity under ComponentItemPath. The prefab must carry an
        // AbsActivityItemGroup component.
        GameObject asset = Resources.Load(Config.ComponentItemPath + "Activity/" + order + "Activity") as GameObject;
        GameObject child = NGUITools.AddChild(activityParent, asset);
        AbsActivityItemGroup absItemGroup = child.GetComponent<AbsActivityItemGroup>();
        absItemGroup.Init();
        // Once added, later lookups for this type return this same instance.
        activityItemGroupList.Add(absItemGroup);
        return absItemGroup;
    }
    private LimitActivityController limitActivityController {
        get {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.LIMIT_ACTIVITY) as LimitActivityController;
        }
    }

    private ActivityController activityController {
        get {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ACTIVITY) as ActivityController;
        }
    }
}
