using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A hint on the loading screens: a random tip of Data/tips with type 2.
/// </summary>
public class TipsInfoItem : MonoBehaviour
{
    public UILabel label;

    public void Show()
    {
        List<TipInfo> hints = new List<TipInfo>();
        foreach (TipInfo info in TipPool.GetTipInfos().Values)
        {
            if (info.type == 2) hints.Add(info);
        }
        gameObject.SetActive(true);
        if (label != null) label.text = hints.Count > 0 ? hints[Random.Range(0, hints.Count)].description : string.Empty;
    }
}
