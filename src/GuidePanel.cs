/*
 * Drives one tutorial step on screen. Show starts the Init coroutine on the GameManager, which
 * waits for the target panel and any dialogue, then marks the control the player must use. For a
 * panel button, the ring is placed on the button and CopyGo hooks its click to ClickBtn. For a
 * building, a UIFollowTarget ring tracks the 3D object and Listener waits for its ClickOnMe event.
 * In the ship house, either a swipe caught in Update or a restricted fleet layout from
 * CheckShipTeam is used. Except when ClickBtn finds a message to wait for, each path ends with
 * DoNextStep on the controller's current guide.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GuidePanel : BasePanel
{
    public UISprite background;
    public UISprite buttonbackground;
    /// <summary>
    /// Set in Awake, so GetInstance returns the most recently awoken panel, and null before any has
    /// awoken.
    /// </summary>
    public static GuidePanel instance;
    private GameObject buttoncopyed;
    public GameObject Left;
    public GameObject Right;
    public GameObject Row;
    public GameObject Middle;
    public UILabel word;
    public GameObject PlotWindow;
    public UILabel Plot_Text;
    /// <summary>
    /// Set by Init for the ship house arrow steps and cleared by Update on the first horizontal
    /// swipe, so one swipe advances the guide exactly once.
    /// </summary>
    private bool CanSlide;
    public bool FollowPos;
    public GameObject TeamParent;
    public GameObject TeamCllider1;
    public GameObject TeamCllider2;
    public GameObject TeamCllider3;
    public GameObject TeamCllider4;
    public GameObject TeamCllider1_2;
    public GameObject TeamCllider1_3;
    public GameObject TempTrans;
    public GameObject TryGuideLabel;
    public UILabel Try_Label;
    public GameObject Icon1;
    public GameObject Icon2;
    public GameObject Icon3;
    /// <summary>
    /// Init and CheckShipTeam use this list rather than the single TeamCllider fields.
    /// CheckShipTeam picks entries by GameObject name, so the names in the scene must match the
    /// strings it compares against.
    /// </summary>
    public List<GameObject> TeamColliders;
    private GameObject LastParent;
    private bool CanJumpGuide;
    /// <summary>
    /// Seconds spent waiting for a button in the type 0 loop. It is not reset when Init starts,
    /// only in CopyGo or when the loop ends without a button.
    /// </summary>
    private float JumpTime;
    private string ButtonName;
    /// <summary>
    /// True while the dialogue window is up; Init polls it every frame and goes on only after Next
    /// clears it.
    /// </summary>
    public bool IsShowPlot;
    /// <summary>
    /// Step data kept from the last Init, so ClickBtn and ClickMySelf can read it after the
    /// coroutine has moved on.
    /// </summary>
    private GuidePool.GuideItemInfo curInfo;
    private Transform tmepParent;
    public GameObject Ring;
    /// <summary>
    /// The button the ring sits on. Update follows it while the controller's FollowPos is set, and
    /// ClickBtn clears it.
    /// </summary>
    private GameObject Btn_GameObject;

    /// <summary>
    /// Parallel lists read by ClearGoList. Entry i of each describes the same object, its original
    /// parent and its original local position, so they must be filled and cleared together.
    /// </summary>
    private List<GameObject> goList = new List<GameObject>();
    private List<GameObject> goParentList = new List<GameObject>();
    private List<Vector3> goPosList = new List<Vector3>();

    private static Dictionary<string, int> alr;
    private static Dictionary<string, int> als;

    /// <summary>
    /// Seconds the type 0 loop waits for its button to appear before it calls FinishAll on the
    /// controller.
    /// </summary>
    private float WaitTime = 18f;

    /// <summary>
    /// Key of the voice clip ShowPlot last started, so the next step can stop it before playing a
    /// different one.
    /// </summary>
    private string lastInfoVoice = "001";

    /// <summary>
    /// Fetched from the player's handlers on every access rather than cached.
    /// </summary>
    public GuideController guideController
    {
        get
        {
            return (GuideController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUIDE);
        }
    }

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Runs two independent checks each frame: the swipe that completes an arrow step, and keeping
    /// the ring on the tracked button.
    /// </summary>
    private void Update()
    {
        if (CanSlide)
        {
            // On iPhone, the first touch must move more than 10 pixels sideways in one frame.
            // Elsewhere, the left mouse button must be held while the Mouse X axis passes beyond
            // plus or minus 1. In both cases CanSlide is cleared first, so the step advances only
            // once.
            switch (Application.platform)
            {
                case RuntimePlatform.IPhonePlayer:
                    if (Input.touchCount > 0)
                        if (Input.GetTouch(0).deltaPosition.x > 10 || Input.GetTouch(0).deltaPosition.x < -10)
                        {
                            CanSlide = false;
                            Row.SetActive(false);
                            if (this.guideController.CurGuide != null)
                                this.guideController.CurGuide.DoNextStep();
                        }
                    break;
                default:
                    if (Input.GetMouseButton(0))
                        if (Input.GetAxis("Mouse X") > 1 || Input.GetAxis("Mouse X") < -1)
                        {
                            CanSlide = false;

                            Row.SetActive(false);
                            if (this.guideController.CurGuide != null)
                                this.guideController.CurGuide.DoNextStep();
                        }
                    break;
            }
        }


        // The position is copied every frame, so the ring stays on the button even if the button
        // moves; ClickBtn clears Btn_GameObject to end this.
        if (guideController.FollowPos && Btn_GameObject != null)
        {
            Ring.transform.position = Btn_GameObject.transform.position;
        }
    }

    public static GuidePanel GetInstance()
    {
        return instance;
    }

    // Use this for initialization
    void Start()
    {
        // Shows exactly one of the three icons, chosen by account area: Korea uses Icon2, America
        // uses Icon3, and any other area uses Icon1.
        if (AccountControl.GetInstance().GetAreaType() == AreaType.Korea)
        {
            Icon1.SetActive(false);
            Icon2.SetActive(true);
            Icon3.SetActive(false);
        }
        else if (AccountControl.GetInstance().GetAreaType() == AreaType.America)
        {
            Icon1.SetActive(false);
            Icon2.SetActive(false);
            Icon3.SetActive(true);
        }
        else
        {
            Icon1.SetActive(true);
            Icon2.SetActive(false);
            Icon3.SetActive(false);
        }
    }

    public override void Refresh()
    {
        base.Refresh();
    }

    /// <summary>
    /// Puts each saved object back under its saved parent at its saved local position, or destroys
    /// it when that parent no longer exists, then empties all three lists. Entries whose object is
    /// already gone are skipped.
    /// </summary>
    public void ClearGoList()
    {
        for (int i = 0; i < goList.Count;i++ )
        {
            GameObject go = goList[i];
            if (go != null)
            {
                if(goParentList[i] != null)
                {
                    go.transform.parent = goParentList[i].transform;
                    go.transform.localPosition = new Vector3(goPosList[i].x, goPosList[i].y, goPosList[i].z);
                    // Switching the object off and on again makes its components run OnDisable and
                    // OnEnable under the restored parent.
                    NGUITools.SetActive(go, false);
                    NGUITools.SetActive(go, true);
                }
                else
                {
                    // A failing destroy is only logged, so the loop still handles the remaining
                    // entries and the lists are still cleared.
                    try
                    {
                        NGUITools.Destroy(go);
                    }
                    catch(Exception e)
                    {
                        Debug.Log(e.ToString());
                    }
                }
            }
        }

        goPosList.Clear();
        goParentList.Clear();
        goList.Clear();
    }

    /// <summary>
    /// Type 0 waits for a panel button and rings it, type 2 only waits for the panel, and type 3
    /// sets up fleet slots in the ship house. Panels named ShipHouse or BuildView get their own
    /// arrow or building handling whatever the type. The order is: wait for the panel, show the
    /// dialogue, wait for the controller's NeedWaiting, then mark the target.
    /// </summary>
    public IEnumerator Init(GuidePool.GuideItemInfo info, int type, string panelname, string buttonname)
    {
        // Everything from the previous step is hidden first, so only the parts this step turns on
        // are visible.
        Right.SetActive(false);
        Left.SetActive(false);
        Middle.SetActive(false);
        PlotWindow.SetActive(false);
        TeamParent.SetActive(false);
        Ring.SetActive(false);
        ButtonName = buttonname;
        BasePanel bp = null;
        // bp is looked up only for types 0 and 2. It is polled every 0.2 seconds with no time
        // limit, so a panel that never appears keeps the coroutine waiting.
        if (type == 0 || type == 2)
        {
            while (bp == null)
            {
                bp = PanelManager.GetInstance().GetPanel(panelname);
                yield return new WaitForSeconds(0.2f);
            }
            background.gameObject.SetActive(true);
        }
        // The campaign panel gets an extra half second before the dialogue is shown.
        if (panelname.Equals(Config.GuanKaPanel))
        {
            yield return new WaitForSeconds(0.5f);
        }
        // When the dialogue is "0" or empty, ShowPlot leaves IsShowPlot false and the wait below
        // is skipped.
        ShowPlot(info);
        while (IsShowPlot)
        {
            yield return null;
        }
        // The ring is hidden on every frame of this wait, so it cannot reappear while the
        // controller is still waiting.
        while (guideController.NeedWaiting)
        {
            Ring.SetActive(false);
            yield return 1;
        }
        GameObject T_Btn = null;
        // A name "guidebuttonN" picks entry N of the panel's GuideBtn_list, for N from 0 (plain
        // "guidebutton") to 27. Any other name, including the ship house, building and fleet names
        // handled further down, logs an error and leaves T_Btn null.
        switch (buttonname)
        {
            case "guidebutton":
                T_Btn = bp.GuideBtn_list[0];
                break;
            case "guidebutton1":
                T_Btn = bp.GuideBtn_list[1];
                break;
            case "guidebutton2":
                T_Btn = bp.GuideBtn_list[2];
                break;
            case "guidebutton3":
                T_Btn = bp.GuideBtn_list[3];
                break;
            case "guidebutton4":
                T_Btn = bp.GuideBtn_list[4];
                break;
            case "guidebutton5":
                T_Btn = bp.GuideBtn_list[5];
                break;
            case "guidebutton6":
                T_Btn = bp.GuideBtn_list[6];
                break;
            case "guidebutton7":
                T_Btn = bp.GuideBtn_list[7];
                break;
            case "guidebutton8":
                T_Btn = bp.GuideBtn_list[8];
                break;
            case "guidebutton9":
                T_Btn = bp.GuideBtn_list[9];
                break;
            case "guidebutton10":
                T_Btn = bp.GuideBtn_list[10];
                break;
            case "guidebutton11":
                T_Btn = bp.GuideBtn_list[11];
                break;
            case "guidebutton12":
                T_Btn = bp.GuideBtn_list[12];
                break;
            case "guidebutton13":
                T_Btn = bp.GuideBtn_list[13];
                break;
            case "guidebutton14":
                T_Btn = bp.GuideBtn_list[14];
                break;
            case "guidebutton15":
                T_Btn = bp.GuideBtn_list[15];
                break;
            case "guidebutton16":
                T_Btn = bp.GuideBtn_list[16];
                break;
            case "guidebutton17":
                T_Btn = bp.GuideBtn_list[17];
                break;
            case "guidebutton18":
                T_Btn = bp.GuideBtn_list[18];
                break;
            case "guidebutton19":
                T_Btn = bp.GuideBtn_list[19];
                break;
            case "guidebutton20":
                T_Btn = bp.GuideBtn_list[20];
                break;
            case "guidebutton21":
                T_Btn = bp.GuideBtn_list[21];
                break;
            case "guidebutton22":
                T_Btn = bp.GuideBtn_list[22];
                break;
            case "guidebutton23":
                T_Btn = bp.GuideBtn_list[23];
                break;
            case "guidebutton24":
                T_Btn = bp.GuideBtn_list[24];
                break;
            case "guidebutton25":
                T_Btn = bp.GuideBtn_list[25];
                break;
            case "guidebutton26":
                T_Btn = bp.GuideBtn_list[26];
                break;
            case "guidebutton27":
                T_Btn = bp.GuideBtn_list[27];
                break;
            default:
                Debug.LogError("This Btn is not set");
                break;
        }

        // Stored before the waits below, so ClickBtn and ClickMySelf see this step's data.
        curInfo = info;
        // Ship house arrow steps: "Left" or "Right" show one side arrow and "LeftAndRight" shows
        // the middle one. All three arm CanSlide, so Update waits for a swipe instead of a click.
        if (panelname.Equals(Config.ShipHouse))
        {
            if (buttonname == "Left")
            {
                Row.SetActive(true);
                Right.SetActive(false);
                Left.SetActive(true);
                Ring.SetActive(false);
                Middle.SetActive(false);
                PlotWindow.SetActive(false);

                this.CanSlide = true;
            }
            else if (buttonname == "Right")
            {
                Row.SetActive(true);
                Left.SetActive(false);
                Right.SetActive(true);
                Ring.SetActive(false);
                Middle.SetActive(false);
                PlotWindow.SetActive(false);

                this.CanSlide = true;
            }
            else if (buttonname == "LeftAndRight")
            {
                Row.SetActive(true);
                Left.SetActive(false);
                Right.SetActive(false);
                Ring.SetActive(false);
                Middle.SetActive(true);
                PlotWindow.SetActive(false);

                this.CanSlide = true;
            }
            else
                Row.SetActive(false);
        }
        else if (panelname == "BuildView")
        {
            // Building steps wait for three things, each polled with no time limit: the
            // PlayerPanel instance to exist, that panel to be active (its display is requested
            // again every second), and the building manager to finish init.
            yield return new WaitForSeconds(0.5f);
            guideController.FollowPos = false;
            while (PlayerPanel.instance == null)
            {
                yield return new WaitForSeconds(0.5f);
            }
            while (!PlayerPanel.instance.gameObject.activeSelf)
            {
                yield return new WaitForSeconds(1);
                PanelManager.GetInstance().ShowPanel(Config.PlayerPanel, false, false);


            }
            while (!BuildViewManager.GetInstance().FinishInit)
            {
                yield return new WaitForSeconds(1);
            }
            
            // Reactivates this panel and the background before the ring is placed over the
            // building.
            this.gameObject.SetActive(true);
            background.gameObject.SetActive(true);
            Ring.SetActive(true);
            ConstructionController buildingController = (ConstructionController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BUILDING);
            // UIFollowTarget projects the 3D target through the main camera into the UI camera's
            // space, so the ring sits over the building on screen.
            UIFollowTarget uiFollow = Ring.GetComponent<UIFollowTarget>();
            uiFollow.gameCamera = Camera.main;
            uiFollow.uiCamera = PanelManager.GetInstance().uicamera.camera;
            uiFollow.enabled = true;
            BuildView buildView = null;
            // Each building branch opens its building, moves the camera to it, points the ring at
            // it and subscribes Listener to its ClickOnMe. The camera target is the building's x
            // plus LerpX, the camera's Height, and the building's z plus LerpZ. A building at (10,
            // 0, 20) with LerpX 5, Height 30 and LerpZ -8 gives (15, 30, 12).
            if (buttonname == "SHIPHOUSE")
            {
                GameObject target = buildingController.OpenBuilding(BuildingType.SHIPHOUSE);
                Vector3 T_pos = new Vector3(target.transform.position.x + BuildingCamera.instance.LerpX, BuildingCamera.instance.Height, target.transform.position.z + BuildingCamera.instance.LerpZ);
                // The camera move runs on the GameManager, so it does not depend on this panel
                // staying active.
                GameManager.GetInstance().StartCoroutine(BuildingCamera.instance.MoveToPos(T_pos));

                uiFollow.CorrectY = 0; 
                uiFollow.target = buildingController.OpenBuilding(BuildingType.SHIPHOUSE).transform;
                buildView = buildingController.GetBuildView(BuildingType.SHIPHOUSE);
                buildingController.OpenBuilding(BuildingType.SHIPHOUSE);
                buildView.ClickOnMe += Listener;
            }
            else if (buttonname == "MAINBASE")
            {
                // MAINBASE only points the ring at the building; the camera is not moved.
                uiFollow.CorrectY = 0; 
                uiFollow.target = buildingController.OpenBuilding(BuildingType.MAINBASE).transform;
                buildView = buildingController.GetBuildView(BuildingType.MAINBASE);
                buildingController.OpenBuilding(BuildingType.MAINBASE);
                buildView.ClickOnMe += Listener;
            }
            else if (buttonname == "PRECISIONPARTMINE")
            {
                GameObject target = buildingController.OpenBuilding(BuildingType.PRECISIONPARTMINE);
                Vector3 T_pos = new Vector3(target.transform.position.x + BuildingCamera.instance.LerpX, BuildingCamera.instance.Height, target.transform.position.z + BuildingCamera.instance.LerpZ);
                GameManager.GetInstance().StartCoroutine(BuildingCamera.instance.MoveToPos(T_pos));
                // Mine buildings also open their mine view on the island panel before the ring is
                // attached.
                IslandPanel.GetInstance().ShowMineView(BuildingType.PRECISIONPARTMINE);

                uiFollow.CorrectY = 0;
                uiFollow.target = buildingController.OpenBuilding(BuildingType.PRECISIONPARTMINE).transform;
                buildView = buildingController.GetBuildView(BuildingType.PRECISIONPARTMINE);
                buildingController.OpenBuilding(BuildingType.PRECISIONPARTMINE);
                buildView.ClickOnMe += Listener;
            }
            else if (buttonname == "GOLDMINE")
            {
                GameObject target = buildingController.OpenBuilding(BuildingType.GOLDMINE);
                Vector3 T_pos = new Vector3(target.transform.position.x + BuildingCamera.instance.LerpX, BuildingCamera.instance.Height, target.transform.position.z + BuildingCamera.instance.LerpZ);
                GameManager.GetInstance().StartCoroutine(BuildingCamera.instance.MoveToPos(T_pos));
                IslandPanel.GetInstance().ShowMineView(BuildingType.GOLDMINE);

                uiFollow.CorrectY = 0; 
                uiFollow.target = buildingController.OpenBuilding(BuildingType.GOLDMINE).transform;
                buildView = buildingController.GetBuildView(BuildingType.GOLDMINE);
                buildingController.OpenBuilding(BuildingType.GOLDMINE);
                buildView.ClickOnMe += Listener;
            }
            else if (buttonname == "STEELMINE")
            {
                GameObject target = buildingController.OpenBuilding(BuildingType.STEELMINE);
                Vector3 T_pos = new Vector3(target.transform.position.x + BuildingCamera.instance.LerpX, BuildingCamera.instance.Height, target.transform.position.z + BuildingCamera.instance.LerpZ);
                GameManager.GetInstance().StartCoroutine(BuildingCamera.instance.MoveToPos(T_pos));
                IslandPanel.GetInstance().ShowMineView(BuildingType.STEELMINE);

                uiFollow.CorrectY = 0; 
                uiFollow.target = buildingController.OpenBuilding(BuildingType.STEELMINE).transform;
                buildView = buildingController.GetBuildView(BuildingType.STEELMINE);
                buildingController.OpenBuilding(BuildingType.STEELMINE);
                buildView.ClickOnMe += Listener;
            }
            else if (buttonname == "OILMINE")
            {
                GameObject target = buildingController.OpenBuilding(BuildingType.OILMINE);
                Vector3 T_pos = new Vector3(target.transform.position.x + BuildingCamera.instance.LerpX, BuildingCamera.instance.Height, target.transform.position.z + BuildingCamera.instance.LerpZ);
                GameManager.GetInstance().StartCoroutine(BuildingCamera.instance.MoveToPos(T_pos));
                IslandPanel.GetInstance().ShowMineView(BuildingType.OILMINE);

                uiFollow.CorrectY = 0; 
                uiFollow.target = buildingController.OpenBuilding(BuildingType.OILMINE).transform;
                buildView = buildingController.GetBuildView(BuildingType.OILMINE);
                buildingController.OpenBuilding(BuildingType.OILMINE);
                buildView.ClickOnMe += Listener;
            }
            else if (buttonname == "COLORMETALMINE")
            {
                GameObject target = buildingController.OpenBuilding(BuildingType.COLORMETALMINE);
                Vector3 T_pos = new Vector3(target.transform.position.x + BuildingCamera.instance.LerpX, BuildingCamera.instance.Height, target.transform.position.z + BuildingCamera.instance.LerpZ);
                GameManager.GetInstance().StartCoroutine(BuildingCamera.instance.MoveToPos(T_pos));
                IslandPanel.GetInstance().ShowMineView(BuildingType.COLORMETALMINE);

                uiFollow.CorrectY = 0; 
                uiFollow.target = buildingController.OpenBuilding(BuildingType.COLORMETALMINE).transform;
                buildView = buildingController.GetBuildView(BuildingType.COLORMETALMINE);
                buildingController.OpenBuilding(BuildingType.COLORMETALMINE);
                buildView.ClickOnMe += Listener;
            }
            else if (buttonname == "CAPTAINSCHOOL")
            {
                GameObject target = buildingController.OpenBuilding(BuildingType.CAPTAINSCHOOL);
                Vector3 T_pos = new Vector3(target.transform.position.x + BuildingCamera.instance.LerpX, BuildingCamera.instance.Height, target.transform.position.z + BuildingCamera.instance.LerpZ);
                GameManager.GetInstance().StartCoroutine(BuildingCamera.instance.MoveToPos(T_pos));

                uiFollow.CorrectY = 0; 
                uiFollow.target = buildingController.OpenBuilding(BuildingType.CAPTAINSCHOOL).transform;
                buildView = buildingController.GetBuildView(BuildingType.CAPTAINSCHOOL);
                buildingController.OpenBuilding(BuildingType.CAPTAINSCHOOL);
                buildView.ClickOnMe += Listener;
            }
            else if (buttonname == "FIGHTHOUSE")
            {
                GameObject target = buildingController.OpenBuilding(BuildingType.FIGHTHOUSE);
                Vector3 T_pos = new Vector3(target.transform.position.x + BuildingCamera.instance.LerpX, BuildingCamera.instance.Height, target.transform.position.z + BuildingCamera.instance.LerpZ);
                GameManager.GetInstance().StartCoroutine(BuildingCamera.instance.MoveToPos(T_pos));

                uiFollow.CorrectY = 0; 
                uiFollow.target = buildingController.OpenBuilding(BuildingType.FIGHTHOUSE).transform;
                buildView = buildingController.GetBuildView(BuildingType.FIGHTHOUSE);
                buildingController.OpenBuilding(BuildingType.FIGHTHOUSE);
                buildView.ClickOnMe += Listener;
            }
            else if (buttonname == "GRADUATESCHOOL")
            {
                GameObject target = buildingController.OpenBuilding(BuildingType.GRADUATESCHOOL);
                Vector3 T_pos = new Vector3(target.transform.position.x + BuildingCamera.instance.LerpX, BuildingCamera.instance.Height, target.transform.position.z + BuildingCamera.instance.LerpZ);
                GameManager.GetInstance().StartCoroutine(BuildingCamera.instance.MoveToPos(T_pos));

                uiFollow.CorrectY = 0; 
                uiFollow.target = buildingController.OpenBuilding(BuildingType.GRADUATESCHOOL).transform;
                buildView = buildingController.GetBuildView(BuildingType.GRADUATESCHOOL);
                buildingController.OpenBuilding(BuildingType.GRADUATESCHOOL);
                buildView.ClickOnMe += Listener;
            }
            else if (buttonname == "SHOP")
            {
                GameObject target = buildingController.OpenBuilding(BuildingType.SHOP);
                Vector3 T_pos = new Vector3(target.transform.position.x + BuildingCamera.instance.LerpX, BuildingCamera.instance.Height, target.transform.position.z + BuildingCamera.instance.LerpZ);
                GameManager.GetInstance().StartCoroutine(BuildingCamera.instance.MoveToPos(T_pos));

                uiFollow.CorrectY = 0; 
                uiFollow.target = buildingController.OpenBuilding(BuildingType.SHOP).transform;
                buildView = buildingController.GetBuildView(BuildingType.SHOP);
                buildingController.OpenBuilding(BuildingType.SHOP);
                buildView.ClickOnMe += Listener;
            }
        }
        // Type 0: T_Btn is read again from the list every frame until it exists and is active in
        // the hierarchy, while a countdown runs.
        if (type == 0)
        {
            while (T_Btn == null || !T_Btn.gameObject.activeInHierarchy)
            {
                switch (buttonname)
                {
                    case "guidebutton":
                        T_Btn = bp.GuideBtn_list[0];
                        break;
                    case "guidebutton1":
                        T_Btn = bp.GuideBtn_list[1];
                        break;
                    case "guidebutton2":
                        T_Btn = bp.GuideBtn_list[2];
                        break;
                    case "guidebutton3":
                        T_Btn = bp.GuideBtn_list[3];
                        break;
                    case "guidebutton4":
                        T_Btn = bp.GuideBtn_list[4];
                        break;
                    case "guidebutton5":
                        T_Btn = bp.GuideBtn_list[5];
                        break;
                    case "guidebutton6":
                        T_Btn = bp.GuideBtn_list[6];
                        break;
                    case "guidebutton7":
                        T_Btn = bp.GuideBtn_list[7];
                        break;
                    case "guidebutton8":
                        T_Btn = bp.GuideBtn_list[8];
                        break;
                    case "guidebutton9":
                        T_Btn = bp.GuideBtn_list[9];
                        break;
                    case "guidebutton10":
                        T_Btn = bp.GuideBtn_list[10];
                        break;
                    case "guidebutton11":
                        T_Btn = bp.GuideBtn_list[11];
                        break;
                    case "guidebutton12":
                        T_Btn = bp.GuideBtn_list[12];
                        break;
                    case "guidebutton13":
                        T_Btn = bp.GuideBtn_list[13];
                        break;
                    case "guidebutton14":
                        T_Btn = bp.GuideBtn_list[14];
                        break;
                    case "guidebutton15":
                        T_Btn = bp.GuideBtn_list[15];
                        break;
                    case "guidebutton16":
                        T_Btn = bp.GuideBtn_list[16];
                        break;
                    case "guidebutton17":
                        T_Btn = bp.GuideBtn_list[17];
                        break;
                    case "guidebutton18":
                        T_Btn = bp.GuideBtn_list[18];
                        break;
                    case "guidebutton19":
                        T_Btn = bp.GuideBtn_list[19];
                        break;
                    case "guidebutton20":
                        T_Btn = bp.GuideBtn_list[20];
                        break;
                    case "guidebutton21":
                        T_Btn = bp.GuideBtn_list[21];
                        break;
                    case "guidebutton22":
                        T_Btn = bp.GuideBtn_list[22];
                        break;
                    case "guidebutton23":
                        T_Btn = bp.GuideBtn_list[23];
                        break;
                    case "guidebutton24":
                        T_Btn = bp.GuideBtn_list[24];
                        break;
                    case "guidebutton25":
                        T_Btn = bp.GuideBtn_list[25];
                        break;
                    case "guidebutton26":
                        T_Btn = bp.GuideBtn_list[26];
                        break;
                    case "guidebutton27":
                        T_Btn = bp.GuideBtn_list[27];
                        break;
                    default:
                        Debug.LogError("This Btn is not set");
                        break;
                }
                // The label shows Config.ConfigString[1218] followed by the whole seconds left,
                // truncated, so a JumpTime of 4.6 shows 13. After 3 seconds the try label appears.
                // Once JumpTime reaches WaitTime, the panel hides, FinishAll is called on the
                // controller and the loop ends.
                if (JumpTime < WaitTime)
                {
                    int time = (int)(WaitTime - JumpTime);
                    Try_Label.text = Config.ConfigString[1218] + time;
                    JumpTime += Time.deltaTime;
                    if (JumpTime >= 3 && !TryGuideLabel.activeInHierarchy)
                    {
                        TryGuideLabel.SetActive(true);
                    }
                }
                else
                {
                    CanJumpGuide = true;
                    this.gameObject.SetActive(false);
                    guideController.FinishAll();
                    break;
                }

                // In Unity, yielding a plain value waits one frame, so JumpTime grows by one
                // frame's deltaTime per pass; the background is shown again after each wait.
                yield return 1;
                background.gameObject.SetActive(true);
            }
            Debug.Log("Info+++" + info.id);
            // A found button gets the ring and the click hook. With no button, JumpTime is reset
            // so the next countdown starts from zero.
            if (T_Btn != null)
                CopyGo(T_Btn);
            else
                JumpTime = 0;
        }

        else if (type == 3)
        {
            // Type 3 fleet setup: the ring, the background and every team collider are turned off.
            // The fleet toggle's collider is disabled while the layout is prepared, then the code
            // waits for the fleet animation.
            Ring.SetActive(false);
            background.gameObject.SetActive(false);
            for (int i = 0; i < TeamColliders.Count; i++)
            {
                TeamColliders[i].SetActive(false);
            }

            ShipHousePanel.instance.toggleFleet.GetComponent<BoxCollider>().enabled = false;


            // Checks once per frame, leaving when the fleet object has no Animation or its
            // animation has stopped playing.
            while (ShipHousePanel.instance.fleetObj.GetComponent<Animation>() != null)
            {
                if (ShipHousePanel.instance.fleetObj.GetComponent<Animation>().isPlaying)
                {
                    yield return null;
                }
                else
                {
                    break;
                }
            }


            // For the single-slot modes, the panel's first guide button is moved under TempTrans
            // before CheckShipTeam lays out the slots; the two-slot modes leave it in place.
            if (buttonname.Equals("FleetRight"))
            {
                ShipHousePanel.instance.GuideBtn_list[0].transform.parent = TempTrans.transform;
                CheckShipTeam("FleetRight");
            }
            else if (buttonname.Equals("FleetLeft"))
            {
                ShipHousePanel.instance.GuideBtn_list[0].transform.parent = TempTrans.transform;
                CheckShipTeam("FleetLeft");
            }
            else if (buttonname.Equals("FleetLeftAndRight"))
            {
                CheckShipTeam("FleetLeftAndRight");

            }
            else if (buttonname.Equals("FleetMiddleAndRight"))
            {
                CheckShipTeam("FleetMiddleAndRight");

            }
            else if (buttonname.Equals("FleetRight_2"))
            {
                ShipHousePanel.instance.GuideBtn_list[0].transform.parent = TempTrans.transform;
                CheckShipTeam(buttonname);
            }
            else if (buttonname.Equals("FleetRight_3"))
            {
                ShipHousePanel.instance.GuideBtn_list[0].transform.parent = TempTrans.transform;
                CheckShipTeam(buttonname);
            }

            // Re-enabled only after CheckShipTeam has run, so the toggle cannot be pressed during
            // setup.
            ShipHousePanel.instance.toggleFleet.GetComponent<BoxCollider>().enabled = true;
        }
    }

    /// <summary>
    /// Returns whether a dialogue is now shown. info.dialogue must not be null, because Equals is
    /// called on it before the empty check.
    /// </summary>
    public bool ShowPlot(GuidePool.GuideItemInfo info)
    {
        if (info.dialogue.Equals("0") || info.dialogue == string.Empty)
        {
            this.PlotWindow.SetActive(false);
            this.IsShowPlot = false;
            return false;
        }
        // Effect camera mode 1 is used while the window is open; Next switches to mode 3.
        GameManager.GetInstance().SetEffectCamera(1);
        this.PlotWindow.SetActive(true);
        if (PlotWindow.GetComponent<Animation>())
        {
            PlotWindow.GetComponent<Animation>().Play();
        }
        // If the key matches the last one, the clip is played again without a stop. A different
        // key stops the previous clip first. A null voice only stops the previous clip. The first
        // comparison is against the initial "001".
        if (info.voice != null)
        {
            if (info.voice == lastInfoVoice)
            {
                MusicManager.instance.Play(info.voice, null);
                lastInfoVoice = info.voice;
            }
            else
            {
                MusicManager.instance.Stop(lastInfoVoice);
                MusicManager.instance.Play(info.voice, null);
                lastInfoVoice = info.voice;
            }
        }
        else if (info.voice == null)
        {
            MusicManager.instance.Stop(lastInfoVoice);
        }

        this.Plot_Text.text = info.dialogue;
        IsShowPlot = true;
        return true;
    }

    /// <summary>
    /// Closes the dialogue; clearing IsShowPlot is what lets a waiting Init continue.
    /// </summary>
    public void Next()
    {
        this.IsShowPlot = false;
        this.PlotWindow.SetActive(false);
        GameManager.GetInstance().SetEffectCamera(3);
    }

    /// <summary>
    /// Acts only for "PlayerPanel" at guide step 1101, where it plays the "GuideGuanka" state on
    /// the player panel's Animator; otherwise it ends at once.
    /// </summary>
    IEnumerator PlayAni(string PanleName)
    {
        if (PanleName == "PlayerPanel" && guideController.guidestep == 1101)
        {
            GameObject playerPanel = PanelManager.GetInstance().GetPanel(Config.PlayerPanel).gameObject;
            playerPanel.GetComponent<Animator>().Play("GuideGuanka");
            yield break;
        }
        yield break;
    }

    /// <summary>
    /// 船队引导
    /// </summary>
    /// <param name="str"></param>
    public void CheckShipTeam(string str)
    {

        // Each mode shows exactly one TeamCollider, found by name, and disables the BoxCollider of
        // every fleet slot except the allowed ones. Slot numbers index both ShipTeamPosItemList
        // and the war ship team's TeamList.
        ShipHouseController controller = (GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse) as ShipHouseController);
        ShipTeam shipTean = (ShipHousePanel.instance.shipTeam.GetComponent<ShipTeam>()) as ShipTeam;

        // If slot 2 of the war ship team has no ship, TeamCllider1 is shown and slot 2 stays
        // usable; otherwise TeamCllider2 is shown and slot 1 stays usable. The kept slot is not
        // re-enabled here, only left as it was.
        if (str.Equals("FleetRight"))
        {
            if (controller.WarShipTeam.TeamList[2].ship == null)
            {
                TeamParent.SetActive(true);
                for (int i = 0; i < TeamColliders.Count; i++)
                {
                    if (TeamColliders[i].name.Equals("TeamCllider1"))
                    {
                        TeamColliders[i].SetActive(true);
                    }
                    else
                    {
                        TeamColliders[i].SetActive(false);
                    }
                }
                for (int i = 0; i < shipTean.ShipTeamPosItemList.Count; i++)
                {
                    if (i != 2)
                    {
                        shipTean.ShipTeamPosItemList[i].GetComponent<BoxCollider>().enabled = false;
                    }
                }
            }
            else
            {
                TeamParent.SetActive(true);
                for (int i = 0; i < TeamColliders.Count; i++)
                {
                    if (TeamColliders[i].name.Equals("TeamCllider2"))
                    {
                        TeamColliders[i].SetActive(true);
                    }
                    else
                    {
                        TeamColliders[i].SetActive(false);
                    }
                }
                for (int i = 0; i < shipTean.ShipTeamPosItemList.Count; i++)
                {
                    if (i != 1)
                    {
                        shipTean.ShipTeamPosItemList[i].GetComponent<BoxCollider>().enabled = false;
                    }
                }
            }
        }
        else if (str.Equals("FleetLeft"))
        {
            // Mirror of FleetRight: an empty slot 1 gives TeamCllider2 with slot 1, and a filled
            // slot 1 gives TeamCllider1 with slot 2.
            if (controller.WarShipTeam.TeamList[1].ship == null)
            {
                TeamParent.SetActive(true);
                for (int i = 0; i < TeamColliders.Count; i++)
                {
                    if (TeamColliders[i].name.Equals("TeamCllider2"))
                    {
                        TeamColliders[i].SetActive(true);
                    }
                    else
                    {
                        TeamColliders[i].SetActive(false);
                    }
                }
                for (int i = 0; i < shipTean.ShipTeamPosItemList.Count; i++)
                {
                    if (i != 1)
                    {
                        shipTean.ShipTeamPosItemList[i].GetComponent<BoxCollider>().enabled = false;
                    }
                }
            }
            else
            {
                TeamParent.SetActive(true);
                for (int i = 0; i < TeamColliders.Count; i++)
                {
                    if (TeamColliders[i].name.Equals("TeamCllider1"))
                    {
                        TeamColliders[i].SetActive(true);
                    }
                    else
                    {
                        TeamColliders[i].SetActive(false);
                    }
                }
                for (int i = 0; i < shipTean.ShipTeamPosItemList.Count; i++)
                {
                    if (i != 2)
                    {
                        shipTean.ShipTeamPosItemList[i].GetComponent<BoxCollider>().enabled = false;
                    }
                }
            }
        }
        else if (str.Equals("FleetLeftAndRight"))
        {
            // From this mode on, the allowed slots are also enabled explicitly; here they are
            // slots 1 and 2.
            TeamParent.SetActive(true);
            for (int i = 0; i < TeamColliders.Count; i++)
            {
                if (TeamColliders[i].name.Equals("TeamCllider3"))
                {
                    TeamColliders[i].SetActive(true);
                }
                else
                {
                    TeamColliders[i].SetActive(false);
                }
            }
            for (int i = 0; i < shipTean.ShipTeamPosItemList.Count; i++)
            {
                if (i != 2 && i != 1)
                {
                    shipTean.ShipTeamPosItemList[i].GetComponent<BoxCollider>().enabled = false;
                }
                else
                {
                    shipTean.ShipTeamPosItemList[i].GetComponent<BoxCollider>().enabled = true;
                }
            }
        }
        else if (str.Equals("FleetMiddleAndRight"))
        {
            // TeamCllider4 is shown and slots 0 and 2 are enabled.
            TeamParent.SetActive(true);
            for (int i = 0; i < TeamColliders.Count; i++)
            {
                if (TeamColliders[i].name.Equals("TeamCllider4"))
                {
                    TeamColliders[i].SetActive(true);
                }
                else
                {
                    TeamColliders[i].SetActive(false);
                }
            }
            for (int i = 0; i < shipTean.ShipTeamPosItemList.Count; i++)
            {
                if (i != 2 && i != 0)
                {
                    shipTean.ShipTeamPosItemList[i].GetComponent<BoxCollider>().enabled = false;
                }
                else
                {
                    shipTean.ShipTeamPosItemList[i].GetComponent<BoxCollider>().enabled = true;
                }
            }
        }
        else if (str.Equals("FleetRight_2"))
        {

            // TeamCllider1_2 is shown and only slot 1 is enabled.
            TeamParent.SetActive(true);
            for (int i = 0; i < TeamColliders.Count; i++)
            {
                if (TeamColliders[i].name.Equals("TeamCllider1_2"))
                {
                    TeamColliders[i].SetActive(true);
                }
                else
                {
                    TeamColliders[i].SetActive(false);
                }
            }
            for (int i = 0; i < shipTean.ShipTeamPosItemList.Count; i++)
            {
                if (i != 1)
                {
                    shipTean.ShipTeamPosItemList[i].GetComponent<BoxCollider>().enabled = false;
                }
                else
                {
                    shipTean.ShipTeamPosItemList[i].GetComponent<BoxCollider>().enabled = true;
                }
            }

        }
        else if (str.Equals("FleetRight_3"))
        {

            // TeamCllider1_3 is shown and only slot 4 is enabled; with fewer than five slots,
            // every slot ends up disabled.
            TeamParent.SetActive(true);
            for (int i = 0; i < TeamColliders.Count; i++)
            {
                if (TeamColliders[i].name.Equals("TeamCllider1_3"))
                {
                    TeamColliders[i].SetActive(true);
                }
                else
                {
                    TeamColliders[i].SetActive(false);
                }
            }
            for (int i = 0; i < shipTean.ShipTeamPosItemList.Count; i++)
            {
                if (i != 4)
                {
                    shipTean.ShipTeamPosItemList[i].GetComponent<BoxCollider>().enabled = false;
                }
                else
                {
                    shipTean.ShipTeamPosItemList[i].GetComponent<BoxCollider>().enabled = true;
                }
            }

        }
    }

    /// <summary>
    /// Instantiates the plot panel prefab under the base window if none exists; otherwise it shows
    /// the existing one again and resumes its plot. The guide panel is hidden either way.
    /// </summary>
    private void AddPlot()
    {
        if (PlotPanel.GetInstance() == null)
        {
            GameObject panel = NGUITools.AddChild(PanelManager.GetInstance().baseWindow, ResManager.LoadExist(Config.PanelPath + Config.PlotPanel) as GameObject);
        }
        else
        {
            PlotPanel.GetInstance().gameObject.SetActive(true);
            PlotPanel.GetInstance().ContinuePlot();
        }
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// One-shot handler for a building click. It stops the ring following, unsubscribes itself from
    /// that BuildView so a second click cannot advance again, then advances the step.
    /// </summary>
    private void Listener(GameObject sender)
    {
        Debug.Log("You are Click on " + sender.name);
        Ring.GetComponent<UIFollowTarget>().enabled = false;
        sender.GetComponent<BuildView>().ClickOnMe -= Listener;
        if (this.guideController.CurGuide != null)
            this.guideController.CurGuide.DoNextStep();
    }

    /// <summary>
    /// Marks a button that is ready: it clears the countdown and try label, puts the ring on the
    /// button and sets FollowPos so Update keeps it there.
    /// </summary>
    public void CopyGo(GameObject copyed)
    {
        JumpTime = 0;
        CanJumpGuide = false;
        TryGuideLabel.SetActive(false);
        Ring.SetActive(true);
        Debug.Log("Step++" + guideController.guidestep + "copyed++" + copyed.name);
        guideController.FollowPos = true;
        Ring.transform.position = copyed.transform.position;
        Btn_GameObject = copyed;
        // Assigning onClick replaces any delegate the button's UIEventListener already held, so
        // ClickBtn is its only click handler until ClickBtn removes the listener.
        UIEventListener.Get(copyed).onClick = ClickBtn;
    }

    /// <summary>
    /// If the step has a nonzero Msg, the controller is told to wait for that message and the step
    /// is not advanced here. Otherwise the step advances, the ring stops following and the button's
    /// listener is destroyed.
    /// </summary>
    private void ClickBtn(GameObject Btn)
    {
        Btn_GameObject = null;
        if (curInfo.Msg != 0)
        {
            guideController.NeedWaitingMsg = true;
            guideController.MsgID = curInfo.Msg;
        }
        guideController.SendBtn = Btn;
        // The check reads the controller's flag rather than Msg alone, so a wait that is already
        // pending also blocks the advance.
        if (!guideController.NeedWaitingMsg)
        {
            if (guideController.CurGuide != null)
                guideController.CurGuide.DoNextStep();

            if (Ring.GetComponent<UIFollowTarget>())
                Ring.GetComponent<UIFollowTarget>().enabled = false;
            // DestroyImmediate removes the listener in this same frame, so the button carries no
            // guide hook when the next step runs.
            DestroyImmediate(Btn.GetComponent<UIEventListener>());
        }
    }

    /// <summary>
    /// Runs Init on the GameManager rather than on this panel, so the coroutine is not stopped when
    /// this panel is deactivated.
    /// </summary>
    public void Show(GuidePool.GuideItemInfo info, int type, string panelname, string buttonname)
    {
        GameManager.GetInstance().StartCoroutine(Init(info, type, panelname, buttonname));
    }


    /// <summary>
    /// Forwards a click to the marked target: an "OnClick" message to the ringed button if there is
    /// one, then OnClick on the BuildView named by ButtonName. A name that is not a building logs
    /// an error only when the step's panel is BuildView.
    /// </summary>
    void ClickMySelf(GameObject btn)
    {
        if (Btn_GameObject != null)
        {
            Btn_GameObject.SendMessage("OnClick");
        }
        BuildView buildView = null;
        if (ButtonName.Equals("SHIPHOUSE"))
        {
            buildView = BuildViewManager.GetInstance().GetBuildView(BuildingType.SHIPHOUSE);
        }
        else if (ButtonName.Equals("MAINBASE"))
        {
            buildView = BuildViewManager.GetInstance().GetBuildView(BuildingType.MAINBASE);
        }
        else if (ButtonName.Equals("CAPTAINSCHOOL"))
        {
            buildView = BuildViewManager.GetInstance().GetBuildView(BuildingType.CAPTAINSCHOOL);
        }
        else if (ButtonName.Equals("GOLDMINE"))
        {
            buildView = BuildViewManager.GetInstance().GetBuildView(BuildingType.GOLDMINE);
        }
        else if (ButtonName.Equals("COLORMETALMINE"))
        {
            buildView = BuildViewManager.GetInstance().GetBuildView(BuildingType.COLORMETALMINE);
        }
        else if (ButtonName.Equals("OILMINE"))
        {
            buildView = BuildViewManager.GetInstance().GetBuildView(BuildingType.OILMINE);
        }
        else if (ButtonName.Equals("PRECISIONPARTMINE"))
        {
            buildView = BuildViewManager.GetInstance().GetBuildView(BuildingType.PRECISIONPARTMINE);
        }
        else if (ButtonName.Equals("STEELMINE"))
        {
            buildView = BuildViewManager.GetInstance().GetBuildView(BuildingType.STEELMINE);
        }
        else if (ButtonName.Equals("GRADUATESCHOOL"))
        {
            buildView = BuildViewManager.GetInstance().GetBuildView(BuildingType.GRADUATESCHOOL);
        }
        else if (ButtonName.Equals("FIGHTHOUSE"))
        {
            buildView = BuildViewManager.GetInstance().GetBuildView(BuildingType.FIGHTHOUSE);
        }
        else if (ButtonName.Equals("SHOP"))
        {
            buildView = BuildViewManager.GetInstance().GetBuildView(BuildingType.SHOP);
        }
        else if (curInfo.panelName.Equals("BuildView"))
        {
            Debug.LogError("Your have no set ClickMySelf");
        }
        if (buildView != null)
        {
            buildView.OnClick();
        }

    }

}
