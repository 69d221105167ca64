/*
 * Holds the list of active buff items for one unit. Queries are answered by summing, over every
 * effect of every item, the value plus the percent of effects with a given id. IsBigBullet and
 * IsXuanYun are true when that sum is above zero. FightBuffController adds and removes the items.
 */
using System.Collections.Generic;

/// <summary>
/// 一个单位身上正在生效的 BUFF 集合
/// </summary>
public class FightBuff
{
    /// <summary>
    /// 一个生效中的 BUFF
    /// </summary>
    public class Item
    {
        public BuffInfo info;
        public SpellForPlayer spell;
        public AbsWarship fromShip;
        public List<BuffEffectInfo> effects = new List<BuffEffectInfo>();
        public FightProperty property = new FightProperty();   //加到单位身上的属性
        public float remainTime;                                //剩余时间，-1 为整场战斗
        public float hpPerSecond;                               //持续回血/掉血
    }

    /// <summary>
    /// GetItemList returns this list itself, so FightBuffController adds and removes items on it
    /// directly.
    /// </summary>
    private List<Item> itemList = new List<Item>();

    public List<Item> GetItemList() { return itemList; }

    public int GetEffectValue(int effectId)
    {
        int sum = 0;
        foreach (Item item in itemList)
        {
            foreach (BuffEffectInfo effect in item.effects)
            {
                if (effect.effectPropertyId == effectId)
                {
                    // Value and percent are added together, so an effect with value 50 and percent
                    // 200 contributes 250.
                    sum += effect.effectPropertyValue + effect.effectPropertyPercent;
                }
            }
        }
        return sum;
    }

    public bool IsBigBullet() { return GetEffectValue(BUFFTYPE.BigBullet) > 0; }

    public bool IsXuanYun() { return GetEffectValue(BUFFTYPE.XuanYun) > 0; }

    /// <summary>
    /// 对部件的增伤（万分比）
    /// </summary>
    public float GetUnitAmplifyDamage(UnitType type) { return GetEffectValue(BUFFTYPE.UnitAmplifyDamage); }

    /// <summary>
    /// 部件受到伤害的减免（万分比）
    /// </summary>
    public float GetUnitResistDamage(UnitType type) { return GetEffectValue(BUFFTYPE.UnitResistDamage); }
}
