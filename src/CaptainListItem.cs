/*
 * Shows officers of the ship-house screen one page at a time, filtered by the selected country and
 * by per-quality show toggles. ChangeList rebuilds captainList from the officer handler for
 * CurCountry. It drops officers whose quality toggle is off, plus the selected ship's current
 * captain, then recomputes totalPage and clamps viewIndex. Refresh sorts that list, slices out the
 * current page and hands it to the pooled item views. Country clicks, filter checks and
 * SetItemValue run ChangeList before Refresh so page counts match the list, while paging only
 * moves viewIndex and wraps Refresh in page animations. Bulk-fire selection lives in the officer
 * handler's SelectCapList, driven by the B/C/D toggles.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// 军官列表子模块(船舶总管->底部左侧)
/// </summary>
public class CaptainListItem : MonoBehaviour,IItemValue
{

    private List<Officer> captainList = new List<Officer>();    //该军官列表
    /// <summary>
    /// A new list is built on every read, in the pool's item order, so index i lines up with the
    /// i-th officer that Refresh passed to the pool.
    /// </summary>
    public List<ShiphouseCaptainItem> captainItemList
    {
        get
        {
            List<ShiphouseCaptainItem> list = new List<ShiphouseCaptainItem>();
            for (int i = 0; i < captainItemListPool.GetItemList().Count; i++)
            {
                list.Add(captainItemListPool.GetItemList()[i].GetComponent<ShiphouseCaptainItem>());
            }
            return list;
        }
    }
    private CaptainCountry CurCountry = CaptainCountry.America;  //当前国家
    /// <summary>
    /// Looked up from the current player on every access rather than cached, as is the school
    /// handler below.
    /// </summary>
    private OfficerHandler captainController { get { return (OfficerHandler)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Officer); } }
    private SchoolHandler schoolController { get { return (SchoolHandler)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.School); } }
    public void SetItemValue(object item)
    {
        // The passed list object becomes captainList, and ChangeList then clears and refills that
        // same object, so the caller's list ends up holding the filtered officers.
        captainList = (List<Officer>)item;
        ChangeList();
        Refresh();
    }
    /// <summary>
    /// Only stores the country; ChangeList and Refresh must be called afterwards for the display to
    /// follow.
    /// </summary>
    public void SetCurCountry(CaptainCountry country)
    {
        CurCountry = country;
    }
    /// <summary>
    /// 刷新界面
    /// </summary>
    public void Refresh()
    {
        grid.Reposition();
        // Sorting uses Officer's own default ordering and happens before slicing, so pages follow
        // that order.
        captainList.Sort();
        int pageNum = 4;    //加载数量
        // Shortens the last page. With 10 officers at viewIndex 2, 8 + 4 >= 10 gives pageNum 10 -
        // 8 = 2, the range 8..9. An empty list at viewIndex 0 gives GetRange(0, 0). The slice is
        // only in range while viewIndex stays within the bounds ChangeList sets.
        if (viewIndex * pageCellNum + pageNum >= captainList.Count)
        {
            pageNum = captainList.Count - viewIndex * pageCellNum;
        }
        List<Officer> newList = captainList.GetRange(viewIndex * pageCellNum, pageNum);
        // The pool passes each officer to its item through the method named "SetItemValue".
        captainItemListPool.Refresh(newList, "SetItemValue", string.Empty);
        // The first shipless officer on this page has its appoint button registered as guide
        // button slot 9 of the panel. If every officer has a ship, the slot keeps its previous
        // value.
        for (int i = 0; i < newList.Count; i++)
        {
            if (newList[i]!=null && newList[i].ship == null)
            {
                shipHousePanel.GuideBtn_list[9] = captainItemList[i].buttonShangRen;
                break;
            }
        }
        // Shows "0 / 0" when there are no pages, otherwise a one-based page number.
        labPage.text = (totalPage == 0 ? 0 : viewIndex + 1) +" / "+ totalPage;
    }

	/// <summary>
	/// 切换编队显示(船舶总管->底部左侧->国家选择栏)
	/// </summary>
	/// <param name="Sender">Sender.</param>
	public void ClickOnToggle(GameObject Sender)
	{
		// Toggle at index i selects CaptainCountry value i + 1, so Toggle_list must be ordered
		// like the enum starting at 1. Only the sender's toggle is left on.
		for (int i = 0; i < Toggle_list.Count; i++)
		{
			if (Sender.GetComponent<UIToggle>() != Toggle_list[i])
			{
				Toggle_list[i].value = false;
			}
			else
			{
				Toggle_list[i].value = true;
				CurCountry = (CaptainCountry)(i + 1);
			}
		}
        ChangeList();
        Refresh();
	}
    /// <summary>
    /// 切换显示军官的国家。    
    /// </summary>
    public void ChangeList()
    {
        List<Officer> tempList = new List<Officer>();
        // A country outside these five cases leaves tempList empty, so the page shows nothing.
        switch (CurCountry)
        {
            case CaptainCountry.America:
                tempList = captainController.GetOfficerForCountry(CaptainCountry.America);
                break;
            case CaptainCountry.England:
                tempList = captainController.GetOfficerForCountry(CaptainCountry.England);
                break;
            case CaptainCountry.Germany:
                tempList = captainController.GetOfficerForCountry(CaptainCountry.Germany);
                break;
            case CaptainCountry.Jeapan:
                tempList = captainController.GetOfficerForCountry(CaptainCountry.Jeapan);
                break;
            case CaptainCountry.Russ:
                tempList = captainController.GetOfficerForCountry(CaptainCountry.Russ);
                break;
        }
        //从其他国家选择了军官返回后，把该军官设定为当前国家军官
        captainList.Clear();
        Officer targetCaptain = null;
        // Indexed by quality - 1, so quality 1 maps to D and 5 to S; officer quality must lie in
        // 1..5.
        UIToggle[] showToggles = { toggleCaptainD, toggleCaptainC, toggleCaptainB, toggleCaptainA, toggleCaptainS };
        foreach (var item in tempList)
        {
            if (!showToggles[item.officerInfo.quality - 1].value)
            {
                continue;
            }
            // The selected ship's current captain is remembered and removed after the loop, so it
            // never appears in the list. It is only present if its quality toggle was on.
            if (shipHouseController.curSelectShip.GetCaptain() != null && item.id == shipHouseController.curSelectShip.GetCaptain().id)
            {
                targetCaptain = item;
            }
            captainList.Add(item);
        }
        if (targetCaptain != null)
        {
            captainList.Remove(targetCaptain);
        }
        //计算页数
        totalPage = captainList.Count % pageCellNum > 0 ? captainList.Count / pageCellNum + 1 : captainList.Count / pageCellNum;
        // Keeps viewIndex on a valid page after the list shrinks. With totalPage 0 it first
        // becomes -1, and the next check raises it to 0.
        if (viewIndex >= totalPage)
        {
            viewIndex = totalPage - 1;
        }
        if (viewIndex < 0)
        {
            viewIndex = 0;
        }
    }
    public object GetItemValue()
    {
        return captainList;
    }
    #region 显示
    public void SetShipHousePanel(ShipHousePanel panel)
    {
        this.shipHousePanel = panel;
    }
    private ShipHousePanel shipHousePanel;
	public List<UIToggle> Toggle_list;
    public UIGrid grid;                         //显示容器
    public Animation pageAni;                   //翻页动画
    public UILabel labPage;                     //页数
    public FireCaptainItem FireItem;            //一键解雇模块
    public UIToggle Toggle_B;                       //B级军官是否一键解雇
    public UIToggle Toggle_C;                       //C级军官是否一键解雇
    public UIToggle Toggle_D;                       //D级军官是否一键解雇

    public UIToggle toggleCaptainS;                 //S级军官是否显示
    public UIToggle toggleCaptainA;                 //A级军官是否显示
    public UIToggle toggleCaptainB;                 //B级军官是否显示
    public UIToggle toggleCaptainC;                 //C级军官是否显示
    public UIToggle toggleCaptainD;                 //D级军官是否显示

    public GameObject filterObj;                //过滤军官面板

    //有关参数
    private const int pageCellNum = 4;          //每页数量
    private int viewIndex = 0;                  //当前页数
    private int totalPage=0;                   //总页数
    private bool IsNeedFireAll;                 //是否全选解雇

    /// <summary>
    /// Holds pageCellNum item objects created in Init, which must run before Refresh.
    /// </summary>
    private UIItemListPool captainItemListPool = new UIItemListPool();    //军官对象池

    /// <summary>
    /// 界面初始化
    /// </summary>
    public void Init()
    {
        captainItemListPool.Init(Config.ShiphouseCaptainItem, pageCellNum, grid.gameObject);
    }
    /// <summary>
    /// 军官界面关闭
    /// </summary>
    public void Cancel()
    {
        gameObject.SetActive(false);
    }
    /// <summary>
    /// 新增军官
    /// </summary>
    public void NewCaptain()
    {
        // When the school cannot be opened, tip 40013 is shown and nothing is sent.
        bool canOpen = schoolController.CheckOpenSchool();
        if (!canOpen)
        {
            TipManager.GetInstance().ShowTip(40013);
            return;
        }
        // Started on GameManager, so the coroutine is not tied to this object's active state.
        GameManager.GetInstance().StartCoroutine(ShowCaptain());
    }
    private System.Collections.IEnumerator ShowCaptain()
    {
        // Three school requests are sent first. After the school panel's open coroutine completes,
        // the panel re-checks captains only if it is active.
        schoolController.ApplyRecruitCost();
        schoolController.ApplyLeightenPosition();
        schoolController.ApplyEmployedSailors();
        yield return GameManager.GetInstance().StartCoroutine(PanelManager.GetInstance().ShowPanelCoroutine(Config.SchoolPanel));
        SchoolPanel shcoolPanel = PanelManager.GetInstance().GetPanel(Config.SchoolPanel) as SchoolPanel;
        if (shcoolPanel != null && shcoolPanel.gameObject.activeSelf)
        {
            shcoolPanel.OnCheckCaptains();
        }
    }
    /// <summary>
    /// 前一页
    /// </summary>
    public void PageUp()
    {
        // viewIndex changes at once, but the new page is drawn only after the start animation
        // finishes inside the coroutine.
        if (viewIndex != 0)
        {
            viewIndex--;
            GameManager.GetInstance().StartCoroutine(PageUpE());
        }
    }
    public System.Collections.IEnumerator PageUpE()
    {
        pageAni.Play("PageUpStart");
        // Waits for the start clip, leaving early if this object or the animation is gone or
        // inactive.
        while (this.gameObject != null && this.gameObject.activeSelf && pageAni != null && pageAni.isPlaying)
        {
            yield return 1;
        }
        Refresh();
        if (this.gameObject != null && this.gameObject.activeSelf && pageAni != null)
        {
            pageAni.Play("PageUpEnd");
        }
        while (pageAni.isPlaying)
        {
            yield return 1;
        }
        // After the end clip, any leftover x offset is reset to 0, and the animated object is
        // deactivated and reactivated.
        if (pageAni.transform.localPosition.x != 0)
        {
            pageAni.transform.localPosition = new Vector3(0, pageAni.transform.localPosition.y, pageAni.transform.localPosition.z);
        }
        pageAni.gameObject.SetActive(false);
        pageAni.gameObject.SetActive(true);
    }
    /// <summary>
    /// 后一页
    /// </summary>
    public void PageDown()
    {
        if (viewIndex < totalPage - 1)
        {
            viewIndex++;
            GameManager.GetInstance().StartCoroutine(PageDownE());
        }
    }
    /// <summary>
    /// Same sequence as PageUpE, using the PageDown clips.
    /// </summary>
    public System.Collections.IEnumerator PageDownE()
    {
        pageAni.Play("PageDownStart");
        while (this.gameObject != null && this.gameObject.activeSelf && pageAni != null && pageAni.isPlaying)
        {
            yield return 1;
        }
        Refresh();
        if (this.gameObject != null && this.gameObject.activeSelf && pageAni != null)
        {
            pageAni.Play("PageDownEnd");
        }
        while (pageAni.isPlaying)
        {
            yield return 1;
        }
        if (pageAni.transform.localPosition.x != 0)
        {
            pageAni.transform.localPosition = new Vector3(0, pageAni.transform.localPosition.y, pageAni.transform.localPosition.z);
        }
        pageAni.gameObject.SetActive(false);
        pageAni.gameObject.SetActive(true);
    }
    /// <summary>
    /// 全选拉取军官
    /// </summary>
    public void FireAll()
    {
        // Flips bulk-fire mode. Leaving it clears the handler's selection and the B/C/D select-all
        // toggles.
        IsNeedFireAll = !IsNeedFireAll;
        if (!IsNeedFireAll)
        {
            captainController.SelectCapList.Clear();

            //清空全选按钮
            Toggle_B.value = false;
            Toggle_C.value = false;
            Toggle_D.value = false;

        }
        List<GameObject> list = captainItemListPool.GetItemList();
        for (int i = 0; i < list.Count; i++)
        {
            // Only the pooled objects of the current page are updated, through their OfficerItem
            // component, a different component from the ShiphouseCaptainItem used by
            // captainItemList.
            list[i].GetComponent<OfficerItem>().IsNeedFire = IsNeedFireAll;
        }
        Refresh();
    }
    public void ApplyFireReturnGoods()
    {
        // Collects the selected officers' ids in selection order; an empty selection sends an
        // empty list.
        List<int> captains = new List<int>();
        for (int i = 0; i < captainController.SelectCapList.Count; i++)
        {
            captains.Add(captainController.SelectCapList[i].id);
        }
        OfficerAction.GetInstance().ApplyFireCapForGoods(captains);
    }
    /// <summary>
    /// 选择B级船长
    /// </summary>
    public void SelectB()
    {
        // The toggle state decides whether all B-quality officers are added to or removed from the
        // handler's selection, and Refresh then redraws the page. SelectC and SelectD do the same
        // for their grades.
        if (Toggle_B.value)
        {
            captainController.AddSelectCaptainByLv(CaptainQualityType.B);
        }
        else
        {
            captainController.RemoveSelectCaptainByLv(CaptainQualityType.B);
        }
        Refresh();
    }
    /// <summary>
    /// 选择C级船长
    /// </summary>
    public void SelectC()
    {
        if (Toggle_C.value)
        {
            captainController.AddSelectCaptainByLv(CaptainQualityType.C);
        }
        else
        {
            captainController.RemoveSelectCaptainByLv(CaptainQualityType.C);
        }
        Refresh();
    }
    /// <summary>
    /// 选择D级船长
    /// </summary>
    public void SelectD()
    {
        if (Toggle_D.value)
        {
            captainController.AddSelectCaptainByLv(CaptainQualityType.D);
        }
        else
        {
            captainController.RemoveSelectCaptainByLv(CaptainQualityType.D);
        }
        Refresh();
    }
    /// <summary>
    /// 过滤军官。
    /// </summary>
    public void OnFilterCaptain()
    {
        // Only shows or hides the filter panel; the filter takes effect when
        // CheckFilterCaptainList runs.
        filterObj.SetActive(!filterObj.activeSelf);
    }
    /// <summary>
    /// 检查过滤条件。
    /// </summary>
    public void CheckFilterCaptainList()
    {
        // Rebuilds the filtered list and page count before redrawing, so the quality toggles are
        // applied.
        ChangeList();
        Refresh();
    }

    ShipHouseController shipHouseController
    {
        // The as cast yields null when the handler is of another type; ChangeList reads
        // curSelectShip through it.
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse) as ShipHouseController; }
    }
    #endregion
}
