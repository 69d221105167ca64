using System.Collections.Generic;

/// <summary>
/// Fenvonex 平台 SDK 接口（FenvonexSDK 通过 SDKFactoryUnity 创建）
/// </summary>
public interface ISDK
{
    void Login(LoginData data);
    void Pay(RechargeData data);
    void Logout();
    void Exit();
    void UpdateRoleData(RoleData data);
    List<string> GetChannlsList();
}
