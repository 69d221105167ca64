/*
 * Renders one chat message as a row in the chat list. Assigning m_MsgInfo, directly or through
 * SetItem, rebuilds the row. The static InitWorldItem turns the message into colour-tagged
 * channel, name and text strings chosen by channel style. The labels then receive those strings,
 * the background sprite is resized to the wrapped text height, and the sender icon is loaded.
 * CheckPlayer hands the row's GameObject back to ChatPanel, which reads m_MsgInfo from it to pick
 * a private chat target.
 */
using UnityEngine;


public class ChatLineItem : MonoBehaviour
{
    public UILabel channelLabel;
    public UILabel infoLabel;
    public UIIcon icon;

    public GameObject lineObj;

    public class ChatLineItemInfo
    {
        public string channel;
        public string name;
        public string text;
    }

    /// <summary>
    /// Holds the strings last built by InitWorldItem; Refresh replaces it on every message change.
    /// </summary>
    private ChatLineItemInfo m_chatitemlineinfo = new ChatLineItemInfo();


    private ChatMsgInfo msginfo = new ChatMsgInfo();

    /// <summary>
    /// The setter refreshes the row, so every assignment, even of the same object, redraws the
    /// labels, the height and the icon.
    /// </summary>
    public ChatMsgInfo m_MsgInfo
    {
        get { return msginfo; }
        set
        {
            msginfo = value;
            Refresh();
        }
    }


    private void Refresh()
    {
        m_chatitemlineinfo = InitWorldItem(msginfo);
        // Channel tag and sender name share one label. For styles InitWorldItem has no branch for,
        // both parts are null and the concatenation yields an empty string.
        channelLabel.text = m_chatitemlineinfo.channel + m_chatitemlineinfo.name;
        infoLabel.text = m_chatitemlineinfo.text;

        // Row height follows the rendered text bounds plus 10 units of padding, so wrapped
        // messages get a taller row. For example, a label that wraps to 36 units high gives a
        // 46-unit sprite.
        Bounds b = NGUIMath.CalculateRelativeWidgetBounds(infoLabel.transform);
        lineObj.GetComponent<UISprite>().height = 10 + (int)b.size.y;

        icon.SetIcon(Config.PlayerIconPath + "icon" + msginfo.iconId, -1, -1, -1, -1, -1);
    }

    /// <summary>
    /// Takes an untyped object and casts it, so anything other than a ChatMsgInfo throws
    /// InvalidCastException. Its name matches the method name ChatPanel.Refresh passes to its item
    /// pool.
    /// </summary>
    public void SetItem(object msg)
    {
        m_MsgInfo = (ChatMsgInfo)msg;
    }

    /// <summary>
    /// Each branch wraps the bracketed channel, the name and the text in a colour. A style with no
    /// branch returns an item whose three fields are null.
    /// </summary>
    public static ChatLineItemInfo InitWorldItem(ChatMsgInfo msginfo)
    {
        string channelName = Config.GetChannelNameWithStyle(msginfo.style);
        string playerName = AddTitle(msginfo.playername);
        string chatStr = msginfo.chatstr;
        ChatLineItemInfo citem = new ChatLineItemInfo();

        if (msginfo.style == ChatPool.e_ChannelStyle.Tips)
        {
            // Tips with playid 0 are all red and use ConfigString[1] as their channel tag; other
            // tips are coloured exactly like world chat.
            if (msginfo.playid == 0)
            {
                citem.channel = Config.GetStringWhithColor("[" + Config.ConfigString[1] + "]", Config.e_color.red);
                citem.name = Config.GetStringWhithColor(playerName, Config.e_color.red);
                citem.text = Config.GetStringWhithColor(chatStr, Config.e_color.red);
            }// 不是自己的系统消息，那就是广播
            else
            {
                citem.channel = Config.GetStringWhithColor("[" + channelName + "]", Config.e_color.blue);
                citem.name = Config.GetStringWhithColor(playerName, Config.e_color.blue);
                citem.text = Config.GetStringWhithColor(chatStr, Config.e_color.white);
            }
        }
        else if (msginfo.style == ChatPool.e_ChannelStyle.World)
        {
            citem.channel = Config.GetStringWhithColor("[" + channelName + "]", Config.e_color.blue);
            citem.name = Config.GetStringWhithColor(playerName, Config.e_color.blue);
            citem.text = Config.GetStringWhithColor(chatStr, Config.e_color.white);
        }
        else if (msginfo.style == ChatPool.e_ChannelStyle.Private)
        {
            if (msginfo.toMe == true)
            {
                citem.channel = Config.GetStringWhithColor("[" + channelName + "]", Config.e_color.purple);
                // For private messages, the order of the fixed ConfigString[12] and [11] pieces
                // and the player name flips with toMe. ConfigString[13] is appended uncoloured in
                // both cases.
                citem.name = Config.GetStringWhithColor(Config.ConfigString[12], Config.e_color.yellow) +
                    Config.GetStringWhithColor(Config.ConfigString[11], Config.e_color.white) +
                    Config.GetStringWhithColor(playerName, Config.e_color.purple) +
                    Config.ConfigString[13];
                citem.text = Config.GetStringWhithColor(chatStr, Config.e_color.white);
            }
            else if (msginfo.toMe == false)
            {
                citem.channel = Config.GetStringWhithColor("[" + channelName + "]", Config.e_color.purple);
                citem.name = Config.GetStringWhithColor(playerName, Config.e_color.purple) +
                    Config.GetStringWhithColor(Config.ConfigString[11], Config.e_color.white) +
                    Config.GetStringWhithColor(Config.ConfigString[12], Config.e_color.yellow) +
               Config.ConfigString[13];
                citem.text = Config.GetStringWhithColor(chatStr, Config.e_color.white);
            }
        }
        else if (msginfo.style == ChatPool.e_ChannelStyle.Guild)
        {
            citem.channel = Config.GetStringWhithColor("[" + channelName + "]", Config.e_color.Orange);
            citem.name = Config.GetStringWhithColor(playerName, Config.e_color.Orange);
            citem.text = Config.GetStringWhithColor(chatStr, Config.e_color.white);
        }
        else if (msginfo.style == ChatPool.e_ChannelStyle.Team)
        {
            int str = 0;
            // Team messages take their channel tag from ConfigString[20] in blue when playTeam is
            // 1, otherwise from ConfigString[21] in yellow. The name is blue in both cases.
            if (msginfo.playTeam == 1)
            {
                str = 20;
                citem.channel = Config.GetStringWhithColor("[" + Config.ConfigString[str] + "]", Config.e_color.blue);
            }
            else
            {
                str = 21;
                citem.channel = Config.GetStringWhithColor("[" + Config.ConfigString[str] + "]", Config.e_color.yellow);
            }
            citem.name = Config.GetStringWhithColor(playerName, Config.e_color.blue);
            citem.text = Config.GetStringWhithColor(chatStr, Config.e_color.white);
        }

        return citem;
    }

    private static string AddTitle(string str)
    {
        string result = str;
        int index = GameManager.GetInstance().GetPlayer().title;
        return result;
    }

    /// <summary>
    /// Fills the two wildcards of the tip template found by TemplateId with player1 and player2, in
    /// that order. Returns the tip's description after the replacement.
    /// </summary>
    public static string ReplaceWord(ushort TemplateId, string player1, string player2)
    {
        string[] wild = { player1, player2 };
        TipInfo tipInfo = TipPool.GetTipInfo(TemplateId);
        tipInfo.ReplaceWildcard(wild);
        return tipInfo.description;
    }

    /// <summary>
    /// Opens ChatPanel's friend popup for this row; ChatPanel.CheckPlayer then stores this row's
    /// m_MsgInfo as the private target.
    /// </summary>
    public void CheckPlayer()
    {
        ChatPanel panel = (ChatPanel)PanelManager.GetInstance().GetPanel(Config.ChatPanel);
        panel.CheckPlayer(gameObject);
    }
}
