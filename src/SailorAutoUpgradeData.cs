/*
 * Holds one decoded record from the auto-upgrade reply; `sailor` looks the live SailorData up in
 * the sailor controller by sailorId on every access.
 */
using UnityEngine;

public class SailorAutoUpgradeData
{
    public int sailorId;
    public ushort sailorInfoId;
    public byte oldLv;
    public byte currentLv;
    public byte criticalNum;
    public int upgradeCost;
    public byte positionId;

    public SailorData sailor
    {
        get
        {
            return sailorController.GetSailorData(sailorId);
        }
    }

    private SailorController sailorController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Sailor) as SailorController;
        }
    }
}
