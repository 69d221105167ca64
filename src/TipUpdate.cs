using UnityEngine;

/// <summary>
/// A tip asking the player to update the client: its button opens the download page.
/// </summary>
public class TipUpdate : MonoBehaviour
{
    public UILabel label;
    private string url = string.Empty;

    public void SetUrl(string tUrl, string info)
    {
        url = tUrl;
        if (label != null) label.text = info;
    }

    public void ToUpdate()
    {
        if (!string.IsNullOrEmpty(url)) Application.OpenURL(url);
    }

    public void Close()
    {
        Destroy(gameObject);
    }
}
