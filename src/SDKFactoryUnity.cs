/*
 * Creates the platform SDK wrapper. CreateSDK picks the host class name for iOS or for any other
 * platform, and ignores the callback it is given. The nested HostSDK forwards login, pay, logout,
 * exit and role updates as static calls by name on that class. Pay and role data go across as JSON
 * strings built by LitJson.
 */
using LitJson;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 按平台创建 Fenvonex 平台 SDK：调用转给平台宿主的 SDK 类，结果由宿主以 JSON 发给 SDKBase
/// </summary>
public class SDKFactoryUnity
{
    public static ISDK CreateSDK(UnityPlatformType platform, ICallBack callBack)
    {
        // Only IOS gets the short class name; every other platform uses the Java package class
        // name.
        return new HostSDK(platform == UnityPlatformType.IOS ? "FenvonexSDK" : "cn.gamesdk.unity3d.FenvonexSDK");
    }

    private class HostSDK : ISDK
    {
        private readonly string hostClass;

        public HostSDK(string hostClass)
        {
            this.hostClass = hostClass;
        }

        public void Login(LoginData data)
        {
            // Channel and game id are passed as two separate arguments rather than as JSON.
            Call("login", data.channel, data.gameId);
        }

        public void Pay(RechargeData data)
        {
            Call("pay", JsonMapper.ToJson(data));
        }

        public void Logout()
        {
            Call("logout");
        }

        public void Exit()
        {
            Call("exit");
        }

        public void UpdateRoleData(RoleData data)
        {
            Call("updateRoleData", JsonMapper.ToJson(data));
        }

        public List<string> GetChannlsList()
        {
            List<string> list = new List<string>();
            string channels;
            using (AndroidJavaClass jc = new AndroidJavaClass(hostClass))
            {
                // getChannels returns one comma-separated string. Null or empty gives an empty
                // list, and "a,b" gives two entries.
                channels = jc.CallStatic<string>("getChannels");
            }
            if (!string.IsNullOrEmpty(channels))
            {
                list.AddRange(channels.Split(','));
            }
            return list;
        }

        private void Call(string apiName, params object[] args)
        {
            Debug.Log("Unity3D " + apiName + " calling...");
            // A new class handle is opened for each call and disposed when the call returns.
            using (AndroidJavaClass jc = new AndroidJavaClass(hostClass))
            {
                jc.CallStatic(apiName, args);
            }
        }
    }
}
