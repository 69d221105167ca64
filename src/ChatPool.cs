/*
 * Keeps chat messages per channel in static lists and loads the common phrase table. AddMessage
 * files each message under its channel and, unless that channel is All, under All too, trimming
 * each list to MaxMsgCount by dropping the oldest. It also remembers the last world message and
 * refreshes the chat panel if that panel is open. Channels are registered lazily on first access.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 聊天消息池: keeps the messages of each channel and the common phrases (Data/commonLanguage)
/// </summary>
public class ChatPool : IDatabase
{
    /// <summary>聊天频道</summary>
    public enum e_ChannelStyle
    {
        All,
        World,
        Team,
        Guild,
        Private,
        Tips,
    }

    /// <summary>每个频道最多保留的消息数</summary>
    public const int MaxMsgCount = 50;

    static Dictionary<e_ChannelStyle, ArrayList> panelMsgTable = new Dictionary<e_ChannelStyle, ArrayList>();
    static Dictionary<ushort, ChatCommonInfo> commonLanguageTable = new Dictionary<ushort, ChatCommonInfo>();

    /// <summary>最近一条世界消息</summary>
    public static ChatMsgInfo lastChatMsgInfo;

    public override IEnumerator Read()
    {
        // Clearing first lets ReRead reload without leftover entries.
        commonLanguageTable.Clear();
        ChatCommonInfo info = new ChatCommonInfo();
        // After loading, the helper's alList is copied into the table, and a repeated id keeps the
        // last row.
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(info, "Data/commonLanguage", true));
        foreach (object obj in XmlHelper.GetInstance().alList)
        {
            info = (ChatCommonInfo)obj;
            commonLanguageTable[info.id] = info;
        }
    }

    public override IEnumerator ReRead()
    {
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }

    public static Dictionary<ushort, ChatCommonInfo> GetCommonLanguageTable()
    {
        return commonLanguageTable;
    }

    /// <summary>登记一个频道</summary>
    public static void RegeditChatPanel(e_ChannelStyle style)
    {
        if (!panelMsgTable.ContainsKey(style))
            panelMsgTable.Add(style, new ArrayList());
    }

    public static ArrayList GetPanelMsg(e_ChannelStyle style)
    {
        RegeditChatPanel(style);
        return panelMsgTable[style];
    }

    /// <summary>加入一条消息: 进入它的频道, 也进入"全部"频道</summary>
    public static void AddMessage(e_ChannelStyle style, ChatMsgInfo info)
    {
        // Only an All message with TemplateId 0 is moved to World; other All messages stay there
        // and are stored just once.
        if (style == e_ChannelStyle.All && info.TemplateId == 0) style = e_ChannelStyle.World;   // a line typed into "all" goes to the world
        info.style = style;
        Add(style, info);
        if (style != e_ChannelStyle.All)
            Add(e_ChannelStyle.All, info);
        if (style == e_ChannelStyle.World || style == e_ChannelStyle.All)
            lastChatMsgInfo = info;
        if (PanelManager.GetInstance().GetCurrentPanel() is ChatPanel)
            PanelManager.GetInstance().RefrushCurrentPanel();
    }

    static void Add(e_ChannelStyle style, ChatMsgInfo info)
    {
        ArrayList list = GetPanelMsg(style);
        list.Add(info);
        // Keeps at most 50 entries: adding the 51st removes the oldest.
        if (list.Count > MaxMsgCount)
            list.RemoveAt(0);
    }
}
