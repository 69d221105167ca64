/*
 * Holds the callbackType strings that DraviTraCallbackController matches on, and the static
 * logined flag that its login and logout handlers set and clear.
 */
using UnityEngine;
using LitJson;
using System.Security.Cryptography;

public class DraviTraConfig
{

public const string Login="Login";
	public const string InitSDK = "InitSDK";
	public const string Logout = "Logout";
    public const string SharePicture = "SharePicture";
    public const string Binding = "Binding";
    public const string RequestFriendList = "RequestFriendList";
    public const string InviteFriendList = "InviteFriendList";

	public static bool logined = false;
		public const string GooglePay = "Pay";
}
