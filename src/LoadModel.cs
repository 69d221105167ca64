/// <summary>
/// Ids of the loading screen during a payment (LoadingControl.StartLoading/EndLoading).
/// </summary>
public static class LoadModel
{
    public const int APICall = 500;
    public const int GetOrderId = 501;
    public const int WaitInput = 502;
}
