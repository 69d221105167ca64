// Stand-in for the ShareSDK for Unity social plug-in (cn.sharesdk.unity3d): no native platform here, so requests go nowhere and nothing is ever authorized.
using System.Collections;
using UnityEngine;

namespace cn.sharesdk.unity3d
{
	public enum PlatformType
	{
		Facebook = 10,
		Twitter = 11,
		VKontakte = 36
	}

	public enum ResponseState
	{
		Begin,
		Success,
		Fail,
		Cancel
	}

	public class ShareSDK
	{
		public delegate void EventHandler(int reqID, ResponseState state, PlatformType type, Hashtable data);

		// The native side calls these back with its answers; there is none off the device.
		public EventHandler authHandler;
		public EventHandler shareHandler;
		public EventHandler showUserHandler;
		public EventHandler getFriendsHandler;
		public EventHandler followFriendHandler;

		private static ShareSDK instance;

		public static ShareSDK GetInstance()
		{
			if (instance == null)
				instance = new ShareSDK();
			return instance;
		}

		// Asks the platform's app to log in and send the user; no platform app here, so no answer comes.
		public void GetUserInfo(PlatformType type)
		{
			Debug.Log("ShareSDK: " + type + " is not available on " + Application.platform);
		}

		public void CancelAuthorize(PlatformType type)
		{
			Debug.Log("ShareSDK: " + type + " has no authorization to cancel");
		}

		// The platform's token and user ids; empty as no platform is authorized.
		public Hashtable GetAuthInfo(PlatformType type)
		{
			return new Hashtable();
		}
	}
}
