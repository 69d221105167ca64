/*
 * A MonoBehaviour that receives SDK results as JSON strings, parses them with LitJson and forwards
 * a state code plus string fields to FenvonexSDK.CallBack, so Init must have set CallBack before
 * any result arrives. GetState and GetDataJson turn missing or empty values into defaults.
 */
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/*
 * 登录游戏游戏需要继承此类，
 * 主要为了消息响应提供基础处理
 */
public class SDKBase : MonoBehaviour, ISDKCallBack
{

	private void Start()
	{
		// Keeps this object, and with it its callback methods, alive across scene loads.
		DontDestroyOnLoad(this.gameObject);
	}


	// 登录结果回调函数
	public void LoginCallBack(string dataJson)
	{
		JsonData data = JsonMapper.ToObject(dataJson);
		FenvonexSDK.CallBack.OnLoginFinsh(GetState(data), GetDataJson(data, "accountId"), GetDataJson(data, "token"), GetDataJson(data, "uid"), GetDataJson(data, "error"));
	}

	// 支付结果回调函数
	public void PayCallBack(string dataJson)
	{
		JsonData data = JsonMapper.ToObject(dataJson);
		FenvonexSDK.CallBack.OnPayFinsh(GetState(data), GetDataJson(data, "error"));
	}

	// 登出回调函数
	public void LogoutCallBack(string dataJson)
	{
		JsonData data = JsonMapper.ToObject(dataJson);
		FenvonexSDK.CallBack.OnLogoutFinsh(GetState(data), GetDataJson(data, "error"));
	}

	// Sdk退出回调函数
	public void ExitCallBack(string dataJson)
	{
		JsonData data = JsonMapper.ToObject(dataJson);
		FenvonexSDK.CallBack.OnExitFinsh(GetState(data), GetDataJson(data, "error"));
	}

	private int GetState(JsonData data)
	{
		if (((IDictionary)data).Contains("stateType"))
		{
			return (int)data["stateType"];
		}
		else
		{
			// A missing stateType is reported as 2.
			return 2;
		}
	}

	private string GetDataJson(JsonData data, string key)
	{
		// A missing key, a JSON null or the literal string null all become an empty string.
		if (((IDictionary)data).Contains(key) && data[key] != null && !data[key].Equals(new JsonData("null")))
		{
			return (string)data[key];
		}
		else
		{
			return string.Empty;
		}
	}

}
