/*
 * Holds one row of the captain rank table plus the special properties granted on promotion.
 * AddPromoteSpecialProperty appends one "id$value" pair per call, and the getters search or expose
 * that list.
 */
using System.Collections.Generic;

/// <summary>
/// 船长军衔表 (Data/captainRank) 的一行，按 junxian_type 存放
/// </summary>
public class CaptainRankInfo
{
    //军衔等级
    public byte junxian;
    //名将品质 (famousQuality)
    public byte type;
    public string rankName;
    public string icon;
    //晋升需要消耗的船长数
    public int rankNeedKa;
    //"攻击$血量"
    public string lvAddProperty;
    public string promoteAddProperty;
    //"属性id$数值;属性id$数值"
    public string promoteAddSpecialProperty;

    public int lvAddAttack;
    public int lvAddHp;
    public int promoteAttack;
    public int promoteHp;

    private List<SpecialProperty> promoteAddSpecialPropertyList = new List<SpecialProperty>();

    public void AddPromoteSpecialProperty(string propStr)
    {
        // A string without a second piece is skipped, while a non-numeric piece makes int.Parse
        // throw.
        string[] propsArray = propStr.Split('$');
        if (propsArray.Length > 1)
        {
            SpecialProperty specialProperty = new SpecialProperty();
            specialProperty.propertyId = int.Parse(propsArray[0]);
            specialProperty.addPropertyValue = int.Parse(propsArray[1]);
            promoteAddSpecialPropertyList.Add(specialProperty);
        }
    }

    public SpecialProperty GetPromoteAddSpecialProperty(int propertyId)
    {
        // Linear search: with duplicate ids the first one added wins, and an unknown id returns
        // null.
        foreach (SpecialProperty property in promoteAddSpecialPropertyList)
        {
            if (property.propertyId == propertyId)
            {
                return property;
            }
        }
        return null;
    }

    public List<SpecialProperty> GetPromoteAddSpecialPropertyList()
    {
        // Returns the live list, so a caller's changes affect this row.
        return promoteAddSpecialPropertyList;
    }
}
