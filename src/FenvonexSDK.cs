/*
 * A static entry point that forwards login, payment, logout, exit and role-progress calls to a
 * platform ISDK, packing each call's strings into LoginData, RechargeData or RoleData. Init must
 * run first: it builds the ISDK through SDKFactoryUnity and stores the ICallBack that SDKBase
 * later uses to report results. The other methods call sdk directly, so they depend on that order.
 */
using System.Collections.Generic;
using UnityEngine;

public class FenvonexSDK
{

    private static ISDK sdk;

    /// <summary>
    /// SDKBase reads this when it forwards parsed results; it stays null until Init.
    /// </summary>
    public static ICallBack CallBack;


    public static void Init(UnityPlatformType platform, ICallBack callBack)
    {
        sdk = SDKFactoryUnity.CreateSDK(platform, callBack);
        CallBack = callBack;
    }

    public static void Login(string channel, string gameId)
    {
        sdk.Login(new LoginData(channel, gameId));
    }

    public static void Pay(string channel, string gameId, string fenvonexAccount, string uid, string cpOrder, string currencyType, string price, string productId, string productName, string productDes, string productUnit, string roleId,
        string roleName, string roleLv, string logicId, string logicName, string extra)
    {
        sdk.Pay(new RechargeData(channel, gameId, fenvonexAccount, uid, cpOrder, currencyType, price, productId, productName, productDes, productUnit, roleId, roleName, roleLv, logicId, logicName, extra));
    }

    public static void Logout()
    {
        sdk.Logout();
    }

    public static void Exit()
    {
        sdk.Exit();
    }

    public static void UpdataRoleData(SceneType scene, string accoutId, string createRoleTime, string roleId, string roleName, string lv, string vip, string logicId, string logicName, string partyName, string extra)
    {
        sdk.UpdateRoleData(new RoleData(scene, accoutId, createRoleTime, roleId, roleName, lv, vip, logicId, logicName, partyName, extra));
    }

    public static List<string> GetChannles()
    {
        // Before Init this returns an empty list instead of calling the SDK.
        return sdk == null ? new List<string>() : sdk.GetChannlsList();
    }

    public void OnSdkCallBack(string json)
    {
        Debug.Log("OnSdkCallBack : " + json);
    }
}
