/*
 * Returns the medal for a drag source, whether that is a list MedalItem or a worn-slot
 * WearingMedalItem, and returns null for empty sources.
 */
using UnityEngine;

/// <summary>
/// 勋章拖放Item
/// </summary>
public class MedalDragItem : MonoBehaviour
{
    /// <summary>
    /// 获取勋章对象
    /// </summary>
    /// <returns></returns>
    public Medals GetMedal()
    {
        WearingMedalItem tmpWearingMedalItem = GetComponent<WearingMedalItem>();
        MedalItem tmpMedalItem = GetComponent<MedalItem>();
        // A MedalItem is checked first, so if both components are present the MedalItem wins.
        if (tmpMedalItem != null)
        {
            if (tmpMedalItem.GetItemValue() != null)
            {
                return (Medals)tmpMedalItem.GetItemValue();
            }
        }
        else if (tmpWearingMedalItem != null)
        {
            if (tmpWearingMedalItem.GetItemValue() != null)
            {
                MedalLimitData medalLimit = (MedalLimitData)tmpWearingMedalItem.GetItemValue();
                if (medalLimit.wearingMedalId != 0)
                {
                    // Builds a new object carrying only the worn id, not the controller's
                    // instance, and a slot id of 0 is treated as empty.
                    return new Medals() { id = medalLimit.wearingMedalId };
                }
            }
        }
        return null;
    }
}
