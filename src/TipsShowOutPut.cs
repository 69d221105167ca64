/*
 * Lists each mine building as one line of name, added output and time until full, all read from
 * the building controller in Refresh.
 */
using UnityEngine;

/// <summary>
/// 产量详情: each mine's output per hour and the time until it is full
/// </summary>
public class TipsShowOutPut : MonoBehaviour
{
    public UILabel labOutPut;

    public void Refresh()
    {
        ConstructionController building = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BUILDING) as ConstructionController;
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        foreach (AbsMineConstruction mine in building.GetMineBuilding())
        {
            MineInfo info = mine.GetInfo();
            // Mines whose GetInfo returns null are skipped, since info.name is read next.
            if (info == null)
                continue;
            sb.Append(info.name).Append(" +").Append(mine.GetAddOutPut()).Append(' ').Append(building.LastTimeToMaxCapacity(mine)).Append('\n');
        }
        labOutPut.text = sb.ToString();
    }

    public void OnClick()
    {
        NGUITools.Destroy(gameObject);
    }
}
