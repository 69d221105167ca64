/*
 * Drives the stage map screen for one scene: six map-item slots show its maps, a scene list and a
 * world-map view show the chapters, and popups handle stage details, sweeping and box rewards.
 * Init builds the widgets once, and Refresh then rebuilds the screen from GuankaController state:
 * the current level, the current scene and the selected map. Paging, the level toggles and the
 * world-map buttons each change that controller state first and then call Refresh. Refresh also
 * consumes the controller's one-shot newSceneInfo and newGuankaInfo flags to play unlock
 * animations. The isRefresh flag stops ReturnBack from running until a Refresh has completed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GuankaMapPanel : BasePanel
{
    public GameObject CheckMap;
    public GameObject CheckMapBg;
    public GameObject mopUpObj;

    public List<GameObject> MapList;
    public BoxCollider mapCollider;
    public Animation pageAni;
    public Animation showAni;
    public UIIcon mapIcon;
    public UIIcon mapBigIcon;
    /// <summary>
    /// Set in Init, so GetInstance returns null until the panel has been initialised.
    /// </summary>
    private static GuankaMapPanel instance;
    /// <summary>
    /// Used by scrollViewMove only as a scratch counter, and reset to 0 at the end of each call.
    /// </summary>
    public int currentZhangJie;
    public GameObject mapBigObj;
    public GameObject NormalObj;
    public GameObject HardObj;
    public GameObject NormalObj2;
    public GameObject HardObj2;
    public GuankaMapCheckItem MapCheckItem;
    public GameObject DeTailLabelWindows;
    public UILabel Label_discription;
    public MopUpItemGroup mopUpItemGroup;
    public UILabel sceneNameLabel;
    public UILabel Label_sceneCount;
    public UILabel label_DisDetail;
    public GameObject MiniMapWindow;
    public SceneMapItem AtkItem;
    public SceneMapItem DeItem;
    public UIGrid SceneGrid;
    public UIScrollBar scrollbar;
    public UILabel Label_Scene;
    public UISprite BoxState;
    public UILabel Label_StarNum;
    public GuankaOpenBoxItem OpenBoxItem;
    public GameObject fightButton;
    public GameObject needFightPowerObj;
    public UILabel labNeedFightPower;
    public GameObject BoxRedPoint;
    public GameObject HardRedPoint;
    public GameObject NormalPoint;
    public GameObject HardSceneRedPoint;
    public GameObject NormalScenePoint;
    public UISprite nextGuankaSprite;
    /// <summary>
    /// Becomes true at the end of Init; until then OnEnable does nothing, so no refresh runs
    /// against widgets that have not been built.
    /// </summary>
    private bool IsInitFinish;
    public UITexture Map2Tex;
    private UIItemListPool guankaNoteItemPool = new UIItemListPool();
    /// <summary>
    /// Set true in Init and Show and cleared at the end of Refresh; while it is true ReturnBack is
    /// ignored.
    /// </summary>
    public bool isRefresh = true;
    /// <summary>
    /// The six map-item instances created in Init, one under each of the first six MapList parents;
    /// slot i shows the scene's i-th map.
    /// </summary>
    private List<GameObject> mapItems = new List<GameObject>();
    /// <summary>
    /// One label per scene of level 1, created in Init; RefreshWorldMap later refills them from the
    /// current level's list by index.
    /// </summary>
    private List<SceneLabelItem> sceneItemList = new List<SceneLabelItem>();

    /// <summary>
    /// Builds a new list on every read by fetching the GuanKaNoteItem component from each pooled
    /// object, so callers should not cache it across pool changes.
    /// </summary>
    private List<GuanKaNoteItem> guankaNoteItemList
    {
        get
        {
            var noteItems = new List<GuanKaNoteItem>();
            for (var i = 0; i < guankaNoteItemPool.GetItemList().Count; i++)
            {
                noteItems.Add(guankaNoteItemPool.GetItemList()[i].GetComponent<GuanKaNoteItem>());
            }
            return noteItems;
        }
    }

    private GuankaController guankaController
    {
        // Looked up on every access and cast directly, so a handler of the wrong type throws
        // rather than yielding null, unlike guideController below.
        get { return (GuankaController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUANKA); }
    }

    public static GuankaMapPanel GetInstance()
    {
        return instance;
    }

    private GuideController guideController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUIDE) as GuideController; }
    }

    void Start()
    {
        // In examine mode the second map texture is replaced with one loaded from Resources.
        if (AccountControl.isExamineMode)
        {
            Map2Tex.mainTexture = Resources.Load<Texture>("Shenhe/MAP_3");
        }
    }

    public override IEnumerator Init()
    {
        instance = this;
        isRefresh = true;
        // The child widgets are initialised before anything else so that the Refresh calls that
        // follow can fill them.
        MapCheckItem.Init();
        mopUpItemGroup.Init();
        // The same prefab is instantiated six times; MapList must hold at least six parents or the
        // loop throws.
        var itemPrefab = ResManager.LoadExist(Config.ComponentItemPath + Config.MapItem) as GameObject;
        mapItems.Clear();
        for (var i = 0; i < 6; i++)
        {
            var map = NGUITools.AddChild(MapList[i], itemPrefab);
            // Button messages from each map item are sent to this panel, which handles the clicked
            // item as the sender.
            map.GetComponent<UIButtonMessage>().target = gameObject;
            mapItems.Add(map);
            NGUITools.SetActive(map, false);
        }

        // Waits for the base panel's Init before building the scene list, which reads controller
        // scene data.
        yield return GameManager.GetInstance().StartCoroutine(base.Init());

        var scenePrefab = ResManager.LoadExist(Config.ComponentItemPath + Config.SceneLabelItem) as GameObject;
        // Scene labels are created only for level 1's scene list; RefreshWorldMap assumes the
        // other levels have lists at least this long.
        for (var i = 0; i < guankaController.GetSceneList(1).Count; i++)
        {
            var scene = NGUITools.AddChild(SceneGrid.gameObject, scenePrefab).GetComponent<SceneLabelItem>();
            sceneItemList.Add(scene);
            scene.SetItemValue(guankaController.GetSceneList(1)[i]);
        }
        SceneGrid.Reposition();
        IsInitFinish = true;
        // Scrolls the scene list once the grid has been laid out, using the number of open
        // chapters.
        scrollViewMove();
    }

    public override IEnumerator Show()
    {
        // Blocks ReturnBack again until the next Refresh has run.
        isRefresh = true;
        PlayerTitle.GetInstance().ShowPlayerTitle(false);
        yield return GameManager.GetInstance().StartCoroutine(base.Show());

        // The controller decides whether the world map or the mini map is shown; only the mini-map
        // branch also hides the big map.
        if (!guankaController.NeedShowWorldMap)
        {
            mapBigObj.SetActive(false);
            MiniMapWindow.SetActive(true);
        }
        else
        {
            MiniMapWindow.SetActive(false);
        }

        if (AccountControl.GetInstance().GetAreaType() == AreaType.America)
        {
            if (guankaController.CurrentGuankaLevel == GuankaLevel.Normal)
            {
                var typeid = PlayerPrefs.GetInt("FirstguakaNormal");
                // Each event is sent only once per level: the PlayerPrefs flag is 0 until set, and
                // the map list must already hold more than 7 entries.
                if (typeid == 0 && guankaController.MapList.Count > 7)
                {
                    DraviTraGameSDK.toSendFBEventsList(5, 0);
                    PlayerPrefs.SetInt("FirstguakaNormal", 1);
                }
            }
            else if (guankaController.CurrentGuankaLevel == GuankaLevel.Hard)
            {
                var typeid = PlayerPrefs.GetInt("FirstguakaHard");
                if (typeid == 0 && guankaController.MapList.Count > 7)
                {
                    DraviTraGameSDK.toSendFBEventsList(5, 1);
                    PlayerPrefs.SetInt("FirstguakaHard", 1);
                }
            }
        }
    }

    public override void Refresh()
    {
        base.Refresh();
        // Rebuilds slot visibility, locked state and boss flag first; the loop below then
        // reassigns each slot's value from the controller's open-map list.
        InitMapItem();
        if (guankaController.newGuankaInfo != null)
        {
            // A newly unlocked stage becomes the shown map before the slots are filled, so the
            // slots and the check item pick it up.
            guankaController.CurShowMapInfo = guankaController.newGuankaInfo;
        }

        for (var i = 0; i < mapItems.Count; i++)
        {
            var mapList = guankaController.GetMapList(guankaController.CurrentSceneInfo.id);
            var mapItem = mapItems[i].GetComponent<MapItem>();
            if (i < mapList.Count)
            {
                mapItem.SetItemValue(mapList[i]);
            }
            else
            {
                mapItem.SetItemValue(null);
            }
        }

        var allBoxesTaken = true;
        // A box state of 1 marks a box that has not been taken; one such box is enough to switch
        // the sprite.
        foreach (var boxState in guankaController.CurrentSceneInfo.BoxStateList)
        {
            if (boxState == 1)
            {
                allBoxesTaken = false;
                break;
            }
        }
        BoxState.spriteName = allBoxesTaken ? "GQ_xz_2" : "GQ_xz_1";

        var stars = guankaController.GetStarsForThisScene(guankaController.CurrentSceneInfo);
        // 18 matches the box thresholds in GuankaSceneInfo.IsCanGetBox: three boxes at 6, 12 and
        // 18 stars.
        Label_StarNum.text = stars + "/18";
        sceneNameLabel.text = guankaController.CurrentSceneInfo.GetCountName + "\n" + guankaController.CurrentSceneInfo.GetSceneName;
        Label_sceneCount.text = string.Empty;
        MapCheckItem.Refresh();

        // Only one unlock effect runs per Refresh, in priority order: the guide box, then a new
        // scene, then a new stage. Each flag is cleared once it has been used.
        if (guideController.CanOpenNewPackage)
        {
            GuideAction.GetInstance().ApplyGuideBox();
        }
        else if (guankaController.newSceneInfo != null)
        {
            // newSceneInfo is cleared right after StartCoroutine returns; the coroutine has
            // already run to its end by then, because it never yields before finishing.
            GameManager.GetInstance().StartCoroutine(PlayNewSceneAnimation(guankaController.newSceneInfo));
            guankaController.newSceneInfo = null;
        }
        else if (guankaController.newGuankaInfo != null)
        {
            // Finds the slot that currently shows the newly unlocked stage, comparing by
            // reference.
            MapItem newItem = null;
            foreach (var obj in mapItems)
            {
                if (obj.GetComponent<MapItem>().GetItemValue() as GuankaMapInfo == guankaController.newGuankaInfo)
                {
                    newItem = obj.GetComponent<MapItem>();
                    break;
                }
            }
            if (newItem != null)
            {
                // The slot is cleared and then given the stage again before its Animation plays,
                // so its display is set up afresh for the unlock effect.
                newItem.SetItemValue(null);
            }
            if (newItem != null)
            {
                guankaController.CurShowMapInfo = guankaController.newGuankaInfo;
                newItem.SetItemValue(guankaController.newGuankaInfo);
                newItem.GetComponent<Animation>().Play();
            }
            GameManager.GetInstance().StartCoroutine(PlayNewGuankaAnimation(guankaController.newGuankaInfo));
            // Stage 8501 additionally shows tip 50008.
            if (guankaController.newGuankaInfo.id == 8501)
            {
                TipManager.GetInstance().ShowTip(50008, null, null, null, null);
            }
            guankaController.newGuankaInfo = null;
        }

        mapIcon.SetIcon<GuankaSceneInfo>(guankaController.CurrentSceneInfo);
        OpenBoxItem.SetItemValue(guankaController.CurrentSceneInfo);

        // The Normal and Hard object pairs are always opposite: exactly one pair is active,
        // matching the current level.
        if (guankaController.CurrentGuankaLevel == GuankaLevel.Normal)
        {
            NGUITools.SetActive(HardObj, false);
            NGUITools.SetActive(NormalObj, true);
            NGUITools.SetActive(HardObj2, false);
            NGUITools.SetActive(NormalObj2, true);
        }
        else
        {
            NGUITools.SetActive(NormalObj, false);
            NGUITools.SetActive(HardObj, true);
            NGUITools.SetActive(HardObj2, true);
            NGUITools.SetActive(NormalObj2, false);
        }

        // Each red-point object is checked with Unity's bool conversion, so an unassigned or
        // destroyed reference is skipped.
        if (BoxRedPoint)
        {
            BoxRedPoint.SetActive(guankaController.CurrentSceneInfo.IsNeedRedPoint());
        }
        if (HardRedPoint)
        {
            HardRedPoint.SetActive(guankaController.CurrentJintYingSceneInfo != null &&
                                   guankaController.CurrentJintYingSceneInfo.IsNeedRedPoint());
        }
        if (NormalPoint)
        {
            NormalPoint.SetActive(guankaController.CurrentPuTongSceneInfo != null &&
                                  guankaController.CurrentPuTongSceneInfo.IsNeedRedPoint());
        }
        if (HardSceneRedPoint)
        {
            HardSceneRedPoint.SetActive(guankaController.IsHardNeedRedPoint());
        }
        if (NormalScenePoint)
        {
            NormalScenePoint.SetActive(guankaController.IsNormalNeedRedPoint());
        }

        // Does nothing unless the big map is open.
        RefreshWorldMap();
        // Refresh has completed, so ReturnBack is allowed again.
        isRefresh = false;
    }

    void SetGuideBtn(int index, GameObject btn)
    {
        // Map item i is stored at slot i + 2, so items 0 to 5 fill GuideBtn_list slots 2 to 7.
        GuideBtn_list[index + 2] = btn;
    }

    void InitMapItem()
    {
        // All six slots are hidden first, so slots past the scene's map count stay hidden.
        for (var i = 0; i < mapItems.Count; i++)
        {
            mapItems[i].SetActive(false);
        }

        // allMaps holds every map of the scene from the pool, and openMaps holds the ones the
        // controller has opened. A scene may have at most six maps, because there are only six
        // slots.
        var allMaps = GuankaPool.GetInstance().GetMapList(guankaController.CurrentSceneInfo.id);
        var openMaps = guankaController.GetMapList(guankaController.CurrentSceneInfo.id);
        for (var i = 0; i < allMaps.Count; i++)
        {
            GuankaMapInfo mapInfo = null;
            // Slots past the open count get a null value and show as locked. For example, with 6
            // maps and 4 open, slots 0 to 3 get their map info, slots 4 and 5 get null, and slot 5
            // is still flagged as the last one.
            if (i < openMaps.Count)
            {
                mapInfo = openMaps[i];
                if (i == allMaps.Count - 1)
                {
                    // The last map of the scene is marked as the boss stage, but only once it has
                    // been opened.
                    mapInfo.IsBossStage = true;
                }
            }
            mapItems[i].SetActive(true);
            mapItems[i].GetComponent<MapItem>().SetItemValue(mapInfo);
            mapItems[i].GetComponent<MapItem>().SetIndex(i, i == allMaps.Count - 1, allMaps[i]);
            if (i < 6)
            {
                SetGuideBtn(i, mapItems[i]);
            }
        }
    }

    /// <summary>
    /// Handles a map-slot click. A slot holding a map opens the detail window, makes that map
    /// current, requests its info and highlights the slot. A locked slot, whose value is null,
    /// shows tip 24007 instead.
    /// </summary>
    void Check(GameObject sender)
    {
        MusicManager.instance.Play(AudioConfig.UI_SelletBattleCheckPoint, null);
        var mapInfo = (GuankaMapInfo)sender.GetComponent<MapItem>().GetItemValue();
        if (mapInfo != null)
        {
            NGUITools.SetActive(CheckMap, true);
            NGUITools.SetActive(CheckMapBg, true);
            MapCheckItem.SetItemValue(mapInfo);
            guankaController.CurrentMapInfo = mapInfo;
            // The id is cast to short, so map ids must fit in 16 bits.
            GuankaAction.GetInstance().ApplyGuankaInfo((short)mapInfo.id);
            guankaController.ShowMapNormalItem = sender.GetComponent<MapItem>();
            guankaController.CurShowMapInfo = sender.GetComponent<MapItem>().mapInfo;
            for (var i = 0; i < mapItems.Count; i++)
            {
                // Exactly one slot keeps its selection marker: the one that was clicked.
                if (mapItems[i] != sender)
                {
                    mapItems[i].GetComponent<MapItem>().SelectQ.SetActive(false);
                }
                else
                {
                    sender.GetComponent<MapItem>().SelectQ.SetActive(true);
                }
            }

            // The fight button appears only when the player's fight power reaches the map's
            // needCombat; otherwise the required value is shown in its place.
            if (GameManager.GetInstance().GetPlayer().fightPower >= mapInfo.needCombat)
            {
                fightButton.SetActive(true);
                needFightPowerObj.SetActive(false);
            }
            else
            {
                fightButton.SetActive(false);
                needFightPowerObj.SetActive(true);
                labNeedFightPower.text = mapInfo.needCombat.ToString();
            }
        }
        else
        {
            TipManager.GetInstance().ShowTip(24007, null, null, null, null);
        }
    }

    public void ShowMopUpObj()
    {
        mopUpObj.SetActive(true);
        mopUpItemGroup.Refresh();
    }

    void Cancel()
    {
        // Back works in two steps: an open sweep popup is cancelled and closed first, and only a
        // later call closes the stage detail window.
        if (mopUpObj.activeSelf)
        {
            mopUpItemGroup.Cancel();
            mopUpObj.SetActive(false);
            return;
        }
        NGUITools.SetActive(CheckMap, false);
        NGUITools.SetActive(CheckMapBg, false);
    }

    public override void ReturnBack()
    {
        // Ignored while a refresh is pending, so the panel cannot close between Show and the first
        // completed Refresh.
        if (!isRefresh)
        {
            base.ReturnBack();
        }
    }

    public IEnumerator PlayNewGuankaAnimation(GuankaMapInfo guanka)
    {
        // Plays the node animation of the first note item bound to the stage, waits for it to
        // finish, and stops there.
        foreach (var noteItem in guankaNoteItemList)
        {
            if (noteItem.guanka == guanka)
            {
                yield return GameManager.GetInstance().StartCoroutine(noteItem.PlayNodeAnimation());
                break;
            }
        }
    }

    public IEnumerator PlayNewSceneAnimation(GuankaSceneInfo scene)
    {
        if (scene != null)
        {
            // Marks the scene open and makes it current, switching the controller to the scene's
            // level first when it differs. GetLevel treats ids above 200 as Hard.
            scene.State = GuankaState.OPEN;
            if (scene.GetLevel() == guankaController.CurrentGuankaLevel)
            {
                guankaController.CurrentSceneInfo = scene;
            }
            else
            {
                guankaController.CurrentGuankaLevel = scene.GetLevel();
                guankaController.CurrentSceneInfo = scene;
            }
        }
        ShowWorldMap();
        yield break;
    }

    /// <summary>
    /// Steps to the previous scene, if one exists, and selects its latest map. Info is requested
    /// again only while the detail item is visible, and then the screen is refreshed.
    /// </summary>
    public void PageUp()
    {
        if (guankaController.CurrentSceneInfo != null && guankaController.CurrentSceneInfo.ProSceneInfo != null)
        {
            guankaController.CurrentSceneInfo = guankaController.CurrentSceneInfo.ProSceneInfo;
            guankaController.CurShowMapInfo = guankaController.GetNowLastMap();
            guankaController.CurrentMapInfo = guankaController.CurShowMapInfo;
            MapCheckItem.SetItemValue(guankaController.CurShowMapInfo);
            if (MapCheckItem.gameObject.activeSelf)
            {
                GuankaAction.GetInstance().ApplyGuankaInfo((short)guankaController.CurrentMapInfo.id);
            }
            // Refresh runs at once, because StartCoroutine runs the routine up to its first yield
            // before returning.
            GameManager.GetInstance().StartCoroutine(PageUpE());
        }
    }

    public IEnumerator PageUpE()
    {
        Refresh();
        yield break;
    }

    public void PageDown()
    {
        if (guankaController.CurrentSceneInfo != null && guankaController.CurrentSceneInfo.NextSceneInfo != null)
        {
            // A closed next scene is not entered, but the map selection is still reset to
            // GetNowLastMap and the screen is refreshed.
            if (guankaController.CurrentSceneInfo.NextSceneInfo.State != GuankaState.CLOSE)
            {
                guankaController.CurrentSceneInfo = guankaController.CurrentSceneInfo.NextSceneInfo;
            }
            guankaController.CurShowMapInfo = guankaController.GetNowLastMap();
            guankaController.CurrentMapInfo = guankaController.CurShowMapInfo;
            MapCheckItem.SetItemValue(guankaController.CurShowMapInfo);
            if (MapCheckItem.gameObject.activeSelf)
            {
                GuankaAction.GetInstance().ApplyGuankaInfo((short)guankaController.CurrentMapInfo.id);
            }
            GameManager.GetInstance().StartCoroutine(PageDownE());
        }
    }

    public IEnumerator PageDownE()
    {
        Refresh();
        yield break;
    }

    public void ShowBigMap()
    {
    }

    public void HideBigMap()
    {
    }

    /// <summary>
    /// Switches from Normal to Hard only when the controller reports the hard scene as open, and
    /// then selects the latest map of that level. Otherwise the view is refreshed and tip 24008 is
    /// shown. The click sound plays in both cases, but nothing happens when the level is already
    /// Hard.
    /// </summary>
    public void CheckHard()
    {
        if (guankaController.CurrentGuankaLevel == GuankaLevel.Normal)
        {
            if (guankaController.IsOpenHardSecne())
            {
                guankaController.CurrentGuankaLevel = GuankaLevel.Hard;
                guankaController.CurrentMapInfo = guankaController.GetNowLastMap();
                guankaController.CurShowMapInfo = guankaController.CurrentMapInfo;
                if (guankaController.CurShowMapInfo != null)
                {
                    GuankaAction.GetInstance().ApplyGuankaInfo((short)guankaController.CurShowMapInfo.id);
                }
                MapCheckItem.SetItemValue(guankaController.CurrentMapInfo);
                Refresh();
                scrollViewMove();
            }
            else
            {
                Refresh();
                TipManager.GetInstance().ShowTip(24008, null, null, null, null);
            }
            MusicManager.instance.Play(AudioConfig.UI_SelletCheck, null);
        }
    }

    /// <summary>
    /// Mirrors CheckHard in the other direction, without any open check, and acts only when the
    /// current level is Hard.
    /// </summary>
    public void CheckNormal()
    {
        if (guankaController.CurrentGuankaLevel == GuankaLevel.Hard)
        {
            guankaController.CurrentGuankaLevel = GuankaLevel.Normal;
            guankaController.CurrentMapInfo = guankaController.GetNowLastMap();
            guankaController.CurShowMapInfo = guankaController.CurrentMapInfo;
            if (guankaController.CurShowMapInfo != null)
            {
                GuankaAction.GetInstance().ApplyGuankaInfo((short)guankaController.CurShowMapInfo.id);
            }
            MapCheckItem.SetItemValue(guankaController.CurrentMapInfo);
            Refresh();
            scrollViewMove();
            MusicManager.instance.Play(AudioConfig.UI_SelletCheck, null);
        }
    }

    /// <summary>
    /// Jumps to the latest map of the given level without checking whether that level is open, and
    /// without moving the scene scroll bar.
    /// </summary>
    public void GoToEndGuanka(GuankaLevel level)
    {
        guankaController.CurrentGuankaLevel = level;
        guankaController.CurrentMapInfo = guankaController.GetNowLastMap();
        guankaController.CurShowMapInfo = guankaController.CurrentMapInfo;
        if (guankaController.CurShowMapInfo != null)
        {
            GuankaAction.GetInstance().ApplyGuankaInfo((short)guankaController.CurShowMapInfo.id);
        }
        MapCheckItem.SetItemValue(guankaController.CurrentMapInfo);
        Refresh();
        MusicManager.instance.Play(AudioConfig.UI_SelletCheck, null);
    }

    public void ShowWorldMap()
    {
        PlayerTitle.GetInstance().HidePlayerTitle();
        mapBigObj.SetActive(true);
        mapBigObj.GetComponent<Animation>().Play();
        MiniMapWindow.SetActive(false);
        RefreshWorldMap();
        MusicManager.instance.Play(AudioConfig.openMap, null);
    }

    public void RefreshWorldMap()
    {
        if (mapBigObj.activeSelf)
        {
            var sceneInfo = guankaController.CurrentSceneInfo;
            // Country ids are cast through byte, so only the low 8 bits reach CountriesType.
            AtkItem.SetItemValue((CountriesType)(byte)sceneInfo.AttackCountry);
            DeItem.SetItemValue((CountriesType)(byte)sceneInfo.DefendCountry);
            AtkItem.transform.localPosition = GetPos(sceneInfo.ApointX, sceneInfo.ApointY);
            DeItem.transform.localPosition = GetPos(sceneInfo.DpointX, sceneInfo.DpointY);
            // Each level-1 label created in Init is refilled with the scene at the same index in
            // the current level's list.
            for (var i = 0; i < sceneItemList.Count; i++)
            {
                sceneItemList[i].SetItemValue(guankaController.GetSceneList((int)guankaController.CurrentGuankaLevel)[i]);
            }
            Label_Scene.text = sceneInfo.GetCountName + " " + sceneInfo.GetSceneName;
        }
    }

    public void ShowMiniMap()
    {
        PlayerTitle.GetInstance().ShowPlayerTitle(false);
        mapBigObj.SetActive(false);
        MiniMapWindow.SetActive(true);
        // The detail item is hidden here and then shown again by ShowDesText, after CurShowMapInfo
        // has been reset to the latest map.
        MapCheckItem.gameObject.SetActive(false);
        guankaController.CurShowMapInfo = guankaController.GetNowLastMap();
        if (guankaController.CurShowMapInfo != null)
        {
            GuankaAction.GetInstance().ApplyGuankaInfo((short)guankaController.CurShowMapInfo.id);
        }
        ShowDesText();
        Refresh();
    }

    public void ShowGuankaDetail()
    {
        MapCheckItem.gameObject.SetActive(true);
        MapCheckItem.Refresh();
    }

    public MapItem ShowWordItem
    {
        get
        {
            // Returns the slot whose map is the controller's CurShowMapInfo, compared by
            // reference, or null if no slot shows it.
            foreach (var obj in mapItems)
            {
                if ((GuankaMapInfo)obj.GetComponent<MapItem>().GetItemValue() == guankaController.CurShowMapInfo)
                {
                    return obj.GetComponent<MapItem>();
                }
            }
            return null;
        }
    }

    void OnEnable()
    {
        // Every time the panel is re-enabled after Init, it resets to the world map or to the mini
        // map with a fresh Refresh.
        if (IsInitFinish)
        {
            mopUpObj.SetActive(false);
            if (guankaController.NeedShowWorldMap)
            {
                ShowWorldMap();
            }
            else
            {
                mapBigObj.SetActive(false);
                ShowDesText();
                Refresh();
            }
        }
    }

    public void ShowDesText()
    {
        // The detail item falls back to the latest map when nothing has been selected.
        if (guankaController.CurShowMapInfo == null)
        {
            guankaController.CurShowMapInfo = guankaController.GetNowLastMap();
        }
        MapCheckItem.SetItemValue(guankaController.CurShowMapInfo);
        MapCheckItem.gameObject.SetActive(true);
    }

    public void ClosedWord()
    {
    }

    public void OpenBox()
    {
        MusicManager.instance.Play(AudioConfig.UI_SelletBattle_SaoDang, null);
        OpenBoxItem.gameObject.SetActive(true);
        OpenBoxItem.SetItemValue(guankaController.CurrentSceneInfo);
    }

    Vector3 GetPos(float x, float y)
    {
        // Scales map coordinates from a 349 by 200 space to 960 by 640. For example, (174.5, 100)
        // becomes (480, 320, 0).
        return new Vector3(x / 349f * 960f, y / 200f * 640f, 0f);
    }

    public void OnCloseBigMap()
    {
        // ShowMiniMap already ends with a Refresh, so the screen is refreshed twice here.
        ShowMiniMap();
        Refresh();
    }

    public void scrollViewMove()
    {
        // Counts the scene labels whose scene is not CLOSE.
        for (var i = 0; i < SceneGrid.GetChildList().Count; i++)
        {
            if (SceneGrid.GetChild(i).gameObject.GetComponent<SceneLabelItem>().info.State != GuankaState.CLOSE)
            {
                currentZhangJie++;
            }
        }
        // Each open chapter beyond six moves the scroll bar by 0.0335. For example, 10 open
        // chapters give 0.0335 × 4 = 0.134, and 6 or fewer give 0 or less.
        scrollbar.value = 0.0335f * (currentZhangJie - 6);
        currentZhangJie = 0;
    }
}
