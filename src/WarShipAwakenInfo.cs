/*
 * Costs and bonuses of one awaken level: required items as two lists matched by index, the gold
 * cost, and the attack and HP added.
 */
using System.Collections.Generic;

/// <summary>
/// 战船觉醒某一级的消耗与加成
/// </summary>
public class WarShipAwakenInfo
{
    public int awakenLevel;
    public List<int> awakenNeedItemIdList = new List<int>();
    public List<int> awakenNeedItemNumList = new List<int>();
    public int awakenNeedGold;
    public int awakenOpenSpell;
    public int awakenAddAttack;
    public int awakenAddHp;
}
