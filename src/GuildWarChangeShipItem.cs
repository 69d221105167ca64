/*
 * Draws one warship slot. SetItem or SetItemNull stores the warship (or null), fetches the
 * GuildWarChangeShipItemDragDrop component on the same object, and calls Refresh. Refresh either
 * shows an empty slot with dragging disabled, or fills in the name, stars, country, fight power,
 * border and slot number. Refresh reads index and fightPower as they stand, so values passed to
 * SetIndex or SetFightPower appear only on the next Refresh.
 */
using UnityEngine;

public class GuildWarChangeShipItem : MonoBehaviour
{
    public UIIcon icon;
    public UILabel labName;
    public GameObject stars;
    public UISprite sprCountry;
    public bool isUseDrag;
    public UILabel labFightPower;
    public UISprite bgSprite;
    public GameObject nullObj;
    public UILabel indexLabel;

    AbsWarship warship = null;
    int index;
    Vector3 initPos;
    GuildWarChangeShipItemDragDrop script = null;
    /// <summary>
    /// A value of 0 means no override, in which case Refresh shows the warship's own GetFightPower.
    /// </summary>
    int fightPower;
    public void SetItem(object item)
    {
        warship = (AbsWarship)item;
        script = this.GetComponent<GuildWarChangeShipItemDragDrop>();
        Refresh();
    }

    public void SetItemNull()
    {
        warship = null;
        script = this.GetComponent<GuildWarChangeShipItemDragDrop>();
        Refresh();
    }

    public AbsWarship GetItem()
    {
        return warship;
    }

    public void Refresh()
    {
        if (script != null)
        {
            // Dragging is switched on first and switched off again only in the empty branch, so a
            // slot that was empty becomes draggable once it holds a warship.
            script.enabled = true;
        }
        if (warship == null)
        {
            icon.SetIcon(warship);
            labName.text = string.Empty;
            if (labFightPower != null)
            {
                labFightPower.text = string.Empty;
            }
            if (script != null)
            {
                script.enabled = false;
            }
            if (stars != null)
            {
                stars.SetActive(false);
            }
            if (nullObj)
            {
                nullObj.SetActive(true);
            }
            return;
        }
        if (nullObj)
        {
            nullObj.SetActive(false);
        }

        icon.SetIcon(warship);

        // The name is prefixed with the level-based colour string from Config.
        labName.text = Config.GetColorFormLv(warship.warshipInfo.lv) + warship.shipName;
        if (stars != null)
        {
            stars.SetActive(true);
            // Stars show the warship's level. With lv 3 and five star children, children 0 to 2
            // are shown and 3 to 4 hidden. If lv is at least the child count, every star is shown.
            for (int i = 0; i < stars.transform.childCount; i++)
            {
                if (i < warship.warshipInfo.lv)
                {
                    stars.transform.GetChild(i).gameObject.SetActive(true);
                }
                else
                {
                    stars.transform.GetChild(i).gameObject.SetActive(false);
                }
            }
        }
        if (sprCountry != null)
        {
            sprCountry.spriteName = warship.warshipInfo.GetCountrySpriteName();
        }
        if (labFightPower != null)
        {
            if (fightPower != 0)
            {
                labFightPower.text = fightPower.ToString();
            }
            else
            {
                labFightPower.text = warship.GetFightPower().ToString();
            }
        }
        if (bgSprite)
        {
            bgSprite.spriteName = Config.GetShipBorderName(warship.GetWarshipInfo().lv, false);
        }
        if (indexLabel)
        {
            // The slot number is one-based: index 0 is displayed as 1.
            indexLabel.text = (index + 1).ToString();
        }
    }

    public void SetIndex(int index)
    {
        this.index = index;
    }

    public int GetIndex()
    {
        return index;
    }

    public void SetFightPower(int power)
    {
        fightPower = power;
    }

    public int GetFightPower()
    {
        return fightPower;
    }

    public Vector3 GetInitPos()
    {
        return initPos;
    }
}
