/*
 * Holds the sharing settings for Facebook and VKontakte, grouped in the serializable DevInfoSet so
 * both can be edited together, each with an Enable flag inherited from DevInfo. ShareSDKUser
 * separately holds one platform's login result: token pair, login flag, user id and name.
 */
using System;
using cn.sharesdk.unity3d;

namespace cn.sharesdk.unity3d
{
	[System.Serializable]
	public class DevInfoSet
	{
		public Facebook facebook;
		public VKontakte vkontakte;
	}

	public class DevInfo
	{
		public bool Enable = true;
	}

	[System.Serializable]
	public class Facebook : DevInfo
	{
		public const int type = 10;
		public string SortId = "8";
		public string ConsumerKey = "YOUR_FACEBOOK_APP_ID";
		public string ConsumerSecret = "YOUR_FACEBOOK_APP_SECRET";
		public string RedirectUrl = "https://mob.com/";
		public bool ShareByAppClient = false;
	}

	[System.Serializable]
	public class VKontakte : DevInfo
	{
		public const int type = 36;
		public string SortId = "25";
		public string ApplicationId = "YOUR_VKONTAKTE_APP_ID";
	}
}

public class ShareSDKUser {
	public PlatformType platformType;
	/// <summary>
	/// Both tokens start empty rather than null, so they can be read before any login without a
	/// null check.
	/// </summary>
	public string token = string.Empty, tokensecret = string.Empty;
	public bool isLogin = false;
	public string userId = string.Empty;
	public string userName = string.Empty;
}
