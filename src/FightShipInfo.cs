/*
 * Shows one warship's name, its captain and its live combat stats. SetItemValue stores the ship
 * and fills the fixed labels, and Update rereads the ship's fight properties every frame.
 */
using UnityEngine;

public class FightShipInfo : MonoBehaviour ,IItemValue
{
    public UILabel shipNameLabel;
    public GameObject captainObj;
    public UILabel captainNameLabel;
    public UIIcon captainIcom;
    public UIStar captainStar;

    private WarShip ship;

    public UILabel attackLabel;
    public UILabel hpLabel;
    public UILabel hitLabel;
    public UILabel fireSpeedLabel;
    public UILabel fireDisLabel;
    public UILabel speedLabel;
    #region IItemValue Members

    /// <summary>
    /// A null item leaves the previous ship and labels unchanged, and an item that is not a WarShip
    /// throws on the cast. The captain widgets are shown only when the ship has a captain.
    /// </summary>
    public void SetItemValue(object item)
    {
        if (item != null)
        {
            ship = (WarShip)item;

            shipNameLabel.text = ship.shipData.shipName;

            Officer captain = ship.shipData.GetCaptain();
            if (captain != null)
            {
                NGUITools.SetActive(captainObj, true);
                captainNameLabel.text = captain.officerInfo.name;
                captainIcom.SetIcon<Officer>(captain);
                captainStar.SetStar(captain.star, captain.maxStar);
            }
            else
            {
                NGUITools.SetActive(captainObj, false);
            }
        }
    }

    public object GetItemValue()
    {
        return ship;
    }

    #endregion

    void Start()
    {


    }
    /// <summary>
    /// Expects ship to have been set by SetItemValue. Hit is divided by 10000, so 8500 shows as
    /// 0.85. HP shows current HP over total HP volume, both truncated to whole numbers.
    /// </summary>
    void Update()
    {
        FightProperty property = ship.shipData.GetFightProperty();
        FightProperty myProperty = ship.shipData.GetMyFightProperty();

        attackLabel.text = ((int)property.atk).ToString();
        hpLabel.text = ((int)myProperty.hp).ToString() + "/" + ((int)property.hpVolume).ToString();
        hitLabel.text = ((float)property.hit / 10000).ToString();
        fireSpeedLabel.text = ((float)property.atkSpeed).ToString();
        fireDisLabel.text = ((int)property.range).ToString();
        speedLabel.text = ((int)property.speed).ToString();
    }
}
