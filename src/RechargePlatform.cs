/// <summary>
/// 充值平台，1=Android， 2=itunes
/// </summary>
public enum RechargePlatform
{
    Android = 1,
    Ios = 2,
}
