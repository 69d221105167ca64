/*
 * One warship slot in the player-detail view. SetValue shows the ship's icon, a level-colored
 * name, a combat value and the awaken level, or hides the slot when the ship is null. Clicking a
 * filled slot records it as CheckPlayerTip's current ship. It then requests officer or sailor data
 * for that ship from the player being checked.
 */
using UnityEngine;
/// <summary>
/// 查看玩家详细信息的战舰列表
/// </summary>
public class ShipItemForCheckPlayer : MonoBehaviour
{
    /// <summary>
    /// 排行控制器
    /// </summary>
    private RankController rankController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Rank) as RankController;
        }
    }
    public UIIcon icon;
    public UILabel label;
    public CheckPlayerTip tip;
    /// <summary>
    /// 战舰
    /// </summary>
    private AbsWarship ship;
    /// <summary>
    /// 战力
    /// </summary>
    public UILabel label_combat;
    public UILabel label_awakenLevel;
    private int id;

    /// <summary>
    /// 设置值
    /// </summary>
    /// <param name="t_ship"></param>
    public void SetValue(AbsWarship t_ship,int i)
    {
        if (t_ship != null)
        {
            ship = t_ship;
            this.gameObject.SetActive(true);
            icon.SetIcon(ship);
            label.text = Config.GetColorFormLv(ship.GetWarshipInfo().lv) + ship.shipName;
            // The combat value is read from the rank controller's CombatList at the index the
            // caller gives, so i must match the ship's position in that list.
            label_combat.text = rankController.CombatList[i].ToString();
            // An awaken level of 0 or below leaves the label empty. Otherwise the level fills a
            // configured format string.
            label_awakenLevel.text = ship.awakenLevel>0?string.Format(Config.ConfigString[11007], ship.awakenLevel):string.Empty;
            label_awakenLevel.effectStyle = UILabel.Effect.Outline;
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 获取战舰
    /// </summary>
    /// <returns></returns>
    public AbsWarship GetShip()
    {
        return ship;
    }
    public void OnClick()
    {
        if (ship != null)
        {
            CheckPlayerTip.GetInstance().curShip = this;
            RankAction.GetInstance().CheckCaptianOrSailor(rankController.CheckPlayerId, (ushort)this.ship.id);
        }
    }
}
