/// <summary>
/// Ids of the loading screen (LoadingControl.StartLoading/EndLoading): 0 waits for any reply, LoginLoading the login.
/// </summary>
public static class LoadingType
{
    public const int Other = 0;
    public const int LoginLoading = 1;
}
