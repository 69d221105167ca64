/*
 * Describes one drawn item: its info id, its count, and a flag byte in which only 1 means perfect.
 */
using UnityEngine;

public class DrawResultItemData
{
    public ushort infoId;
    public ushort itemCount;
    public byte perfectSign;

    public bool IsPerfect
    {
        get
        {
            if (perfectSign == 1)
            {
                return true;
            }
            return false;
        }
    }
}
