/// <summary>船长招募方式 (CaptainLightenData.lightenTypeId)</summary>
public enum LightenRecruitType
{
    /// <summary>
    /// Numbered from 1, so zero matches no recruit type.
    /// </summary>
    BASIC = 1,
    MIDDLE = 2,
    ADVANCED = 3,
    SPECIAL = 4,
}
