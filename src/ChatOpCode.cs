/// <summary>
/// ChatAction's message ids (2101-2149): SendChatX is answered (and broadcast) as BackChatX.
/// </summary>
public enum ChatOpCode : ushort
{
    SendChatWorldMsg = 2101,
    BackChatWorldMsg = 2102,
    SendChatPrivateMsg = 2103,
    BackChatPrivateMsg = 2104,
    SendChatGuildMsg = 2105,
    BackChatGuildMsg = 2106,
    SendChatTeamMsg = 2107,
    BackChatTeamMsg = 2108,
}
