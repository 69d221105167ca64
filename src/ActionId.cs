/// <summary>
/// PlayerAction's message ids (1000-1099): a request and its Result reply; AddPlayer and LogInMsg are pushed after login.
/// </summary>
public enum ActionId : ushort
{
    InitPlacer = 1001,
    InitPlacerResult = 1002,
    RegistPlayer = 1003,
    RegistPlayerResult = 1004,
    SetPlayerName = 1005,
    SetPlayerNameResult = 1006,
    SetPlayerTeam = 1007,
    SetPlayerTeamResult = 1008,
    DelAccount = 1009,
    DelAccountResult = 1010,
    ChangePlayerIconId = 1011,
    GetPlayerIconId = 1012,
    GetLvMax = 1013,
    GetLvMaxResult = 1014,
    GetFunctionState = 1015,
    GetFunctionStateResult = 1016,
    GetServerTime = 1017,
    GetServerTimeResult = 1018,
    ApplyShopComment = 1019,
    AddPlayer = 1020,
    LogInMsg = 1022,
}
