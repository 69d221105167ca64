/*
 * Parses JSON callbacks from the VK Android bridge and dispatches on callbackType to the login,
 * logout, share and invite-list handlers. It then refreshes the current panel. Login handling
 * clears the in-progress flag. If a binding request is pending, it also starts the binding
 * coroutine with the SDK token.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// 接收 VK SDK 的 JSON 回调（callbackType / code / data），处理登录、登出和可邀请好友列表
/// </summary>
public class VkCallbackMessage
{
	public static void OnGameSdkCallback(string jsonstr)
	{
		Debug.Log("VkCallbackMessage: jsonstr=" + jsonstr);
		JsonData jd = JsonMapper.ToObject(jsonstr);
		string callbackType = (string)jd["callbackType"];
		int code = (int)jd["code"];
		switch (callbackType)
		{
			case RussConfig.Login:
				OnLoginResult(code);
				break;
			case RussConfig.Logout:
				AccountControl.GetInstance().IsLoginSdk = false;
				VkSdk.isInLogin = false;
				break;
			case RussConfig.SharePicture:
				FaceBookCallbackMessage.OnShareResult(code);
				break;
			case RussConfig.InviteFriendList:
				OnInviteFriendList(code, jd["data"]);
				break;
		}
		// Runs after every callback, including types that match no case.
		PanelManager.GetInstance().RefrushCurrentPanel();
	}

	private static void OnLoginResult(int code)
	{
		VkSdk.isInLogin = false;
		string token = VkSdk.getAccessToken();
		// Success needs both a zero code and a non-empty token. On failure, any pending bind
		// request is dropped.
		if (code != 0 || string.IsNullOrEmpty(token))
		{
			Debug.Log("VK login failed, code=" + code);
			RussCallbackMessage.IsBangDing = false;
			return;
		}
		AccountControl.GetInstance().IsLoginSdk = true;
		// The flag is cleared before the coroutine starts, so one request starts one bind.
		if (RussCallbackMessage.IsBangDing)
		{
			RussCallbackMessage.IsBangDing = false;
			GameManager.GetInstance().StartCoroutine(RussCallbackMessage.GetInstance().LoginVK(token, AccountControl.instance.currentServerId));
		}
	}

	/// <summary>
	/// data: [{"id":1,"name":"..","m_type":".."}, ...]
	/// </summary>
	private static void OnInviteFriendList(int code, JsonData data)
	{
		// Ignored when the invite panel instance is not present.
		if (code != 0 || data == null || !data.IsArray || TipsVkInviteFriend.GetInstance() == null)
		{
			return;
		}
		List<Vk_Player> list = new List<Vk_Player>();
		for (int i = 0; i < data.Count; i++)
		{
			Vk_Player player = new Vk_Player();
			player.id = (int)data[i]["id"];
			player.name = (string)data[i]["name"];
			player.m_type = (string)data[i]["m_type"];
			list.Add(player);
		}
		TipsVkInviteFriend.GetInstance().SetValue(list);
	}
}
