/*
 * Drives the chat window. It keeps a static instance, registers itself with the player's
 * ChatController, and lets the user pick a channel, type or choose a preset phrase, and send.
 * Refresh pulls the current channel's messages from ChatPool into pooled ChatLineItem rows and
 * scrolls the clipped drag panel so the newest rows at the bottom stay visible. Send validates,
 * filters and sends a ChatMsgInfo through the controller, then adds it to ChatPool locally.
 * Clicking a row calls CheckPlayer, which stores that message as the target used by AddFriend and
 * by private sends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChatPanel : BasePanel
{
    public delegate void AddMsgToWorldPanel();
    /// <summary>
    /// Set in Awake. GetInstance returns null until a ChatPanel has awoken, and the last one to
    /// wake replaces any earlier one.
    /// </summary>
    private static ChatPanel instance;

    public GameObject tableGO;

    public GameObject tableChannel;

    public GameObject tableInput;
    [Header("预设的语句列表")]
    public GameObject commonWord;

    public GameObject WordLabel;
    [Header("玩家点击聊天消息之后出现的添加好友按钮")]
    public GameObject ChatFriend;

    //添加好友按钮
    public GameObject Btn_AddFriend;
    //私聊按钮
    public GameObject Btn_ChatPrivate;

    public AddMsgToWorldPanel addmsgtoworldpanle;

    [Header("聊天输入栏")]
    public UIInput input;

    [Header("频道选择")]
    public UIToggle toggleAll;
    public UIToggle toggleArmy;
    public UIToggle togglePrivate;

    public GameObject dragPanel;

    private Vector2 lastOffset;

    private Vector3 lastPos;

    private ChatController chatcontroller;

    public Vector3 BasePos;

    public Vector2 BaseOffset;

    public GameObject inputObj;

    public GameObject inputBg;

    /// <summary>
    /// Time of the last accepted World or All send, used for the five-second cooldown; both
    /// channels share this one value.
    /// </summary>
    private float lastChatTime;

    public ArrayList channels = new ArrayList();

    /// <summary>
    /// Reuses row objects; Init fills it with five ChatLineItem prefabs under tableGO.
    /// </summary>
    private UIItemListPool chatItemPool = new UIItemListPool();

    


    public static ChatPanel GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
        // dragPanel must already be assigned in the inspector, because it is read here before
        // Start runs.
        SetLastPos();
    }

    public override IEnumerator Init()
    {
        chatItemPool.Init(Config.ChatLineItem, 5, tableGO);
        yield break;
    }

    void Start()
    {

        // SelectChannel, Refresh, Send and the other channel methods dereference chatcontroller,
        // so they must not run before Start has set it.
        chatcontroller = (ChatController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CHAT);
        chatcontroller.chatPanel = this;

        //初始化预设语句列表
        Dictionary<ushort, ChatCommonInfo> tmpCommonLanguageTable = ChatPool.GetCommonLanguageTable();
        // One preset phrase label is instantiated under commonWord for each entry of the common
        // language table. The grid is then laid out once and the list starts hidden.
        foreach (ushort TemplateId in tmpCommonLanguageTable.Keys)
        {
            GameObject newWordLabel = UnityEngine.Object.Instantiate(ResManager.LoadExist(Config.ComponentItemPath + Config.WordLabelItem)) as GameObject;
            newWordLabel.transform.parent = commonWord.transform;
            newWordLabel.transform.localScale = Vector3.one;
            WordLabelItem wordLabelItem = newWordLabel.GetComponent<WordLabelItem>();
            ChatCommonInfo info = tmpCommonLanguageTable[TemplateId];
            wordLabelItem.SetItemValue(info.dialogue);
        }
        commonWord.GetComponent<UIGrid>().Reposition();
        WordLabel.SetActive(false);

        UIPanel dragPanel2 = dragPanel.GetComponent<UIPanel>();
        // The drag panel's starting position and clip offset become the baseline from which
        // Refresh measures every scroll.
        BasePos = new Vector3(dragPanel2.transform.localPosition.x, dragPanel2.transform.localPosition.y, dragPanel2.transform.localPosition.z);
        BaseOffset = new Vector2(dragPanel2.clipOffset.x, dragPanel2.clipOffset.y);
    }

    void Update()
    {
        // While the input field has focus, the input bar is lifted to y 430 and its backdrop is
        // shown. Both revert as soon as focus is lost.
        if (input.isSelected)
        {
            inputObj.transform.localPosition = new Vector3(0, 430, 0);
            inputBg.SetActive(true);
        }
        else
        {
            inputObj.transform.localPosition = new Vector3(0, 0, 0);
            inputBg.SetActive(false);
        }
    }
    //选择聊天频道
    void SelectChannel(GameObject go)
    {
        ChatPool.e_ChannelStyle m_style = go.GetComponent<ChatChannelItem>().m_style;
        chatcontroller.m_eChannelStyle = m_style;

        Refresh();
    }

    public override void Refresh()
    {
        base.Refresh();

        
        // Each pooled row receives one message from this list through its SetItem method.
        ArrayList chatMsg = ChatPool.GetPanelMsg(chatcontroller.m_eChannelStyle);

        chatItemPool.Refresh(chatMsg, "SetItem");
        
        //重新调整在下方
        tableGO.GetComponent<UITable>().Reposition();

        Bounds b = NGUIMath.CalculateRelativeWidgetBounds(tableGO.transform);
        UIPanel panel = this.dragPanel.GetComponent<UIPanel>();

        // i is how far the rows overrun the clip height, plus 23 units of margin. For example, 600
        // units of rows in a 500-unit clip give i = 123.
        float i = b.size.y - panel.baseClipRegion.w + 23;

        // When the rows are taller than the clip, the panel moves up by i and the clip offset
        // moves down by i. The clip window therefore stays put on screen while the rows scroll to
        // show the bottom. Otherwise both return to their base values.
        if (b.size.y > panel.baseClipRegion.w)
        {
            panel.transform.localPosition = new Vector3(panel.transform.localPosition.x, BasePos.y + i, panel.transform.localPosition.z);
            panel.clipOffset = new Vector4(panel.clipOffset.x, BaseOffset.y - i);
            return;
        }
        panel.transform.localPosition = new Vector3(panel.transform.localPosition.x, BasePos.y, panel.transform.localPosition.z);
        panel.clipOffset = new Vector4(panel.clipOffset.x, BaseOffset.y);
    }
    /// <summary>
    /// 聊天输入框发送
    /// </summary>
    public void Send()
    {
        // Input that is empty or only whitespace shows tip 41053 and sends nothing.
        if (input.value.Trim() != string.Empty)
        {
            //检查世界聊天是否禁言
            if ((chatcontroller.m_eChannelStyle == ChatPool.e_ChannelStyle.World) || (chatcontroller.m_eChannelStyle == ChatPool.e_ChannelStyle.All))
            {
                if (GameManager.GetInstance().GetPlayer().level < 9)
                {
                    TipManager.GetInstance().ShowTip(41054);
                    return;
                }
                else if (Time.time - lastChatTime < 5)
                {
                    TipManager.GetInstance().ShowTip(41055);
                    return;
                }
                lastChatTime = Time.time;
            }

            //检查私聊的目标是否存在
            if (chatcontroller.m_eChannelStyle == ChatPool.e_ChannelStyle.Private && chatcontroller.m_privateTarget == null)
            {
                //无可以私聊的目标
                TipManager.GetInstance().ShowTip(20025);
                return;
            }
            Debug.Log(input.value.Trim());

            if (chatcontroller.m_eChannelStyle == ChatPool.e_ChannelStyle.Private)
            {
                //获取自己的对象
                Player player = GameManager.GetInstance().GetPlayer();
                // The private message carries the target's team, id and name with toMe set, plus
                // the sender's own icon. The local copy added to ChatPool therefore goes through
                // InitWorldItem's toMe branch.
                ChatMsgInfo msginfo = new ChatMsgInfo();
                msginfo.style = chatcontroller.m_eChannelStyle;
                // The trimmed text passes through ShieldedWordPool.CheckStr before the input is
                // cleared; clearing first would send an empty string.
                msginfo.chatstr = ShieldedWordPool.CheckStr(input.value.Trim());
                msginfo.playTeam = chatcontroller.m_privateTarget.playTeam;
                msginfo.playid = chatcontroller.m_privateTarget.playid;
                msginfo.playername = chatcontroller.m_privateTarget.playername;
                msginfo.toMe = true;
                msginfo.iconId = player.iconId;

                //发送私聊消息
                chatcontroller.Send(msginfo);
                //清空聊天框
                input.value = string.Empty;
                // Adding the sent message to ChatPool under the current channel puts the sender's
                // own line into the local list for that channel.
                ChatPool.AddMessage(chatcontroller.m_eChannelStyle, msginfo);
            }
            else if (chatcontroller.m_eChannelStyle == ChatPool.e_ChannelStyle.Guild)
            {
                // Guild chat requires membership: a guild id of 0 shows tip 1623 and keeps the
                // typed text.
                if (guildController.MyGuild.id != 0)
                {
                    //获取自己的对象
                    Player player = GameManager.GetInstance().GetPlayer();
                    ChatMsgInfo msginfo = new ChatMsgInfo();
                    msginfo.style = chatcontroller.m_eChannelStyle;
                    msginfo.chatstr = ShieldedWordPool.CheckStr(input.value.Trim());
                    msginfo.playTeam = (byte)player.school;
                    msginfo.playid = (int)player.id;
                    msginfo.playername = player.name;
                    msginfo.iconId = player.iconId;
                    //发送联盟消息
                    chatcontroller.Send(msginfo);
                    //清空聊天框
                    input.value = string.Empty;
                    ChatPool.AddMessage(chatcontroller.m_eChannelStyle, msginfo);
                }
                else
                {
                    TipManager.GetInstance().ShowTip(1623);
                }
            }
            //其他频道
            else
            {
                //获取自己的对象
                Player player = GameManager.GetInstance().GetPlayer();
                ChatMsgInfo msginfo = new ChatMsgInfo();
                msginfo.style = chatcontroller.m_eChannelStyle;
                msginfo.chatstr = ShieldedWordPool.CheckStr(input.value.Trim());
                msginfo.playTeam = (byte)player.school;
                msginfo.playid = (int)player.id;
                msginfo.playername = player.name;
                msginfo.iconId = player.iconId;
                //发送消息
                chatcontroller.Send(msginfo);
                //清空聊天框
                input.value = string.Empty;
                ChatPool.AddMessage(chatcontroller.m_eChannelStyle, msginfo);
            }
        }
        else
        {
            TipManager.GetInstance().ShowTip(41053);
        }
    }

    /// <summary>
    /// 添加聊天频道
    /// </summary>
    private void RegeditChatPanel(ChatPool.e_ChannelStyle style)
    {
        // Registers the channel in ChatPool and re-lays out the channel table so the new entry
        // takes its place.
        ChatPool.RegeditChatPanel(style);
        tableChannel.GetComponent<UITable>().Reposition();
    }

    public override void ReturnBack()
    {
        PanelManager.GetInstance().ShowPreviousWindow();
    }

    public void SetLastPos()
    {
        // Snapshots the drag panel's clip offset and position into lastOffset and lastPos.
        lastOffset = dragPanel.GetComponent<UIPanel>().clipOffset;
        lastPos = dragPanel.transform.localPosition;
    }
    /// <summary>
    /// 显示或关闭预设聊天语句列表
    /// </summary>
    public void UsefullWord()
    {
        if (WordLabel.activeSelf)
            WordLabel.SetActive(false);
        else
            WordLabel.SetActive(true);
    }
    /// <summary>
    /// 选中的预设聊天语句
    /// </summary>
    public void WordChose(GameObject sender)
    {
        // The chosen phrase replaces any typed text; the item's highlight is then hidden and the
        // list closed.
        input.value = (String)sender.GetComponent<WordLabelItem>().GetItemValue();
        (sender.GetComponent<WordLabelItem>().higlight).gameObject.SetActive(false);
        WordLabel.SetActive(false);
    }
    /// <summary>
    /// 检查玩家属性（是否已经加为好友）
    /// </summary>
    public void CheckPlayer(GameObject go)
    {
        ChatFriend.SetActive(true);
        // The popup is placed at the clicked row's world height, with x and z at 0.
        ChatFriend.transform.position = new Vector3(0, go.transform.position.y, 0);
        FriendController controller = (FriendController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Friend);

        // The clicked row's message becomes the private target before the friend check. AddFriend
        // and ChatPrivate therefore act on this sender even when the add-friend button ends up
        // hidden.
        chatcontroller.m_privateTarget = go.GetComponent<ChatLineItem>().m_MsgInfo;
        // The add-friend button is shown only when the sender's playid is not found in the friend
        // list.
        if (controller.GetFromFriendList(go.GetComponent<ChatLineItem>().m_MsgInfo.playid) != null)
        {
            Btn_AddFriend.SetActive(false);
        }
        else
        {
            Btn_AddFriend.SetActive(true);
        }
    }
    /// <summary>
    /// 加好友
    /// </summary>
    void AddFriend()
    {
        ChatFriend.SetActive(false);
        // Uses the target stored by the last CheckPlayer call; the popup is hidden first.
        FriendAction.GetInstance().MakeFriend(chatcontroller.m_privateTarget.playid);
    }
    /// <summary>
    /// 私聊
    /// </summary>
    public void ChatPrivate()
    {
        // Fetches the controller itself instead of using the field set in Start. It then switches
        // to private chat, hides the friend popup if it exists, ticks the private toggle and
        // redraws.
        ChatController chatCtrl = (ChatController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CHAT);
        chatCtrl.m_eChannelStyle = ChatPool.e_ChannelStyle.Private;
        if (ChatFriend != null)
        {
            ChatFriend.SetActive(false);
        }
        togglePrivate.value = true;
        Refresh();
    }
    /// <summary>
    /// 显示频道信息
    /// </summary>
    public void CheckChannel()
    {
        MusicManager.instance.Play(AudioConfig.UI_SelletCheck, null);
        // The first ticked toggle among All, Army and Private wins, with Army mapping to the Guild
        // channel. With none ticked, the current channel is kept and the list is still refreshed.
        if (toggleAll.value)
        {
            chatcontroller.m_eChannelStyle = ChatPool.e_ChannelStyle.All;
        }
        else if (toggleArmy.value)
        {
            chatcontroller.m_eChannelStyle = ChatPool.e_ChannelStyle.Guild;
        }
        else if (togglePrivate.value)
        {
            chatcontroller.m_eChannelStyle = ChatPool.e_ChannelStyle.Private;
        }
        Refresh();
    }

    GuildController guildController
    {
        get
        {
            // Looked up on every access; the as cast yields null when the handler is not a
            // GuildController.
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Guild) as GuildController;
        }
    }
    /// <summary>
    /// 好友列表去聊天
    /// </summary>
    public void FriendToChat(int id, string name, byte iconId)
    {
        ChatController chatCtrl = (ChatController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CHAT);
        // Builds a minimal target holding only id, name and icon, so playTeam keeps ChatMsgInfo's
        // default when a private message is sent to it.
        ChatMsgInfo info = new ChatMsgInfo();
        info.playid = id;
        info.playername = name;
        info.iconId = iconId;
        chatCtrl.m_privateTarget = info;
        chatCtrl.m_eChannelStyle = ChatPool.e_ChannelStyle.Private;
        ChatPrivate();
    }
    /// <summary>
    /// 隐藏玩家属性
    /// </summary>
    public void HideChatFriend()
    {
        ChatFriend.SetActive(false);
    }
}
