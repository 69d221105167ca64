/*
 * Singleton that carries the guild feature's network traffic. Request methods build a ByteBuffer
 * and send it with NetMsg.SendMsg under a numbered message id. ProcessMessage routes incoming ids
 * to the matching On* handler, which reads fields in the order the server writes them and stores
 * them in the GuildController fetched from the current player. Handlers then redraw the open
 * panel, show a tip, or send a follow-up request, such as EnterGuild re-reading the player's guild
 * or a member-list refresh. Ids this class does not handle are passed on to NationAction.
 */
using System.Collections.Generic;
using Util;
using GameClientNet;
using LitJson;
using UnityEngine;
using System;

public class GuildAction : IAction
{
	/// <summary>
	/// 实例。
	/// </summary>
	static  GuildAction  instance;


	/// <summary>
	/// 构造
	/// </summary>
	public GuildAction()
	{
	}

	/// <summary>
	/// 获取实例。
	/// </summary>
	static public GuildAction GetInstance()
	{
		if (instance == null)
		{
			instance = new GuildAction();
		}
		return instance;
	}

    /// <summary>
    /// Looked up on every access rather than cached, so it follows whichever player GameManager
    /// holds at the moment; the as cast gives null if the Guild handler is not a GuildController.
    /// </summary>
    GuildController guildController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Guild) as GuildController;
        }
    }
 
    /// <summary>
    /// Each server response id maps to exactly one handler that consumes its payload.
    /// </summary>
    public void ProcessMessage(ushort msgId, ByteBuffer readBytes)
    {
        switch (msgId)
        {
            //S2C_GuildOp_ResponseDisBandGuild = 3700;                //解散工会回应
            case 3700: OnDisbandGuild(readBytes); break;

            //S2C_GuildOp_ResponseMyGuild = 3702;                     //请求我的工会回应
            case 3702: OnApplyMyGuild(readBytes); break;

            //S2C_GuildOp_ResponseGuildList = 3704;                   //申请工会列表回应
            case 3704: OnApplyGuildList(readBytes); break;

            //S2C_GuildOp_ResponseGuildMemberLsit = 3706;             //申请工会成员列表回应
            case 3706: OnApplyGuildMemberLsit(readBytes); break;

            //S2C_GuildOp_ResponseSuccessJionGuild = 3708;            //回应成功加入工会
            case 3708: OnJoinGuild(readBytes); break;

            //S2C_GuildOp_Response = 3710;                            //邀请加入工会回应
            case 3710: OnGuildInvite(readBytes); break;
             //成功加入工会
            case 3718: SuccessJionGuild(readBytes); break;
            //回应解雇工会成员
            case 3716: OnFirePlayer(readBytes); break;

            //编辑工会描述回应
            case 3722: OnEditDis(readBytes); break;

            //编辑工会职位回应(不知道回应的是那个职位)
            case 3724: OnEditPos(readBytes); break;

            //S2C_GuildOp_ResponseGivePlayerPos = 3726;               //回应成功任命职位
            case 3726: OnGivePlayerPos(readBytes); break;

            //指定会长回应
            case 3728: OnSetGuilder(readBytes); break;
            //  S2C_GuildOp_ResponseApplyList   = 3732              //申请加入工会弹出列表
            case 3732: OnApplyApplyList(readBytes); break;
            //  S2C_GuildOp_ResponseInviteResult = 3734             //邀请工会邀请结果回应
            case 3734: OnApplyInviteResult(readBytes); break;
            //执行科技升级回应
            case 3762: OnApplyTechnology(readBytes); break;
            //贡献回应
            case 3764: OnSendContribution(readBytes); break;
            //回应申请工会事件列表
            case 3772: OnApplyEvent(readBytes); break;
            //创建工会回应
            case 3768: OnCreateGuild(readBytes); break;
            // Any id not listed above goes to NationAction, so guild and nation messages share
            // this entry point.
            default: NationAction.GetInstance().ProcessMessage(msgId,readBytes); break; 
        }
    }

    /// <summary>
    /// C2S_GuildOp_RequestDisBandGuild  = 3725;               	//解散工会请求
    /// S2C_GuildOp_ResponseDisBandGuild = 3700;               	//解散工会回应
    /// </summary>
    /// <param name="readBytes"></param>
    public void OnDisbandGuild(ByteBuffer readBytes)
    {
        // The payload string is read, tip 1604 is shown, and EnterGuild asks for the player's
        // guild again; with no guild that reply carries id 0, and MyGuild keeps the fresh Guild
        // that DisbandGuild set.
        string str;
        readBytes.ReadStringByInt16(out str);
        TipManager.GetInstance().ShowTip(1604);
        EnterGuild();
    }


    /// <summary>
    /// 创建工会（响应）
    /// </summary>
    public void OnCreateGuild(ByteBuffer readBytes)
    {
        // The new guild's id is linked to the nation chosen earlier, so curSelectNationId has to
        // be set before CreateGuild is called.
        int id;
        readBytes.ReadInt32(out id);
        NationAction.GetInstance().SetGuildNation(id, guildController.curSelectNationId);
    }


    /// <summary>
    /// C2S_GuildOp_RequestCreateGuild   = 3701        		//成立工会请求
    /// S2C_GuildOp_ResponsCreateGuild = 3768				//回应创建工会
    /// </summary>
    /// <param name="name"></param>
    /// <param name="isDim"></param>
    public void CreateGuild(string name, byte isDim)
    {
        // Payload order is the name, then the isDim byte; the reply comes back as 3768 and is
        // handled by OnCreateGuild.
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteStringByInt16(name);
        buffer.WriteByte(isDim);
        NetMsg.SendMsg(3701, buffer,true);
    }

    /// <summary>
    /// C2S_GuildOp_RequestMyGuild   = 3723;                       //请求我的工会
    /// S2C_GuildOp_ResponseMyGuild = 3702;                        //请求我的工会回应
    /// </summary>
    public void OnApplyMyGuild(ByteBuffer buffer)
    {
        // An id of 0 means the player has no guild: nothing more is read and no controller state
        // changes.
        int id;
        buffer.ReadInt32(out id);
        if (id != 0)
        {
            string Name;
            // Each read advances through the buffer, so the order here (name, president, member
            // counts, level, experience, rank, announcement, position) has to match the server's.
            buffer.ReadStringByInt16(out Name);
            string PresidentName;
            buffer.ReadStringByInt16(out PresidentName);
            ushort NowNumber;
            buffer.ReadUInt16(out NowNumber);
            ushort MaxNumber;
            buffer.ReadUInt16(out MaxNumber);
            byte Level;
            buffer.ReadByte(out Level);
            int NowExp;
            buffer.ReadInt32(out NowExp);
            ushort Rank;
            buffer.ReadUInt16(out Rank);
            string Announcement;
            buffer.ReadStringByInt16(out Announcement);
            byte pos;
            buffer.ReadByte(out pos);
            // The raw byte is cast straight to GuildPosition, so the server's numbering must match
            // the enum's.
            guildController.MyPosition = (GuildPosition)pos;
            
            guildController.MyGuild.id = id;
            guildController.MyGuild.Name = Name;
            guildController.MyGuild.PresidentName = PresidentName;
            guildController.MyGuild.NowNumber = NowNumber;
            guildController.MyGuild.MaxNumber = MaxNumber;
            guildController.MyGuild.Level = Level;
            guildController.MyGuild.NowExp = NowExp;
            guildController.MyGuild.Rank = Rank;
            guildController.MyGuild.Announcement = Announcement;
            
            // The panel opens in main-page mode only when a caller asked for it; otherwise the
            // data updates without opening anything.
            if (guildController.NeedShowPanel)
            {
                GameManager.GetInstance().StartCoroutine(guildController.ShowGuild(true));
            }
            // Requests nation data for just this one guild id.
            List<int> list = new List<int>();
            list.Add(guildController.MyGuild.id);
            NationAction.GetInstance().ApplyGuildNationList(list);
        }
    }
    /// <summary>
    /// C2S_GuildOp_RequestGuildList   = 3703;							//申请工会列表
    /// S2C_GuildOp_ResponseGuildList = 3704;							//申请工会列表回应
    /// </summary>
    public void ApplyGuildList(byte PageNum)
    {
        // CanSmg allows only one list request in flight. It is cleared here and set back to true
        // only at the end of OnApplyGuildList, so further calls do nothing until that reply has
        // been handled.
        if (guildController.CanSmg)
        {
            ByteBuffer buffer = new ByteBuffer();
            // PageNum is the zero-based page index, and the reply echoes it back.
            buffer.WriteByte(PageNum);
            NetMsg.SendMsg(3703, buffer, true);
            guildController.CanSmg = false;
        }
    }

    /// <summary>
    /// C2S_GuildOp_RequestGuildList   = 3703;							//申请工会列表
    /// S2C_GuildOp_ResponseGuildList = 3704;							//申请工会列表回应
    /// </summary>
    public void OnApplyGuildList(ByteBuffer buffer)
    {
        // The list holds only the current page, so it is cleared before the entries are read.
        guildController.GuildList.Clear();
        ushort TotalNum;
        buffer.ReadUInt16(out TotalNum);
        // Page count at six guilds per page: 13 guilds give 13/6+1 = 3 pages, 12 give 12/6 = 2,
        // and 0 gives 1, so there is always at least one page.
        if (TotalNum == 0 || TotalNum % 6 != 0)
        {
            guildController.MaxPageNum = TotalNum / 6 + 1;
        }
        else
        {
            guildController.MaxPageNum = TotalNum / 6;
        }
        byte PageNum;
        buffer.ReadByte(out PageNum);
        // The server's page is zero-based; NowPageNum is kept one-based for display.
        guildController.NowPageNum = PageNum + 1;
        List<int> list = new List<int>();
        // Entries on this page run from PageNum*6 up to the smaller of that plus 6 and TotalNum.
        // For PageNum 2 with 13 guilds this is index 12 up to 13, so one entry is read. If the
        // start is past TotalNum, the loop reads nothing.
        int index = PageNum * 6;
        for (int i = index, max = Mathf.Min(index + 6, TotalNum); i < max; i++ )
        {
            Guild guild = new Guild();
            ushort Rank;
            buffer.ReadUInt16(out Rank);
            int id;
            buffer.ReadInt32(out id);
            string Name;
            buffer.ReadStringByInt16(out Name);
            byte Level;
            buffer.ReadByte(out Level);
            string PresidentName;
            buffer.ReadStringByInt16(out PresidentName);
            // Unlike in OnApplyMyGuild, member counts arrive here as single bytes.
            byte NowNumber;
            buffer.ReadByte(out NowNumber);
            int Combat;
            buffer.ReadInt32(out Combat);
            byte State;
            buffer.ReadByte(out State);
            byte MaxNumber;
            buffer.ReadByte(out MaxNumber);
            string Introduction;
            buffer.ReadStringByInt16(out Introduction);

            guild.Rank = Rank;
            guild.id = id;
            guild.Name = Name;
            guild.Level = Level;
            guild.PresidentName = PresidentName;
            guild.Combat = Combat;
            guild.State = (GuildState)State;
            guild.MaxNumber = MaxNumber;
            guild.NowNumber = NowNumber;
            // An empty introduction is replaced by configured text 212.
            if (Introduction.Equals(string.Empty))
            {
                guild.Introduction = Config.ConfigString[212];
            }
            else
            {
                guild.Introduction = Introduction;
            }
            list.Add(guild.id);
            guildController.GuildList.Add(guild);
        }
        byte isRecommend;
        buffer.ReadByte(out isRecommend);
        // A zero flag resets MyGuild to an empty Guild; any other value leaves it as it is.
        if (isRecommend == 0)
        {
            guildController.MyGuild = new Guild();
        }
        // The panel opens in list mode, nation data is requested for every guild on this page, and
        // CanSmg is released last so that ApplyGuildList can send again.
        GameManager.GetInstance().StartCoroutine(guildController.ShowGuild(false));
        NationAction.GetInstance().ApplyGuildNationList(list);
        guildController.CanSmg = true;
    }

    /// <summary>
    /// C2S_GuildOp_RequestGuildMemberList = 3705;					//申请工会成员列表
    /// S2C_GuildOp_ResponseGuildMemberLsit = 3706;					//申请工会成员列表回应
    /// </summary>
    public void ApplyGuildMemberLsit(ushort id)
    {
        // The guild id goes out as a 16-bit value; callers cast MyGuild.id to ushort.
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteUInt16(id);
        NetMsg.SendMsg(3705, buffer, true);
    }

    /// <summary>
    /// C2S_GuildOp_RequestGuildMemberList = 3705;					//申请工会成员列表
    /// S2C_GuildOp_ResponseGuildMemberLsit = 3706;					//申请工会成员列表回应
    /// </summary>
    public void OnApplyGuildMemberLsit(ByteBuffer buffer)
    {
        // The member count is one byte, so one reply carries at most 255 members. The list is
        // replaced, not merged.
        guildController.MyGuildMemberList.Clear();
        byte NowNum;
        buffer.ReadByte(out NowNum);
        for (int i = 0; i < NowNum; i++)
        {
            GuildPlayer guildPlayer = new GuildPlayer();
            int id;
            buffer.ReadInt32(out id);
            byte Level;
            buffer.ReadByte(out Level);
            string Name;
            buffer.ReadStringByInt16(out Name);
            int Combat;
            buffer.ReadInt32(out Combat);
            int ContributionValue;
            buffer.ReadInt32(out ContributionValue);
            long LastTime;
            buffer.ReadInt64(out LastTime);
            byte Position;
            buffer.ReadByte(out Position);
            ushort ContributionToday;
            buffer.ReadUInt16(out ContributionToday);

            guildPlayer.id = id;
            guildPlayer.Level = Level;
            guildPlayer.Name = Name;
            guildPlayer.Combat = Combat;
            guildPlayer.ContributionValue = ContributionValue;
            guildPlayer.LastTime = LastTime;
            guildPlayer.Position = (GuildPosition)Position;
            guildPlayer.ContributionToday = ContributionToday;
            
            guildController.MyGuildMemberList.Add(guildPlayer);
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
    
    /// <summary>
    /// C2S_GuildOp_RequestJionGuild   = 3707;                     //请求加入工会
    /// S2C_GuildOp_ResponseSuccessJionGuild = 3708;               //回应成功加入工会
    /// </summary>
    public void JoinGuild(int id)
    {
        // EnterGuild is sent straight after the join request, without waiting for reply 3708.
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteInt32(id);
        NetMsg.SendMsg(3707, buffer,true);
        EnterGuild();
    }
    /// <summary>
    /// S2C_GuildOp_ResponseSuccessJionGuild = 3708;               //回应成功加入工会
    /// </summary>
    public void OnJoinGuild(ByteBuffer buffer)
    {
        string str;
        buffer.ReadStringByInt16(out str);
        string code;
        buffer.ReadStringByInt16(out code);
        // After both strings are read, the player's guild is requested again.
        EnterGuild();
    }

    /// <summary>
    /// S2C_GuildOp_Invite  = 3710;                                //邀请工会邀请
    /// </summary>
    public void OnGuildInvite(ByteBuffer buffer)
    {
        string str;
        buffer.ReadStringByInt16(out str);
        string code;
        buffer.ReadStringByInt16(out code);
        string name;
        buffer.ReadStringByInt16(out name);
    }
    
        /// <summary>
    /// C2S_GuildOp_Response = 3711;                                //邀请工会邀请回应
    /// </summary>
    public void ApplyInviteResult(string code,byte result)
    {
        // code is the applicant's Code from the apply list, and result is 1 to accept or 0 to
        // refuse, as GuildApplyItem sends them. The loading indicator ends right after sending.
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteStringByInt16(code);
        buffer.WriteByte(result);
        NetMsg.SendMsg(3711, buffer, true);
        LoadingControl.GetInstance().EndLoading(0);
    }


    /// <summary>
    /// C2S_GuildOp_RequestFirePlayer   = 3715;          //解雇工会成员请求
    /// </summary>
    public void FirePlayer(int id)
    {
        // The member-list refresh is requested right after the fire request, using MyGuild.id cast
        // to ushort; OnFirePlayer itself only shows a tip.
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteInt32(id);
        NetMsg.SendMsg(3715, buffer, true);
        ApplyGuildMemberLsit((ushort)guildController.MyGuild.id);
    }


    /// <summary>
    /// C2S_GuildOp_RequestExitGuild   = 3713;                    //退出工会请求
    /// </summary>
    public void ExitGuild()
    {
        // The exit request has no body. MyGuild is reset locally before EnterGuild, so the client
        // shows no guild even before the server answers.
        NetMsg.SendMsg(3713, null, true);
        guildController.MyGuild = new Guild();
        EnterGuild();

    }

    /// <summary>
    /// 3718                                                       //成功加入工会
    /// </summary>
    public void SuccessJionGuild(ByteBuffer buffer)
    {
        string str;
        buffer.ReadStringByInt16(out str);
    }

    /// <summary>
    /// C2S_GuildOp_RequestEditDis = 3717;                        //编辑工会描述请求
    /// S2C_GuildOp_ResponseEditDis = 3722;                        //编辑工会描述回应
    /// </summary>
    public void EditDis(String str)
    {
        // The new description goes out as one string; OnEditDis later stores the text the server
        // sends back.
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteStringByInt16(str);
        NetMsg.SendMsg(3717, buffer, true);
    }

    /// <summary>
    /// C2S_GuildOp_RequestEditPos = 3719;                        //编辑工会自定义职位请求
    /// S2C_GuildOp_ResponseEditPos = 3724;                        //编辑工会自定义职位回应
    /// </summary>
    public void EditPos(String str)
    {
        // Sends the custom position text; OnEditPos reloads the whole guild afterwards.
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteStringByInt16(str);
        NetMsg.SendMsg(3719, buffer, true);
    }
    /// <summary>
    /// S2C_GuildOp_ResponseFirePlayer                         //回应解雇工会成员请求
    /// </summary>
    public void OnFirePlayer(ByteBuffer buffer)
    {
        string str;
        buffer.ReadStringByInt16(out str);
        TipManager.GetInstance().ShowTip(1630);
    }

    /// <summary>
    /// C2S_GuildOp_RequestGivePlayerPos = 3721;                   //任命工会成员职位请求
    /// S2C_GuildOp_ResponseGivePlayerPos = 3726;                   //回应任命工会成员职位请求
    /// </summary>
    public void GivePlayerPos(int id,byte pos)
    {
        // The target member id goes out as an int32, followed by the position byte.
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteInt32(id);
        buffer.WriteByte(pos);
        NetMsg.SendMsg(3721, buffer, true);
    }

    /// <summary>
    /// S2C_GuildOp_ResponseEditDis = 3722;                        //编辑工会描述回应
    /// </summary>
    public void OnEditDis(ByteBuffer buffer)
    {
        // The text returned by the server, not the one typed locally, becomes
        // MyGuild.Introduction.
        string description;
        buffer.ReadStringByInt16(out description);
        guildController.MyGuild.Introduction = description;
        TipManager.GetInstance().ShowTip(1637); 
    }

    /// <summary>
    /// C2S_GuildOp_RequestMyGuild   = 3723;                       //请求我的工会
    /// </summary>
    public void EnterGuild()
    {
        // Empty request whose answer, 3702, is handled by OnApplyMyGuild; several handlers call
        // this to reload guild state.
        NetMsg.SendMsg(3723, null, true);
    }

    /// <summary>
    /// S2C_GuildOp_ResponseEditPos = 3724;                        //编辑工会职位回应
    /// </summary>
    public void OnEditPos(ByteBuffer buffer)
    {
        string pos;
        buffer.ReadStringByInt16(out pos);
        TipManager.GetInstance().ShowTip(1636);

        EnterGuild();

    }

    /// <summary>
    /// C2S_GuildOp_RequestDisBandGuild = 3725;                 //解散工会请求
    /// S2C_GuildOp_ResponseDisBandGuild = 3700;                //解散工会回应
    /// </summary>
    public void DisbandGuild(string str)
    {
        // MyGuild is cleared locally as soon as the request is sent; OnDisbandGuild then reloads
        // it from the server.
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteStringByInt16(str);
        NetMsg.SendMsg(3725, buffer, true);
        guildController.MyGuild = new Guild();
    }

    /// <summary>
    /// ///回应任命工会成员职位请求
    /// </summary>
    public void OnGivePlayerPos(ByteBuffer buffer)
    {
        // After the reply is read, the member list is requested again so that the new position
        // shows.
        string str;
        buffer.ReadStringByInt16(out str);
        byte pos;
        buffer.ReadByte(out pos);
        ApplyGuildMemberLsit((ushort)guildController.MyGuild.id);
    }

    /// <summary>
    /// C2S_GuildOp_Reshuffle   = 3727;                            //执行新会长转让请求
    /// </summary>
    public void SetGuilder(int id)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteInt32(id);
        NetMsg.SendMsg(3727, buffer, true);
    }
    /// <summary>
    /// S2C_GuildOp_ResponsReshuffle   = 3728;                    //指定会长回应
    /// </summary>
    public void OnSetGuilder(ByteBuffer buffer)
    {
        // Two ids are read in order. The second is what SetGuildPresident receives: it copies that
        // member's name into PresidentName and sets the local position to Normal.
        int id;
        buffer.ReadInt32(out id);
        int oldId;
        buffer.ReadInt32(out oldId);
        TipManager.GetInstance().ShowTip(1642); 
        //设置新工会会长
        guildController.SetGuildPresident(oldId);
        PanelManager.GetInstance().RefrushCurrentPanel();

    }
    /// <summary>
    /// C2S_GuildOp_RequestApplyList = 3731
    /// </summary>
    public void ApplyApplyList()
    {
        // Empty body; reply 3732 rebuilds ApplyList.
        NetMsg.SendMsg(3731, null,true);
    }

    /// <summary>
    /// S2C_GuildOp_ResponseApplyList   = 3732              //申请加入工会弹出列表
    /// </summary>
    public void OnApplyApplyList(ByteBuffer buffer)
    {
        // ApplyList is rebuilt from scratch. Each entry is read as code, application time, level,
        // name and combat, and Code is what Accept and Refuse later send back.
        guildController.ApplyList.Clear();
        ushort num;
        buffer.ReadUInt16(out num);
        for (int i = 0; i < num; i++)
        {
            string code;
            buffer.ReadStringByInt16(out code);
            long time;
            buffer.ReadInt64(out time);
            byte level;
            buffer.ReadByte(out level);
            string name;
            buffer.ReadStringByInt16(out name);
            int combat;
            buffer.ReadInt32(out combat);

            GuildPlayer player = new GuildPlayer();
            player.Code = code;
            player.ApplyTime = time;
            player.Level = level;
            player.Name = name;
            player.Combat = combat;
            guildController.ApplyList.Add(player);
        }
        PanelManager.GetInstance().RefrushCurrentPanel();

    }

    /// <summary>
    /// S2C_GuildOp_ResponseInviteResult = 3734;                //邀请工会邀请结果回应
    /// </summary>
    public void OnApplyInviteResult(ByteBuffer buffer)
    {
        string name;
        buffer.ReadStringByInt16(out name);
        // The wildcard in tip 1644 is filled with the returned name and shown as a floating tip,
        // then the apply list is fetched again.
        TipInfo tInfo = TipPool.GetTipInfo(1644);
        tInfo.description = TipInfo.ReplaceWildcard(tInfo.description, name);
        TipManager.GetInstance().ShowFloatTip(tInfo.description);
        ApplyApplyList();
    }


    /// <summary>
    /// 申请升级科技(C2S_GuildOp_RequestTechnology = 3761)
    /// </summary>
    public void ApplyTechnology()
    {
        // Empty body; ShowGuild sends this whenever the player has a guild, and reply 3762
        // rebuilds the technology list.
        NetMsg.SendMsg(3761,null, true);
    }

    /// <summary>
    /// S2C_GuildOp_ResponseTechnology 回应申请升级工会
    /// </summary>
    public void OnApplyTechnology(ByteBuffer readBuffer)
    {
        // The list is cleared first. With a count of 0 nothing more is read, so the contribution
        // counts and Today_Contrbution keep their earlier values and the panel is not redrawn.
        guildController.MyGuild.GetTecList().Clear();
        byte num;
        readBuffer.ReadByte(out num);
        if (num > 0)
        {
            for (int i = 0; i < num; i++)
            {
                ushort id;
                readBuffer.ReadUInt16(out id);
                int value;
                readBuffer.ReadInt32(out value);
                GuildTechnologyData data = new GuildTechnologyData();
                data.InfoId = id;
                data.NowNum = value;
                // A technology is Normal once the guild level reaches its minGuildLevel, otherwise
                // Closed; the same threshold gates its bonus in GetAddFightProperty.
                if (guildController.MyGuild.Level >= data.GetInfo.minGuildLevel)
                {
                    data.State = GuildTechnologyState.Normal;
                }
                else
                {
                    data.State = GuildTechnologyState.Closed;
                }
                guildController.MyGuild.GetTecList().Add(data);
            }
            // Sorted with the element type's default comparison once all entries are in.
            guildController.MyGuild.GetTecList().Sort();
            byte num_Contribution;
            readBuffer.ReadByte(out num_Contribution);
            // Per-currency contribution counts follow, each one a type byte and a times byte.
            for (int i = 0; i < num_Contribution; i++)
            {
                byte type;
                readBuffer.ReadByte(out type);
                byte times;
                readBuffer.ReadByte(out times);
                guildController.MyGuild.SetConData(type, times);
            }
            //今日已经贡献
            int today_contrbution;
            readBuffer.ReadInt32(out today_contrbution);
            guildController.Today_Contrbution = today_contrbution;
            // Warship stats are recomputed after the technology data changes, then the panel
            // redraws.
            guildController.RecalculatedProperty();
            PanelManager.GetInstance().RefrushCurrentPanel();
        }
    }


    /// <summary>
    /// 申请贡献(C2S_GuildOp_RequestContribution = 3763)
    /// </summary>
    public void SendContribution(short id, byte type, byte isDim)
    {
        // The technology id goes out as an int16, followed by the contribution type and the isDim
        // byte; reply 3764 arrives in OnSendContribution.
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteInt16(id);
        buffer.WriteByte(type);
        buffer.WriteByte(isDim);
        NetMsg.SendMsg(3763, buffer, true);
    }

    /// <summary>
    /// S2C_GuildOp_ResponseContribution 回应贡献
    /// </summary>
    public void OnSendContribution(ByteBuffer buffer)
    {
        // Fields arrive as technology id, its new value, contribution type, times, today's total
        // and a level-up flag; the flag picks the branch in SuccessToContribution.
        ushort id;
        buffer.ReadUInt16(out id);
        int num;
        buffer.ReadInt32(out num);
        byte type;
        buffer.ReadByte(out type);
        byte times;
        buffer.ReadByte(out times);
        int today_contrbution;
        buffer.ReadInt32(out today_contrbution);
        byte IsLvUp;
        buffer.ReadByte(out IsLvUp);
        guildController.Today_Contrbution = today_contrbution;
        guildController.SuccessToContribution(id, num, type, times, IsLvUp);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }


    /// <summary>
    /// S2C_RequestTecLvUp 科技提升通知
    /// </summary>
    public void OnTecLvUp(ByteBuffer buffer)
    {
        // Updates a single technology's value through SetTecData from the id and number read here.
        ushort id;
        buffer.ReadUInt16(out id);
        int num;
        buffer.ReadInt32(out num);
        guildController.MyGuild.SetTecData(id, num);
    }


    /// <summary>
    /// 申请工会事件列表(C2S_GuildOp_RequestEvent = 3771)
    /// </summary>
    public void ApplyEvent()
    {
        NetMsg.SendMsg(3771, null, true);
    }


    /// <summary>
    /// 回应申请工会事件列表(S2C_GuildOp_ResponseEvent)
    /// </summary>
    public void OnApplyEvent(ByteBuffer buffer)
    {
        // The event list is rebuilt. Each event carries a tip id, a one-byte word count, the words
        // and a time.
        guildController.EventList.Clear();
        ushort num;
        buffer.ReadUInt16(out num);
        for (int i = 0; i < num; i++)
        {
            int id;
            buffer.ReadInt32(out id);
            byte numWord;
            buffer.ReadByte(out numWord);
            GuildEvent gEvent = new GuildEvent();
            gEvent.id = id;
            for (int j = 0; j < numWord; j++)
            {
                string word;
                buffer.ReadStringByInt16(out word);
                // Each word is resolved through ServerTips.GetParamsStr and wrapped in NGUI colour
                // markup, [FFFF00] for yellow and [-] to close it, before it fills the tip's
                // placeholders.
                word = ServerTips.GetParamsStr(word);
                word = "[FFFF00]" + word + "[-]";
                gEvent.NewReplaceWord.Add(word);
            }
            int time;
            // The time is in seconds; GuildEvent.HappenedTime multiplies it by 1000.
            buffer.ReadInt32(out time);
            gEvent.times = time;
            guildController.EventList.Add(gEvent);
        }
        // GuildEvent.CompareTo orders by descending time, so the newest event comes first.
        guildController.EventList.Sort();
        PanelManager.GetInstance().RefrushCurrentPanel();

    }



}
