/*
 * Sends player-related requests to the game server and decodes the replies, all through one lazily
 * created shared instance. Outgoing methods fill a ByteBuffer field by field and pass it to
 * NetMsg.SendMsg. Incoming bytes arrive in ProcessMessage, which picks a handler by message id.
 * Each handler reads fields in the exact order the server writes them, so the read sequence is the
 * wire format. Role creation is a chain: RegistPlayer, then OnRegistPlayer sets isRegisterPlayer
 * and calls InitPlayer. Its AddPlayer reply reaches OnApplyPlayer, which sees the flag, runs the
 * first-login steps and clears it.
 */
using System.Collections;
using System.Collections.Generic;
using GameClientNet;
using Util;
using UnityEngine;

public class PlayerAction : IAction
{
    /// <summary>
    /// Created on the first GetInstance call and kept afterwards; every handler shares it, which is
    /// how isRegisterPlayer carries over from one reply to the next.
    /// </summary>
    private static PlayerAction instance;
    /// <summary>
    /// Set only by a successful OnRegistPlayer and cleared by the next OnApplyPlayer, so the
    /// first-login steps run once per created role.
    /// </summary>
    public bool isRegisterPlayer = false;
    public static PlayerAction GetInstance()
    {
        if (instance == null)
        {
            instance = new PlayerAction();
        }
        return instance;
    }
    /// <summary>
    /// The chosen handler consumes the payload from buffer; any message id without a case here
    /// throws, so every reply id routed to this class needs an entry.
    /// </summary>
    public void ProcessMessage(ushort msgId, ByteBuffer buffer)
    {
        switch (msgId)
        {
            case (ushort)ActionId.AddPlayer: OnApplyPlayer(buffer); break;
            case (ushort)ActionId.InitPlacerResult: OnInitPlayer(buffer); break;
            case (ushort)ActionId.RegistPlayerResult: OnRegistPlayer(buffer); break;
            case (ushort)ActionId.SetPlayerNameResult: OnSetPlayerName(buffer); break;
            case (ushort)ActionId.SetPlayerTeamResult: OnSetTeam(buffer); break;
            case (ushort)ActionId.DelAccountResult: OnDelAccount(buffer); break;
            case (ushort)ActionId.GetPlayerIconId: OnApplySavePlayerIcon(buffer); break;
            case (ushort)ActionId.GetLvMaxResult: OnApplyLvMax(buffer); break;
            case (ushort)ActionId.GetFunctionStateResult: OnApplyFunctionShieldState(buffer); break;
            case (ushort)ActionId.GetServerTimeResult: OnApplyServerTime(buffer); break;
            case (ushort)ActionId.LogInMsg: OnLoginMsg(buffer); break;
            default: throw new System.Exception("Not Find Receive Function,ID = " + msgId);
        }
    }

    /// <summary>
    /// Runs as a coroutine on GameManager because the China-area path has to wait for a sign check
    /// before the request can be built.
    /// </summary>
    public void InitPlayer(uint accountId,string mess)
    {
        GameManager.GetInstance().StartCoroutine(InitPlayerE(accountId, mess));
    }

    IEnumerator InitPlayerE(uint accountId, string mess)
    {
        if(AccountControl.GetInstance().GetAreaType()==AreaType.China)
        {
            // In the China area the sign request runs first; the loop below then polls once a
            // second, with no time limit, until AccountControl reports that the sign was received.
            yield return GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().GetExamineSign(accountId, mess));
            while (AccountControl.isGetExamineSign == false)
            {
                yield return new WaitForSeconds(1);
            }
            // In examine mode the pool is reloaded before login continues.
            if (AccountControl.isExamineMode)
            {
                yield return GameManager.GetInstance().StartCoroutine(GameManager.GetInstance().ReloadPool());
            }
        }
        // Ends the loading screen that RegistPlayer started with 1, then starts the one for the
        // login itself.
        LoadingControl.GetInstance().EndLoading(1);
        LoadingControl.GetInstance().StartLoading(0, false, 0);
        // Common header in fixed order: account id, mess, custom channel, server id, isGM byte;
        // the server reads these by position.
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteUInt32(accountId);
        buffer.WriteStringByInt16(mess);
        buffer.WriteInt32(AccountControl.GetCustomChannel());
        buffer.WriteInt32(AccountControl.GetInstance().currentServerId);
        buffer.WriteByte(AccountControl.GetInstance().GetAccount().isGM);
        // Channel extras follow the header: Android_LanGang adds three strings, while the Russian
        // and Europe areas add the user id, a platform name and the user id again.
        if (AccountControl.Channel == ChannelType.Android_LanGang)
        {
            buffer.WriteStringByInt16(GameManager.GetMacAddress());
            buffer.WriteStringByInt16(LanGangSDK.GetInstance().GetChannelCode());
            buffer.WriteStringByInt16(LanGangSDK.GetInstance().GetUID());
        }
        else if (AccountControl.GetInstance().GetAreaType() == AreaType.Russian || AccountControl.GetInstance().GetAreaType() == AreaType.Europe)
        {
            // Stays empty for any channel not matched below, and the empty string is still
            // written.
            string UserId = string.Empty;
            if (AccountControl.Channel == ChannelType.Android_FaceBook)
            {
                UserId = FaceBookSdk.GetUserId();
            }
            else if (AccountControl.Channel == ChannelType.Android_VK)
            {
                UserId = VkSdk.GetUserId();
            }
            else if (AccountControl.Channel == ChannelType.Android_RusChengYou)
            {
                UserId = accountId.ToString();
            }
            else if (AccountControl.Channel == ChannelType.Android_Fenvevia)
            {
                UserId = FenveviaSdk.GetUserId().ToString();
            }
            else if (AccountControl.Channel == ChannelType.Europe_Fenvevia) {
                UserId = FenveviaSdk.GetUserId().ToString();
            }
            buffer.WriteStringByInt16(UserId);
            // Only Android and iPhone write a platform string; on other platforms it is left out
            // and the second user id follows directly.
            switch (UnityEngine.Application.platform)
            {
                case RuntimePlatform.Android:
                    buffer.WriteStringByInt16("Android");
                    Debug.Log("Platform=Android");
                    break;
                case RuntimePlatform.IPhonePlayer:
                    buffer.WriteStringByInt16("IOS");
                    Debug.Log("Platform=IOS");
                    break;
                default:
                    break;
            }
            buffer.WriteStringByInt16(UserId.ToString());
        }
        NetMsg.SendMsg((ushort)ActionId.InitPlacer, buffer, true);
    }

    /// <summary>
    /// A positive id goes on to ApplyPlayer; an id of zero (no role on that server yet) starts the
    /// opening demo fight, whose end shows CreatePlayerPanel.
    /// </summary>
    public void OnInitPlayer(ByteBuffer buffer)
    {
        uint playerId = 0;
        buffer.ReadUInt32(out playerId);
        if (playerId > 0)
            ApplyPlayer();
        else
            FightDemoManger.GetInstance().GreatPlayer();
    }

    public void ApplyPlayer()
    {
    }

    /// <summary>
    /// Builds the local Player from the AddPlayer reply. Every read advances the buffer, so the
    /// order below must match the server exactly; size, value, buildcount and buildcond are read
    /// only to step past those fields.
    /// </summary>
    public void OnApplyPlayer(ByteBuffer buffer)
    {
        Player player = GameManager.GetInstance().NewPlayer();

        buffer.ReadUInt32(out player.id);
        buffer.ReadStringByInt16(out player.name);
        buffer.ReadInt32(out player.Account);
        buffer.ReadInt32(out player.exp);
        buffer.ReadByte(out player.level);
        buffer.ReadInt32(out player.Feat);
        buffer.ReadInt64(out player.LastTime);

        // School arrives as a byte and is cast to SchoolType, the same cast OnSetTeam uses.
        byte school = 0;
        buffer.ReadByte(out school);
        player.school = (SchoolType)school;

        ushort size;
        buffer.ReadUInt16(out size);
        buffer.ReadInt32(out player.Diamond);

        buffer.ReadInt32(out player.gold);
        buffer.ReadInt32(out player.Iron);
        buffer.ReadInt32(out player.Oil);
        buffer.ReadInt32(out player.ColorMetal);
        buffer.ReadInt32(out player.PartsSpare);
        buffer.ReadInt32(out player.Score);
        // Energy, the skipped value and fuel are 16-bit fields, unlike the 32-bit currencies
        // before them.
        short energy;
        buffer.ReadInt16(out energy);
        player.Energy = energy;
        short value;
        buffer.ReadInt16(out value);
        short fuel;
        buffer.ReadInt16(out fuel);
        player.fuel = fuel;

        buffer.ReadInt32(out player.prestige);

        int buildcount;
        buffer.ReadInt32(out buildcount);
        int buildcond;
        buffer.ReadInt32(out buildcond);

        buffer.ReadByte(out player.iconId);
        buffer.ReadInt32(out player.pvpPoint);
        buffer.ReadInt32(out player.guildPoint);
        buffer.ReadInt32(out player.captainPoint);
        buffer.ReadInt32(out player.FriendPiont);
        buffer.ReadInt32(out player.SailorSoul);

        // Only custom channel 9 sends an extra 32-bit value here; it is read and discarded so the
        // following reads stay aligned.
        if (AccountControl.GetCustomChannel() == 9)
        {
            int t_vipLvl;
            buffer.ReadInt32(out t_vipLvl);
        }
        // Seeds the last level and exp from the values just read, before Init runs.
        player.SetLastLvAndExp(player.level, player.exp);
        player.Init();
        // The sprite name comes from the id, e.g. iconId 7 gives icon7; OnApplySavePlayerIcon
        // builds it the same way.
        player.icon = "icon" + player.iconId;
        PanelManager.GetInstance().OnLogin();
        // First login after creating a role: the Korea area also requests icon 10, createRole is
        // reported, and the flag is cleared so that later logins skip this block.
        if (isRegisterPlayer)
        {
            if (AccountControl.GetInstance().GetAreaType() == AreaType.Korea)
            {
                GetInstance().ApplySavePlayerIcon(10);
            }
            AccountControl.GetInstance().SetExtData("createRole");
            isRegisterPlayer = false;
            PlayerPrefs.SetInt("ViewPosType", 2);


            //玩家的名字
            string username = PlayerPrefs.GetString("loginName", string.Empty);
        }
        
        // Runs on every login; on the creation path it comes after createRole, then system point
        // 180 is sent.
        AccountControl.GetInstance().SetExtData("enterServer");
        GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().ApplySendSystemPoint(180, "ENTER_GAME_SERVER"));
    }

    /// <summary>
    /// Requests role creation. The header differs from InitPlayerE: actorName follows mess and
    /// there is no isGM byte.
    /// </summary>
    public void RegistPlayer(uint accountId, string actorName, byte team,string mess)
    {
        // InitPlayerE closes this loading screen with EndLoading(1) once creation succeeds.
        LoadingControl.GetInstance().StartLoading(1, false, 0);
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteUInt32(accountId);
        buffer.WriteStringByInt16(mess);
        buffer.WriteStringByInt16(actorName);
        buffer.WriteInt32(AccountControl.GetCustomChannel());
        buffer.WriteInt32(AccountControl.GetInstance().currentServerId);
        // Channel extras match those built in InitPlayerE.
        if (AccountControl.Channel == ChannelType.Android_LanGang)
        {
            buffer.WriteStringByInt16(GameManager.GetMacAddress());
            buffer.WriteStringByInt16(LanGangSDK.GetInstance().GetChannelCode());
            buffer.WriteStringByInt16(LanGangSDK.GetInstance().GetUID());
        }
        else if (AccountControl.GetInstance().GetAreaType() == AreaType.Russian || AccountControl.GetInstance().GetAreaType() == AreaType.Europe)
        {
            string UserId= string.Empty;
            if (AccountControl.Channel == ChannelType.Android_FaceBook)
            {
                UserId = FaceBookSdk.GetUserId();
            }
            else if (AccountControl.Channel == ChannelType.Android_VK)
            {
                UserId= VkSdk.GetUserId();
            }
            else if (AccountControl.Channel == ChannelType.Android_RusChengYou)
            {
                UserId = accountId.ToString();
            }
            else if (AccountControl.Channel == ChannelType.Android_Fenvevia) {
                UserId = FenveviaSdk.GetUserId().ToString();
            }
            else if (AccountControl.Channel == ChannelType.Europe_Fenvevia)
            {
                UserId = FenveviaSdk.GetUserId().ToString();
            }
            buffer.WriteStringByInt16(UserId);
            switch (UnityEngine.Application.platform)
            {
                case RuntimePlatform.Android:
                    buffer.WriteStringByInt16("Android");
                    break;
                case RuntimePlatform.IPhonePlayer:
                    buffer.WriteStringByInt16("IOS");
                    break;
                default:
                    break;
            }
            buffer.WriteStringByInt16(UserId.ToString());
            Debug.Log("UerId="+ UserId + " DeviceId="+UniCloud.DeviceId +"  udid="+AccountControl.udid);
        }
        NetMsg.SendMsg((ushort)ActionId.RegistPlayer, buffer, true);
        PlayerPrefs.SetInt("ViewPosType", 2);
    }

    /// <summary>
    /// On a positive id: sets isRegisterPlayer and stores AccountControl.udid under loginId_ plus
    /// the saved loginName (e.g. loginName abc gives loginId_abc). It then sends system point 178
    /// and starts InitPlayer, whose AddPlayer reply finishes the creation flow. An id of zero
    /// changes nothing.
    /// </summary>
    public void OnRegistPlayer(ByteBuffer buffer)
    {
        uint playerId = 0;
        buffer.ReadUInt32(out playerId);

        if (playerId > 0)
        {
            isRegisterPlayer = true;
            Debug.Log("OnRegistActor : Success");
            string username = PlayerPrefs.GetString("loginName", string.Empty);
            PlayerPrefs.SetInt("loginId_" + username, (int)AccountControl.udid);
            GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().ApplySendSystemPoint(178, "CREATE_PLAYER_SUCCESS"));
            InitPlayer(AccountControl.udid,AccountControl.mess);
            PlayerPrefs.SetInt("ViewPosType", 2);
        }
    }

    /// <summary>
    /// Bodyless request; the reply arrives in OnDelAccount.
    /// </summary>
    public void DelAccount()
    {       
        NetMsg.SendMsg((ushort)ActionId.DelAccount, null, true);
    }

    /// <summary>
    /// Only isOk == 1 acts: Android_LanGang logs out through its SDK, and other channels restart
    /// login with AccountControl.ReLogin. Any other byte is ignored.
    /// </summary>
    public void OnDelAccount(ByteBuffer buffer)
    {
        byte isOk = 0;
        buffer.ReadByte(out isOk);
        if (isOk == 1)
        {
            if (AccountControl.Channel == ChannelType.Android_LanGang)
            {
                LanGangSDK.GetInstance().Logout();
            }
            else
                GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().ReLogin());
        }
    }

    public void SetPlayerName(string name)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteStringByInt16(name);
        NetMsg.SendMsg((ushort)ActionId.SetPlayerName, buffer, true);
    }

    /// <summary>
    /// Stores the name the server sends back rather than the one passed to SetPlayerName, then
    /// refreshes the title panel and shows tip 3000.
    /// </summary>
    public void OnSetPlayerName(ByteBuffer buffer)
    {
        Player player = GameManager.GetInstance().GetPlayer();
        buffer.ReadStringByInt16(out player.name);
        PanelManager.GetInstance().RefrushTitlePanel();
        TipManager.GetInstance().ShowTip((int)3000, null, null, null, null);
    }

    public void SetTeam(byte team)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteByte(team);
        NetMsg.SendMsg((ushort)ActionId.SetPlayerTeam, buffer, true);
    }

    /// <summary>
    /// The byte is cast to SchoolType with no range check, matching the school read in
    /// OnApplyPlayer.
    /// </summary>
    public void OnSetTeam(ByteBuffer buffer)
    {
        byte team;
        buffer.ReadByte(out team);

        Player player = GameManager.GetInstance().GetPlayer();
        player.school = (SchoolType)team;

    }

    /// <summary>
    /// Sent as a single byte, so ids run from 0 to 255; the icon changes locally only when the
    /// GetPlayerIconId reply arrives.
    /// </summary>
    public void ApplySavePlayerIcon(byte iconId)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteByte(iconId);
        NetMsg.SendMsg((ushort)ActionId.ChangePlayerIconId, buffer, true);
    }

    /// <summary>
    /// Applies the server's value to both icon and iconId, then redraws whichever panel is current.
    /// </summary>
    public void OnApplySavePlayerIcon(ByteBuffer readBytes)
    {
        byte value;
        readBytes.ReadByte(out value);
        GameManager.GetInstance().GetPlayer().icon = "icon" + value;
        GameManager.GetInstance().GetPlayer().iconId = value;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    ////申请上限
    public void ApplyLvMax()
    {
        // The body stays empty; the reply carries the level cap.
        ByteBuffer buffer = new ByteBuffer();
        short channel = (short)AccountControl.Channel;
        NetMsg.SendMsg((ushort)ActionId.GetLvMax, buffer, true);
    }  
    ////收到上限
    public void OnApplyLvMax(ByteBuffer readBytes)
    {
        Player player = GameManager.GetInstance().GetPlayer();
        // The cap is a single byte, so it ranges from 0 to 255.
        readBytes.ReadByte(out player.MaxLv);
    }

    /// <summary>
    /// 申请功功能屏蔽状态
    /// </summary>
    public void ApplyFunctionShieldState()
    {
        // Bodyless request; the reply is read by OnApplyFunctionShieldState.
        NetMsg.SendMsg((ushort)ActionId.GetFunctionState, null, true);
    }

    /// <summary>
    /// Replaces the whole feature-state table: it clears the table, reads a count byte (0–255),
    /// then reads that many id/state byte pairs. For example, bytes 2, 5, 1, 8, 0 store ids 5 and 8
    /// with states 1 and 0. A duplicate id within one reply makes Dictionary.Add throw, and the
    /// rest is lost.
    /// </summary>
    public void OnApplyFunctionShieldState(ByteBuffer readBytes)
    {
        byte length;
        readBytes.ReadByte(out length);
        GameManager.GetInstance().GetPlayer().functionShieldDic.Clear();
        for (int i = 0; i < length;i++ )
        {
            byte id;
            readBytes.ReadByte(out id);
            FunctionShieldInfo info = new FunctionShieldInfo();
            info.id = (FunctionShieldType)id;
            byte state = 0;
            readBytes.ReadByte(out state);
            info.state = (FunctionShieldState)state;
            GameManager.GetInstance().GetPlayer().functionShieldDic.Add(info.id,info);
        }
        // Panels and notifications restart only after the table is filled, so they see the new
        // states.
        PanelManager.GetInstance().RefrushCurrentPanel();
        NotificationManager.GetInstance().StartNotification();
    }

    public void ApplyShopComment(byte shopCommentType)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteByte(shopCommentType);
        NetMsg.SendMsg((ushort)ActionId.ApplyShopComment, buffer, true);
    }

    /// <summary>
    /// 登录消息
    /// </summary>
    /// <param name="buffer"></param>
    void OnLoginMsg(ByteBuffer buffer)
    {
        // Unpacks several messages from one buffer: a count byte, then for each message a 16-bit
        // command id whose payload MainAction reads straight from the same buffer. Each handler
        // must consume exactly its own payload, or every later message is misread.
        byte count;
        buffer.ReadByte(out count);
        for (byte i = 0; i < count; i++)
        {
            ushort cmdId = 0;
            buffer.ReadUInt16(out cmdId);
            Debug.Log("LoginMsg: " + cmdId);
            MainAction.GetInstance().ProcessMessage(cmdId, buffer);
        }
    }

    //服务器申请时间
    public void ApplyServerTime()
    {
        NetMsg.SendMsg((ushort)ActionId.GetServerTime, null, true);
    }

    public void OnApplyServerTime(ByteBuffer buffer)
    {
        int timeSecond;
        // Seconds as a 32-bit value, overwriting serverTime.currentTime.
        buffer.ReadInt32(out timeSecond);
        GameManager.GetInstance().GetPlayer().serverTime.currentTime = timeSecond;
    }
}
