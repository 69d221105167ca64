/*
 * Shows the win or loss screen after a factory fight and lists the rewards from the controller's
 * fightResult in a grid. Each exit button leaves the battle scene through BattleController and
 * goes to a different panel. IsEnd allows only one exit, and IsInit keeps the exit buttons
 * inactive until Show has run.
 */
using UnityEngine;
using System.Collections;

public class FactoryFightBalancePanel : BasePanel
{
    public UIGrid goodGrid;
    public GameObject winObj;
    public GameObject failObj;

    private GameObject prefab;

    private bool IsEnd = false;

    private bool IsInit = false;

    public UITexture WinTex;
    public UITexture LoseTex;

    /// <summary>
    /// In examine mode, both result textures are replaced with ones loaded from Resources.
    /// </summary>
    private void Start()
    {
        if (AccountControl.isExamineMode)
        {
            WinTex.mainTexture = Resources.Load("ShenheTextures/zhandoujiesuan_sl_sh") as Texture;
            LoseTex.mainTexture = Resources.Load("ShenheTextures/zhandoujiesuan_sb_sh") as Texture;
        }
    }

    /// <summary>
    /// IsEnd is reset here so the panel can be shown again after an earlier exit. The reward item
    /// prefab is loaded once for Show.
    /// </summary>
    public override IEnumerator Init()
    {
        IsEnd = false;
        prefab = Resources.Load(Config.ComponentItemPath + Config.FactoryPropItem) as GameObject;
        return base.Init();
    }

    public override IEnumerator Show()
    {
        FactoryFightResult ffr = shipFactoryController.fightResult;

        if (ffr.isWin)
        {
            failObj.SetActive(false);
            winObj.SetActive(true);

            // One reward item is added to the grid for each reward.
            for (int i = 0; i < ffr.GetRewardItemList().Count; i++)
            {
                GameObject obj = NGUITools.AddChild(goodGrid.gameObject, prefab);
                obj.GetComponent<FactoryPropItem>().SetItemValue(ffr.GetRewardItemList()[i]);
            }
        }
        else
        {
            failObj.SetActive(true);
            winObj.SetActive(false);
        }

        IsInit = true;
        // IsInit is set only after the rewards are built, which lets the exit buttons act.
        PlayerTitle.GetInstance().HidePlayerTitle();
        return base.Show();
    }

    public override void Refresh()
    {
        base.Refresh();
    }

    /// <summary>
    /// Only the first call changes the scene and moves the factory guide forward. Later calls
    /// return at once.
    /// </summary>
    public void Exit()
    {
        if (IsEnd)
            return;
        IsEnd = true;
        battleController.ChangeScene();  
        GuideFinish();
    }

    /// <summary>
    /// The back action uses the same single-exit path.
    /// </summary>
    public override void ReturnBack()
    {
        Exit();
    }

    /// <summary>
    /// When the blueprint check fails, the tip shows whatever the IsEnd state is. Only a passing
    /// check, before any exit and after Show, leaves for the blueprint panel.
    /// </summary>
    public void BuyShip()
    {
        ShipBluePrintsController shipController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipBluePrints) as ShipBluePrintsController;

        if (shipController.Check())
        {
            if (!IsEnd && IsInit)
            {
                IsEnd = true;
                GameManager.GetInstance().StartCoroutine(battleController.ChangeSceneS(EndPanel.BluePrints));
            }
        }
        else
        {
            TipManager.GetInstance().ShowTip(50001, null, null, null, null);
        }
    }

    public void LvUpSkill()
    {
        var officer = shipHouseController.CheckCaptainSkill();

        if (officer != null)
        {
            if (!IsEnd && IsInit)
            {
                IsEnd = true;
                GameManager.GetInstance().StartCoroutine(battleController.ChangeSceneS(EndPanel.CaptainSkill));
            }
        }
        else
        {
            TipManager.GetInstance().ShowTip(50004, null, null, null, null);
        }     
    }

    /// <summary>
    /// Unlike the other handlers, this checks IsEnd and IsInit first. When sailors are not open, it
    /// builds a message from config strings 200 and 202 around the captain level needed by sailor
    /// open info 1.
    /// </summary>
    public void SailorLvUp()
    {
        if (!IsEnd && IsInit)
        {
            SailorController sailorController = (SailorController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Sailor);

            if (shipHouseController.CheckSailorOpen())
            {
                IsEnd = true; 
                GameManager.GetInstance().StartCoroutine(battleController.ChangeSceneS(EndPanel.SailorLvUp));
            }
            else
            {
                string tip = Config.ConfigString[200] + SailorPool.GetOpenInfo(1).needCaptainLv.ToString() + Config.ConfigString[202];
                TipManager.GetInstance().ShowFloatTip(tip);
            }
        }
        
    }

    public void LvUpUint()
    {
        if (shipHouseController.CheckUnit() != null)
        {
            if (!IsEnd && IsInit)
            {
                IsEnd = true;
                GameManager.GetInstance().StartCoroutine(battleController.ChangeSceneS(EndPanel.ShipHouseRift));
            }
        }
        else
        {
            TipManager.GetInstance().ShowTip(50002, null, null, null, null);
        }      
    }

    public void HireCaptain()
    {
        if (!IsEnd && IsInit)
        {
            IsEnd = true;
            GameManager.GetInstance().StartCoroutine(battleController.ChangeSceneS(EndPanel.CaptainSchool));
        }
    }

    /// <summary>
    /// Leaves for the institute only when the player's level reaches the lv of construction open
    /// info 17. Otherwise it shows that entry's notice.
    /// </summary>
    public void Science()
    {
        if (!IsEnd && IsInit)
        {
            
            ConstructionOpenInfo constructionOpenInfo = ConstructionPool.GetOpenInfo(17);
            
            if (GameManager.GetInstance().GetPlayer().level >= constructionOpenInfo.lv)
            {
                GameManager.GetInstance().StartCoroutine(battleController.ChangeSceneS(EndPanel.Institute));
                IsEnd = true;
            }
            else
            {
                TipManager.GetInstance().ShowFloatTip(constructionOpenInfo.notice);
            }
        }
    }

    /// <summary>
    /// Advances the current guide one step if the factory guide is unfinished and a guide is
    /// active.
    /// </summary>
    private void GuideFinish()
    {
        GuideController guideController = (GuideController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUIDE);

        if (!guideController.IsFinishGuide(GuideType.Factory) && guideController.CurGuide != null)
        {
            guideController.CurGuide.DoNextStep();
        }
    }

    private ShipFactoryController shipFactoryController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipFactory) as ShipFactoryController;
        }
    }

    private BattleController battleController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController;
        }
    }

    private ShipHouseController shipHouseController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse) as ShipHouseController;
        }
    }
}
