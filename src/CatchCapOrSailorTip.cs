/*
 * Shows one catch reward: the name from whichever of OfficerInfo, SailorInfo or BackpackInfo the
 * reward resolves to, its icon, and the count as "xN". Any other info type leaves the previous
 * name; OnClose destroys the tip.
 */
using UnityEngine;

/// <summary>
/// 抓捕获得船长或水手的提示
/// </summary>
public class CatchCapOrSailorTip : MonoBehaviour
{
    public UIIcon icon;
    public UILabel labName;
    public UILabel labNum;

    public void SetItem(RewardData data)
    {
        object info = data.GetRewardInfo();
        if (info is OfficerInfo)
        {
            labName.text = ((OfficerInfo)info).name;
        }
        else if (info is SailorInfo)
        {
            labName.text = ((SailorInfo)info).name;
        }
        else if (info is BackpackInfo)
        {
            labName.text = ((BackpackInfo)info).name;
        }
        icon.SetIcon(info);
        labNum.text = "x" + data.rewardCount;
    }

    public void OnClose()
    {
        Destroy(gameObject);
    }
}
