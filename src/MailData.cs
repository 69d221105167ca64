using System.Collections.Generic;

/// <summary>
/// 一封邮件: sender, title, text, time sent and its attachment
/// </summary>
public class MailData
{
    public int id;
    public string title;
    public string sender;
    public string content;
    /// <summary>发送时间 (unix seconds)</summary>
    public int time;
    public byte isRead;
    public byte isTaken;
    public List<RewardData> attachments = new List<RewardData>();

    /// <summary>有未领取的附件</summary>
    public bool CanTake
    {
        get { return attachments.Count > 0 && isTaken == 0; }
    }
}
