/*
 * Shows a champion-game ship's name from WarshipPool and its hp, which is stored in
 * ten-thousandths and shown as a whole percent.
 */
using UnityEngine;

/// <summary>
/// 战神赛队伍中的一艘船：船名与剩余血量
/// </summary>
public class ChampionGameShipItem : MonoBehaviour
{
    public UILabel nameLabel;
    public UILabel hpLabel;
    private GuildWarShip ship;

    public void SetItem(GuildWarShip tShip)
    {
        ship = tShip;
        WarshipInfo info = WarshipPool.GetWarshipInfo((ushort)ship.infoId);
        nameLabel.text = info != null ? info.chineseName : string.Empty;
        // Integer division drops the remainder, e.g. 9999 shows 99%.
        hpLabel.text = ship.hp / 100 + "%";
    }
}
