/*
 * Shows one ship blueprint in a slot. SetItemValue fills in the name, icon, level marks, flag and
 * type, or hides the slot when given null, and Refresh sets which buttons, badges and mask show
 * for the blueprint's state. Update keeps the countdown label and mask in step with the ship's
 * timer. Button handlers forward to the blueprint panel singleton, or send a development request
 * after checking building 5's level and the player's prestige.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShipIconItem : MonoBehaviour , IItemValue
{
    #region 界面控件

    public static ShipIconItem instance;
    public UILabel NameLabel;           // 船舶名称
    public UISprite BGsprite;           // 根据等级变化颜色
    
    public GameObject State;          // 船舶是否已经开发
    public UISprite StateSprite;
    public UISprite StateBg;
    public GameObject State_Dev;
    public GameObject State_Have;
    public UIIcon ShipIcon;             // 船舶图片
    public UITexture MaskSprite;        // 黑白遮罩图
    public UISprite shipType;
    public UILabel labTime;

    public int ID = 0;                  // 当前显示的船舶类型
    public BluePrintsShip ship;
    public GameObject Btn_Dev;          // 开发按钮
    public GameObject Btn_Finish;       // 即可完成按钮
    public UISprite CountrySprite;      //国家地区旗帜
    public GameObject Dev;              //条件1按钮
    public UILabel label_condition1;    //条件1   此处与按钮共用一个
    public UILabel label_condition2;
    public GameObject devUnabledObj;    //开发不可用的状态

    #region 条件已满足

    public List<GameObject> LV_list;

    #endregion

    /// <summary>
    /// Slot position passed to ShowDetails: odd values put the detail on the right and even values
    /// on the left.
    /// </summary>
    public int index;
    #endregion

    #region 修改状态

    private string buysprite = "Icon_Build";
    private string Havesprite = "Label_Have";

    /// <summary>
    /// Lazily finds a ShipIconItem in the scene; when several are present, the one Unity returns is
    /// used.
    /// </summary>
    public static ShipIconItem Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (ShipIconItem)FindObjectOfType(typeof(ShipIconItem));
            }
            return instance;
        }
    }
    #endregion

    #region Handle
    private ShipBluePrintsController blueprintController
    {
        get { return (ShipBluePrintsController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipBluePrints); }
    }

    private ConstructionController buildingController
    {
        get { return (ConstructionController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BUILDING); }
    }
    #endregion

    Player player {
        get { return GameManager.GetInstance().GetPlayer(); }
    }

    private BluePrintStateItem StateItem = new BluePrintStateItem();

    /// <summary>
    /// A null item hides the slot and returns. Otherwise the method calls Refresh itself, so
    /// callers need not.
    /// </summary>
    public void SetItemValue(object item)
    {
        ship = (BluePrintsShip)item;
        if (ship ==null)
        {
            this.gameObject.SetActive(false);
            return;
        }
        else
        {
            this.gameObject.SetActive(true);
        }
        this.labTime.gameObject.SetActive(false);
        NameLabel.text = Config.GetColorFormLv(ship.GetShipInfo.lv)+ship.GetShipInfo.chineseName;
        
        WarshipInfo warship = WarshipPool.GetWarshipInfo(ship.id);
        ShipIcon.SetIcon<WarshipInfo>(warship);
        MaskSprite.mainTexture = ResManager.LoadExist("Icon/" + Config.ShipIconPath + ship.GetShipInfo.icon) as Texture;
        MaskSprite.MakePixelPerfect();
        // Hides all level marks, then shows the first lv of them; lv 3 lights marks 0 to 2. lv
        // must not exceed LV_list.Count.
        for (int i = 0; i < LV_list.Count; i++)
        {
            LV_list[i].SetActive(false);
        }
        for (int i = 0; i < ship.GetShipInfo.lv; i++)
        {
            LV_list[i].SetActive(true);
        }
        Refresh();
        CountrySprite.spriteName = warship.GetCountrySpriteName();

        // Only four warship types set a sprite; any other type keeps the sprite the slot last had.
        switch (ship.GetShipInfo.typeId)
        {
            case WarshipType.BATTLAIR:
                shipType.spriteName = "chuanku39";
                break;
            case WarshipType.DESTROYER:
                shipType.spriteName = "chuanku40";
                break;
            case WarshipType.LCRUISER:
                shipType.spriteName = "chuanku41";
                break;
            case WarshipType.LCARRIER:
                shipType.spriteName = "chuanku_cv_1";
                break;
        }
    }

    public void SetPosition(string pos)
    {
    }

    public object GetItemValue()
    {
        return ship;
    }

    public void ShowMask()
    {
        // Fills the mask by the controller's remaining time over the development time configured
        // for ID.
        MaskSprite.fillAmount = (blueprintController.Timecount.currentTime /
                                                            ShipBluePrintsPool.GetBluePrintsInfo(ID).devNeedTime);
    }

    /// <summary>
    /// Updates the countdown only while the ship's timer is set and positive; at zero the label
    /// keeps its last text until Refresh runs.
    /// </summary>
    void Update()
    {
        if (ship == null)
            return;

        if (ship.time != null && ship.time.currentTime > 0)
        {
            labTime.text = TimeManager.TimeToString((int)ship.time.currentTime);
            // The mask shrinks as the remaining time falls, measured against devNeedTime.
            MaskSprite.fillAmount = (ship.time.currentTime/ship.GetBluePrintsInfo.devNeedTime);
        }
    }
    /// <summary>
    /// Starts from a reset state, with buttons, timer and badges hidden and the condition row
    /// shown, so each state case only turns on its own parts. The state animation plays only for
    /// the ship stored as the controller's CurShip.
    /// </summary>
    public void Refresh()
    {
        if (ship == null)
        { return; }
        
        Btn_Dev.SetActive(false);
        Btn_Finish.SetActive(false);
        this.labTime.gameObject.SetActive(false);
        State_Dev.SetActive(false);
        State_Have.SetActive(false);
        Dev.SetActive(true);
        devUnabledObj.SetActive(false);
        // The condition texts show the required level of building 5 and the required prestige,
        // whatever the state.
        label_condition1.text = buildingController.GetName(5) + "Lv" + ship.GetBluePrintsInfo.devNeedNavalPortLevel.ToString();
        label_condition2.text = Config.ConfigString[167] + ship.GetBluePrintsInfo.needPrestige.ToString();

        switch (ship.state)
        {
            case BluePrintState.DEVELOPED:
                // Developed and owned ships show no mask, while undeveloped ones are fully masked.
                MaskSprite.fillAmount = 0;
                State_Dev.SetActive(true);
                if (blueprintController.CurShip == ship)
                {
                    PlayBuyAnimation();
                }
                break;
            case BluePrintState.DEVELOPING:
                this.labTime.gameObject.SetActive(true);
                if (ship.time !=null)
                {
                    labTime.text = TimeManager.TimeToString((int)ship.time.currentTime);
                }
                Btn_Finish.SetActive(true);
                if (blueprintController.CurShip == ship)
                {
                    PlayDevAnimation();
                }
                break;
            case BluePrintState.HAVE:
                MaskSprite.fillAmount = 0;
                State_Have.SetActive(true);
                if (blueprintController.CurShip == ship)
                {
                    PlayHaveAnimation();
                }
                break;
            case BluePrintState.NODEVELOP:
                MaskSprite.fillAmount = 1;
                Construction naval = buildingController.GetBuilding(5);
                // The development button appears only when both conditions hold; otherwise the
                // unavailable overlay marks the slot.
                if(naval.GetBuildingInfo().level >= ship.GetBluePrintsInfo.devNeedNavalPortLevel
                    && player.prestige >= ship.GetBluePrintsInfo.needPrestige)
                {
                    Btn_Dev.SetActive(true);
                }
                else
                {
                    Btn_Dev.SetActive(false);
                    Dev.SetActive(true);
                    devUnabledObj.SetActive(true);
                }
                break;
            default:
                
                break;
        }
    }

    public void PlayBuyAnimation()
    {
        // Plays only when the object carries an Animation component.
        if (this.GetComponent<Animation>())
        {
            GetComponent<Animation>().Play("BuildAni");
        }
    }

    public void PlayDevAnimation()
    {
        if (this.GetComponent<Animation>())
        {
            GetComponent<Animation>().Play("DevAni");
        }
    }

    public void PlayHaveAnimation()
    {
        if (this.GetComponent<Animation>())
        {
            GetComponent<Animation>().Play("HaveAni");
        }
    }

    public void Buy()
    {
        ShipBluePrintsPanel.GetInstance().ShowBuy(ship);
    }

    /// <summary>
    /// Stores this ship as CurShip first, because FinishSure reads it.
    /// </summary>
    public void Finish()
    {
        blueprintController.CurShip = ship;
        ShipBluePrintsPanel.GetInstance().FinishSure();
    }

    /// <summary>
    /// Checks the building level before prestige, so a player short of both sees only the level
    /// tip. The request is sent only when both checks pass.
    /// </summary>
    public void DevShip()
    {
        //检查是否满足条件
        ConstructionController naval = (ConstructionController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BUILDING);
        int tLv = naval.GetBuilding(5).GetBuildingInfo().level;
        if (tLv >= ship.GetBluePrintsInfo.devNeedNavalPortLevel)
        {
            if (GameManager.GetInstance().GetPlayer().prestige >= ship.GetBluePrintsInfo.needPrestige)
            {
                //等级满足,
                ShipBluePrintsAction.GetInstance().ApplyDevelopment((short)ship.id);
            }
            else
            {
                TipManager.GetInstance().ShowTip(40011, null, null, null, null);

                Debug.LogError("Feat is not Enough");
            }
        }
        else
        {
            TipManager.GetInstance().ShowTip(40012, null, null, null, null);

            Debug.LogError("ShipHouseLv is not  Enough");
        }
    }

    /// <summary>
    /// Opens the detail window for this ship on the side chosen by index.
    /// </summary>
    private void OnClick()
    {
        ShipBluePrintsPanel.GetInstance().ShowDetails(ship,index);
    }

    private void Drag(Vector2 delta)
    {
        Debug.Log(delta);
    }

    private WarshipController warshipController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController; }
    }

}
