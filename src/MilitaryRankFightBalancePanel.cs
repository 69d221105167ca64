/*
 * Shows the result screen after a military rank fight. Refresh reads
 * militaryRankController.fightResult to choose win, promotion or loss visuals, fills a five-slot
 * currency row, and starts ShowGoods. ShowGoods adds reward items one at a time and waits for each
 * item's animation to finish before adding the next. MilitaryRankFightResult holds the raw result
 * fields and a reward list, and MilitaryRankGoodsItem renders one BackpackData entry. Init must
 * run before Refresh so that itemPrefab and the currency pool exist.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MilitaryRankFightBalancePanel : BasePanel
{
    public GameObject sucessedObj;
    public GameObject failedObj;
    public GameObject promoteObj;
    public GameObject winObj;
    public GameObject noItemObj;
    public UIGrid grid;
    public UILabel labExploit;
    /// <summary>
    /// Filled by a pool of 5 slots, matching the five currencies Refresh builds.
    /// </summary>
    public UIGrid currencyGrid; //currencyPart,goldPart,oilPart,ironPart,steelPart
    public UILabel labRank;
    public GameObject btn_share;


    private GameObject itemPrefab;
    private UIItemListPool currencyListPool = new UIItemListPool();
	public UITexture WinTex;
	public UITexture LoseTex;

    BattleController battleController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController; }
    }

    MilitaryRankController militaryRankController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.MILITARY_RANK) as MilitaryRankController; }
    }
	
	void Start ()
	{
		// In examine mode, both result textures are replaced with ones loaded from Resources.
		if (AccountControl.isExamineMode) {
			WinTex.mainTexture = Resources.Load<Texture>("ShenheTextures/zhandoujiesuan_sl_sh");
			LoseTex.mainTexture = Resources.Load<Texture>("ShenheTextures/zhandoujiesuan_sb_sh");
		}
	}

    public override IEnumerator Init()
    {
        NGUITools.SetActive(noItemObj, false);
        itemPrefab = ResManager.LoadExist(Config.ComponentItemPath + Config.MilitaryRankGoodsItem) as GameObject;
        // Pool size 5 equals the number of Currency entries created in Refresh.
        currencyListPool.Init(Config.CurrencyOrItem, 5, currencyGrid.gameObject);
        yield break;
    }

    public override void Refresh()
    {
        base.Refresh();
        MilitaryRankFightResult result = militaryRankController.fightResult;
        // A promotion win shows the new rank name and enables sharing if CanShare allows it, and a
        // plain win hides the share button. On a loss, btn_share is left in whatever state it
        // already had.
        if (result.IsWin)
        {
            NGUITools.SetActive(failedObj, false); NGUITools.SetActive(sucessedObj, true);
            if (result.IsPrometeFight)
            {
                NGUITools.SetActive(winObj, false); NGUITools.SetActive(promoteObj, true);
                MilitaryRankInfo info = MilitaryRankPool.GetMilitaryRankInfo(result.militaryRankType);
                labRank.text = info.militaryName;
                btn_share.SetActive(ShareManager.GetInstance().CanShare());
            }
            else
            {
                NGUITools.SetActive(promoteObj, false); NGUITools.SetActive(winObj, true);
                btn_share.SetActive(false);
            }
        }
        else
        {
            NGUITools.SetActive(sucessedObj, false); NGUITools.SetActive(failedObj, true);
        }
        labExploit.text = result.getExploit.ToString();

        // The fixed order is gold, oil, metal, steel, part, and pooled object i receives
        // currencyList[i]. COLORMETAL takes getMetal, while STEEL takes getIron.
        List<Currency> currencyList = new List<Currency>();
        Currency curr = new Currency(); curr.type = Currency.CURRENCY_TYPE.GOLD; curr.restAmount = result.getGold;
        currencyList.Add(curr);
        Currency curr2 = new Currency(); curr2.type = Currency.CURRENCY_TYPE.OIL; curr2.restAmount = result.getOil;
        currencyList.Add(curr2);
        Currency curr3 = new Currency(); curr3.type = Currency.CURRENCY_TYPE.COLORMETAL; curr3.restAmount = result.getMetal;
        currencyList.Add(curr3);
        Currency curr4 = new Currency(); curr4.type = Currency.CURRENCY_TYPE.STEEL; curr4.restAmount = result.getIron;
        currencyList.Add(curr4);
        Currency curr5 = new Currency(); curr5.type = Currency.CURRENCY_TYPE.PRECISIONPART; curr5.restAmount = result.getPart;
        currencyList.Add(curr5);

        List<GameObject> currs = currencyListPool.Refresh(currencyList.Count);
        for (int i = 0; i < currs.Count; i++)
        {
            currs[i].GetComponent<CurrencyOrItem>().SetItem(currencyList[i]);
        }

        // Runs on this panel, so Unity stops the coroutine if the panel's GameObject is
        // deactivated mid-sequence.
        StartCoroutine(ShowGoods());
    }

    public void OnChangeScene()
    {
        battleController.ChangeScene();
    }

    public override void ReturnBack()
    {
        OnChangeScene();
    }

    public IEnumerator ShowGoods()
    {
        // Clears earlier items so repeated Refresh calls do not stack rewards.
        DelAllItem(grid);
        List<BackpackData> itemList = militaryRankController.fightResult.GetRewardItemList();
        if (itemList.Count > 0)
        {
            NGUITools.SetActive(noItemObj, false);
            for (int i = 0; i < itemList.Count; i++)
            {
                GameObject obj = NGUITools.AddChild(grid.gameObject, itemPrefab);
                MilitaryRankGoodsItem item = obj.GetComponent<MilitaryRankGoodsItem>();
                item.SetItemValue(itemList[i]);
                // Repositions after every add so the grid lays out the growing list before the
                // animation plays.
                grid.Reposition();
                item.ani.Play();
                // yield return 1 waits one frame, so the next item is added only after this item's
                // animation stops.
                while (item.ani.isPlaying)
                {
                    yield return 1;
                }
            }
        }
        else
        {
            // An empty reward list shows the noItemObj placeholder and adds nothing.
            NGUITools.SetActive(noItemObj, true);
            yield break;
        }
    }

    public void Share()
    {
        ShareManager.GetInstance().Share_MilitaryRank(AccountControl.Channel);
    }
}

/// <summary>
/// Raw fight result. result 1 is a win and any other value a loss, and prometeFight 1 marks a
/// promotion fight.
/// </summary>
public class MilitaryRankFightResult
{
    public byte militaryRankType;
    public byte result;
    public byte prometeFight;
    public ushort getExploit;
    public int getPregite;
    public int getGold;
    public int getOil;
    public int getMetal;
    public int getIron;
    public int getPart;

    /// <summary>
    /// Filled through AddRewardItem. GetRewardItemList returns this same list instance, which
    /// ShowGoods reads.
    /// </summary>
    private List<BackpackData> rewardItemList = new List<BackpackData>();

    public void AddRewardItem(BackpackData data)
    {
        rewardItemList.Add(data);
    }

    public List<BackpackData> GetRewardItemList()
    {
        return rewardItemList;
    }

    /// <summary>
    /// 是否赢了
    /// </summary>
    public bool IsWin
    {
        get
        {
            if (result == 1) return true;
            else
                return false;
        }
    }

    /// <summary>
    /// 是否是晋级挑战
    /// </summary>
    public bool IsPrometeFight
    {
        get
        {
            if (prometeFight == 1) return true;
            else return false;
        }
    }
}

/// <summary>
/// Renders one reward entry. The count label is prefixed with "x", so num 3 shows "x3", and ani is
/// played and polled by ShowGoods.
/// </summary>
public class MilitaryRankGoodsItem : MonoBehaviour,IItemValue
{
    public UILabel labName;
    public UILabel labCount;
    public UIIcon icon;
    public Animation ani;

    BackpackData backpackData;
    public void SetItemValue(object item)
    {
        backpackData = (BackpackData)item;
        Refresh();
    }

    public object GetItemValue()
    {
        return backpackData;
    }

    public void Refresh()
    {
        labName.text = backpackData.GetInfo().name; 
        labCount.text = "x" + backpackData.num.ToString();
        icon.SetIcon(backpackData.GetInfo());
    }
}
