/*
 * Fills one ready-panel row; without a ship object it takes the name from WarshipPool by infoId
 * and leaves the icon unchanged.
 */
using UnityEngine;

/// <summary>
/// 公会战准备面板中的一艘船：船名与血量（万分比）
/// </summary>
public class GuildWarShipItem : MonoBehaviour
{
    public UIIcon icon;
    public UILabel nameLabel;
    public UILabel hpLabel;

    GuildWarShip data;

    public void SetItem(GuildWarShip tData)
    {
        data = tData;
        AbsWarship ship = data.ship;
        if (ship != null)
        {
            icon.SetIcon(ship);
            nameLabel.text = ship.shipName;
        }
        else
        {
            WarshipInfo info = WarshipPool.GetWarshipInfo(data.infoId);
            nameLabel.text = info != null ? info.chineseName : string.Empty;
        }
        // Same scale as the repair rows: hp 10000 shows as "100%".
        hpLabel.text = (data.hp / 100f).ToString("f0") + "%";
    }
}
