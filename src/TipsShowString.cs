using UnityEngine;

/// <summary>
/// A tip showing a text, closed by its button.
/// </summary>
public class TipsShowString : MonoBehaviour
{
    public UILabel label;

    public void SetValue(string str)
    {
        if (label != null) label.text = str;
    }

    public void Close()
    {
        Destroy(gameObject);
    }
}
