/*
 * Guild war map screen. Show requests war info, moves the camera and hides player titles. Refresh
 * places one island per guild in a fixed zig-zag, tiles enough backgrounds behind them, and shows
 * the countdown until fights open. Selecting an island sets the manager's current guild and calls
 * ShowSelectGuild to open the tip. GetGuildList and its helpers reorder guilds into a centred,
 * interleaved order.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class GuildWarPanel : BasePanel
{
    private const int itemW = 142;//每个内容元素的宽
    private const int itemH = 109;//每个内容元素的高
    public GameObject itemListObj;
    public UIGrid grid;
    public UIGrid grid2;
    public UIGrid bgGrid;

    public UILabel timeLabel;
    public GameObject timeObj;//显示时间剩余

    public GuildWarGuildTip guildTip;

    UIItemListPool itemListPool = new UIItemListPool();
    UIItemListPool bgItemListPool = new UIItemListPool();

    public override IEnumerator Init()
    {
        bgItemListPool.Init(Config.GuildWarIslandBgItem, 1, bgGrid.gameObject);
        // Islands hang directly off itemListObj and are placed by RefreshItemList, not by a grid.
        itemListPool.Init(Config.GuildWarIslandItem, 5, itemListObj);
        guildTip.Init();
        yield break;
    }

    public override IEnumerator Show()
    {
        GuildWarAction.GetInstance().ApplyGuildWarInfo();

        BuildingCamera.instance.SetGuildWarPos();

        PlayerTitle.GetInstance().HidePlayerTitle();

        yield break;
    }

    public override void Refresh()
    {
        // One background per twelve guilds plus one, so 25 guilds give 3.
        int c = guildWarManager.guildList.Count / 12 + 1;

        bgItemListPool.Refresh(c);
        bgGrid.Reposition();

        itemListPool.Refresh(guildWarManager.guildList, "SetItem");
        RefreshItemList(itemListPool.GetItemList());

        if (guildWarManager.leftTime != null && guildWarManager.leftTime.currentTime > 0)
        {
            timeObj.SetActive(true);
            timeLabel.text = TimeManager.TimeToString((int)guildWarManager.leftTime.currentTime);
        }
        else
        {
            timeObj.SetActive(false);
        }

        if (guildTip.gameObject.activeSelf)
        {
            guildTip.Refresh();
        }
    }

    /// <summary>
    /// Item 0 sits at the origin and item 5 straight above it at (0, 218). The others come in
    /// groups of four, each 142 further out than the last, with every other group shifted down by
    /// 109. Each group fills left-low, left-high, right-low, then right-high. Items 1 to 4 land at
    /// (-142,-109), (-142,109), (142,-109), (142,109); items 6 to 9 land at (-284,0), (-284,218),
    /// (284,0), (284,218).
    /// </summary>
    public void RefreshItemList(List<GameObject> objList)
    {
        bool flag = true;
        int n = 4;
        int xIndex = 0;
        int lineCount = 0;
        if (objList.Count > 0)
        {
            objList[0].transform.localPosition = new Vector3(0, 0, 0);
            for (int i = 1; i < objList.Count; i++)
            {
                // Index 5 skips the counter, so n stays 4 and item 6 starts a new group.
                if (i == 5)
                {
                    objList[i].transform.localPosition = new Vector3(0, itemH * 2, 0);
                }
                else
                {
                    if (n == 4)
                    {
                        xIndex = xIndex + itemW;
                        flag = (flag) ? false : true;
                        n = 0;
                    }
                    int x = 0;
                    int y = 0;
                    if (flag)
                    {
                        lineCount = 0;
                    }
                    else
                    {
                        lineCount = -itemH;
                    }
                    switch (n % 4)
                    {
                        case 0:
                            x = -xIndex;
                            y = lineCount;
                            break;
                        case 1:
                            x = -xIndex;
                            y = lineCount + itemH * 2;
                            break;
                        case 2:
                            x = xIndex;
                            y = lineCount;
                            break;
                        case 3:
                            x = xIndex;
                            y = lineCount + itemH * 2;
                            break;
                    }
                    objList[i].transform.localPosition = new Vector3(x, y, 0);
                    n++;
                }
            }
        }
    }

    /// <summary>
    /// 按返回按钮

    /// </summary>
    public override void ReturnBack()
    {
        // Restores the base camera position before the panel closes, undoing the war position set
        // in Show.
        BuildingCamera.instance.ReSetBaseCamaerObjPos();
        base.ReturnBack();
    }

    /// <summary>
    /// Updates the countdown every frame, using the same rule as Refresh.
    /// </summary>
    private void Update()
    {
        if (guildWarManager.leftTime != null && guildWarManager.leftTime.currentTime > 0)
        {
            timeObj.SetActive(true);
            timeLabel.text = TimeManager.TimeToString((int)guildWarManager.leftTime.currentTime);
        }
        else
        {
            timeObj.SetActive(false);
        }
        
    }

    public void GuiZe()
    {
        TipManager.GetInstance().ShowHelpTip(GameHelpType.GuildBattle);
    }

    GuildController guildController
    {
        get
        {
            return (GuildController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Guild);
        }
    }

    GuildWarManager guildWarManager
    {
        get
        {
            return guildController.guildWarManager;
        }
    }

    public void ShowSelectGuild()
    {
        guildTip.gameObject.SetActive(true);
        guildTip.Show(guildWarManager.curSelectGuild);
    }

    public void CloseGuildTip()
    {
        guildTip.gameObject.SetActive(false);
    }

    public void ShowRank()
    {
        PanelManager.GetInstance().ShowPanel(Config.GuildWarRankPanel, false, false);
    }

    /// <summary>
    /// d picks the even or odd positions of the guild list. That half is split again into its even
    /// and odd positions, and each part is centred by GetMid. The two parts are then interleaved,
    /// taking the odd part's item first at each step.
    /// </summary>
    public List<Guild> GetGuildList(bool d)
    {
        List<Guild> evenlist = GetGuildListBy01(guildWarManager.guildList,d);

        List<Guild> list0 = GetGuildListBy01(evenlist, true);
        List<Guild> list1 = GetGuildListBy01(evenlist, false);

        list0 = GetMid(list0);
        list1 = GetMid(list1);

        List<Guild> retList = new List<Guild>();
        for(int i = 0; i<list0.Count || i<list1.Count;i++)
        {
            if(i<list1.Count)
                retList.Add(list1[i]);
            if (i<list0.Count)
                retList.Add(list0[i]);
        }

        return retList;
    }

    public List<Guild> GetGuildListBy01(List<Guild> list,bool d)
    {
        List<Guild> retList = new List<Guild>();
        for (int i = 0; i < list.Count;i++ )
        {
            if(d)
            {
                if(i%2 == 0)
                {
                    retList.Add(list[i]);
                }
            }
            else
            {
                if (i % 2 == 1)
                {
                    retList.Add(list[i]);
                }
            }
        }
        return retList;
    }

    /// <summary>
    /// Spreads items out from the middle: even positions go right of mid and odd ones go left. For
    /// [a,b,c,d] mid is 2 and the result is [d,b,a,c]; for [a,b,c] it is [b,a,c].
    /// </summary>
    public List<Guild> GetMid(List<Guild> list)
    {
        List<Guild> retList = new List<Guild>();
        for(int i = 0;i< list.Count;i++)
        {
            retList.Add(null);
        }
        int mid = list.Count/2;
        for(int i = 0;i<list.Count;i++)
        {
            if(i%2 == 0)
            {
                retList[mid + i / 2] = list[i];
            }
            else
            {
                retList[mid - (i / 2 + i % 2)] = list[i];
            }
        }

        return retList;
    }
}
