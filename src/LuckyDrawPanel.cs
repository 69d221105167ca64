/*
 * Drives the lucky-draw screen. Init builds three item pools, and Refresh copies the lucky-draw
 * handler's fields into labels, lists and result popups. The draw buttons check the diamond
 * balance before asking LuckyDrawAction for 1, 10 or 50 draws. The handler is looked up from the
 * player on every access, so the panel keeps no copy of its state. Refresh also consumes the
 * oneDraw and moreDraw flags, clearing each after showing its popup. The ten-result popup reveals
 * its entries one by one through a coroutine that CloseGetTenPanel stops by name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LuckyDrawPanel : BasePanel
{
    public UITexture bg;
    public UILabel title;
    public UILabel playerCredit;
    public UILabel diamond;
    public UIGrid exchangeGrid;
    public UIGrid itemListGrid;
    public GameObject jackpotPanel;
    public UILabel drawOne;
    public GameObject getOne;
    public GameObject getTen;
    public UIGrid getTenGrid;
    public LuckyDrawTenItem getOneItem;
    public UILabel oneCostDiamond;
    public UILabel TenCostDiamond;
    public UILabel FiftyCostDiamond;
    public GameObject redPoint;
    public UIItemListPool rewardItemPool = new UIItemListPool();
    public UIItemListPool rewardItemPool2 = new UIItemListPool();
    public UIItemListPool getItemPool = new UIItemListPool();
    public override IEnumerator Init()
    {
        yield return GameManager.GetInstance().StartCoroutine(base.Init());
        rewardItemPool.Init(Config.LuckyDrawItem, 1, exchangeGrid.gameObject);
        rewardItemPool2.Init(Config.RewardItem, 2, itemListGrid.gameObject);
        getItemPool.Init(Config.LuckyDrawTenItem, 2, getTenGrid.gameObject);
    }

    public void CloseDrawListPanel()
    {
        jackpotPanel.SetActive(false);
    }

    public void ShowDrawListPanel()
    {
        jackpotPanel.SetActive(true);
        // Each opening of the jackpot view sends a new list request.
        LuckyDrawAction.GetInstance().ApplyLuckyDrawList();
    }

    public void DrawOne()
    {
        // A single draw goes through when diamonds cover oneCost or a free draw remains; for
        // example, with 0 diamonds and freeCount 1 the request is still sent.
        if (GameManager.GetInstance().GetPlayer().Diamond >= luckyDrawController.oneCost || luckyDrawController.freeCount > 0)
        {
            LuckyDrawAction.GetInstance().ApplyLuckyDraw(1);
        }
        else
        {
            //钻石不足
            TipManager.GetInstance().ShowTip(3);
        }
    }

    public void DrawTen()
    {
        // Ten and fifty draws have no free-count path; only the diamond balance against the cost
        // decides.
        if (GameManager.GetInstance().GetPlayer().Diamond >= luckyDrawController.tenCost)
        {
            LuckyDrawAction.GetInstance().ApplyLuckyDraw(10);
        }
        else
        {
            //钻石不足
            TipManager.GetInstance().ShowTip(3);
        }
    }

    public void DrawFifty()
    {
        if (GameManager.GetInstance().GetPlayer().Diamond >= luckyDrawController.fiftyCost)
        {
            LuckyDrawAction.GetInstance().ApplyLuckyDraw(50);
        }
        else
        {
            //钻石不足
            TipManager.GetInstance().ShowTip(3);
        }
    }

    public void GetTexture()
    {
        string picName = luckyDrawController.pictureName;
        // The load runs on the GameManager coroutine host, using the fixed folder plus pictureName
        // as the path, and the texture goes into bg.
        GameManager.GetInstance().StartCoroutine(ResManager.GetInstance().LoadLuckyDrawTexture("Icon/LuckyDrawBG/" + picName, this.bg));
    }

    public override void Refresh()
    {
        base.Refresh();
        // The red point shows whenever at least one free draw remains.
        if (luckyDrawController.freeCount >= 1)    
            redPoint.SetActive(true);
        else
            redPoint.SetActive(false);
        // A null or empty picture name keeps whatever texture bg already has; otherwise the
        // texture is reloaded on every Refresh.
        if (luckyDrawController.pictureName != null && luckyDrawController.pictureName != string.Empty)
        {
            GetTexture(); 
        }
        title.text = luckyDrawController.title;
        oneCostDiamond.text = luckyDrawController.oneCost.ToString();
        TenCostDiamond.text = luckyDrawController.tenCost.ToString();
        FiftyCostDiamond.text = luckyDrawController.fiftyCost.ToString();
        playerCredit.text = luckyDrawController.playerCredit.ToString();

        // Diamonds are read from the player itself, not from the lucky-draw handler.
        diamond.text = GameManager.GetInstance().GetPlayer().Diamond.ToString();

        rewardItemPool.Refresh(luckyDrawController.exchangeList, "SetItemValue");
        exchangeGrid.Reposition();
        // An empty prize list skips this pool refresh, leaving whatever entries it showed before.
        if (luckyDrawController.itemPoolList.Count > 0)
        {
            rewardItemPool2.Refresh(luckyDrawController.itemPoolList, "SetItemValue");
            itemListGrid.Reposition();
        }
        // When free draws remain, the single-draw button shows a text with {Time} replaced by the
        // free count; otherwise it shows a fixed text.
        if (luckyDrawController.freeCount > 0)
        {
            drawOne.text = Config.ConfigString[990].Replace("{Time}", luckyDrawController.freeCount.ToString());
        }
        else
        {
            drawOne.text = Config.ConfigString[7104];
        }
        if (luckyDrawController.moreDraw)
        {
            getTen.SetActive(true);
            // Entries are filled and then all hidden, so ShowResultE can reveal them one at a time
            // from index 0.
            getItemPool.Refresh(luckyDrawController.getItemList, "SetItemValue");
            foreach (Transform o in getTenGrid.GetChildList())
            {
                o.gameObject.SetActive(false);
            }
            ShowResult();
            // Clearing the flag makes the popup open once per result; a later Refresh without a
            // new result skips it.
            luckyDrawController.moreDraw = false;
        }
        // The single-result popup needs both the flag and a non-null result object.
        if (luckyDrawController.oneDraw && luckyDrawController.getOneItem != null)
        {
            getOneItem.SetItemValue(luckyDrawController.getOneItem);
            getOne.SetActive(true);
            luckyDrawController.oneDraw = false;
        }
    }

    public void CloseGetOnePanel()
    {
        getOne.SetActive(false);
    }

    public void CloseGetTenPanel()
    {
        // Stopping by string name works because ShowResult starts the coroutine under that same
        // name.
        StopCoroutine("ShowResultE");
        for (int i = 0; i < getTenGrid.GetChildList().Count; i++)
        {
            Animation anima = getTenGrid.GetChild(i).gameObject.GetComponent<Animation>();
            // Each entry's TurnTenAni is rewound to time 0 before the entry is hidden, so its next
            // reveal starts from the beginning.
            anima["TurnTenAni"].time = 0f;
            getTenGrid.GetChild(i).gameObject.SetActive(false);
        }
        getTen.SetActive(false);
    }

    public void ShowResult()
    {
        StartCoroutine("ShowResultE");
    }

    public IEnumerator ShowResultE()
    {
        if (luckyDrawController.getItemList.Count > 0)
        {
            // Grid child i is used for result i, so the grid needs at least as many children as
            // getItemList has entries. Each step plays a sound and waits 0.2 s; ten results take
            // about 2 s.
            for (int i = 0; i < luckyDrawController.getItemList.Count; i++)
            {
                MusicManager.instance.Play(AudioConfig.turnTen, null);
                getTenGrid.GetChild(i).gameObject.SetActive(true);
                yield return new WaitForSeconds(0.2f);
            }
        }
    }

    private LuckyDrawController luckyDrawController
    {
        get
        {
            // Resolved on every access. The LuckyDraw handler must be a LuckyDrawController, or
            // the cast throws.
            return (LuckyDrawController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.LuckyDraw);
        }
    }
}
