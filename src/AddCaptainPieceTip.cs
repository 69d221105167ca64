/*
 * Fills a popup for received captain pieces with a name, an icon and a count, and destroys the
 * popup when it is closed.
 */
using UnityEngine;

/// <summary>
/// 获得船长碎片的提示
/// </summary>
public class AddCaptainPieceTip : MonoBehaviour
{
    public UILabel labName;
    public UILabel labCount;
    public UIIcon icon;

    public void Refresh(OfficerInfo captainInfo, BackpackInfo info, byte count)
    {
        // When captain info is given, the name comes from it with a quality colour prefix, and the
        // item name is only the fallback; the icon comes from the item info in either case.
        if (captainInfo != null)
        {
            labName.text = Config.GetCaptainColor(captainInfo.quality) + captainInfo.name;
        }
        else if (info != null)
        {
            labName.text = info.name;
        }
        if (info != null)
        {
            icon.SetIcon(info);
        }
        labCount.text = "x" + count;
    }

    public void OnClose()
    {
        Destroy(gameObject);
    }
}
