/*
 * Manages the buffs of one MySprite. AddFightBuff checks the buff's condition, replaces an earlier
 * copy from the same spell, and scales effects by spell level. Each effect is then sorted into
 * instant hp change, hp over time, or a property bonus stored on the item and added to the sprite.
 * Update, called each frame, applies over-time hp and counts timers down; RemoveBuff takes the
 * bonus off again. Every add or removal ends with Recalculate, which resets fight properties only
 * when the owner is a warship.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 管理一个单位的战斗 BUFF：添加（按技能等级换算数值）、计时、移除，并把属性加成写入单位
/// </summary>
public class FightBuffController
{
    private MySprite owner;
    private FightBuff fightBuff = new FightBuff();

    public FightBuffController(MySprite owner)
    {
        this.owner = owner;
    }

    public FightBuff GetFightBuff() { return fightBuff; }

    public void AddFightBuff(AbsWarship fromShip, SpellForPlayer spell, BuffInfo buffInfo)
    {
        // Target is null when the owner is not a warship, and is passed to IsMeetCondition as is.
        AbsWarship target = owner as AbsWarship;
        if (buffInfo == null || !buffInfo.IsMeetCondition(fromShip, target))
        {
            return;
        }
        //同一技能的同一 BUFF 重复添加时刷新
        foreach (FightBuff.Item old in fightBuff.GetItemList().ToArray())
        {
            if (old.info == buffInfo && old.spell == spell)
            {
                RemoveBuff(old);
            }
        }
        FightBuff.Item item = new FightBuff.Item();
        item.info = buffInfo;
        item.spell = spell;
        item.fromShip = fromShip;
        item.remainTime = buffInfo.durationTime;
        item.effects = GetEffects(spell, buffInfo);

        FightProperty baseProperty = owner.GetFightProperty();
        bool keep = false;
        foreach (BuffEffectInfo effect in item.effects)
        {
            int id = effect.effectPropertyId;
            if (id == (int)FightPropertyType.hp)
            {
                // Percent is in ten-thousandths of hpVolume; value 100 and percent 500 with
                // hpVolume 2000 give 100 + 100 = 200.
                float hp = effect.effectPropertyValue + baseProperty.hpVolume * effect.effectPropertyPercent / 10000f;
                // With a duration of 10 the 200 becomes 20 per second. A zero or negative
                // duration, such as -1, applies the hp once and does not by itself keep the item.
                if (buffInfo.durationTime > 0)
                {
                    item.hpPerSecond = hp / buffInfo.durationTime;
                    keep = true;
                }
                else
                {
                    ChangeHp(hp);
                }
            }
            else if (id >= (int)FightPropertyType.atk && id <= (int)FightPropertyType.critHurt)
            {
                FightPropertyType type = (FightPropertyType)id;
                float value = effect.effectPropertyValue;
                if (type == FightPropertyType.reductionPercent || type == FightPropertyType.deepenedPercent)
                {
                    // For these two types the percent is added as is; for the others it scales the
                    // owner's base value, e.g. base atk 1000, value 10 and percent 1000 give 10 +
                    // 100 = 110.
                    value += effect.effectPropertyPercent;
                }
                else
                {
                    value += baseProperty.GetFightPropertyValue(type) * effect.effectPropertyPercent / 10000f;
                }
                // Several effects of the same type add up on the item's own property.
                item.property.SetFightPropertyByType(type, item.property.GetFightPropertyValue(type) + value);
                keep = true;
            }
            else
            {
                // Other ids store nothing on the property but still keep the item, so they act
                // through FightBuff queries such as GetEffectValue.
                keep = true;
            }
        }
        // An item with only instant hp effects is never stored.
        if (!keep)
        {
            return;
        }
        fightBuff.GetItemList().Add(item);
        item.property.AddToSprite(owner);
        Recalculate();
    }

    /// <summary>
    /// 按技能等级与船长晋升等级换算后的效果
    /// </summary>
    private List<BuffEffectInfo> GetEffects(SpellForPlayer spell, BuffInfo buffInfo)
    {
        // Without a spell, promotion level 0 is used and no level scaling happens.
        byte prometLv = spell != null ? spell.captainPrometLv : (byte)0;
        List<BuffEffectInfo> list = new List<BuffEffectInfo>();
        List<BuffEffectInfo> baseList = buffInfo.GetBuffEffectInfoList(prometLv);
        for (int j = 0; j < baseList.Count; j++)
        {
            BuffEffectInfo info = new BuffEffectInfo();
            info.effectPropertyId = baseList[j].effectPropertyId;
            info.effectPropertyValue = baseList[j].effectPropertyValue;
            info.effectPropertyPercent = baseList[j].effectPropertyPercent;
            if (spell != null && spell.spellInfo != null && spell.spellInfo.levelUpValueList.Count > 0)
            {
                // A promotion level with no row of its own falls back to row 0.
                int row = prometLv < spell.spellInfo.levelUpValueList.Count ? prometLv : 0;
                float[] steps = spell.spellInfo.levelUpValueList[row];
                if (j < steps.Length)
                {
                    // Level 3 with a step of 5 adds 10. The result is cast to int, and fields that
                    // are 0 stay 0.
                    float add = (spell.level - 1) * steps[j];
                    if (info.effectPropertyValue != 0) info.effectPropertyValue = (int)(info.effectPropertyValue + add);
                    if (info.effectPropertyPercent != 0) info.effectPropertyPercent = (int)(info.effectPropertyPercent + add);
                }
            }
            list.Add(info);
        }
        return list;
    }

    private void ChangeHp(float hp)
    {
        FightProperty my = owner.GetMyFightProperty();
        if (my == null)
        {
            return;
        }
        // Positive amounts go through HealHealth, and a zero amount also goes there; negative
        // amounts lower hp directly, clamped at 0.
        if (hp >= 0)
        {
            owner.HealHealth(hp);
        }
        else
        {
            my.hp = Mathf.Max(0, my.hp + hp);
        }
    }

    /// <summary>
    /// 战斗中每帧调用：持续效果与计时
    /// </summary>
    public void Update(float deltaTime)
    {
        foreach (FightBuff.Item item in fightBuff.GetItemList().ToArray())
        {
            // Negative remaining time, such as -1, means the buff lasts until Clear or RemoveBuff.
            if (item.remainTime < 0)
            {
                continue;
            }
            // The last tick is capped at the time left: with 0.3 left and deltaTime 0.5, only 0.3
            // seconds of hp apply, so the total equals hpPerSecond times the duration.
            float step = Mathf.Min(deltaTime, item.remainTime);
            if (item.hpPerSecond != 0)
            {
                ChangeHp(item.hpPerSecond * step);
            }
            item.remainTime -= deltaTime;
            // A buff with duration 0 stays until the next Update call.
            if (item.remainTime <= 0)
            {
                RemoveBuff(item);
            }
        }
    }

    public void RemoveBuff(FightBuff.Item item)
    {
        // Remove returns false for an item already gone, so its bonus is never subtracted twice.
        if (fightBuff.GetItemList().Remove(item))
        {
            item.property.RemoveFromSprite(owner);
            Recalculate();
        }
    }

    public void Clear()
    {
        foreach (FightBuff.Item item in fightBuff.GetItemList().ToArray())
        {
            RemoveBuff(item);
        }
    }

    private void Recalculate()
    {
        AbsWarship ship = owner as AbsWarship;
        if (ship != null)
        {
            ship.ReSetFightProperty();
        }
    }
}
