/*
 * Holds one equipment table row. ParseLists turns its '$'-separated text columns into int arrays
 * and must run before GetFightProperty, because the arrays start empty. GetFightProperty sums each
 * listed property for a given level and star.
 */
using System.Collections.Generic;

/// <summary>
/// 战舰装备表（Data/warshipEquip）一行；属性以 $ 分隔，值 = 基础值 + 每级成长 × (等级 - 1)，每星再加万分比
/// </summary>
public class WarshipEquipInfo : BackpackInfo
{
    public int part;                    //装备部位 WarshipEquipPartType
    public int tinyType;                //评级 EquipmentTinyType
    public int sellCurrencyTypeId;
    public int maxLevel = 1;
    public int maxStar;
    public int starAddPercent;          //每星属性加成（万分比）
    public string propertyIdStr = string.Empty;
    public string baseValueStr = string.Empty;
    public string levelAddStr = string.Empty;
    public int[] propertyIds = new int[0];
    public int[] baseValues = new int[0];
    public int[] levelAdds = new int[0];

    public void ParseLists()
    {
        propertyIds = StringHelper.SpiltStringToIntList(propertyIdStr, '$').ToArray();
        baseValues = StringHelper.SpiltStringToIntList(baseValueStr, '$').ToArray();
        levelAdds = StringHelper.SpiltStringToIntList(levelAddStr, '$').ToArray();
        composeGoodsIdList = StringHelper.SpiltStringToIntList(composeGoodsIds, '$');
        composeGoodsNumList = StringHelper.SpiltStringToIntList(composeGoodsNums, '$');
        // Also sets the item type and backpack category for every parsed row.
        typeId = PropType.WARSHIP_EQUIPMENT;
        clientTypeId = BackPackDataType.Equipment;
    }

    /// <summary>
    /// 某等级、星级的属性
    /// </summary>
    public FightProperty GetFightProperty(int level, int star)
    {
        FightProperty property = new FightProperty();
        for (int i = 0; i < propertyIds.Length; i++)
        {
            // Missing base or growth entries count as 0. For base 100, growth 10 and level 5 this
            // gives 100 + 10 × 4 = 140.
            float value = (i < baseValues.Length ? baseValues[i] : 0) + (i < levelAdds.Length ? levelAdds[i] : 0) * (level - 1);
            // The star bonus is in ten-thousandths: with star 2 and starAddPercent 500, 140 × (1 +
            // 1000 / 10000) = 154.
            value *= 1f + star * starAddPercent / 10000f;
            FightPropertyType type = (FightPropertyType)(byte)propertyIds[i];
            // Adding to the current value makes two entries with the same property id sum instead
            // of overwrite.
            property.SetFightPropertyByType(type, property.GetFightPropertyValue(type) + value);
        }
        return property;
    }
}
