/// <summary>
/// 跨服战聊天消息类型
/// </summary>
public enum CrossServerWarChatType : byte
{
    CHAT = 1,
    FIGHT_REPORT = 2,
    RECEIVE_BUFF = 3,
    NOTICE = 4,
}
