/*
 * Drives the guild screen and its member, technology and siege-order list items. GuildPanel keeps
 * one GuildpanelType, and Refresh activates the matching sub-window, sets its toggle and refreshes
 * its group. The Show* methods either set the type and call Refresh, or set it and send a
 * GuildAction or GuildGuankaAction request without refreshing. GuildPlayer holds per-member data
 * and sorts by GuildController.sortType. GuildPlayerItem writes one member into a list row and
 * checks positions before sending promote, demote or fire requests; firing stores the target on
 * the controller and then goes through GuildPanel's confirmation tip.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 公会面板
/// </summary>
public class GuildPanel: BasePanel
{
    /// <summary>
    /// Refresh and the Show* methods switch on these values, so a new page needs both a member here
    /// and a case in Refresh.
    /// </summary>
    public enum GuildPanelType
    {
        MainPage = 1,
        MemberList = 2,
        GuildeList = 3,
        InviteList = 4,
        Create = 5,
        ApplyList = 6,
        Event = 7,
        Guanka = 8
    }
    /// <summary>
    /// Init overwrites this default from guild membership before the panel is first shown.
    /// </summary>
    public GuildPanelType GuildpanelType = GuildPanelType.GuildeList;
    //公会界面
    public GameObject GuildWin;
    //公会详细界面
    public GameObject GuilddetailWin;
    //公会列表界面
    public GameObject guildListWin;
    //公会邀请界面
    public GameObject InviteWin;
    //公会创建界面
    public GameObject CreateWin;
    //公会主页
    public GameObject MainWin;
    //公会成员界面
    public GameObject MemberWin;
    //申请列表界面
    public GameObject ApplyWin;
    //公会动态界面
    public GameObject EventWin;
    //公会副本界面
    public GameObject GuankaWin;

    public UITable GuildListTable;

    /// <summary>
    /// ShowGuilList casts this to byte, so values above 255 wrap; for example, 256 is sent as 0.
    /// </summary>
    public int PageNum;

    public UIToggle Toggle_GuildList;
    public UIToggle Toggle_Create;
    public UIToggle Toggle_Main;
    public UIToggle Toggle_Member;
    public UIToggle Toggle_ApplyList;
    public UIToggle Toggle_Event;
    public UIToggle Toggle_Guanka;


    public MainPageGroup mainGroup;
    public CreateGroup createGroup;

    public ApplyListGroup applyGroup;
    public MemberListGroup memberGroup;
    public GuildListGroup guildGroup;
    public GuildEventGroup eventGroup;
    public GuildGuankaGroup guankaGroup;

    public GameObject ApplyRemind;

    public GameObject fireTipObj;

    public GameObject guildMapRankBtn;

    /// <summary>
    /// Each access looks the controller up again through GameManager rather than caching it, so it
    /// always reflects the current player's handler.
    /// </summary>
    GuildController guildController{get{return (GuildController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Guild);}}
    Player player {get { return GameManager.GetInstance ().GetPlayer ();}}

    /// <summary>
    /// Set only in Start, so GetInstance returns null until this component's Start has run.
    /// </summary>
    static GuildPanel instance;

    void Start()
    {
        instance = this;
    }

    public static GuildPanel GetInstance()
    {
        return instance;
    }




    /// <summary>
    /// Requests the cross-nation union war state before the base show routine runs.
    /// </summary>
    public override IEnumerator Show()
    {
        //显示之前
        CrossNationUnionWarAction.GetInstance().ApplyWarState();
        return base.Show();
    }

    /// <summary>
    /// The switch toggles the page windows, and the membership check below then overrides GuildWin
    /// and GuilddetailWin. A page's own setting of that pair therefore holds only when it matches
    /// whether the player has a guild.
    /// </summary>
    public override void Refresh ()
    {
        base.Refresh ();

        switch (GuildpanelType)
        {
            // GuildWin and GuilddetailWin are left alone here and are set only by the membership
            // check after the switch.
            case GuildPanelType.GuildeList:
                guildListWin.SetActive(true);
                MainWin.SetActive(false);
                MemberWin.SetActive(false);
                ApplyWin.SetActive(false);
                EventWin.SetActive(false);
                CreateWin.SetActive(false);
                GuankaWin.SetActive(false);
                Toggle_GuildList.value = true;
                guildGroup.Refresh();
                break;
            // No toggle is set for this page, and MainWin, MemberWin and ApplyWin keep their
            // current state.
            case GuildPanelType.Create:
                GuildWin.SetActive(true);
                GuilddetailWin.SetActive(false);
                guildListWin.SetActive(false);
                CreateWin.SetActive(true);
                EventWin.SetActive(false);
                GuankaWin.SetActive(false);
                createGroup.Refresh();
                break;
            case GuildPanelType.MainPage:
                GuildWin.SetActive(false);
                GuilddetailWin.SetActive(true);
                guildListWin.SetActive(false);
                MainWin.SetActive(true);
                MemberWin.SetActive(false);
                ApplyWin.SetActive(false);
                EventWin.SetActive(false);
                GuankaWin.SetActive(false);
                Toggle_Main.value = true;
                mainGroup.Refresh();


                break;
            case GuildPanelType.MemberList:
                GuildWin.SetActive(false);
                GuilddetailWin.SetActive(true);
                guildListWin.SetActive(false);
                MainWin.SetActive(false);
                MemberWin.SetActive(true);
                ApplyWin.SetActive(false);
                EventWin.SetActive(false);
                GuankaWin.SetActive(false);
                Toggle_Member.value = true;
                memberGroup.Refresh();
                break;
            case GuildPanelType.ApplyList:
                GuildWin.SetActive(false);
                GuilddetailWin.SetActive(true);
                guildListWin.SetActive(false);
                MainWin.SetActive(false);
                MemberWin.SetActive(false);
                ApplyWin.SetActive(true);
                EventWin.SetActive(false);
                GuankaWin.SetActive(false);
                Toggle_ApplyList.value = true;
                applyGroup.Refresh();
                break;
            case GuildPanelType.Event:
                GuildWin.SetActive(false);
                GuilddetailWin.SetActive(true);
                guildListWin.SetActive(false);
                MainWin.SetActive(false);
                MemberWin.SetActive(false);
                ApplyWin.SetActive(false);
                EventWin.SetActive(true);
                GuankaWin.SetActive(false);
                Toggle_Event.value = true;
                eventGroup.Refresh();
                break;
            case GuildPanelType.Guanka:
                GuildWin.SetActive(false);
                GuilddetailWin.SetActive(true);
                guildListWin.SetActive(false);
                MainWin.SetActive(false);
                MemberWin.SetActive(false);
                ApplyWin.SetActive(false);
                EventWin.SetActive(false);
                GuankaWin.SetActive(true);
                Toggle_Guanka.value = true;
                guankaGroup.Refresh();
                break;
        }

        // A guild id of 0 means no guild, so the outer guild window shows instead of the detail
        // window whichever page was chosen.
        if (guildController.MyGuild.id == 0)
        {
            GuildWin.SetActive(true);
            GuilddetailWin.SetActive(false);
        }else
        {
            GuildWin.SetActive(false);
            GuilddetailWin.SetActive(true);
        }

        // The map-rank button shows only when the function state is exactly Open; any other state
        // hides it.
        FunctionShieldState shieldState = GameManager.GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.GuildMapRank);
        if (shieldState == FunctionShieldState.Open)
        {
            guildMapRankBtn.SetActive(true);
        }
        else
        {
            guildMapRankBtn.SetActive(false);
        }

        
        
    }

    /// <summary>
    /// 显示公会列表
    /// </summary>
    public void ShowGuilList()
    {
        GuildAction.GetInstance().ApplyGuildList((byte)PageNum);
    }

    /// <summary>
    /// 显示创建公会
    /// </summary>
    public void ShowCreate()
    {
        GuildpanelType = GuildPanelType.Create;
        MusicManager.instance.Play(AudioConfig.UI_SelletCheck, null);
        Refresh();
    }

    public void ChangeToggle() {
        Refresh();
    }


    /// <summary>
    /// 显示公会列表
    /// </summary>
    public void ShowGuildList()
    {
        GuildpanelType = GuildPanelType.GuildeList;
        // Always requests page 0, unlike ShowGuilList, which uses PageNum.
        GuildAction.GetInstance().ApplyGuildList(0);
        MusicManager.instance.Play(AudioConfig.UI_SelletCheck, null);
        Refresh();
    }



    /// <summary>
    /// 显示公会主页
    /// </summary>
    public void ShowMain()
    {
        GuildpanelType = GuildPanelType.MainPage;
        MusicManager.instance.Play(AudioConfig.UI_SelletCheck, null);
        Refresh();
        // The enter-guild request goes out after the page has already been refreshed.
        GuildAction.GetInstance().EnterGuild();
    }

    /// <summary>
    /// 公会成员列表
    /// </summary>
    public void ShowMember()
    {
        GuildpanelType = GuildPanelType.MemberList;
        MusicManager.instance.Play(AudioConfig.UI_SelletCheck, null);
        // Only the type is set here and Refresh is not called, so the member page appears on the
        // next Refresh. The guild id is cast to ushort, so ids above 65535 wrap.
        GuildAction.GetInstance().ApplyGuildMemberLsit((ushort)guildController.MyGuild.id);
    }

    /// <summary>
    /// 显示公会申请列表
    /// </summary>
    public void ShowApplyList()
    {
        //检查玩家是否有权限
        if ((byte)guildController.MyPosition > 1)
        {
            // Only positions whose numeric value exceeds 1 get past the check. Otherwise tip 1624
            // is shown and the page type stays unchanged, while the click sound plays in both
            // cases.
            GuildpanelType = GuildPanelType.ApplyList;
            GuildAction.GetInstance().ApplyApplyList();
        }
        else
        {
            TipManager.GetInstance().ShowTip(1624);
        }
        MusicManager.instance.Play(AudioConfig.UI_SelletCheck, null);
    }

    /// <summary>
    /// 公会副本
    /// </summary>
    public void ShowGuanka()
    {
        // As with the member and event pages, the type changes without a Refresh and a rank
        // request for index 0 is sent.
        GuildpanelType = GuildPanelType.Guanka;
        MusicManager.instance.Play(AudioConfig.UI_SelletCheck, null);
        GuildGuankaAction.GetInstance().ApplyRank(0);

    }



    public override void ReturnBack()
    {
        PanelManager.GetInstance().ShowPreviousWindow();
    }

    /// <summary>
    /// 显示公会动态
    /// </summary>
    public void ShowEvent()
    {
        GuildpanelType = GuildPanelType.Event;
        MusicManager.instance.Play(AudioConfig.UI_SelletCheck, null);
        GuildAction.GetInstance().ApplyEvent();
    }


    /// <summary>
    /// Only opens the confirmation. The target was stored earlier in
    /// guildController.selectGuildPlayer by GuildPlayerItem.Fire, and FireMember reads it.
    /// </summary>
    public void ShowFireTip()
    {
        fireTipObj.SetActive(true);
    }


    public void OnCloseFireTip()
    {
        fireTipObj.SetActive(false);
    }

    /// <summary>
    /// The tip closes first in every branch, so a refused fire still dismisses the confirmation.
    /// </summary>
    public void FireMember()
    {
        fireTipObj.SetActive(false);
        if (guildController.MyPosition == GuildPosition.President ||
           guildController.MyPosition == GuildPosition.VicePresident ||
           guildController.MyPosition == GuildPosition.Officer)
        {
            // The comparison is strict, so members of equal or higher position are refused with
            // tip 1624, and only lower-positioned members can be fired.
            if (guildController.selectGuildPlayer.Position < guildController.MyPosition)
            {
                GuildAction.GetInstance().FirePlayer(guildController.selectGuildPlayer.id);
            }
            else
            {
                TipManager.GetInstance().ShowTip(1624);
            }
        }else
        {
            TipManager.GetInstance().ShowTip(1624);
        }
    }


    /// <summary>
    /// Runs Init on five of the groups and then picks the starting page. It yields nothing further,
    /// so the coroutine finishes in one step.
    /// </summary>
    public override IEnumerator Init ()
    {
        mainGroup.Init();
        applyGroup.Init();
        memberGroup.Init();
        guildGroup.Init();
        guankaGroup.Init(); 

        // The toggle and the page type are set together so the toggle state matches what the next
        // Refresh shows.
        if (guildController.MyGuild.id != 0)
        {
            Toggle_Main.value = true;
            GuildpanelType = GuildPanelType.MainPage;
        }
        else
        {
            Toggle_GuildList.value = true;
            GuildpanelType = GuildPanelType.GuildeList;
        }
       

        yield break;
    }
}

/// <summary>
/// 公会成员
/// </summary>
public class GuildPlayer : IComparable
{
    public int id;
    public string Name;
    public int Level;
    public GuildPosition Position;
    public long LastTime;
    public long ApplyTime;
    public int Combat;
    public int ContributionValue;
    public int ContributionToday;
    public string Code;//看雷达时用的
    public GuildWarTeam guildWarTeam;//公会战队
    public int hp;//公会战血量
    /// <summary>
    /// Divides hp by 10000 in floating point; for example, hp 5000 gives 0.5.
    /// </summary>
    public float hpPercent { get { return hp * 1.0f / 10000;} }//公会战血量百分比
    public string guildName;//公会名称
    public int damage; //总伤害
    public int rank; //排名
    public byte iconIndex; //头像索引
    public GuildWarPlayerState guildWarPlayerState;//公会战队员状态

    /// <summary>
    /// Positions without a case of their own fall back to the same string as Normal.
    /// </summary>
    public string GetPosName()
    {
        switch (Position)
        {
            case GuildPosition.Normal:
                return Config.ConfigString[32];
            case GuildPosition.VicePresident:
                return Config.ConfigString[34];
            case GuildPosition.President:
                return Config.ConfigString[35];
            case GuildPosition.Officer:
                return Config.ConfigString[33];
            default:
                return Config.ConfigString[32];
        }
    }

    public static string GetPosNameByPos(int pos)
    {
        // The int passes through byte first, so only its low 8 bits count; for example, 257 maps
        // the same as 1.
        switch ((GuildPosition)(byte)pos)
        {
            case GuildPosition.Normal:
                return Config.ConfigString[32];
            case GuildPosition.VicePresident:
                return Config.ConfigString[34];
            case GuildPosition.President:
                return Config.ConfigString[35];
            case GuildPosition.Officer:
                return Config.ConfigString[33];
            default:
                return Config.ConfigString[32];
        }
    }

    GuildController guildController{
        get{
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Guild) as GuildController;
        }
    }

    /// <summary>
    /// 按照当前排序类型排序
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public int CompareTo(object obj)
    {
        // Casts directly, so a non-GuildPlayer argument throws InvalidCastException.
        GuildPlayer player = (GuildPlayer)obj;

        // Every branch compares the other player to this one, so sorting is descending. For
        // example, with sortType LV, this at Level 30 against another at Level 40 gives
        // 40.CompareTo(30) = 1, and this member sorts after. Ties fall back to the remaining keys
        // in the order shown.
        if (guildController.sortType == GuildSortType.LV)
        {
            if (player.Level == this.Level)
            {
                return player.Combat.CompareTo(this.Combat);
            }
            else
            {
                return player.Level.CompareTo(this.Level);
            }
        }
        else if (guildController.sortType == GuildSortType.Combat)
        {
            if (player.Combat == this.Combat)
            {
                return player.Level.CompareTo(this.Level);
            }else
            {
                return player.Combat.CompareTo(this.Combat);
            }
            
        }
        else if (guildController.sortType == GuildSortType.ContrbuitionToday)
        {
            if (player.ContributionToday == this.ContributionToday)
            {
                if (player.Level == this.Level)
                {
                    return player.Combat.CompareTo(this.Combat);
                }
                else
                {
                    return player.Level.CompareTo(this.Level);
                }
            }
            else
            {
                return player.ContributionToday.CompareTo(this.ContributionToday);
            }
        }
        else if (guildController.sortType == GuildSortType.Contrbuition)
        {
            if (player.ContributionValue == this.ContributionValue)
            {
                if (player.Level == this.Level)
                {
                    return player.Combat.CompareTo(this.Combat);
                }
                else
                {
                    return player.Level.CompareTo(this.Level);
                }
            }
            else
            {
                return player.ContributionValue.CompareTo(this.ContributionValue);
            }        
            
        }
        else if (guildController.sortType == GuildSortType.Pos)
        {
            if (player.Position == this.Position)
            {
                if (player.Level == this.Level)
                {
                    return player.Combat.CompareTo(this.Combat);
                }
                else
                {
                    return player.Level.CompareTo(this.Level);
                }
            }
            else
            {
                return player.Position.CompareTo(this.Position);
            }
            
        }
        else
        {
            // Any other sort type orders by level alone, descending, with no tie-breaker.
            return player.Level.CompareTo(this.Level);
        }
              
    }

}

public class GuildPlayerItem: MonoBehaviour, IItemValue
{
    public GuildPlayer guildPlayer;

    public UILabel label_lv;
    public UILabel label_name;
    public UILabel label_Combat;
    public UILabel label_Donate;
    public UILabel label_time;
    public UILabel label_pos;
    public UILabel label_todayDonate;

    public UIPlayTween tween;

    /// <summary>
    /// Starts false and flips on each CheckMake call, so it tracks the expanded state of this row
    /// only if nothing else changes that state.
    /// </summary>
    bool IsShow;

    GuildController guildController{
        get{
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Guild) as GuildController;
        }
    }

    /// <summary>
    /// A null item hides the row rather than clearing its labels, so the previous guildPlayer stays
    /// referenced.
    /// </summary>
    public void SetItemValue (object item)
    {
        if (item != null)
        {
            gameObject.SetActive(true);
            guildPlayer = (GuildPlayer )item;
            label_lv.text = guildPlayer.Level.ToString();
            label_name.text = guildPlayer.Name;
            label_Combat.text = guildPlayer.Combat.ToString();
            label_Donate.text = guildPlayer.ContributionValue.ToString();
            // LastTime is scaled by 1000 before formatting; for example, 1500 is passed as
            // 1500000.
            label_time.text = TimeManager.ToStringDateAndTime(guildPlayer.LastTime*1000);
            label_pos.text = guildPlayer.GetPosName();
            label_todayDonate.text = guildPlayer.ContributionToday.ToString();
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    public object GetItemValue ()
    {
        return guildPlayer;
    }

    public void Chat()
    {
        ChatController chat = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CHAT) as ChatController;
        // The coroutine is started on GameManager, so it keeps running regardless of this row's
        // GameObject.
        GameManager.GetInstance().StartCoroutine(chat.Chat_privateToPlayer(guildPlayer.id,guildPlayer.Name,guildPlayer.iconIndex));
    }

    public void Promotion()
    {
        if (guildController.MyPosition == GuildPosition.President ||
            guildController.MyPosition == GuildPosition.VicePresident)
        {
            // The raised position must stay strictly below the caller's own. If it would not,
            // nothing is sent and no tip appears, unlike the unauthorised branch.
            if (guildPlayer.Position +1 < guildController.MyPosition)
            {
                GuildAction.GetInstance().GivePlayerPos(guildPlayer.id, (byte)(guildPlayer.Position + 1));
            }
        }else
        {
            TipManager.GetInstance().ShowTip(1624);
        }
        

    }

    public void Demotion()
    {
        if (guildController.MyPosition == GuildPosition.President ||
            guildController.MyPosition == GuildPosition.VicePresident)
        {
            // Requires the target to be below the caller and above position value 0, so a demotion
            // never goes under 0. Either failure shows tip 1624.
            if (guildPlayer.Position < guildController.MyPosition && (byte)guildPlayer.Position > 0)
            {
                GuildAction.GetInstance().GivePlayerPos(guildPlayer.id, (byte)(guildPlayer.Position - 1));
            }
            else
            {
                TipManager.GetInstance().ShowTip(1624);
            }
        }else
        {
            TipManager.GetInstance().ShowTip(1624);
        }
        

    }

    public void Fire()
    {
        // Fire only stores the target and opens the tip; the actual request comes later from
        // GuildPanel.FireMember once the player confirms.
        guildController.selectGuildPlayer = guildPlayer;

        // If the guild panel is not found, the selection is still stored but no confirmation
        // appears.
        GuildPanel panel = PanelManager.GetInstance().GetPanel(Config.GuildPanel) as GuildPanel;
        if (panel != null)
        {
            panel.ShowFireTip();
        }
    }

    public void AddFriend()
    {
        FriendAction.GetInstance().MakeFriend(guildPlayer.id);
    }

    /// <summary>
    /// Only the row stored at index 4 of the member list adjusts the table. When it expands, the
    /// panel moves up by 60 and its clip offset moves down by 60; when it collapses, both move
    /// back. Moving the NGUI panel and its clipOffset by opposite amounts shifts the content while
    /// the visible clip area stays in place.
    /// </summary>
    public void CheckMake()
    {
        IsShow = !IsShow;
        if(gameObject == MemberListGroup.GetInstance().PlayerItem_list[4].gameObject)
        {
            float shift = IsShow ? 60 : -60;
            MemberListGroup.GetInstance().table.transform.localPosition = new Vector3( MemberListGroup.GetInstance().table.transform.localPosition.x
                , MemberListGroup.GetInstance().table.transform.localPosition.y + shift, MemberListGroup.GetInstance().table.transform.localPosition.z);
            MemberListGroup.GetInstance().table.GetComponent<UIPanel>().clipOffset =  new Vector2( MemberListGroup.GetInstance().table.GetComponent<UIPanel>().clipOffset.x
                , MemberListGroup.GetInstance().table.GetComponent<UIPanel>().clipOffset.y - shift);
        }
    }
}

/// <summary>
/// 公会科技
/// </summary>
public class GuildTechnologyData : IComparable
{
    public int InfoId;
    public int NowNum;
    public GuildTechnologyState State = GuildTechnologyState.Normal;

    /// <summary>
    /// Looks the info up from GuildPool on every access, including twice per CompareTo call.
    /// </summary>
    public GuildTechnologyInfo GetInfo
    {
        get{
            return GuildPool.GetTecInfo(InfoId);
        }
    }

    public int CompareTo(object obj)
    {
        GuildTechnologyData tech = (GuildTechnologyData)obj;
        // Sorts ascending by the minimum guild level of each technology's info, so ties keep no
        // defined order.
        return GetInfo.minGuildLevel.CompareTo(tech.GetInfo.minGuildLevel);
    }
}

/// <summary>
/// 公会科技信息
/// </summary>
public class GuildTechnologyInfo
{
    public int id;
    public string name;
    public int lv;
    public int minGuildLevel;
    public byte type;
    public int AddNum;
    public int AddPercent;
    public int upLevelNeedCurrencyNums;
    public int nextLevelId;
    public string describe;//描述
    public string icon;
}



/// <summary>
/// 攻城战进攻顺序
/// </summary>
public class GuildAttackIndex
{
	public int index;
}

/// <summary>
/// Shows one siege attack-order choice and sends the chosen order for the currently selected guild.
/// </summary>
public class GuildAttackIndexItem: MonoBehaviour
{
	public UISprite aimSprite;
	public UILabel indexLabel;

	GuildAttackIndex data;
    GuildWarManager guildWarManager{get{return guildController.guildWarManager;}}
    GuildController guildController{get{return (GuildController)GameManager.GetInstance ().GetPlayer ().GetHandler (HandlerType.Guild);}}

	public void SetItem(GuildAttackIndex tData)
	{
		data = tData;
        // A positive index shows the aim sprite and a label colour-coded with the NGUI
        // [00FF00]…[-] tag. Zero or below hides the sprite and shows a fixed config string
        // instead.
        if(data.index>0)
        {
            aimSprite.gameObject.SetActive(true);
            indexLabel.text = "[00FF00]"+data.index.ToString()+Config.ConfigString[2588]+"[-]";
        }
        else
        {
            aimSprite.gameObject.SetActive(false);
            indexLabel.text =Config.ConfigString[2584];
        }
		
	}
	
	/// <summary>
	/// Closes the order list on the war panel, if one is open, before sending the choice. The index
	/// is cast to byte, so values above 255 wrap.
	/// </summary>
	public void SelectIndex()
	{
		GuildWarPanel panel = (GuildWarPanel) PanelManager.GetInstance().GetPanel(Config.GuildWarPanel);
		if(panel != null)
		{
			panel.guildTip.CloseAttackIndexList();
		}

		//选择进攻顺序
		GuildWarAction.GetInstance().SetGuildAttackIndex(guildWarManager.curSelectGuild.id,(byte)data.index);

	}
}
