/// <summary>
/// Holds an account name, password and platform id, defaulting to empty strings and MilaNor.
/// </summary>
public class MilaNorAccount
{
    public string accountName = string.Empty;
    public string password = string.Empty;
    public MilaNorPlatformID platformID = MilaNorPlatformID.MilaNor;
}
