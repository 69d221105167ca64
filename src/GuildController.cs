/*
 * Client-side store for the guild feature, registered as the Guild handler. GuildAction's response
 * handlers write the guild list, the player's guild, members, applications, events, paging and
 * position into these public fields, and panels read them back. It also turns technology data into
 * fight bonuses, applies contribution results and asks warships to recompute. Init has to run
 * first: it keeps the Player that GetMyGuildPlayer matches against and sets InitFinish, which
 * IsEnd reports.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
public class GuildController:IHandler
{
    /// <summary>
    /// Holds only the current page of at most six guilds and is rebuilt by OnApplyGuildList.
    /// </summary>
    public List<Guild> GuildList = new List<Guild>();
    /// <summary>
    /// Replaced by a fresh Guild when the player exits or disbands, or when a list reply carries
    /// isRecommend 0.
    /// </summary>
    public Guild MyGuild = new Guild();
    /// <summary>
    /// 我的工会的成员列表
    /// </summary>
    public List<GuildPlayer> MyGuildMemberList = new List<GuildPlayer>();
    /// <summary>
    /// 需要同意申请列表
    /// </summary>
    public List<GuildPlayer> ApplyList = new List<GuildPlayer>();
    public List<GuildEvent> EventList = new List<GuildEvent>();
    /// <summary>
    /// One-based page numbers for the guild list; MaxPageNum is at least 1 after any list reply.
    /// </summary>
    public int NowPageNum = 1;
    public int MaxPageNum = 1;
    /// <summary>
    /// 是否刷新工会列表
    /// </summary>
    public bool CanSmg = true;
    public GuildSortType sortType = GuildSortType.LV;
    
    //工会管理器
    public GuildMapManager guildMapManager = new GuildMapManager();
    //工会战管理器
    public GuildWarManager guildWarManager = new GuildWarManager();

    /// <summary>
    /// 我的工会职位
    /// </summary>
    public GuildPosition MyPosition;
    /// <summary>
    /// 是否在打开界面时立刻显示在显示界面
    /// </summary>
    public bool NeedShowPanel;

    /// <summary>
    /// The level-up branch of SuccessToContribution updates this object, so it has to be set before
    /// a contribution is sent.
    /// </summary>
    public GuildTechnologyData CurTecData;
    public int Today_Contrbution;
    public GuildPlayer selectGuildPlayer;
    public GuildPlayer selectTransferPlayer;
    /// <summary>
    /// Read by OnCreateGuild to link the new guild to a nation.
    /// </summary>
    public int curSelectNationId;

    /// <summary>
    /// 获取hander类型
    /// </summary>
    /// <returns>
    /// 类型
    /// </returns>
    public GuildController() { }
    public HandlerType GetHanderType()
    {
        return HandlerType.Guild;
    }
    
    Player player;
    /// <summary>
    /// 初始化。
    /// </summary>
    public void Init(Player oPlayer)
    {
        player = oPlayer;
        guildMapManager.Init();
        InitFinish = true; 
    }
    
    /// <summary>
    /// 是否都结束了
    /// </summary>
    public bool IsEnd()
    {
        return InitFinish;
    }


    public bool InitFinish = false;

    /// <summary>
    /// 打开工会界面
    /// </summary>
    public IEnumerator ShowGuild(bool HaveGuild)
    {
        // Waits until the guild panel has finished showing, then picks list or main-page mode;
        // with a guild it also requests technology data before redrawing.
        yield return GameManager.GetInstance().StartCoroutine(PanelManager.GetInstance().ShowPanelCoroutine(Config.GuildPanel, false, false));
        if (!HaveGuild)
        {
            GuildPanel.GetInstance().GuildpanelType = GuildPanel.GuildPanelType.GuildeList;
        }
        else
        {
            GuildPanel.GetInstance().GuildpanelType = GuildPanel.GuildPanelType.MainPage;
            GuildAction.GetInstance().ApplyTechnology();
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
    /// <summary>
    /// 在成员列表中找自己
    /// </summary>
    public GuildPlayer GetMyGuildPlayer()
    {
        // Matches on the id of the Player passed to Init, and returns null if the member list does
        // not contain it, for example before the list has loaded.
        for (int i = 0; i < MyGuildMemberList.Count; i++)
        {
            if (MyGuildMemberList[i].id == player.id)
            {
                return MyGuildMemberList[i];
            }
        }
        return null;
    }

    WarshipController warshipController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController;
        }
    }
    /// <summary>
    /// 成功贡献
    /// </summary>
    public void SuccessToContribution(int id, int num, int type, int times, int IsLvUp)
    {
        ContributionData curConData = null;
        //抓对应的数据
        for (int i = 0; i < MyGuild.GetConData().Count; i++)
        {
            if ((byte)MyGuild.GetConData()[i].currency.type == type)
            {
                curConData = MyGuild.GetConData()[i];
            }
        }
        // Without a level-up, only the value and times change, for every technology with this id.
        if (IsLvUp == 0)
        {
            for (int i = 0; i < MyGuild.GetTecList().Count; i++)
            {
                if (MyGuild.GetTecList()[i].InfoId == id)
                {
                    MyGuild.GetTecList()[i].NowNum = num;
                    curConData.SetTimes(times);
                }
            }
        }
        else
        {
            // AddNum is captured before InfoId is reassigned, so it belongs to the previous level.
            // For a guild-size technology the member cap moves by the difference: a cap of 30, old
            // AddNum 5 and new AddNum 10 give 35.
            int oldAddNum = CurTecData.GetInfo.AddNum;
            CurTecData.NowNum = num;
            CurTecData.InfoId = id;
            curConData.SetTimes(times);
            if (CurTecData.GetInfo.type == (byte)TecFightPropertyType.SetGuildLv)
            {
                MyGuild.MaxNumber = MyGuild.MaxNumber - oldAddNum + CurTecData.GetInfo.AddNum;
            }
            ResetValueGuild();
        }
    }
    /// <summary>
    /// 刷新工会数据
    /// </summary>
    public void ResetValueGuild()
    {
        // The guild level follows the lv of the guild-level technology; if more than one has that
        // type, the last one in the list decides.
        foreach (GuildTechnologyData data in MyGuild.GetTecList())
        {
            if (data.GetInfo.type == (byte)TecFightPropertyType.SetGuildLv)
            {
                MyGuild.Level = data.GetInfo.lv;
            }
        }
    }
    /// <summary>
    /// 刷新战船属性
    /// </summary>
    public void RecalculatedProperty()
    {
        foreach (AbsWarship warship in warshipController.GetWarshipList(true))
        {

            warship.Recalculated();
        }
    }

    /// <summary>
    /// Sums flat and percent bonuses per fight property over the technologies the guild level has
    /// unlocked; types without a case, such as SetGuildLv, add nothing.
    /// </summary>
    public FightPropertyTable GetAddFightProperty()
    {
        FightPropertyTable table = new FightPropertyTable();

        foreach (GuildTechnologyData data in MyGuild.GetTecList())
        {
            if (MyGuild.Level >= data.GetInfo.minGuildLevel)
            {
                switch((TecFightPropertyType)data.GetInfo.type)
                {

                    case TecFightPropertyType.MoveSpeed:
                        table.speed += data.GetInfo.AddNum;
                        table.speedPercent += data.GetInfo.AddPercent; break;

                    case TecFightPropertyType.AtkPower:
                        table.atk += data.GetInfo.AddNum;
                        table.atkPercent += data.GetInfo.AddPercent; break;

                    case TecFightPropertyType.Crit:
                        table.crit += data.GetInfo.AddNum;
                        table.critPercent += data.GetInfo.AddPercent; break;

                    case TecFightPropertyType.Dodge:
                        table.dodge += data.GetInfo.AddNum;
                        table.dodgePercent += data.GetInfo.AddPercent; break;

                    case TecFightPropertyType.Hit:
                        table.hit += data.GetInfo.AddNum;
                        table.hitPercent += data.GetInfo.AddPercent; break;

                    case TecFightPropertyType.Hp:
                        table.hpVolume += data.GetInfo.AddNum;
                        table.hpVolumePercent += data.GetInfo.AddPercent; break;

                    case TecFightPropertyType.ResistCrit:
                        table.resistCrit += data.GetInfo.AddNum;
                        table.resistCritPercent += data.GetInfo.AddPercent; break;

                    case TecFightPropertyType.Range:
                        table.range += data.GetInfo.AddNum;
                        table.rangePercent += data.GetInfo.AddPercent; break;
                }
            }
        }
        return table;
    }
    /// <summary>
    /// 获取可移交的玩家列表（排除列表）
    /// </summary>
    /// <returns></returns>
    public List<GuildPlayer> GetTransferPlayerList()
    {
        List<GuildPlayer> list = new List<GuildPlayer>();
        for (int i = 0; i < MyGuildMemberList.Count; i++)
        {
            GuildPlayer player = MyGuildMemberList[i];

            // Compares by enum order, so only positions ranked below HuFaZhang are offered as
            // transfer targets.
            if (player.Position < GuildPosition.HuFaZhang)
            {
                list.Add(player);
            }
        }
        return list;
    }

    /// <summary>
    /// 执行新会长转让
    /// </summary>
    public void SetGuildPresident(int id)
    {
        // If no member matches the id, PresidentName stays unchanged; MyPosition is set to Normal
        // either way.
        for (int i = 0; i < MyGuildMemberList.Count; i++)
        {
            GuildPlayer player = MyGuildMemberList[i];
            if (player.id == id)
            {
                MyGuild.PresidentName = player.Name;
            }
        }
        MyPosition= GuildPosition.Normal;
    }

}
