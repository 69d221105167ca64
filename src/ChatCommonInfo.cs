/// <summary>
/// 云遣表的信息
/// </summary>
public class ChatCommonInfo {
    public ushort id;
    public string dialogue;
}
