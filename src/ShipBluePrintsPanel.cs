/*
 * Drives the ship blueprint screen. Blueprints are grouped by level into pages, and the page shown
 * is chosen by swipes in Update, by the page-point items or by the star toggles. Each of these
 * paths ends in Refresh, which restarts SetValue; SetValue waits for the page animation to stop
 * and then fills the shipItem_list slots with the ships of level PageIndex. Ship items call back
 * through the static instance to open the detail, buy or finish windows. Those windows store the
 * chosen ship in the controller's CurShip, and the confirm handlers read CurShip to send requests
 * through ShipBluePrintsAction.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using System;

public class ShipBluePrintsPanel : BasePanel
{
    #region 界面变量

    private const string Dev = "Label_Dev";
    private const string Buy = "Label_Build";
    private const string Sale = "Label_Sale";
    private const string FinishQuite = "Label_FinishQuite";
    /// <summary>
    /// Start sets this to the live panel, and ship items reach the panel through GetInstance.
    /// </summary>
    private static ShipBluePrintsPanel Instance;

    private UILabel FunBtn;                  // 按钮功能
    /// <summary>
    /// Maps each ship item's transform to its ship id. ShipOnClick reads the id from here, and
    /// Refresh walks the keys to refresh and reselect items.
    /// </summary>
    private Dictionary<Transform, int> shipList = new Dictionary<Transform, int>();

    /// <summary>
    /// Highlight frame that ShipOnClick moves under the clicked item.
    /// </summary>
    private GameObject Chose;               // 高亮的图片
    public Transform ShipTips;       // 弹出的解析的窗口
    /// <summary>
    /// Id of the selected ship; Refresh reselects the item whose ID matches it.
    /// </summary>
    public short CurrentID;
    public List<int> ShipInfoList = new List<int>();
    /// <summary>
    /// Refresh sets this to 0 when the controller has no development id and to 1 otherwise;
    /// FinishDev resets it to 0.
    /// </summary>
    public int State = 0;
    public UIGrid buyCurrencyGrid;
    private UIItemListPool buyCurrencyListPool = new UIItemListPool();
    public UINum SaleNum;

    #region 延时购买，开发时的窗口
    //----------------------------------------------------------
    //图纸开发时的窗口
    public UILabel DiamondDev;
    //----------------------------------------------------------
    #endregion

    #region 弹出的窗口
    public GameObject BuyMaterial;
    public GameObject FinishMaterial;

    #endregion

    public GameObject GoShipHouse;
    public UILabel PrestigeLabel;               // 声望的label
    public GameObject Grid;
    public UIGrid pagePointGrid;
    private GameObject CurrentShip;
    public GameObject TipWindows;

    public List<ShipIconItem> shipItem_list;    //图纸item

    private UIItemListPool itemListPool = new UIItemListPool();

    public Animation shipAni;
    /// <summary>
    /// Highest page index. Pages run from 0 to MaxdIndex, so there are MaxdIndex + 1 page points;
    /// Init sets it to 5 or 6.
    /// </summary>
    int MaxdIndex = 6;
    #endregion

    #region  图纸星星LevelList

    public List<UIToggle> Stars_Toggle;
    public Animation lineAnimation;

    #endregion

    #region 单例模式
    /// <summary>
    /// Returns Instance, which Start sets to the live panel.
    /// </summary>
    public static ShipBluePrintsPanel GetInstance()
    {
        if (Instance == null)
        {
            Instance = new ShipBluePrintsPanel();

        }
        return Instance;
    }

    #endregion

    #region Handle
    private ShipBluePrintsController blueprints
    {
        get { return (ShipBluePrintsController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipBluePrints); }
    }

    private CurrencyController currency
    {
        get { return (CurrencyController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CURRENCY); }
    }

    /// <summary>
    /// True once the mission guide is finished; Update ignores swipes until then.
    /// </summary>
    private bool IsFinishGuide
    {
        get { return guiddeController.IsFinishGuide(GuideType.Mission); }
    }

    GuideController guiddeController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUIDE) as GuideController;
        }
    }

    #endregion

    #region 挑战页码---------------------------
    /// <summary>
    /// Current page, which is also the ship level whose blueprints SetValue shows; the paging
    /// methods keep it within 0 to MaxdIndex.
    /// </summary>
    private int PageIndex = 0;
    /// <summary>
    /// Pointer position at press, compared with the release position to detect a swipe.
    /// </summary>
    private float Down_x, Down_y;      // 触屏摁下的x和y
    private float Up_x, Up_y;          // 触屏弹起的x和y
    public UIScrollBar bar;
    public GameObject arrow;

    Player player
    {
        get
        {
            return GameManager.GetInstance().GetPlayer();
        }
    }
    #endregion

    #region 初始化

    /// <summary>
    /// Registers this component as the singleton and loads the ship list for the player's school.
    /// It then hides the buy, finish and ship-house popups so the panel opens with none of them
    /// showing.
    /// </summary>
    void Start()
    {
        Instance = this;
        Player pl = GameManager.GetInstance().GetPlayer();
        ShipInfoList = blueprints.GetShipList((byte)pl.school);

        //先把不需要的东西全部关掉
        BuyMaterial.SetActive(false);
        FinishMaterial.SetActive(false);
        GoShipHouse.SetActive(false);
    }

    public override IEnumerator Init()
    {
        // Both pools start with 5 items under their grids; Refresh later resizes the page-point
        // pool to MaxdIndex + 1.
        itemListPool.Init(Config.ShipBlueShipTypeItem, 5,pagePointGrid.gameObject);
        buyCurrencyListPool.Init(Config.CurrencyOrItem, 5, buyCurrencyGrid.gameObject);

        var list = blueprints.GetShipForLv(6);

        var state = GameManager.GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.AircraftCarrier);
        // A page index 6 exists only when level 6 has blueprints and the aircraft-carrier function
        // is open. For example, an empty level-6 list gives MaxdIndex 5 and pages 0 to 5.
        if (list.Count > 0 && state == FunctionShieldState.Open)
        {
            MaxdIndex = 6;
        }
        else
        {
            MaxdIndex = 5;
        }
        yield break;
    }

    /// <summary>
    /// Turns a horizontal swipe into a page change: the press position is stored, and on release
    /// the horizontal distance alone decides. Moving right past the threshold calls PageRight
    /// (previous page), and moving left calls PageLeft (next page).
    /// </summary>
    void Update()
    {
        // 判定是移动平台还是PC --> 左右滑动屏幕
        switch (Application.platform)
        {
            #region 移动平台
            case RuntimePlatform.Android:
            case RuntimePlatform.IPhonePlayer:
            case RuntimePlatform.WP8Player:
                if (Input.touchCount == 1)
                {

                    if (Input.GetTouch(0).phase == TouchPhase.Began)
                    {
                        // Reads mousePosition rather than the touch position, relying on Unity
                        // mirroring a single touch into the mouse position.
                        Down_x = Input.mousePosition.x;
                        Down_y = Input.mousePosition.y;
                    }
                    else if (Input.GetTouch(0).phase == TouchPhase.Ended)
                    {

                        Up_x = Input.mousePosition.x;
                        Up_y = Input.mousePosition.y;

                        
                        if (!IsFinishGuide)
                            return;

                        // The mobile threshold is 150 pixels. Pressing at x=100 and releasing at
                        // x=300 gives -200, so the previous page opens.
                        if ((Down_x - Up_x) < -150f)
                        {
                            this.PageRight();
                        }
                        else if ((Down_x - Up_x) > 150f)
                        {
                            this.PageLeft();
                        }
                    }
                }
                break;
            #endregion

            #region PC
            case RuntimePlatform.OSXEditor:
            case RuntimePlatform.OSXPlayer:
            case RuntimePlatform.WindowsPlayer:
            case RuntimePlatform.WindowsWebPlayer:
            case RuntimePlatform.WindowsEditor:
                if (Input.GetMouseButtonDown(0))
                {
                    Down_x = Input.mousePosition.x;
                    Down_y = Input.mousePosition.y;
                }
                else if (Input.GetMouseButtonUp(0))
                {
                    Up_x = Input.mousePosition.x;
                    Up_y = Input.mousePosition.y;
                    
                    if (!IsFinishGuide)
                        return;

                    // PC uses a 100-pixel threshold; a shorter drag changes nothing.
                    if ((Down_x - Up_x) < -100f)
                    {
                        this.PageRight();
                    }
                    else if ((Down_x - Up_x) > 100f)
                    {
                        this.PageLeft();
                    }                
                }
                break;
            #endregion
        }
    }

    /// <summary>
    /// Rebuilds the panel from controller state and restarts SetValue. Any change to PageIndex must
    /// be followed by a call to this method, or the ship slots will not follow the new page.
    /// </summary>
    public override void Refresh()
    {
        base.Refresh();
        
        foreach (Transform t in shipList.Keys)
        {
            t.GetComponent<ShipIconItem>().Refresh();
        }
        if (blueprints.DevelopmentID == 0)
        {
            State = 0;
        }
        else
        {
            State = 1;
        }

        foreach (Transform t in shipList.Keys)
        {
            if (t.GetComponent<ShipIconItem>().ID == CurrentID)
            {
                ShipOnClick(t.gameObject);
            }
        }
        // StopCoroutine with a string only stops coroutines started with that string, which is why
        // both calls use the name. Stopping before starting keeps a single SetValue running, so
        // quick page turns fill the slots only for the latest PageIndex.
        StopCoroutine("SetValue");
        StartCoroutine("SetValue");
        this.PrestigeLabel.text = GameManager.GetInstance().GetPlayer().ToChineseK(GameManager.GetInstance().GetPlayer().prestige);

        
        
        // One page point per page: with MaxdIndex 6 the pool holds 7 items, and only the one at
        // PageIndex is toggled on.
        itemListPool.Refresh(MaxdIndex + 1);
        for (int i = 0; i < MaxdIndex + 1; i++)
        {
            var item = itemListPool.GetItemList()[i];
            var st = item.GetComponent<ShipBlueShipTypeItem>();
            if (i == PageIndex)
            {
                st.SetItem(i, true);
            }
            else
            {
                st.SetItem(i, false);
            }
        }
        pagePointGrid.Reposition();
        return;
    }

    void CheckGuide()
    {
        GuideController gd = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUIDE) as GuideController;
        if (gd.CurGuide != null)
        {
            if (gd.CurGuide is GuideForBluePrints)
            {
               
            }
        }
    }

    /// <summary>
    /// When the controller's countdown reaches zero while a development id is set, clears the id
    /// before requesting completion, so later calls skip the request. The byte passed here is 0,
    /// whereas FinishDev passes 1.
    /// </summary>
    void TimeCount()
    {
        if (blueprints.Timecount.currentTime <= 0 && blueprints.DevelopmentID != 0)
        {
            blueprints.DevelopmentID = 0;
            byte temp = new byte();
            ShipBluePrintsAction.GetInstance().ApplyFinishDev(temp);
        }
    }

    // 将秒转化为String --> HH:MM:SS
    private string TimeToString(int time)
    {
        // No zero padding: 3725 seconds gives h=1, m=62%60=2 and s=5, so the result is "1:2:5".
        int h = time / 3600;
        int m = (time / 60) % 60;
        int s = time % 60;
        return h.ToString() + ":" + m.ToString() + ":" + s.ToString();
    }

    private void ShipOnClick(GameObject sender)
    {
        // Reparenting and then zeroing the local position puts the highlight on the clicked item's
        // origin.
        Chose.transform.parent = sender.transform;
        Chose.transform.localPosition = Vector3.zero;

        BluePrintStateItem state = (BluePrintStateItem)sender.GetComponent<ShipIconItem>().GetItemValue();
        // The sender's transform must be a key of shipList, because the dictionary indexer throws
        // otherwise.
        CurrentID = (short)shipList[sender.transform];
        CurrentShip = sender;
    }

    /// <summary>
    /// Closes the detail window in the reverse order of ShowDetails. The detail clip matching the
    /// parity of tmpPrintIndex plays backward, and CloseDetail then rewinds the connecting line.
    /// </summary>
    void CancelOnClick()
    {
        Animation ani = ShipTips.GetComponent<Animation>();
        if ((tmpPrintIndex & 1) == 1)
        {
            // Setting time to length with speed -1 plays the clip backward from its last frame.
            ani["ShowDetails"].time = ani["ShowDetails"].length;
            ani["ShowDetails"].speed = -1f;
            ani.Play("ShowDetails");
        }
        else if ((tmpPrintIndex & 1) == 0)
        {
            ani["ShowDetailsLeft"].time = ani["ShowDetailsLeft"].length;
            ani["ShowDetailsLeft"].speed = -1f;
            ani.Play("ShowDetailsLeft");
        }

        StartCoroutine(CloseDetail(ani));
    }

    IEnumerator CloseDetail(Animation ani)
    {
        // Polls each frame until the reversed detail clip ends, so the line retracts only after
        // the window has folded.
        while (ani.isPlaying)
        {
            yield return 1;
        }
        lineAnimation["LineAni"].time = lineAnimation["LineAni"].length;
        lineAnimation["LineAni"].speed = -1f;
        lineAnimation.Play();
    }

    /// <summary>
    /// Opens the tip window in buy mode and lists the ship's purchase currencies. The CurShip
    /// stored here is what BuySure, BuyShip and BuyShipByDim read later.
    /// </summary>
    public void ShowBuy(BluePrintsShip t_ship)
    {
        TipWindows.SetActive(true);
        BuyMaterial.SetActive(true);
        FinishMaterial.SetActive(false);
        var needList = t_ship.GetShipInfo.buyNeedCurrencyList;

        buyCurrencyListPool.Refresh(needList, "SetItem","");

        blueprints.CurShip = t_ship;
    }

    public void DevShip(BluePrintsShip t_ship)
    {
        
        TipWindows.SetActive(true);
        
    }

    CurrencyController currencyController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CURRENCY) as CurrencyController;
        }
    }

    public void ShowFinish(BluePrintsShip t_ship)
    {
        TipWindows.SetActive(true);
        BuyMaterial.SetActive(false);
        FinishMaterial.SetActive(true);

        // The diamond price is derived from the controller's remaining development time at the
        // moment the window opens.
        DiamondDev.text = GameManager.GetInstance().GetPlayer().ToChineseK(currencyController.CostNeedDiamond(blueprints.Timecount.currentTime));
        blueprints.CurShip = t_ship;
    }

    /// <summary>
    /// Slot index of the last detail opened; its parity picks which clip CancelOnClick reverses.
    /// </summary>
    private int tmpPrintIndex;

    /// <summary>
    /// Places the connecting line by slot index and plays it, followed by the detail window. Odd
    /// slots sit on the right at x=215 with y rotation 0, and even slots sit on the left at x=-215
    /// with a 180-degree turn that mirrors the line. Slot 5 reuses slot 3's spot, and any other
    /// value leaves the line where it is.
    /// </summary>
    public void ShowDetails(BluePrintsShip t_ship, int index)
    {
#region  设置面板位置
        Vector3 pos = lineAnimation.transform.localPosition;
        Quaternion roa = lineAnimation.transform.localRotation;
        switch (index)
        {
            case 1://右上
                pos = new Vector3(215, 0, pos.z);
                roa = Quaternion.Euler(roa.eulerAngles.x, 0, roa.eulerAngles.z);
                break;
            case 2://左上
                pos = new Vector3(-215, 90, pos.z);
                roa = Quaternion.Euler(roa.eulerAngles.x, 180, roa.eulerAngles.z);
                break;
            case 3://右下
                pos = new Vector3(215, -230, pos.z);
                roa = Quaternion.Euler(roa.eulerAngles.x, 0, roa.eulerAngles.z);
                break;
            case 4://左下
                pos = new Vector3(-215, -140, pos.z);
                roa = Quaternion.Euler(roa.eulerAngles.x, 180, roa.eulerAngles.z);
                break;
            case 5://右下
                pos = new Vector3(215, -230, pos.z);
                roa = Quaternion.Euler(roa.eulerAngles.x, 0, roa.eulerAngles.z);
                break;
        }
        lineAnimation.transform.localPosition = pos;
        lineAnimation.transform.localRotation = roa;
#endregion
        tmpPrintIndex = index;
        ShipTips.gameObject.SetActive(true);
        Animation animation = ShipTips.GetComponent<Animation>();
        string showDetailsName = string.Empty;
        // An odd index plays ShowDetails and an even index plays ShowDetailsLeft, matching the
        // side chosen above.
        if ((index & 1) == 1)
        {
            animation["ShowDetails"].speed = 1f;
            showDetailsName = "ShowDetails";
        }
        else if ((index & 1) == 0)
        {
            animation["ShowDetailsLeft"].speed = 1f;
            showDetailsName = "ShowDetailsLeft";
        }
        ShipTips.gameObject.GetComponent<BluePrintsTipItem>().SetItemValue(t_ship);
        blueprints.CurShip = t_ship;
        StartCoroutine(ShowDetailE(animation, showDetailsName));
    }

    /// <summary>
    /// Plays the line forward and waits each frame until it stops before opening the detail clip.
    /// </summary>
    IEnumerator ShowDetailE(Animation anim,string name)
    {
        lineAnimation["LineAni"].speed = 1f;
        lineAnimation.Play();
        while ( lineAnimation.isPlaying )
        {
            yield return 1;
        }

        anim.Play(name);
    }

    #endregion

    #region tip触发事件

    /// <summary>
    /// Sends the development request for CurShip, which one of the Show methods must have set.
    /// </summary>
    public void DevSure()
    {
        TipWindows.SetActive(false);
        ShipBluePrintsAction.GetInstance().ApplyDevelopment((short)blueprints.CurShip.id);
    }

    public void FinishSure()
    {
        TipWindows.SetActive(false);
        ShipTips.gameObject.SetActive(false);
        // Hands the ship's timer to a time-to-diamond tip, naming FinishDev on this object as the
        // method to call and passing "1$" followed by the ship id.
        TipManager.GetInstance().ShowTimeToDimTip(blueprints.CurShip.time, gameObject, "FinishDev", "1$" + blueprints.CurShip.id);
    }

    public void BuySure()
    {
        // UseAllCurrency also receives the name BuyShipByDim, which sends the same buy request
        // with 1 instead of 0. A true return buys here with mode 0.
        if (currency.UseAllCurrency(blueprints.CurShip.GetShipInfo.buyNeedCurrencyList, gameObject, "BuyShipByDim"))
        {
            BuyShip();
        }
    }

    public void BuyShip()
    {
        TipWindows.SetActive(false);
        ShipBluePrintsAction.GetInstance().ApplyBuy((short)blueprints.CurShip.id, 0);
    }

    public void BuyShipByDim()
    {
        TipWindows.SetActive(false);
        ShipBluePrintsAction.GetInstance().ApplyBuy((short)blueprints.CurShip.id, 1);
    }

    /// <summary>
    /// Requests completion with 1 and marks that nothing is under development.
    /// </summary>
    public void FinishDev()
    {
        byte id = 1;
        ShipBluePrintsAction.GetInstance().ApplyFinishDev(id);

        State = 0;
    }

    private void CheckShip()
    {
        ShipTips.gameObject.SetActive(true);
        ShipTips.gameObject.GetComponent<BluePrintsTipItem>().SetItemValue((int)CurrentID);
    }

    #endregion

    #region 跳转

    void GoToShipHouse()
    {
        GoShipHouse.SetActive(false);
        ShipHouseController sh = (ShipHouseController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse);
        sh.ToViewShip(blueprints.CurShip.id);
    }

    #endregion

    #region 页码操作

    /// <summary>
    /// Each checked toggle named Star0 to Star5 sets PageIndex to its digit, so when several are
    /// checked the last one in list order wins. Toggles with other names leave the page unchanged.
    /// </summary>
    public void ChangeStarList()
    {
        for (int i = 0; i < Stars_Toggle.Count; i++)
        {
            if (Stars_Toggle[i].value)
            {
                switch (Stars_Toggle[i].gameObject.name)
                {
                    case "Star0":
                        PageIndex = 0;
                        break;
                    case "Star1":
                        PageIndex = 1;
                        break;
                    case "Star2":
                        PageIndex = 2;
                        break;
                    case "Star3":
                        PageIndex = 3;
                        break;
                    case "Star4":
                        PageIndex = 4;
                        break;
                    case "Star5":
                        PageIndex = 5;
                        break;
                }
            }
        }
        this.Refresh();
    }

    public void Close()
    {
        GoShipHouse.SetActive(false);
    }

    public void CloseTip()
    {
        TipWindows.SetActive(false);
    }

    /// <summary>
    /// Next page: the index rises by one up to MaxdIndex, the scroll bar returns to 0, and the page
    /// clip plays forward. On the last page nothing happens.
    /// </summary>
    public void PageLeft()
    {
        if (PageIndex < MaxdIndex)
        {
            bar.value = 0;
            PageIndex++;
            this.Refresh();
            shipAni["BluePrintsPageLeft"].speed = 1.0f;
            shipAni.Play("BluePrintsPageLeft");
        }
    }

    /// <summary>
    /// Jumps straight to the last page and plays the forward clip.
    /// </summary>
    public void PageLeftTop()
    {
        if (PageIndex < MaxdIndex)
        {
            PageIndex = MaxdIndex;                              //这里可以修改向左滑动屏幕一直到顶部
            this.Refresh();
            shipAni["BluePrintsPageLeft"].speed = 1.0f;
            shipAni.Play("BluePrintsPageLeft");
        }
    }

    /// <summary>
    /// Jumps to page 0 and plays the page clip backward.
    /// </summary>
    public void PageRightTop()
    {
        if (PageIndex > 0)
        {
            PageIndex = 0;                                    //这里可以修改向右滑动屏幕一直到顶部
            this.Refresh();
            shipAni["BluePrintsPageLeft"].time = shipAni["BluePrintsPageLeft"].length;
            shipAni["BluePrintsPageLeft"].speed = -1.0f;
            shipAni.Play("BluePrintsPageLeft");
        }
    }

    /// <summary>
    /// Previous page, the mirror of PageLeft: the index falls by one down to 0, and the same clip
    /// plays backward from its end.
    /// </summary>
    public void PageRight()
    {
        if (PageIndex > 0)
        {
            bar.value = 0;
            PageIndex--;
            this.Refresh();
            shipAni["BluePrintsPageLeft"].time = shipAni["BluePrintsPageLeft"].length;
            shipAni["BluePrintsPageLeft"].speed = -1.0f;
            shipAni.Play("BluePrintsPageLeft");
        }
    }

    /// <summary>
    /// Polls every 0.1 s until the page animation stops, then fills the slots with the blueprints
    /// of level PageIndex. Slots past the end of the list get null, which hides them: 3 ships and 5
    /// slots leave 2 slots hidden. The arrow shows only when more than 4 ships are listed.
    /// </summary>
    IEnumerator SetValue()
    {
        while (shipAni.isPlaying)
        {
            yield return new WaitForSeconds(0.1f);
        }
        List<BluePrintsShip> li = blueprints.GetShipForLv(PageIndex);
        for (int i = 0; i < shipItem_list.Count; i++)
        {
            if (i < li.Count)
            {
                shipItem_list[i].SetItemValue(li[i]);
            }
            else
            {
                shipItem_list[i].SetItemValue(null);
            }
        }
        if (li.Count > 4)
        {
            arrow.SetActive(true);
        }
        else
        {
            arrow.SetActive(false);
        }

    }
    #endregion

    /// <summary>
    /// Returns the slot whose ship equals CurShip under ==, or null when no slot shows it.
    /// </summary>
    public ShipIconItem GetItemView()
    {
        for (int i = 0; i < shipItem_list.Count; i++)
        {
            if (blueprints.CurShip == (BluePrintsShip)shipItem_list[i].GetItemValue())
            {
                return shipItem_list[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Called by a page-point item with its index; it jumps to that page without playing the page
    /// clip.
    /// </summary>
    public void SelectShipType(int index)
    {
        bar.value = 0;
        PageIndex = index;
        this.Refresh();
    }

    /// <summary>
    /// Resets the building camera before showing the player panel.
    /// </summary>
    public override void ReturnBack()
    {
        BuildingCamera.instance.CameraReset();
        PanelManager.GetInstance().ShowPanel(Config.PlayerPanel, false, false);
    }

    public void OnReturnShipHouse()
    {
        PanelManager.GetInstance().ShowPanel(Config.ShipHouse, false, false);
    }
}
