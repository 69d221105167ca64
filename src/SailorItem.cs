/*
 * Displays one SailorData in a list cell and routes clicks on it to whichever sailor panel is
 * open. SetItemValue stores the data and calls Refresh. With data, Refresh fills name, level,
 * ship, icon, quality, border, check toggle and level-up dot. Without data, it shows a locked or
 * empty look chosen by positionState, so SetPositionState has to be called first. The click
 * handlers write the chosen sailor into SailorController, whose currentSelectIndex and checked
 * list are shared with other items and panels, and each controller property looks the handler up
 * again on every access.
 */
using UnityEngine;
/// <summary>
/// 水手类.
/// </summary>
public class SailorItem : MonoBehaviour, IItemValue
{
    /// <summary>
    /// When true, Refresh skips the job-type badge block, leaving spriteType as it was.
    /// </summary>
    public bool isNeedCheckObj = false;
    public bool isNeedPositionState = false;  //是否需要位置状态
    public GameObject checkObj;
    public GameObject lockedObj;  //锁定状态
    public GameObject emptyObj;  //无船员状态
    public GameObject inPositionObj; //在上岗的状态
    public UILabel labSailorName;
    public UISprite sprSailorQuality;
    public UITexture icon;
    public UIToggle toggle;
    public UISprite Bg_Sprite;
    public UILabel label_Lv;
    public UILabel shipLabel;
    public UISprite spriteType;   //水手类型
    public GameObject Red_LevelUp;

    private SailorData sailorData;
    /// <summary>
    /// Read only when there is no sailor: 0, the default, shows lockedObj, 1 shows emptyObj, and
    /// any other value leaves both as they were.
    /// </summary>
    private byte positionState;

    /// <summary>
    /// Sets checkObj visibility on every Refresh that has sailor data.
    /// </summary>
    public bool isNeedFire ;
    #region MonoBehaviour methods
    /// <summary>
    /// If SetItemValue runs before Start, this hides checkObj again whatever isNeedFire said.
    /// </summary>
    void Start()
    {
        if (checkObj)
        {
            checkObj.SetActive(false);
        }
    }

    public void SetItemValue(System.Object item)
    {
        // A non-SailorData argument throws here; null is accepted and renders the empty look.
        sailorData = (SailorData)item;
        Refresh();
    }

    public object GetItemValue()
    {
        return sailorData;
    }
    #endregion

    public void Refresh()
    {
        // Hidden first so that the empty branch, which never touches the dot, leaves it off.
        if (Red_LevelUp)
        {
            Red_LevelUp.SetActive(false);
        }
        if (sailorData != null && sailorData.sailorInfo !=null)
        {

            // A null warship means the sailor is on no ship; the label then shows a fixed green
            // config string instead of a ship name.
            AbsWarship warshipItem = warshipController.GetWarship(sailorData.shipId);
            if (shipLabel != null)
            {
                if (warshipItem != null)
                {
                    // The color prefix follows the ship's level, and the ship name is appended
                    // after it.
                    shipLabel.text = Config.GetColorFormLv(warshipItem.warshipInfo.lv) + warshipItem.shipName;
                }
                else
                {
                    shipLabel.text = Config.GetColorString(Config.e_color.green) + Config.ConfigString[14];//上岗
                }
            }
            if (label_Lv != null)
            {
                label_Lv.text = sailorData.sailorInfo.level.ToString();
            }



            // With data present, the in-position marker is shown and the locked and empty markers
            // are hidden, whatever positionState holds.
            if (inPositionObj)
            {
                inPositionObj.SetActive(true);
            }
            if (lockedObj)
            {
                lockedObj.SetActive(false);
            }
            if (emptyObj)
            {
                emptyObj.SetActive(false);
            }

            if (sailorData.sailorInfo != null)
            {
                if (labSailorName)
                {
                    labSailorName.text = sailorData.sailorInfo.name;
                }

                if (sprSailorQuality)
                {

                    sprSailorQuality.gameObject.SetActive(true);
                    sprSailorQuality.spriteName = sailorData.sailorInfo.GetQualitySpriteName();
                }
                if (icon)
                {
                    icon.gameObject.SetActive(true);
                    // Loads the texture by joining the icon path prefix with the info's icon name;
                    // a missing resource loads as null, leaving the texture blank.
                    icon.mainTexture = Resources.Load(Config.SailorsIconPath + sailorData.sailorInfo.icon) as Texture;
                }
                if (Bg_Sprite)
                {
                    NGUITools.SetActive(Bg_Sprite.gameObject, true);
                    Bg_Sprite.spriteName = Config.GetBorderSpriteName(sailorData.sailorInfo.quality);
                }
                if (toggle)
                {
                    // The toggle is re-synced from the controller's checked list on each Refresh,
                    // so a reused cell never keeps a stale tick.
                    if (sailorController.GetCheckedSailorDataList().Contains(sailorData))
                    {
                        toggle.value = true;
                    }
                    else
                    {
                        toggle.value = false;
                    }
                }
                if (checkObj != null)
                {

                    NGUITools.SetActive(checkObj,isNeedFire);
                }

                if (isNeedCheckObj)
                {

                }
                else
                {
                    if (spriteType)
                    {
                        spriteType.gameObject.SetActive(false);
                        // The badge is hidden first and shown again only for quality 5; for
                        // example, quality 4 leaves it hidden.
                        if (sailorData.sailorInfo.quality == 5)
                        {
                            spriteType.gameObject.SetActive(true);


                            spriteType.spriteName = sailorData.sailorInfo.GetTinyTypeSpriteName();
                            // Resizes the sprite to the native size of the newly assigned sprite.
                            spriteType.MakePixelPerfect();
                        }
                    }
                }
            }
            else
            {
                if (inPositionObj)
                {
                    inPositionObj.SetActive(false);
                }
            }

            if (Red_LevelUp)
            {
                // The dot follows CanLvUp on each Refresh with data.
                if (sailorData.CanLvUp())
                {
                    Red_LevelUp.SetActive(true);
                }
                else
                {
                    Red_LevelUp.SetActive(false);
                }
            }
        }
        else
        {
            if (Bg_Sprite)
            {
                // The empty look uses the border for quality 1.
                Bg_Sprite.spriteName = Config.GetBorderSpriteName(1);
            }
            if (icon)
            {
                icon.gameObject.SetActive(false);
            }

            if (positionState == 0)
            {
                if (lockedObj)
                {
                    lockedObj.SetActive(true);
                }
                if (inPositionObj)
                {
                    inPositionObj.SetActive(false);
                }
                if (emptyObj)
                {
                    emptyObj.SetActive(false);
                }
            }
            else if (positionState == 1)
            {
                if (emptyObj)
                {
                    emptyObj.SetActive(true);
                }
                if (lockedObj)
                {
                    lockedObj.SetActive(false);
                }
                if (inPositionObj)
                {
                    inPositionObj.SetActive(false);
                }
            }

            if (sprSailorQuality)
            {
                sprSailorQuality.gameObject.SetActive(false);
            }
            if (spriteType)
            {
                spriteType.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 检查.
    /// </summary>
    public void OnChecked()
    {
        // Copies the toggle's state into the controller's checked list, which Refresh reads back
        // to set the toggle.
        if (toggle.value)
        {
            sailorController.AddCheckedSailorData(sailorData);
        }
        else
        {
            sailorController.RemoveCheckedSailorData(sailorData);
        }
    }

    /// <summary>
    /// 选择水手.
    /// </summary>
    public void OnChangeSailor()
    {
        // Acts only while the ShipHouse panel exists and is active: it hides the sailor list, then
        // asks the controller to put this sailor, by its huge type id and id, into the position
        // stored earlier as currentSelectIndex by the slot that opened the list.
        byte selectPosition = sailorController.currentSelectIndex;
        ShipHousePanel shipHousePanel = PanelManager.GetInstance().GetPanel(Config.ShipHouse) as ShipHousePanel;
        if (shipHousePanel != null && shipHousePanel.gameObject.activeSelf)
        {
            shipHousePanel.HideSailors();
        }
        else
        {
            return;
        }

        sailorController.ApplyChangeSailor(sailorData.sailorInfo.hugeTypeId, (byte)selectPosition, sailorData.id);
    }


    /// <summary>
    /// 开除水手.
    /// </summary>
    public void OnRemoveSailor()
    {
        // Same gating as OnChangeSailor, but the remove request carries only the huge type id and
        // the selected position, not this sailor's id.
        byte selectPosition = sailorController.currentSelectIndex;
        ShipHousePanel shipHousePanel = PanelManager.GetInstance().GetPanel(Config.ShipHouse) as ShipHousePanel;
        if (shipHousePanel != null && shipHousePanel.gameObject.activeSelf)
        {
            shipHousePanel.HideSailors();
        }
        else
        {
            return;
        }
        sailorController.ApplyRemoveSailor((byte)sailorData.sailorInfo.hugeTypeId, (byte)selectPosition);
    }

    public void OnClick()
    {
        // The sound plays even when no panel below is open.
        MusicManager.instance.Play(AudioConfig.UI_SelletCheck, null);

        // Panels are tried in a fixed order and the first active one wins; in ShipHouse the click
        // only records the selection, while the school and manage panels also show details.
        ShipHousePanel shipHousePanel = PanelManager.GetInstance().GetPanel(Config.ShipHouse) as ShipHousePanel;
        if (shipHousePanel != null && shipHousePanel.gameObject.activeSelf)
        {
            sailorController.currentSelectSailor = sailorData;
            return;
        }


        SchoolPanel schoolPanel = PanelManager.GetInstance().GetPanel(Config.SchoolPanel) as SchoolPanel;
        if (schoolPanel != null && schoolPanel.gameObject.activeSelf)
        {
            sailorController.currentSelectSailor = sailorData;
            schoolPanel.ShowSailorDetials();
            return;
        }

        ManagCaptainSailorPanel manageSailorPanel = PanelManager.GetInstance().GetPanel(Config.ManagCaptainSailorPanel) as ManagCaptainSailorPanel;
        if (manageSailorPanel != null && manageSailorPanel.gameObject.activeSelf)
        {
            sailorController.currentSelectSailor = sailorData;
            manageSailorPanel.ShowSailorDetials();
            return;
        }
    }

    /// <summary>
    /// Must be called before SetItemValue for the empty look to use the new state.
    /// </summary>
    public void SetPositionState(byte state)
    {
        positionState = state;
    }

    /// <summary>
    /// The as cast yields null if the player's Sailor handler is not a SailorController.
    /// </summary>
    SailorController sailorController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Sailor) as SailorController;
        }
    }
    ShipHouseController shipHouseController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse) as ShipHouseController;
        }
    }

    WarshipController warshipController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController;
        }
    }
}
