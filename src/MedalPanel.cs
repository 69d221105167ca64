/*
 * Drives the medal panel: the wearing slots, the summed medal combat properties, the lit/total
 * count, a paged list of medal suits, a detail sub-panel and floating text for property gains.
 * Refresh reads everything from MedalController and rebuilds the view, so it must follow any
 * change to wearing or medal data. page and totalPage hold the paging state that OnNextPage and
 * OnLastPage move within. Init sets up the suit cell pool and the detail view before running the
 * base Init.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 勋章面板
/// </summary>
public class MedalPanel : BasePanel
{
    //社稷值属性面板
    public UILabel labAtk;
    public UILabel labHp;
    public UILabel labHit;
    public UILabel labDoge;
    public UILabel labCrit;
    public UILabel labReCrit;

    //勋章组列表
    public UIGrid grid; //MedalGroupItemGrid
    //勋章组格子
    private UIItemListPool itemListPool = new UIItemListPool();
    //显示格子数
    private int cellCount = 2;

    //穿戴勋章列表
    public List<WearingMedalItem> wearingMedalItemList;

    //勋章详细
    public MedalDetail medalDetail;

    //总点亮数:点亮总数/所有数
    public UILabel labTotalCount;

    //文字效果的父容器
    public GameObject textParent;

    public UILabel labPage;
    /// <summary>
    /// Zero-based index of the current suit page; totalPage is recomputed on every Refresh.
    /// </summary>
    private int page;
    private int totalPage;

    public override System.Collections.IEnumerator Init()
    {
        // The pool is built with cellCount cells, the same number that is used as the page size.
        itemListPool.Init(Config.MedalGroupItem, cellCount, grid.gameObject);
        medalDetail.Init();

        yield return GameManager.GetInstance().StartCoroutine(base.Init());
    }

    public override System.Collections.IEnumerator Show()
    {
        PlayerTitle.GetInstance().HidePlayerTitle();
        return base.Show();
    }

    public override void Refresh()
    {
        base.Refresh();

        labTotalCount.text = medalController.GetLightMedalsList().Count + "/" + medalController.GetAllMedalList().Count;

        List<MedalLimitData> wearMedalList = medalController.GetWearingMedalsList();
        //穿戴勋章的显示
        for (int i = 0; i < wearingMedalItemList.Count; i++)
        {
            // Slot items beyond the wearing list's length keep whatever value they last had.
            if (i < wearMedalList.Count)
            {
                wearingMedalItemList[i].SetItemValue(wearMedalList[i]);
            }
        }

        //社稷值显示
        FightProperty fp = medalController.GetFightProperty();
        labAtk.text = fp.atk.ToString();
        labHp.text = fp.hpVolume.ToString();
        labHit.text = fp.hit.ToString();
        labDoge.text = fp.dodge.ToString();
        labCrit.text = fp.crit.ToString();
        labReCrit.text = fp.resistCrit.ToString();

        List<MedalSuitInfo> suitInfoList = medalController.GetMedalSuitList();
        List<MedalSuitInfo> showList = new List<MedalSuitInfo>();
        // Ceiling division: 5 suits with cellCount 2 give 2 + 1 = 3 pages, and 4 suits give
        // exactly 2.
        totalPage = suitInfoList.Count/cellCount;
        totalPage += suitInfoList.Count%cellCount > 0 ? 1 : 0;
        labPage.text = (page + 1) + "/" + totalPage;

        // Page 1 covers indices 2 and 3; the bound check lets the last page hold fewer suits.
        for (int i = page * cellCount; i < (page + 1) * cellCount; i++)
        {
            if (i < suitInfoList.Count)
            {
                showList.Add(suitInfoList[i]);
            }
        }
        itemListPool.Refresh(showList, "SetItemValue", string.Empty);

        medalDetail.Refresh();
    }

    /// <summary>
    /// 显示详细面板
    /// </summary>
    public void ShowMedalDetail()
    {
        // The detail object is activated before its Show and Refresh run.
        medalDetail.gameObject.SetActive(true);
        medalDetail.Show();
        medalDetail.Refresh();
    }

    /// <summary>
    /// 隐藏详细面板
    /// </summary>
    public void HideMedalDetail()
    {
        // Clears any floating property texts still under textParent before hiding the detail view.
        NGUITools.DestroyChildren(textParent.transform);
        medalDetail.gameObject.SetActive(false);
    }

    public void AddTextPropShow(FightProperty oldFightProperty)
    {
        // oldFightProperty is the snapshot taken before a change. Each property that rose gets one
        // floating text, and the texts are shown one after another.
        StartCoroutine(AddTextShow(oldFightProperty));
    }

    private System.Collections.IEnumerator AddTextShow(FightProperty oldFightProperty)
    {
        List<string> stringList = GetStringList(oldFightProperty);
        List<PropertyTextItem> itemList = new List<PropertyTextItem>();
        for (int i = 0; i < stringList.Count; i++)
        {
            if (i > 0)
            {
                // Waits in 0.1 s steps until the previous text's animation ends. If that text was
                // destroyed, for example by HideMedalDetail, the rest of the sequence is dropped.
                while (itemList[i - 1] != null && itemList[i - 1].GetComponent<Animation>().isPlaying)
                {
                    yield return new WaitForSeconds(0.1f);
                }
                if (itemList[i - 1] == null)
                {
                    yield break;
                }
            }

            GameObject obj = NGUITools.AddChild(textParent, ResManager.LoadExist(Config.ComponentItemPath + Config.PropertyTextItem) as GameObject);
            obj.GetComponent<PropertyTextItem>().SetItemValue(stringList[i]);
            itemList.Add(obj.GetComponent<PropertyTextItem>());
        }
    }

    private List<string> GetStringList(FightProperty oldFightProperty)
    {
        List<string> list = new List<string>();
        string str = null;
        int addProp = 0;

        // The gain is current minus old, truncated to int. Only positive gains are listed, in the
        // order attack, HP, crit, resist crit, hit, dodge. Example: attack 130.5 against 100 gives
        // +30.
        addProp = (int)(medalController.GetFightProperty().atk - oldFightProperty.atk);
        if (addProp > 0)
        {
            str = Config.ConfigString[147] + "+" + addProp;
            list.Add(str);
        }
        addProp = (int)(medalController.GetFightProperty().hpVolume - oldFightProperty.hpVolume);
        if (addProp > 0)
        {
            str = Config.ConfigString[150] + "+" + addProp;
            list.Add(str);
        }
        addProp = (int)(medalController.GetFightProperty().crit - oldFightProperty.crit);
        if (addProp > 0)
        {
            str = Config.ConfigString[148] + "+" + addProp;
            list.Add(str);
        }
        addProp = (int)(medalController.GetFightProperty().resistCrit - oldFightProperty.resistCrit);
        if (addProp > 0)
        {
            str = Config.ConfigString[151] + "+" + addProp;
            list.Add(str);
        }
        addProp = (int)(medalController.GetFightProperty().hit - oldFightProperty.hit);
        if (addProp > 0)
        {
            str = Config.ConfigString[149] + "+" + addProp;
            list.Add(str);
        }
        addProp = (int)(medalController.GetFightProperty().dodge - oldFightProperty.dodge);
        if (addProp > 0)
        {
            str = Config.ConfigString[152] + "+" + addProp;
            list.Add(str);
        }

        return list;
    }

    public void OnNextPage()
    {
        // Moves only while a later page exists; each move refreshes the whole panel.
        if (page + 1 < totalPage)
        {
            page++;
            Refresh();
        }
    }

    public void OnLastPage()
    {
        // Stops at the first page.
        if (page > 0)
        {
            page--;
            Refresh();
        }
    }

    private MedalController medalController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Medal) as MedalController; }
    }
}
