/// <summary>
/// FenvonexSDK 运行的平台，SDKFactoryUnity 据此创建 ISDK
/// </summary>
public enum UnityPlatformType
{
    Android,
    IOS,
}
