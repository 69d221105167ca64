/*
 * Keeps a channel style and forwards an assigned target GameObject to its UIButtonMessage, so that
 * button clicks go to that object.
 */
using UnityEngine;

public class ChatChannelItem : MonoBehaviour
{
    const string SelectAll = "anniu5_03";
    const string UnselectAll = "aniu5_01";
    public UIButtonMessage buttonmsg;
    private GameObject go;
    private ChatPool.e_ChannelStyle channelstyle;

    public ChatPool.e_ChannelStyle m_style
    {
        get { return channelstyle; }
    }
    public GameObject m_Target
    {
        set
        {
            go = value;
            buttonmsg.target = value;
        }
    }
}
