/// <summary>
/// 一句剧情对话
/// </summary>
public class DialogueInfo
{
    //说话人
    public string Name;
    public string Words;
    public string npcImage;
    public int nationality;
    //0玩家 1轴心一方 2同盟一方
    public int Team;
}
