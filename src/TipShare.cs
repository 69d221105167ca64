/*
 * Confirms a share: SetInfo stores the channel number, picture, title, text and share mission id,
 * and shows title and text. OnShare records the mission id on ShareManager, then shares through
 * the Facebook or VK SDK according to the account channel. Any other channel resets the id to 0
 * and shows tip 1646. The box closes in every case.
 */
using UnityEngine;

/// <summary>
/// 分享确认框：显示分享的标题和内容，确认后交给当前渠道的社交 SDK 分享
/// </summary>
public class TipShare : MonoBehaviour
{
    public UILabel titleLabel;
    public UILabel desLabel;

    private int shareType;
    private byte[] picture;
    private string title = string.Empty;
    private string des = string.Empty;
    private int shareMissionId;

    /// <param name="shareType">分享渠道号</param>
    /// <param name="b">分享的截图（无则为 null）</param>
    /// <param name="id">分享任务 id</param>
    public void SetInfo(int shareType, byte[] b, string title, string des, int id)
    {
        this.shareType = shareType;
        this.picture = b;
        this.title = title;
        this.des = des;
        this.shareMissionId = id;
        titleLabel.text = title;
        desLabel.text = des;
    }

    public void OnShare()
    {
        ShareManager.GetInstance().missionId = shareMissionId;
        if (AccountControl.Channel == ChannelType.Android_FaceBook || AccountControl.Channel == ChannelType.Android_DraviTraFB)
        {
            GameManager.GetInstance().StartCoroutine(FaceBookSdk.ShareApp(title, des));
        }
        else if (AccountControl.Channel == ChannelType.Android_VK)
        {
            VkSdk.Share(title, des);
        }
        else
        {
            // Clearing the id keeps a share that never starts from being tied to the mission.
            ShareManager.GetInstance().missionId = 0;
            TipManager.GetInstance().ShowTip(1646);
        }
        OnClose();
    }

    public void OnClose()
    {
        NGUITools.Destroy(gameObject);
    }
}
