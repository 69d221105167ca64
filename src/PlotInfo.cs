/*
 * Holds one row of the plot table: its id, level id, raw dialogue string, NPC name and image, and
 * nationality data.
 */
using System.Collections.Generic;

/// <summary>
/// 剧情（Data/plot）
/// </summary>
public class PlotInfo
{
    public int id;
    public int guanKaId;
    //对话：{n1}|内容$...
    public string dialogue = string.Empty;
    public string npcName = string.Empty;
    public string npcImage = string.Empty;
    public string nationality;
    public List<int> nationalityList = new List<int>();
    public List<DialogueInfo> Dialogue_List = new List<DialogueInfo>();
}
