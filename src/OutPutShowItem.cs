/*
 * Fills one output row for a mine building. It shows the building's currency sprite and its added
 * output, formatted by Currency.ToChineseK with a configured suffix. When the building is CLOSED,
 * a red configured text replaces the output.
 */
using UnityEngine;
using Util;
public class OutPutShowItem : MonoBehaviour
{
    public UISprite currencyType;
    public UILabel label_count;
    public AbsMineConstruction building;
    /// <summary>
    /// 设置数据
    /// </summary>
    /// <param name="t_data"></param>
    public void SetValue(AbsMineConstruction t_data)
    {
        building = t_data;
        currencyType.spriteName = building.GetSpriteName();
        label_count.text = Currency.ToChineseK(building.GetAddOutPut()) + Config.ConfigString[31];

        if (t_data.GetBuildingState()==BuildingState.CLOSED)
        {
            label_count.text="[FF0000]"+Config.ConfigString[1189];
        }
    }
}
