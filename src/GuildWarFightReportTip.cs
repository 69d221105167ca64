/*
 * Shows the text of a ServerTips in a label. OnDestory removes the tip's GameObject.
 */
using System;
using UnityEngine;

public class GuildWarFightReportTip : MonoBehaviour
{
    public UILabel labText;

    public void ShowTip(ServerTips sTips)
    {
        labText.text = sTips.GetTip();
    }

    public void OnDestory()
    {
        UnityEngine.Object.Destroy(gameObject);
    }
}
