/*
 * Menu panel whose Click switches the player's chat controller to the private channel and opens
 * the chat panel. Start must have fetched the controller before Click runs.
 */
using System;

using UnityEngine;
using Object = UnityEngine.Object;

public class ChatMenuPanel : BasePanel
{
    public GameObject fridendButton;

    public GameObject whisperButton;

    public GameObject dareButton;

    private ChatController chatcontroller;

    void Start()
    {

        chatcontroller = (ChatController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CHAT);
    }
    public override void Refresh()
    {

    }

    void Click()
    {
        chatcontroller.m_eChannelStyle = ChatPool.e_ChannelStyle.Private;
        PanelManager.GetInstance().ShowPanel(Config.ChatPanel, false, false);
    }

}
