using UnityEngine;

/// <summary>
/// The help page of a system: the string HelpStringId + (int)type of Data/string.
/// </summary>
public class GameHelpTip : MonoBehaviour
{
    public const int HelpStringId = 7910;
    public UILabel label;

    public void ShowHelp(GameHelpType helpType, bool isShow)
    {
        gameObject.SetActive(isShow);
        string text;
        Config.ConfigString.TryGetValue(HelpStringId + (int)helpType, out text);
        if (label != null) label.text = text ?? string.Empty;
    }

    public void Close()
    {
        Destroy(gameObject);
    }
}
