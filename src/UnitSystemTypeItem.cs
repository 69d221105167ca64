/*
 * Shows a tab for one unit system type (aid, artillery, power or hull) in the refit screen.
 * SetItemValue takes a boxed byte and sets the label, icon and object name, then enables the
 * collider. A null item blanks the tab, names it with 08 and disables its collider so it cannot be
 * clicked. OnClick sets the ShipRefit screen's current system type, picks the first unit type in
 * that system and refreshes the screen.
 */
using UnityEngine;

public class UnitSystemTypeItem : MonoBehaviour, IItemValue
{
    private ShipRefit shipRefit;
    public UILabel nameLabel;
    private UnitSystemType unitSystemType;
    public UISprite iconSprite;
    public UISprite SelectSprite;
    public Color color;
    public Color disColor;
    public string SelectBgName;
    public string bgName;
    private bool isSelect;
    public void SetItemValue(object item)
    {
        if (item != null)
        {
            // The item must be a boxed byte, because unboxing an int or an enum straight to byte
            // throws InvalidCastException.
            unitSystemType = (UnitSystemType)(byte)item;
            NGUITools.SetActive(nameLabel.gameObject, true);
            nameLabel.text = UnitInfo.GetSystemUnitTypeName(unitSystemType);
            // The type value is padded to two digits, so type 3 names the object
            // "UnitSystemTypeItem03".
            name = "UnitSystemTypeItem" + ((byte)unitSystemType).ToString("D2");
            NGUITools.SetActive(iconSprite.gameObject, true);
            // Any other type keeps whatever sprite the icon already had.
            switch (unitSystemType)
            {
                case UnitSystemType.AID:/*辅助*/

                    iconSprite.spriteName = "gaozhuang (27)";
                    break;
                case UnitSystemType.ARTILLERY:/*炮*/

                    iconSprite.spriteName = "gaozhuang (28)";
                    break;
                case UnitSystemType.POWER:/*舰桥*/
                    iconSprite.spriteName = "gaozhuang (26)";
                    break;
                case UnitSystemType.HULL:/*舰艏*/
                    iconSprite.spriteName = "gaozhuang (29)";
                    break;
            }
            GetComponent<BoxCollider>().enabled = true;
        }
        else
        {
            NGUITools.SetActive(nameLabel.gameObject, false);
            NGUITools.SetActive(iconSprite.gameObject, false);
            name = "UnitSystemTypeItem" + 8.ToString("D2");
            GetComponent<BoxCollider>().enabled = false;
        }
    }

    public object GetItemValue()
    {
        return unitSystemType;
    }

    /// <summary>
    /// Selection shows the highlight sprite and switches the label to color; otherwise the label
    /// uses disColor.
    /// </summary>
    public void SetSelect(bool tIsSelect)
    {
        isSelect = tIsSelect;
        if (isSelect)
        {
            NGUITools.SetActive(SelectSprite.gameObject, true);
            nameLabel.color = color;
        }
        else
        {
            NGUITools.SetActive(SelectSprite.gameObject, false);
            nameLabel.color = disColor;
        }
    }

    public void SetShipRefit(ShipRefit tShipRefit)
    {
        shipRefit = tShipRefit;
    }

    public void OnClick()
    {
        shipRefit.curSystemType = unitSystemType;
        ShipHouseController handler = (ShipHouseController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse);
        System.Collections.Generic.List<UnitType> list= handler.curSelectShip.GetUnitCollection().GetUnitTypeListBySystemType(unitSystemType);
        // Takes the first unit type of the system, so the list must not be empty or list[0]
        // throws.
        shipRefit.curUnitType=list[0];
        shipRefit.Refresh();
    }
}
