/*
 * Shows the selected ship's blessing from GodBlessController, with zeros when no ship is selected
 * or no data has arrived, plus the gains from the last bless. The two buttons send ApplyBless with
 * type 1 or 2 for the selected ship. The toggle writes strengthNow, which ApplyBless sends along.
 * Refresh only reads cached data and sends no request.
 */
using UnityEngine;

/// <summary>
/// 海神祝福页 (in WarshipReformPanel): the selected ship's blessing and the bless buttons
/// </summary>
public class GodBlessPanel : MonoBehaviour
{
    public UILabel labAtk;
    public UILabel labArm;
    public UILabel labCrit;
    public UILabel labResistCrit;
    public UILabel labBlessPoint;
    public UILabel labStrengthCount;
    /// <summary>上次祝福增加的属性</summary>
    public UILabel labAdd;
    public UIToggle toggleStrengthNow;

    GodBlessController godBlessController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GodBless) as GodBlessController; }
    }

    ShipHouseController shipHouseController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse) as ShipHouseController; }
    }

    public void Refresh()
    {
        AbsWarship ship = shipHouseController.curSelectShip;
        GodBlessShipData data = null;
        if (ship != null)
            godBlessController.shipDataList.TryGetValue((short)ship.id, out data);
        if (data == null)
            data = new GodBlessShipData();
        labAtk.text = data.atk.ToString();
        labArm.text = data.arm.ToString();
        labCrit.text = data.crit.ToString();
        labResistCrit.text = data.resistCrit.ToString();
        labBlessPoint.text = data.blessPoint.ToString();
        labStrengthCount.text = data.strengthCount.ToString();
        GodBlessController c = godBlessController;
        // E.g. gains 5, 0, 2, 1 show "+5 +0 +2 +1".
        labAdd.text = "+" + c.addAtk + " +" + c.addArm + " +" + c.addCrit + " +" + c.addResistCrit;
        if (toggleStrengthNow != null)
            toggleStrengthNow.value = c.strengthNow;
    }

    public void OnStrengthNow()
    {
        // Stored in the controller; it goes out as the third byte of the next ApplyBless.
        godBlessController.strengthNow = toggleStrengthNow.value;
    }

    /// <summary>用许愿值祝福</summary>
    public void OnBlessByWish()
    {
        Bless(1);
    }

    /// <summary>用钻石祝福</summary>
    public void OnBlessByDiamond()
    {
        Bless(2);
    }

    void Bless(byte type)
    {
        AbsWarship ship = shipHouseController.curSelectShip;
        // With no ship selected, nothing is sent.
        if (ship != null)
            GodBlessAction.GetInstance().ApplyBless((short)ship.id, type);
    }
}
