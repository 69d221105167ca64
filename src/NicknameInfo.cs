/// <summary>
/// A row of Data/nickname: family names (ids 1-350) and given names (ids from 10001).
/// </summary>
public class NicknameInfo
{
    public int id;
    public string txt = string.Empty;
}
