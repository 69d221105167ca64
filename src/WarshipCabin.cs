/*
 * Stores one cabin of a ship as two parallel lists: a state per position and the sailor at that
 * position, null when empty. The warship message parsers fill both lists in order. Posts are
 * derived from the position index and cabin type, and LockCabin clears every post at once.
 */
using System.Collections.Generic;

/// <summary>
/// 战舰船舱（炮手舱/水手舱）：每个位置的状态（0 未开放，1 空位，2 已上岗）与岗位上的船员
/// </summary>
public class WarshipCabin
{
    public SailorType cabinType;
    private List<byte> positionStateList = new List<byte>();
    private List<SailorData> sailorList = new List<SailorData>();

    public void AddPositionState(byte state)
    {
        positionStateList.Add(state);
    }

    public void AddSailor(SailorData sailor)
    {
        sailorList.Add(sailor);
    }

    public List<byte> GetPositionStateList() { return positionStateList; }

    public List<SailorData> GetSailorList() { return sailorList; }

    public int GetInPositionSailorCount()
    {
        int count = 0;
        // Counts non-null entries only, so empty posts are never counted.
        foreach (SailorData sailor in sailorList)
        {
            if (sailor != null)
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// 位置对应的岗位：前 3 个为普通岗位，之后为军官位（炮术长/水手长）
    /// </summary>
    public SailorPostType GetSailorPostTypeByIndex(int index)
    {
        if (cabinType == SailorType.GUNNER)
        {
            // Positions 0 to 2 map to consecutive post values starting at PIERCING_GUNNER, so
            // index 2 gives PIERCING_GUNNER + 2. Index 3 and above all map to the officer post.
            return index < 3 ? (SailorPostType)(SailorPostType.PIERCING_GUNNER + index) : SailorPostType.GUNNER_OFFICER_NOR;
        }
        return index < 3 ? (SailorPostType)(SailorPostType.SEAMAN + index) : SailorPostType.BOATSWAIN_NOR;
    }

    public bool HasEmptyPosition()
    {
        // True when any position has state 1.
        return positionStateList.Contains(1);
    }

    /// <summary>
    /// 船员全部下岗，已开放的位置变为空位
    /// </summary>
    public void LockCabin()
    {
        for (int i = 0; i < positionStateList.Count; i++)
        {
            if (positionStateList[i] == 2)
            {
                positionStateList[i] = 1;
            }
            // The bound check covers a sailor list shorter than the state list. Each removed
            // sailor has its shipId reset to 0.
            if (i < sailorList.Count && sailorList[i] != null)
            {
                sailorList[i].shipId = 0;
                sailorList[i] = null;
            }
        }
    }
}
