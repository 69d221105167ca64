/// <summary>
/// Holds shared constants and static state for the SDK bridge: the names of SDK call types, a game
/// id and a channel name for a cloud service, the current token, session and user id, and the login
/// and recharge flags.
/// </summary>
public class RussConfig {

    public const string Login = "Login";
    public const string InitSDK = "InitSDK";
    public const string Logout = "Logout";
    public const string SharePicture = "SharePicture";
    public const string Binding = "Binding";
    public const string RequestFriendList = "RequestFriendList";
    public const string InviteFriendList = "InviteFriendList";

    public const string UniCloud_GameID = "YOUR_UNICLOUD_GAME_ID";
    public const string UniCloud_Channel = "Google play";

    public static string CurToken;
    public static string CurUcubesession;
    public static bool logined = true;
    public static bool OpenRecharge = true;

    public static string CurUserId = string.Empty;
}
