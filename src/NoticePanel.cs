/*
 * Shows login notices while the IsLand scene loads in the background, with a percentage progress
 * label. When loading completes and the building controller reports finished, EnterInEnumerator
 * waits for every player handler, swaps the UI to the ShipHouse view under a transition cover,
 * runs the build intro or shows the player panel, sends login messages, and starts music and any
 * queued guide. Refresh rebuilds the notice rows from NoticeController.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NoticePanel : BasePanel
{
    public GameObject Item;
    public GameObject BackGround;
    List<GameObject> goods = new List<GameObject>();
    public UILabel EnterLabel;
    public UILabel ProLabel;


    public TipsInfoItem tipsInfoItem;
    public GameObject titleObj;
    public UITexture titleSprite;

    public override void Refresh()
    {
        base.Refresh();
        InitList();
    }
    
    AsyncOperation loadSecen;
    private bool isEnterIn = false;
    /// <summary>
    /// Starts the scene load and returns at once. The title object is switched on here for every
    /// area except Germany; it is never switched off in this class.
    /// </summary>
    public override IEnumerator Show()
    {
        tipsInfoItem.Show();
        StartCoroutine(LoadScene());
        if (AccountControl.GetInstance().GetAreaType() != AreaType.Germany)
        {
            titleObj.SetActive(true);
        }
        
        if(titleSprite)
            titleSprite.MakePixelPerfect();
        yield break;
    }
    IEnumerator LoadScene()
    {
        // The AsyncOperation is kept in loadSecen so Update can poll its progress; after loading,
        // unused assets are unloaded and a collection forced before the building camera, if
        // present, is initialised.
        loadSecen = Application.LoadLevelAsync("IsLand");
        yield return loadSecen;
        yield return Resources.UnloadUnusedAssets();
        System.GC.Collect();
        if (BuildingCamera.instance != null )
        {
            BuildingCamera.instance.Init();
        }


    }
    void Update()
    {
        // Progress 0.45 shows as 45%; before the load starts the label reads 0%.
        if (loadSecen != null)
        {
            if (loadSecen.progress >= 1f)
            {
                // isEnterIn makes entry happen at most once, and only outside test mode once the
                // building controller is finished; until then the label keeps showing 100%. In
                // test mode Update never calls EnterIn.
                if (isEnterIn == false)
                {
                    if (!GameManager.GetInstance().IsTest)
                    {
                        ConstructionController controller = (ConstructionController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BUILDING);
                        if (controller.isFinish == true)
                        {
                            isEnterIn = true;
                            EnterIn();
                        }
                    }
                    NGUITools.SetActive(EnterLabel.gameObject, false);
                    NGUITools.SetActive(ProLabel.gameObject, true);
                    ProLabel.text = (int)(loadSecen.progress * 100) + "%";
                }

            }
            else
            {
                NGUITools.SetActive(EnterLabel.gameObject, false);
                NGUITools.SetActive(ProLabel.gameObject, true);
                ProLabel.text = (int)(loadSecen.progress * 100) + "%";
            }
        }
        else
        {
            ProLabel.text = "0%";
        }

        

    }
    public void InitList()
    {
        // Old rows are destroyed immediately rather than at frame end, so they are gone before the
        // grid is repositioned.
        foreach (var g in goods)
        {
            GameObject.DestroyImmediate(g);
        }
        goods.Clear();

        NoticeController noticeController = (NoticeController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Notice);
        if (noticeController != null && noticeController.NoticeLogin != null)
        {
            for (int i = 0; i < noticeController.NoticeLogin.Count; i++)
            {
                // Each row is parented under Item with zero local position and unit scale;
                // UIGrid.Reposition then lays them out.
                GameObject item = Instantiate(ResManager.LoadExist(Config.ComponentItemPath + Config.NoticeItem)) as GameObject;
                item.GetComponent<NoticeItem>().SetItemValue(noticeController.NoticeLogin[i]);
                item.transform.parent = Item.transform;
                item.transform.localPosition = Vector3.zero;
                item.transform.localScale = Vector3.one;
                goods.Add(item);
            }
        }
        Item.GetComponent<UIGrid>().Reposition();
    }
    /// <summary>
    /// Rechecks load completion and, outside test mode, the building controller's finish flag
    /// before starting the entry coroutine on PanelManager.
    /// </summary>
    private void EnterIn()
    {
        if (loadSecen.progress < 1f)
        {
            return;
        }
        ConstructionController controller = (ConstructionController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BUILDING);
        if (!GameManager.GetInstance().IsTest)
        {
            if (controller.isFinish == true)
            {
                PanelManager.GetInstance().StartCoroutine(EnterInEnumerator());
            }
        }
        else
        {
            PanelManager.GetInstance().StartCoroutine(EnterInEnumerator());
        }
    }
    public IEnumerator EnterInEnumerator()
    {
        if (GameManager.GetInstance().IsTest)
        {
            yield return PanelManager.GetInstance().StartCoroutine(PanelManager.GetInstance().ClearAndUnLoad());
            PanelManager.GetInstance().ShowPanel(Config.PlayerPanel, false, false);

        }
        else
        {
            FenveviaSdk.CheckRussBangdingFenvevia();

            GuideController guideController = (GuideController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUIDE);
            Player player = GameManager.GetInstance().GetPlayer();
            List<IHandler> controllerList = player.GetControllerList();
            // Polls each handler's IsEnd every 0.1 seconds and gives up after 100 polls, so one
            // slow handler delays entry by about 10 seconds at most before the next is checked.
            foreach (var controller in controllerList)
            {
                var index = 0;
                while (!controller.IsEnd() && index < 100)
                {
                    index++;
                    yield return new WaitForSeconds(0.1f);
                }

            }
          

            // The cover goes up before panels are cleared and ShipHouse is created, so the swap
            // happens behind it; panel history is then emptied.
            ToScene.GetInstance().ReadyShowScene();
            yield return PanelManager.GetInstance().StartCoroutine(PanelManager.GetInstance().ClearAndUnLoad());
            yield return PanelManager.GetInstance().StartCoroutine(PanelManager.GetInstance().CreatePanel(Config.ShipHouse, false));
            PanelManager.GetInstance().ClearPanelHistory();

            // If the Guanka guide is finished and CheckShowBuildAni returns true, the player panel
            // is shown and the build view marked ended directly; otherwise BeginShow runs, and the
            // loop below waits for it to set IsShowEnd.
            if (guideController.IsFinishGuide(GuideType.Guanka)
                && BuildViewManager.GetInstance().CheckShowBuildAni())
            {
                yield return GameManager.GetInstance().StartCoroutine(PanelManager.GetInstance().ShowPanelCoroutine(Config.PlayerPanel, false, false));
                BuildViewManager.GetInstance().IsShowEnd = true;
            }
            else
            {
                BuildViewManager.GetInstance().StartCoroutine(BuildViewManager.GetInstance().BeginShow());
            }

            // Starts fading the cover out while the build view plays.
            ToScene.GetInstance().ShowToScene();
            while (!BuildViewManager.GetInstance().IsShowEnd)
            {
                yield return null;
            }
            GameManager.GetInstance().goMainAnnounnce();
            yield return GameManager.GetInstance().StartCoroutine(GameManager.GetInstance().OnLoginSendMsgEnumerator());

            // isFirstLogin is set before the player panel is shown; a pending activity panel
            // request is then cleared and answered with a fight-power request to the rank
            // controller.
            limitActivityController.isFirstLogin = true;
            yield return GameManager.GetInstance().StartCoroutine(PanelManager.GetInstance().ShowPanelCoroutine(Config.PlayerPanel, false, false));
            
            if (limitActivityController.isWaitCreateActivityPanel)
            {
                limitActivityController.isWaitCreateActivityPanel = false;
                RankController rankController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Rank) as RankController;
                rankController.ApplySurpassFightPower();
            }

            // Music follows the SoundBg preference, defaulting to 1 (on): the main track stops and
            // the first track starts, except on the Android_LanGang channel where nothing new
            // plays.
            if (PlayerPrefs.GetInt("SoundBg", 1) == 1)
            {
                MusicManager.instance.Stop(AudioConfig.BG_Main);
                if (AccountControl.Channel != ChannelType.Android_LanGang)
                {
                    MusicManager.instance.bgAuidoObj = MusicManager.instance.Play(AudioConfig.BG_Frist, null);
                }
            }
            // Queued guides start one second after entry, and only if a guide queue exists.
            if (guideController.guideList.Count > 0)
            {
                yield return new WaitForSeconds(1f);
                if (guideController.GetGuideQueue() != null)
                {
                    guideController.DoGuide(guideController.GetGuideQueue().GetGuideType());
                }


            }

        }
    }
    void NoGuide()
    {
        GuideController guideController = (GuideController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUIDE);
        guideController.FinishAll();
    }

    /// <summary>
    /// Looked up from the player on each access rather than cached.
    /// </summary>
    private LimitActivityController limitActivityController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.LIMIT_ACTIVITY) as LimitActivityController;
        }
    }
}
