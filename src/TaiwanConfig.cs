/// <summary>
/// Holds shared flags and fixed settings: login is assumed done and recharge is off by default. The
/// native SDK method names are kept as constants so callers pass exact spellings, next to the
/// UniCloud game id and channel values.
/// </summary>
public class TaiwanConfig
{
    public static bool logined = true;
    public static bool OpenRecharge = false;
    // *******SDK 接口方法名*********

    // ***************************
    // Login
    public const string Login = "Login";

    // InitSDK
    public const string InitSDK = "InitSDK";

    // Logout
    public const string Logout = "Logout";

    // SharePicture
    public const string SharePicture = "SharePicture";


	// Binding
	public const string Binding = "Binding";

     // RequestFriendList
     public const string RequestFriendList = "RequestFriendList";

     // InviteFriendList
     public const string InviteFriendList = "InviteFriendList";
     // *****************************
     // **** UniCloud *********
     // *********************
     public const string UniCloud_GameID = "YOUR_UNICLOUD_GAME_ID";

    public const string UniCloud_Channel = "Google play";
    
}
