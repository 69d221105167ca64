/*
 * Chat handler for a player. Init registers five channel panels with ChatPool. The handler keeps
 * the selected channel, the input channel and the private-chat target, and Send routes outgoing
 * text by channel to ChatAction. Chat_privateToPlayer opens the chat panel first, then sets the
 * private target and switches the panel to private mode.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class ChatController : IHandler {

    ChatController m_ChatController;

    public ChatPanel chatPanel;

    Player player;

    ChatPool.e_ChannelStyle channelStyle;
    /// <summary>
    /// Setting the channel also resets the input style to it; the input style can change on its own
    /// afterward.
    /// </summary>
    public ChatPool.e_ChannelStyle m_eChannelStyle {
        get { return channelStyle; }
        set {
            channelStyle = value;
            m_eInputStyle = value;
        }
    }

    ChatPool.e_ChannelStyle inputStyle;
    public ChatPool.e_ChannelStyle m_eInputStyle {
        get { return inputStyle; }
        set {
            inputStyle = value;
        }
    }

    ChatMsgInfo privateTarget;
    public ChatMsgInfo m_privateTarget {
        get { return privateTarget; }
        set { privateTarget = value; }
    }

    /// <summary>
    /// The cache is an instance field, so each ChatController keeps its own separate cached object.
    /// </summary>
    public ChatController GetInStance() {
        if (m_ChatController == null) {
            m_ChatController = new ChatController();
        }
        return m_ChatController;
    }
    
    public HandlerType GetHanderType() {
        return HandlerType.CHAT;
    }

    public void Init(Player tPlayer) {
        player = tPlayer;
        // Registers All, World, Team, Guild and Private in that order.
        ChatPool.RegeditChatPanel(ChatPool.e_ChannelStyle.All);
        ChatPool.RegeditChatPanel(ChatPool.e_ChannelStyle.World);
        ChatPool.RegeditChatPanel(ChatPool.e_ChannelStyle.Team);
        ChatPool.RegeditChatPanel(ChatPool.e_ChannelStyle.Guild);
        ChatPool.RegeditChatPanel(ChatPool.e_ChannelStyle.Private);

    }

    /// <summary>
    /// Always returns true.
    /// </summary>
    public bool IsEnd() {
        return true;
    }

    public void Send(ChatMsgInfo info) {
        // Both World and All go out as world messages.
        if (info.style == ChatPool.e_ChannelStyle.World || info.style == ChatPool.e_ChannelStyle.All)
        {
            ChatAction.GetInstance().SendWorldMsg(info.chatstr);
        }
        else if (info.style == ChatPool.e_ChannelStyle.Private)
        {
            //发送私聊在两种情况下，1是已经存在私聊对象，2不存在。
            if (m_privateTarget != null) {
                // When no private target is set, a private message is silently not sent.
                ChatAction.GetInstance().SendPrivateMsg(m_privateTarget.playid, info.chatstr);
            }
        }
        else if (info.style == ChatPool.e_ChannelStyle.Team)
        {
            ChatAction.GetInstance().SendTeamMsg(info.chatstr);
        }
        else if (info.style == ChatPool.e_ChannelStyle.Guild)
        {
            // A guild id of 0 means the player has no guild, so tip 1623 is shown instead of
            // sending.
            if (guildController.MyGuild.id != 0)
                ChatAction.GetInstance().SendGuildMsg(info.chatstr);
            else
                TipManager.GetInstance().ShowTip(1623, null, null, null, null);
        }
    }

    GuildController guildController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Guild) as GuildController; }
    }

    public IEnumerator Chat_privateToPlayer(int id, string name, byte iconId) {
        // Waits until the chat panel is shown before the target is set and ChatPrivate switches
        // the panel to private mode.
        yield return GameManager.GetInstance ().StartCoroutine (PanelManager.GetInstance ().ShowPanelCoroutine (Config.ChatPanel,false,false));
        ChatMsgInfo info = new ChatMsgInfo();
        info.playid = id;
        info.playername = name;
        info.iconId = iconId;
        m_privateTarget = info;

        ChatPanel.GetInstance().ChatPrivate();

    }
    ///<Summary>
    ///该方法为检查玩家聊天是不是发生一些无用的聊天，为后面记Loging添加功能，防止刷屏等行为。
    ///从策划表中读取会比较方便添加数据。
    ///</Summary>

    public bool IsUsefullWord(string word) {
        // Scans every table value with an exact, case-sensitive Equals. An empty table, or text
        // with no match, returns false.
        Dictionary<ushort, ChatCommonInfo> chatTable = ChatPool.GetCommonLanguageTable();
        foreach (ChatCommonInfo info in chatTable.Values) {
            if (info.dialogue.Equals(word))  return true;
        }
        return false;
    }

}
