/*
 * A single row in the nation chooser. SetItem fills the flag icon and the name. A click hands the
 * NationInfo to the callback and then closes the NationSelectTip that contains this row.
 */
using UnityEngine;

/// <summary>
/// 国家选择中的一项
/// </summary>
public class NationItem : MonoBehaviour
{
    public delegate void OnSelectNation(NationInfo info);

    public UIIcon icon;
    public UILabel nameLabel;
    public OnSelectNation onSelectNation;
    NationInfo info;

    public void SetItem(NationInfo tInfo)
    {
        info = tInfo;
        icon.SetIcon<NationInfo>(info);
        nameLabel.text = info.name;
    }

    public void OnClick()
    {
        // No callback is made until SetItem has run and a callback has been set.
        if (onSelectNation != null && info != null)
        {
            onSelectNation(info);
        }
        // The tip is closed even when no callback ran.
        NationSelectTip tip = NGUITools.FindInParents<NationSelectTip>(gameObject);
        if (tip != null)
        {
            tip.OnClose();
        }
    }
}
