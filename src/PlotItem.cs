/*
 * Fills one plot dialogue bubble from a DialogueInfo with the speaker's name, the words and, when
 * given, the NPC portrait.
 */
using UnityEngine;

/// <summary>
/// 剧情对话气泡
/// </summary>
public class PlotItem : MonoBehaviour
{
    public UIIcon Icon;
    public UILabel labName;
    public UILabel labWords;

    public void SetItemValue(DialogueInfo info)
    {
        labName.text = info.Name;
        labWords.text = info.Words;
        // An empty npcImage leaves the icon as it was.
        if (!string.IsNullOrEmpty(info.npcImage))
        {
            Icon.SetIcon(Config.StoryIconPath + info.npcImage, -1, -1, -1, -1, -1);
        }
    }
}
