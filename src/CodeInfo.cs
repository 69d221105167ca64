/// <summary>
/// 服务器返回的错误码: shows the code's tip (Data/tip)
/// </summary>
public class CodeInfo
{
    /// <summary>逻辑错误码</summary>
    public static void OnNetCode(ushort netCode)
    {
        LoadingControl.GetInstance().EndLoading();
        TipManager.GetInstance().ShowTip(netCode);
    }

    /// <summary>战斗中的错误码: 提示后退出战斗</summary>
    public static void OnNetCodeForFight(ushort netCode)
    {
        OnNetCode(netCode);
        TipManager.GetInstance().ShowExitFight();
    }
}
