/*
 * A crew management panel that lists the player's sailors filtered by quality (S–D) and role
 * toggles, 12 per page, and drives batch dismissal. CheckList rebuilds tmpSailorList from the
 * sailor controller and clamps the page index; Refresh normally calls it, sorts the result, slices
 * out the current page and pushes it into a pooled item grid. OnChecked sets a one-shot flag so
 * the Refresh it triggers reuses the list it just built. PageUp/PageDown move the index and then
 * play a two-part animation with the Refresh between the halves. Batch mode marks items as
 * firable, keeps a checked set in the sailor controller through the per-quality selectors, and
 * SureBatchFire sends that set to the server.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 船员管理界面
/// </summary>
public class ManageSailorsGroup : BasePanel
{
    /// <summary>
    /// Page size; the page count is the ceiling of count / 12, e.g. 25 sailors give 2 full pages
    /// plus 1 → 3 pages.
    /// </summary>
    private const int pageCellNum = 12;
    
    public UIGrid grid;
    public UIToggle toggleS;
    public UIToggle toggleA;
    public UIToggle toggleB;
    public UIToggle toggleC;
    public UIToggle toggleD;
    public UIToggle toggleGunner;
    public UIToggle toggleSeaman;

    public UILabel labTotalSailors;
    public UILabel labPage;
    public Animation pageAni;

    public GameObject batchFire;
    public GameObject sureFire;
    public UILabel selectBatchFireLabel;
    public GameObject recruitBtn;
    public GameObject selectToggles;

    private bool isBatchFire = false;
    public UIToggle selectBatchFireA;
    public UIToggle selectBatchFireD;
    public UIToggle selectBatchFireC;
    public UIToggle selectBatchFireB;

    /// <summary>
    /// Pool of item GameObjects parented under the grid; items are filled by calling their
    /// "SetItemValue" with each SailorData.
    /// </summary>
    private UIItemListPool sailorItemListPool = new UIItemListPool();

    //要显示的是被选中要显示的那一批船员的数据
    private List<SailorData> tmpSailorList = new List<SailorData>();

    //是否选中
    bool isChecked=false;

    /// <summary>
    /// The first Refresh fills the pool through a coroutine; every later one refreshes it
    /// synchronously.
    /// </summary>
    private bool isFristRefresh = true;

    /// <summary>
    /// Zero-based index of the shown page; CheckList keeps it within [0, totalPage - 1], or 0 when
    /// nothing matches.
    /// </summary>
    private int viewIndex;
    private int totalPage;

    /// <summary>
    /// Builds a new list on each access by taking the SailorItem component of every pooled object.
    /// </summary>
    public List<SailorItem> sailorItemList
    {
        get
        {
            List<SailorItem> list = new List<SailorItem>();
            for (int i = 0; i < sailorItemListPool.GetItemList().Count;i++ )
            {
                list.Add(sailorItemListPool.GetItemList()[i].GetComponent<SailorItem>());
            }
            return list;
        }
    }

    public override IEnumerator Init()
    {
        // The pool must exist before Refresh slices pages into it, so it is created here ahead of
        // the base initialisation.
        sailorItemListPool.Init(Config.SailorItem, 1, grid.gameObject);
        return base.Init();
    }

    public override IEnumerator Show()
    {
        PlayerTitle.GetInstance().HidePlayerTitle();

        return base.Show();
    }

    public override void Refresh()
    {
        base.Refresh();

        // After OnChecked the filter is already fresh, so this pass only clears the flag; any
        // other Refresh re-filters from the controller.
        if (isChecked == true)
        {
            isChecked = false;
        }
        else
        {
            CheckList();
        }

        // In batch mode the recruit button is hidden and the confirm button and quality selectors
        // are shown; outside it the confirm button and selectors are hidden (the recruit button is
        // restored by BatchFire).
        if (isBatchFire)
        {
            if (recruitBtn.activeSelf)
            {
                NGUITools.SetActive(recruitBtn, false);
            }

            if (!sureFire.activeSelf)
            {
                NGUITools.SetActive(sureFire, true);
            }

            if (!selectToggles.activeSelf)
            {
                NGUITools.SetActive(selectToggles, true);
            }

            if (selectBatchFireLabel != null)
            {
                selectBatchFireLabel.text = Config.ConfigString[221];
            }
        }
        else
        {
            if (sureFire.activeSelf)
            {
                NGUITools.SetActive(sureFire, false);
            }

            if (selectToggles.activeSelf)
            {
                NGUITools.SetActive(selectToggles, false);
            }

            if (selectBatchFireLabel != null)
            {
                selectBatchFireLabel.text = Config.ConfigString[220];
            }
        }

        // Sorts in place with SailorData's default ordering, so page slices follow that order.
        tmpSailorList.Sort();

        // Page length: a full 12 unless fewer remain; e.g. 25 sailors on viewIndex 2 gives 24 + 12
        // = 36, not below 25, so addNum = 25 − 24 = 1. An empty list on page 0 gives addNum 0 and
        // an empty slice.
        int addNum = pageCellNum;
        if ((viewIndex * pageCellNum + addNum) < (tmpSailorList.Count))
        {
            ;
        }
        else
        {
            addNum = tmpSailorList.Count - viewIndex * pageCellNum;
        }

        List<SailorData> sailorDataList = tmpSailorList.GetRange(viewIndex * pageCellNum, addNum);

        if (isFristRefresh)
        {

            isFristRefresh = false;

            // Started on GameManager, so the coroutine keeps running even if this panel's
            // GameObject is deactivated.
            GameManager.GetInstance().StartCoroutine(sailorItemListPool.RefreshAsyn(sailorDataList, "SetItemValue", string.Empty));
        }
        else
        {
            sailorItemListPool.Refresh(sailorDataList, "SetItemValue", string.Empty);
        }

        // Displays a 1-based page number, or "0 / 0" when the filter matches nobody.
        labPage.text = (totalPage == 0 ? 0 : viewIndex + 1) + " / " + totalPage;
        labTotalSailors.text = tmpSailorList.Count.ToString();

        grid.Reposition();
    }

    /// <summary>
    /// 按下"确认"键
    /// </summary>
    public void OnChecked()
    {
        isChecked = true;
        CheckList();
        //计算总页数
        totalPage = tmpSailorList.Count % pageCellNum > 0 ? tmpSailorList.Count / pageCellNum + 1 : tmpSailorList.Count / pageCellNum;
        // Confirming the filters always returns to the first page.
        viewIndex = 0;
        Refresh();
    }

    /// <summary>
    /// Two passes: quality toggles first, then role by hugeTypeId (1 gunner, 2 seaman). A sailor
    /// with any other quality or role id is never listed.
    /// </summary>
    public void CheckList()
    {
        //根据条件复选要显示的船员
        tmpSailorList.Clear();

        List<SailorData> allSailorList = sailorController.GetAllSailorsList();
        List<SailorData> sailorDataList = new List<SailorData>();

        foreach (SailorData sailor in allSailorList)
        {
            switch ((SailorQualityType)(sailor.sailorInfo.quality))
            {
                case SailorQualityType.S:
                    if (toggleS.value == true)
                    {
                        sailorDataList.Add(sailor);
                    }
                    break;
                case SailorQualityType.A:
                    if (toggleA.value == true)
                    {
                        sailorDataList.Add(sailor);
                    }
                    break;
                case SailorQualityType.B:
                    if (toggleB.value == true)
                    {
                        sailorDataList.Add(sailor);
                    }
                    break;
                case SailorQualityType.C:
                    if (toggleC.value == true)
                    {
                        sailorDataList.Add(sailor);
                    }
                    break;
                case SailorQualityType.D:
                    if (toggleD.value == true)
                    {
                        sailorDataList.Add(sailor);
                    }
                    break;
            }
        }

        //查询之后的船员
        if (sailorDataList.Count != 0)
        {
            foreach (SailorData sailor in sailorDataList)
            {
                //根据roleType来增加
                if (sailor.sailorInfo.hugeTypeId == 1)
                {
                    //炮手
                    if (toggleGunner.value == true)
                    {
                        tmpSailorList.Add(sailor);
                    }
                }
                else if (sailor.sailorInfo.hugeTypeId == 2)
                {
                    //水手
                    if (toggleSeaman.value == true)
                    {
                        tmpSailorList.Add(sailor);
                    }
                }
            }
        }

        // Clamps after the list shrinks: e.g. viewing page index 3 when only 2 pages remain moves
        // to index 1; with 0 pages the index goes to −1 and then back to 0.
        totalPage = tmpSailorList.Count % pageCellNum > 0 ? tmpSailorList.Count / pageCellNum + 1 : tmpSailorList.Count / pageCellNum;
        if (viewIndex >= totalPage) viewIndex = totalPage - 1;
        if (viewIndex < 0) viewIndex = 0;
    }

    /// <summary>
    /// 点击批量解雇
    /// </summary>
    public void OnDismissal()
    {
        // Forwards to the sailor controller; this panel keeps no dismissal state of its own.
        sailorController.ApplyDismissalSailor();
    }

    void OnClick()
    {
        // Clicking the panel's own collider hides its GameObject.
        gameObject.SetActive(false);
    }

    public void PageUp()
    {
        // The index is changed before the coroutine starts, so the Refresh inside it renders the
        // new page.
        if (viewIndex != 0)
        {
            viewIndex--;
            GameManager.GetInstance().StartCoroutine(PageUpE());
        }
    }

    /// <summary>
    /// Plays the outgoing animation, waits until it stops or the panel goes away, redraws with the
    /// new page, then plays the incoming animation.
    /// </summary>
    public IEnumerator PageUpE()
    {
        pageAni.Play("PageUpStart");
        while (gameObject != null &&
            gameObject.activeSelf &&
            pageAni != null &&
            pageAni.isPlaying) {
            yield return 1;
        }

        Refresh();

        if (gameObject != null && gameObject.activeSelf &&
            pageAni != null) {
            pageAni.Play("PageUpEnd");
        }
        while (pageAni.isPlaying) {
            yield return 1;
        }
        // Snaps the animated object back to x = 0 in case the animation left it offset, then
        // switches it off and on again.
        if (pageAni.transform.localPosition.x != 0f)
            pageAni.transform.localPosition = new Vector3(0f, pageAni.transform.localPosition.y, pageAni.transform.localPosition.z);
        pageAni.gameObject.SetActive(false);
        pageAni.gameObject.SetActive(true);
    }

    public void PageDown()
    {
        // Moves forward only while not on the last page index.
        if (viewIndex != totalPage - 1)
        {
            viewIndex++;
            GameManager.GetInstance().StartCoroutine(PageDownE());
        }
    }

    /// <summary>
    /// Same sequence as PageUpE with the page-down clip names.
    /// </summary>
    public IEnumerator PageDownE()
    {
        pageAni.Play("PageDownStart");
        while (gameObject != null &&
            gameObject.activeSelf &&
            pageAni != null &&
            pageAni.isPlaying) {
            yield return 1;
        }
        Refresh();

        if (gameObject != null && gameObject.activeSelf &&
            pageAni != null) {
            pageAni.Play("PageDownEnd");
        }
        while (pageAni.isPlaying) {
            yield return 1;
        }
        if (pageAni.transform.localPosition.x != 0f)
            pageAni.transform.localPosition = new Vector3(0f, pageAni.transform.localPosition.y, pageAni.transform.localPosition.z);
        pageAni.gameObject.SetActive(false);
        pageAni.gameObject.SetActive(true);
    }

    /// <summary>
    /// Toggles batch mode. Leaving it clears the controller's checked sailors, unticks all four
    /// quality selectors and restores the recruit button; entering it relies on the Refresh below
    /// to hide that button.
    /// </summary>
    public void BatchFire()
    {
        isBatchFire = !isBatchFire;

        if (!isBatchFire)
        {
            sailorController.GetCheckedSailorDataList().Clear();

            selectBatchFireB.@value = false;
            selectBatchFireC.@value = false;
            selectBatchFireD.@value = false;
            selectBatchFireA.@value = false;

            if (!recruitBtn.activeSelf)
            {
                NGUITools.SetActive(recruitBtn, true);
            }
        }

        // Every pooled item learns whether it should offer the fire option in the current mode.
        for (int i = 0; i < sailorItemList.Count; i++)
        {
            sailorItemList[i].isNeedFire = isBatchFire;
        }

        Refresh();
    }

    /// <summary>
    /// With nothing checked it shows tip 10501 and sends no request; otherwise it flags the
    /// controller and sends the checked list as message 5425 through SailorAction.
    /// </summary>
    public void SureBatchFire()
    {
        if (sailorController.GetCheckedSailorDataList().Count == 0)
        {
            TipManager.GetInstance().ShowTip(10501, null, null, null, null);
            return;
        }

        sailorController.isBatchFire = true;

        SailorAction.GetInstance().ApplyRemoveSailorReward(sailorController.GetCheckedSailorDataList());
    }

    /// <summary>
    /// The toggle's new value decides whether all A-quality sailors are added to or removed from
    /// the controller's checked set; Refresh then redraws. The B, C and D handlers below follow the
    /// same pattern.
    /// </summary>
    public void SelectBatchFireA()
    {
        if (selectBatchFireA.value)
        {
            sailorController.AddCheckQualitySailor(SailorQualityType.A);
        }
        else
        {
            sailorController.RemoveCheckQualitySailor(SailorQualityType.A);
        }

        Refresh();
    }

    public void SelectBatchFireB()
    {
        if (selectBatchFireB.value)
        {
            sailorController.AddCheckQualitySailor(SailorQualityType.B);
        }
        else
        {
            sailorController.RemoveCheckQualitySailor(SailorQualityType.B);
        }

        Refresh();
    }

    public void SelectBatchFireC()
    {
        if (selectBatchFireC.value)
        {
            sailorController.AddCheckQualitySailor(SailorQualityType.C);
        }
        else
        {
            sailorController.RemoveCheckQualitySailor(SailorQualityType.C);
        }

        Refresh();
    }

    public void SelectBatchFireD()
    {
        if (selectBatchFireD.value)
        {
            sailorController.AddCheckQualitySailor(SailorQualityType.D);
        }
        else
        {
            sailorController.RemoveCheckQualitySailor(SailorQualityType.D);
        }

        Refresh();
    }

    private SailorController sailorController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Sailor) as SailorController; }
    }
}
