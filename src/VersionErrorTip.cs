using UnityEngine;

/// <summary>
/// A tip saying the client is too old to play; its button ends the game.
/// </summary>
public class VersionErrorTip : MonoBehaviour
{
    public UILabel label;

    public void SetInfo(string info)
    {
        if (label != null) label.text = info;
    }

    public void Close()
    {
        Application.Quit();
    }
}
