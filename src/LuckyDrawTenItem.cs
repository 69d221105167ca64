/*
 * A reward entry for draw results that adds nothing to RewardItem.
 */
using UnityEngine;

public class LuckyDrawTenItem : RewardItem
{
    public LuckyDrawTenItem() { }
}
