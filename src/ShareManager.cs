/// <summary>
/// 战绩分享：按渠道判断能否分享，组织分享内容交给分享提示框；分享成功后完成对应的分享任务
/// </summary>
public class ShareManager
{
    /// <summary>
    /// Created on the first GetInstance call and reused afterwards.
    /// </summary>
    private static ShareManager instance;

    /// <summary>
    /// 正在进行的分享对应的分享任务 id（0 = 不计任务）
    /// </summary>
    public int missionId;

    public const string ShareTitle = "battleship";

    public static ShareManager GetInstance()
    {
        if (instance == null)
        {
            instance = new ShareManager();
        }
        return instance;
    }

    /// <summary>
    /// 当前渠道有可分享的社交 SDK
    /// </summary>
    public bool CanShare()
    {
        // Only these three Android channels can share; on any other channel Share returns without
        // showing the share tip.
        return AccountControl.Channel == ChannelType.Android_FaceBook
            || AccountControl.Channel == ChannelType.Android_VK
            || AccountControl.Channel == ChannelType.Android_DraviTraFB;
    }

    public void Share_NarmalGuanka(ChannelType channel, string sceneName)
    {
        // Normal and elite stage shares pass mission id 1 and arena passes 2. Military rank and
        // lucky wheel pass 0, which counts no mission.
        Share(channel, 1, "I have conquered " + sceneName + "! Let's Fight together!");
    }

    public void Share_HardGuanka(ChannelType channel, string sceneName)
    {
        Share(channel, 1, "I have conquered the elite stage " + sceneName + "! Let's Fight together!");
    }

    public void Share_ArenaFight(ChannelType channel, string bestRanking)
    {
        Share(channel, 2, "My best arena ranking is " + bestRanking + "! Let's Fight together!");
    }

    public void Share_MilitaryRank(ChannelType channel)
    {
        Share(channel, 0, "I have won a military rank battle! Let's Fight together!");
    }

    public void Share_TurenTable(ChannelType channel)
    {
        Share(channel, 0, "I have won a great prize from the lucky wheel! Let's Fight together!");
    }

    private void Share(ChannelType channel, int shareMissionId, string des)
    {
        if (!CanShare())
        {
            return;
        }
        // The channel is passed as its int value, with null as the second argument and the fixed
        // title.
        TipManager.GetInstance().ShowShareTips((int)channel, null, ShareTitle, des, shareMissionId);
    }

    /// <summary>
    /// 渠道 SDK 回报分享成功
    /// </summary>
    public void OnShared()
    {
        // The mission is completed only when one is pending and a player exists. missionId is
        // reset to 0 either way, so a repeated success report applies nothing. The id is sent as a
        // byte.
        if (missionId > 0 && GameManager.GetInstance().GetPlayer() != null)
        {
            ShareMissionAction.GetInstance.ApplyShareCurMissionItem((byte)missionId);
        }
        missionId = 0;
    }
}
