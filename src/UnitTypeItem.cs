/*
 * Shows a tab for one unit type in the refit screen; SetShipRefit must link it to a ShipRefit
 * before it is clicked. SetItemValue takes a boxed byte and sets both labels, the icon and a name
 * like "UnitTypeItem05", while a null item leaves the tab unchanged. Clicking makes this the
 * current unit type and refreshes the screen.
 */
using UnityEngine;

public class UnitTypeItem : MonoBehaviour, IItemValue
{
    private ShipRefit shipRefit;
    public UILabel nameLabel;
    private UnitType unitType;

    public UILabel nameSprite;
    public Color color;
    public Color disColor;
    public string selectName;
    public string noSelectName;
    public UISprite SelectSprite;
    public UIIcon unitTypeIcon;
    private bool isSelect;
    public void SetItemValue(object item)
    {
        if (item != null)
        {
            // The item must be a boxed byte, or the unboxing cast throws.
            unitType = (UnitType)(byte)item;
            nameLabel.text = UnitInfo.GetUnitTypeName(unitType);
            nameSprite.text = UnitInfo.GetUnitTypeName(unitType);
            unitTypeIcon.SetIcon(UnitInfo.GetUnitTypeSpriteName((UnitType)(byte)item));
            name = "UnitTypeItem" + ((byte)unitType).ToString("D2");
        }
    }

    public object GetItemValue()
    {
        return unitType;
    }

    /// <summary>
    /// Selection shows the highlight sprite and switches the label between color and disColor.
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
    void Start()
    {

    }

    void Update()
    {

    }

    public void SetShipRefit(ShipRefit tShipRefit)
    {
        shipRefit = tShipRefit;
    }

    public void OnClick()
    {
        // Only the unit type changes; the current system type set by the system tabs stays as it
        // is.
        shipRefit.curUnitType = unitType;
        shipRefit.Refresh();
    }
}
