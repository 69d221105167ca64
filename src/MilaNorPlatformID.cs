/// <summary>
/// MilaNor 账号的来源平台
/// </summary>
public enum MilaNorPlatformID
{
    MilaNor = 0,
    FB = 1,
}
