/*
 * A popup that fills an icon, name and description from a SpellInfo and destroys itself on close.
 * A null spell leaves it unchanged.
 */
using UnityEngine;

/// <summary>
/// 觉醒解锁技能的说明弹窗
/// </summary>
public class AwakenSpellInfoTip : MonoBehaviour
{
    public UIIcon icon;
    public UILabel labName;
    public UILabel labDescribe;

    public void DisplayInfo(SpellInfo info)
    {
        if (info == null)
        {
            return;
        }
        icon.SetIcon<SpellInfo>(info);
        labName.text = info.name;
        labDescribe.text = info.GetDes(0);
    }

    public void OnClose()
    {
        Destroy(gameObject);
    }
}
