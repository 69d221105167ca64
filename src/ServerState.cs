/// <summary>
/// A logic server's state in the server list (status2).
/// </summary>
public enum ServerState : byte
{
    NoOpen = 0,
    Xin = 1,
    LiuChang = 2,
    YongJi = 3,
    BaoMan = 4,
    WeiHu = 5,
}
