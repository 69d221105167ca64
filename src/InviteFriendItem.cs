using UnityEngine;

/// <summary>
/// vk邀请列表item
/// </summary>
public class InviteFriendItem : MonoBehaviour {
    private Vk_Player player;
    public UILabel label_name;
    /// <summary>
    /// 玩家id
    /// </summary>
    private int id;
    /// <summary>
    /// 空间类型
    /// </summary>
    private string m_type;

    public void SetValue(Vk_Player mplayer)
    {
        this.player = mplayer;
        label_name.text = player.name;
    }

    public void Invite()
    {
        //调用邀请
        VkSdk.Invite(player.id, player.m_type);
    }
}
