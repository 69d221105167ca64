/// <summary>
/// 好友申请的处理
/// </summary>
public enum FriendDispose
{
    Agree = 1,
    Reject = 2,
}
