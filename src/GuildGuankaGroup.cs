/*
 * Panel section for guild stage ranking. Refresh draws the player's own guild row, the current
 * rank page and one page of member progress through two pooled item lists, all read from the
 * GuildGuankaController. Rank pages come from the server: PageNext and PageLast change NowPageNum
 * and request the zero-based page. Member progress is paged locally, seven per page, inside a
 * detail window. Init has to run before Refresh; it also sets the instance that GetInstance
 * returns.
 */
using UnityEngine;
using System.Collections.Generic;
public class GuildGuankaGroup : MonoBehaviour {
    public UIGrid grid;
    public GameObject DetailWin;
    public UILabel label_page;
    public UIGrid memberGrid;
    public UILabel label_memberPage;
    public UILabel label_GuildName;
    public GuildGuankaRankItem MySelfRankItem;


    /// <summary>
    /// Zero-based; the label shows it plus one.
    /// </summary>
    private int NowPage_Member = 0;
    private int MaxPage_Member 
    {
        get
        {
            // Ceiling division by seven: 15 members give (15+6)/7 = 3 pages, and seven or fewer
            // give 1.
            if (guildGuankaController.MemberProgressList.Count > BaseIndex)
            {
                return (guildGuankaController.MemberProgressList.Count + BaseIndex - 1) / BaseIndex;
            }
            return 1;
        }
    }
    private UIItemListPool itemPool = new UIItemListPool();
    private UIItemListPool memberPool = new UIItemListPool();


    private int BaseIndex = 7; 
    public void Init()
    {
        instance = this;
        itemPool.Init(Config.GuildGuankaRankItem, 1, grid.gameObject);
        memberPool.Init(Config.GuildGuankaProgressMemberItem, 1, memberGrid.gameObject);
    }


    public void Refresh()
    {
        MySelfRankItem.SetItemValue(guildGuankaController.MyGuildProgress );
        //我的工会排名下面的背景改变
        itemPool.Refresh(guildGuankaController.ProgressRankList, "SetItemValue", string.Empty);
        memberPool.Refresh(GetMemberList(), "SetItemValue", string.Empty);
        label_page.text = guildGuankaController.NowPageNum + "/" + guildGuankaController.MaxPageNum;
        label_memberPage.text = (NowPage_Member+1) + "/" + MaxPage_Member;
        if (guildGuankaController.CurRankData != null)
        {
            label_GuildName.text = guildGuankaController.CurRankData.Name;
        }
    }


    GuildGuankaController guildGuankaController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GuildGuanka) as GuildGuankaController;
        }
    }

    public void PageNext()
    {
        if (guildGuankaController.NowPageNum < guildGuankaController.MaxPageNum)
        {
            guildGuankaController.NowPageNum++;
            // NowPageNum is one-based, while the request takes the zero-based index.
            GuildGuankaAction.GetInstance().ApplyRank((byte)(guildGuankaController.NowPageNum - 1));
        }
    }

    public void PageLast()
    {
        if (guildGuankaController.NowPageNum > 1)
        {
            guildGuankaController.NowPageNum--;
            GuildGuankaAction.GetInstance().ApplyRank((byte)(guildGuankaController.NowPageNum - 1));
        }
    }

    public void PageNextMember()
    {
        if (NowPage_Member < MaxPage_Member - 1)
        {
            NowPage_Member++;
            Refresh();
        }
    }

    public void PageLastMember()
    {
        if (NowPage_Member > 0)
        {
            NowPage_Member--;
            Refresh();
        }
    }


    public void ShowMemberProgress()
    {
        DetailWin.SetActive(true );
    }

    public void ClosedMember()
    {
        // Closing returns to the first member page.
        NowPage_Member = 0;
        DetailWin.SetActive(false );
    }

    public List<GuildProgressMemberData> GetMemberList()
    {
        List<GuildProgressMemberData> list=new List<GuildProgressMemberData>();


        // Returns up to seven entries with no null padding, unlike GuildEventGroup.GetList.
        for (int i = NowPage_Member * BaseIndex; i < NowPage_Member * BaseIndex + BaseIndex; i++)
        {
            if (i < guildGuankaController.MemberProgressList.Count)
            {
                list.Add(guildGuankaController.MemberProgressList[i]);
            }
        }
        return list;
    }

    private static GuildGuankaGroup instance;
    public static GuildGuankaGroup GetInstance()
    {
        // Null until Init has run.
        return instance;
    }
}
