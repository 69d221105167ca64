/*
 * Lets the player pick a game server. It splits the account's server list into numbered groups of
 * ten, in reverse list order, and puts a two-server recommended group in front of them. The group
 * buttons and the servers of the selected group are shown in pooled grids. Init builds AllGroup
 * and then triggers a panel refresh, so AllGroup must exist before Refresh runs InitList. InitList
 * falls back to the group that holds the current server whenever CurGroup is null, and SetCurGroup
 * changes CurGroup and redraws.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class ServersPanel : BasePanel
{
    public const int TotalLastLoginServer = 1;

    public UIGrid lastLoginServers;

    public UIGrid allServers;
    private UIItemListPool lastPool = new UIItemListPool();
    private UIItemListPool allPool = new UIItemListPool();

    private UIItemListPool SeletServerPool = new UIItemListPool();

    public UILabel CurGroupServerName;
    public UILabel CurServerLabel;
    private ServerGroup CurGroup;
    private List<ServerGroup> AllGroup;
    private int curGroup_index;

    public GameObject titleObj;

    public UIFullBackgroup fullBackGroup;

    public UITexture titleSprite;

    public static int curserverid;

    public static bool isLogin;
    public static bool isFirstLogin;

    public override IEnumerator Init()
    {
        // allPool fills the lastLoginServers grid with server items, while SeletServerPool fills
        // the allServers grid with one button per group.
        allPool.Init(Config.ServerItem, 1, lastLoginServers.gameObject);
        SeletServerPool.Init(Config.ServerBTItem, 1, allServers.gameObject);

        ServerInfo curServerInfo = AccountControl.GetInstance().GetServerInfo(AccountControl.GetInstance().currentServerId);
        if (curServerInfo != null)
        {

            int curGroup = (curServerInfo.index - 1) / 10;
            AllGroup = GetGroup();
            // Server status is fetched only when udid is nonzero, before the current panel is
            // refreshed.
            if (AccountControl.udid != 0)
                yield return StartCoroutine(InitServerList());
            PanelManager.GetInstance().RefrushCurrentPanel();

        }
        else
        {
            Debug.LogError("Not Find Game Server!");
        }
        // base.Init runs on GameManager's coroutine runner, after this panel's own setup has
        // finished.
        yield return GameManager.GetInstance().StartCoroutine(base.Init());
    }

    public IEnumerator InitServerList()
    {
        yield return StartCoroutine(AccountControl.GetInstance().GetServerStatus());
    }

    public override IEnumerator Show()
    {
        PlayerTitle.GetInstance().HidePlayerTitle();
        yield break;
    }

    public override void Refresh()
    {
        try
        {
            InitList();

            titleObj.SetActive(true);
            if (titleSprite)
            {
                titleSprite.MakePixelPerfect();
            }
            // For the Korea area the full background component is disabled, and for every other
            // area it is enabled.
            if (AccountControl.GetInstance().GetAreaType() == AreaType.Korea)
            {
                fullBackGroup.enabled = false;
            }
            else
            {
                fullBackGroup.enabled = true;
            }

            base.Refresh();
        }
        catch (Exception e)
        {
            Debug.LogError(e.ToString());
        }
    }

    /// <summary>
    /// Only the lastLoginServers grid is repositioned; no list is rebuilt.
    /// </summary>
    public void CurRefresh()
    {
        if (lastLoginServers != null)
        {
            lastLoginServers.Reposition();
        }
    }
    private void InitList()
    {
        try
        {
            List<ServerInfo> list = AccountControl.GetInstance().serList;
            ServerInfo lastLoginServer = AccountControl.GetInstance().GetServerInfo(AccountControl.GetInstance().currentServerId);
            if (lastLoginServer != null)
            {
                CurServerLabel.text = lastLoginServer.Logicname + ServerItem.GetServerState(lastLoginServer.Status2);
                if (CurGroup == null)
                {
                    SetGroup();
                }
                // Group buttons are rebuilt from AllGroup, with the recommended group at index 0.
                List<GameObject> group = SeletServerPool.Refresh(AllGroup, "SetItemValue", string.Empty);
                for (int i = 0; i < group.Count; i++)
                {
                    ServerBTitem btnItem = group[i].GetComponent<ServerBTitem>();
                    // The cast to object makes this a reference comparison, so only the button
                    // holding the same ServerGroup instance as CurGroup is marked as selected.
                    if ((object)btnItem.GetItemValue() == (object)CurGroup)
                    {
                        btnItem.SetSelect(true);
                    }
                    else
                    {
                        btnItem.SetSelect(false);
                    }
                }
                // If no group contained the current server, CurGroup is still null here, and the
                // catch below logs the exception.
                allPool.Refresh(CurGroup.InfoList, "SetItemValue", string.Empty);
                CurGroupServerName.text = CurGroup.GetName();
                lastLoginServers.Reposition();
                allServers.Reposition();
            }
            else
            {
                Debug.LogError("Not Find Server!");
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.ToString());
        }
    }

    /// <summary>
    /// Linear search by Logicid; returns the first match, or null when none is found.
    /// </summary>
    public ServerInfo GetServerInfo(int id, List<ServerInfo> serverInfoList)
    {
        foreach (var item in serverInfoList)
        {
            if (item.Logicid == id)
            {
                return item;
            }
        }
        return null;
    }
    public void OnBack()
    {
        PanelManager.GetInstance().ShowPanel(Config.StartPanel, false, false);
    }

    public void EnterIn()
    {
        // Starts player initialisation with the account's udid and mess.
        PlayerAction.GetInstance().InitPlayer(AccountControl.udid, AccountControl.mess);
    }

    /// <summary>
    /// 获得出来推荐服的分组
    /// </summary>
    /// <returns></returns>
    public List<ServerGroup> GetGroup()
    {
        List<ServerGroup> list = new List<ServerGroup>();

        int maxGroup = 0;
        // maxGroup is ceil(count / 10), with a minimum of 1. For example, 23 servers give 3
        // groups, and an empty list gives one empty group.
        if (AccountControl.GetInstance().serList.Count > 10)
        {
            maxGroup = Mathf.CeilToInt(AccountControl.GetInstance().serList.Count / 10f);
        }
        else
        {
            maxGroup = 1;
        }
        int index = maxGroup - 1;

        List<ServerInfo> serlist = new List<ServerInfo>(AccountControl.GetInstance().serList);
        // After reversing, with 23 servers group 0 takes the last ten servers of the original
        // list, group 1 takes the next ten, and group 2 takes the original first three.
        serlist.Reverse();
        for (int i = 0; i < maxGroup; i++)
        {
            ServerGroup groupInfo = new ServerGroup();
            groupInfo.index = i;
            index--;
            for (int j = 0; j < 10; j++)
            {
                {
                    if (i * 10 + j < serlist.Count)
                        groupInfo.InfoList.Add(serlist[i * 10 + j]);
                }
            }
            list.Add(groupInfo);
        }
        // This is stored before the recommended group is inserted, so allServerGroup holds only
        // the numbered groups.
        AccountControl.GetInstance().allServerGroup = list;
        ServerGroup recommendGroup = new ServerGroup();
        recommendGroup.index = -1;
        recommendGroup.isRecommend = true;
        if (AccountControl.GetInstance().serList.Count > 0)
        {
            // serlist is reversed, so these two entries are the first and second servers of the
            // original serList.
            recommendGroup.InfoList.Add(serlist[serlist.Count - 1]);
            if (AccountControl.GetInstance().serList.Count - 1 > 0)
            {
                recommendGroup.InfoList.Add(serlist[serlist.Count - 2]);
            }
        }
        list.Insert(0, recommendGroup);
        return list;
    }

    public void SetCurGroup(int index, ServerGroup group)
    {
        curGroup_index = index;
        CurGroup = group;
        // This logs the label before Refresh updates it, so it shows the previously selected
        // group's name.
        Debug.Log(CurGroupServerName.text);
        Refresh();
    }

    /// <summary>
    /// 设置当前选中组
    /// </summary>
    public void SetGroup()
    {
        List<ServerGroup> grouplist = AllGroup;
        // The last group that matches wins. A server in the recommended group, which comes first,
        // also sits in a numbered group, so the numbered group ends up selected.
        foreach (var item in grouplist)
        {
            for (int i = 0; i < item.InfoList.Count; i++)
            {
                if (item.InfoList[i].Logicid == AccountControl.GetInstance().currentServerId)
                {
                    CurGroup = item;
                }
            }

        }

    }
    public int Curindex = 0;
}
