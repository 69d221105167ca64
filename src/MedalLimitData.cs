/// <summary>
/// 勋章穿戴位的数据 
/// </summary>
public class MedalLimitData
{
    //对应MedalLimitInfo的id
    public byte index;

    //开启标记，1为开启
    public byte openSign;

    //穿戴勋章的ID
    public ushort wearingMedalId;

    /// <summary>
    /// Looked up in MedalPool by index on every access.
    /// </summary>
    public MedalLimitInfo medalLimitInfo
    {
        get { return MedalPool.GetMedalLimitInfo(index); }
    }

    //此部位是否开启
    public bool IsOpen
    {
        get
        {
            // Only openSign 1 counts as open; 0 and any other value mean locked.
            if (openSign == 1)
                return true;

            return false;
        }
    }

    //根据勋章品质设置边框框架
    public string GetBorderSpriteName(byte quality)
    {
        // Qualities S, A and B each get their own frame, and any other value gets the first frame.
        // WearingMedalItem passes 0 for empty and locked slots.
        switch ((MedalType)quality)
        {
            case MedalType.S:
                return "xunzhang_pd_4";
            case MedalType.A:
                return "xunzhang_pd_3";
            case MedalType.B:
                return "xunzhang_pd_2";
            default:
                return "xunzhang_pd_1";
        }
    }
}

/// <summary>
/// 勋章穿戴位的信息
/// </summary>
public class MedalLimitInfo
{
    //穿戴位置ID
    public byte id;
    //开启需要的等级
    public byte openNeedLv;
}
