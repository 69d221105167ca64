/*
 * Renders one ship cell from a ship ID in either of two modes. The one-argument SetItemValue reads
 * the blueprint controller to show whether the ship's state entry is set and whether it is the
 * ship now under development. ShowMask later fills the mask from that same controller's timer. The
 * multi-argument SetItemValue reads warship data instead and lets the caller swap the background
 * and lower button sprites, with ID 0 drawn as an empty slot. Both setters store the ID that
 * GetItemValue and ShowMask read back, so a SetItemValue call must come before either of them.
 */
using UnityEngine;

public class ShipIconItem2 : MonoBehaviour,IItemValue
{
    public static ShipIconItem2 instance;
    public UILabel NameLabel;
    public UISprite BGsprite;
    public UISprite DevSprite;
    public UISprite StateSprite;
    public UISprite[] LevelSprite;
    public GameObject Level;
    public UIIcon ShipIcon;
    public UILabel describeLabel
         ;
    public UISprite MaskSprite;
    public UISprite DevKuang;
    public int ID;
    public GameObject Down;
    public UISprite DownSprite1;
    public UISprite DownSprite2;
    public GameObject Up;
    public UISprite UpSprite1;
    public UILabel UpLabel;

    /// <summary>
    /// Finds an active ShipIconItem2 in the scene on first access and caches it in instance; a null
    /// instance triggers a new search.
    /// </summary>
    public static ShipIconItem2 Instance
    {
        get 
        {
            if (instance == null)
            {
                instance = (ShipIconItem2)FindObjectOfType(typeof(ShipIconItem2));
            }
            return instance;
           
        }
       
    }

    /// <summary>
    /// 为该组件赋值.
    /// </summary>
    /// <param name="item">船只ID.</param>
    public void SetItemValue(object item)
    {
        ShipBluePrintsController shipBP = (ShipBluePrintsController)(GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipBluePrints));
        // The item must be a boxed int ship ID; any other type throws InvalidCastException.
        int shipID = (int)item;
        ID = shipID;
        WarshipInfo ship = WarshipPool.GetWarshipInfo(shipID);
        

        

        // The GameObject is renamed to the ID, so ship 12 becomes an object named "12".
        name = shipID.ToString();
        NameLabel.text = ship.chineseName;
      
        if (DevSprite != null)
        {
            // ShipState is indexed by ship ID. A true entry picks the first triangle sprite and
            // clears the mask fill. A false entry leaves fillAmount at whatever an earlier call or
            // ShowMask set.
            if (shipBP.ShipState[shipID])
            {
                DevSprite.spriteName = "LT_sanjiaolan";
                MaskSprite.fillAmount = 0;
            }
            else
            {
                DevSprite.spriteName = "LT_sanjiaohui";
            }
        }
        
        if (LevelSprite != null)
        {
            for (int i = 0; i < 8; i++)
            {
               
                

            }
        }
        // Shows the frame only for the ship whose ID equals the blueprint controller's
        // DevelopmentID.
        if(shipBP.DevelopmentID == shipID)
        {
            DevKuang.gameObject.SetActive(true);
        }
        else
        {
            DevKuang.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Each optional sprite name leaves its widget unchanged when null. Down is activated only by a
    /// non-null DownName1 or DownName2.
    /// </summary>
    public void SetItemValue(object item, string BGName, string IconName = null, string DownName1 = null, string DownName2 = null,string UpName1 = null, string UpName2 = null)
    {
        // The progress mask is hidden in this mode, whatever the ID.
        NGUITools.SetActive(MaskSprite.gameObject, false);
        
        ShipHouseController shipHouseController = (ShipHouseController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse);
        int shipID = (int)item;
        ID = shipID;
        // ID 0 is an empty slot: icon, name and Up are hidden, and the lower sprites get fixed
        // names that non-null DownName arguments below still override.
        if (shipID == 0)
        {
            ShipIcon.gameObject.SetActive(false);
            NameLabel.gameObject.SetActive(false);
            DownSprite1.spriteName = "SF_Btn3";
            DownSprite2.spriteName = "SF_label2";
            Up.SetActive(false);
        }
        else
        {
            Up.SetActive(true);
            WarshipInfo ship = WarshipPool.GetWarshipInfo(shipID);
            ShipIcon.gameObject.SetActive(true);
            NameLabel.gameObject.SetActive(true);
            name = shipID.ToString();
            NameLabel.text = ship.chineseName;
            Debug.LogError("+++++++++++++" + ship.needCostValue);
            // Up shows the ship's needCostValue as plain text.
            UpLabel.text = ship.needCostValue.ToString();
        }

        if (BGName != null)
        {
            BGsprite.spriteName = BGName;
            // Only this background name moves the sprite 10 units down. Other names keep the
            // current position, including a shift made by an earlier call.
            if (BGName == "ShipHouseSmlWin")
            {
                BGsprite.transform.localPosition = new Vector3(0f, -10f, 0f);
            }
        }
        if (IconName != null)
        {


        }
        if (DownName1 != null)
        {
            NGUITools.SetActive(Down, true);
            NGUITools.SetActive(DownSprite1.gameObject, true);
            DownSprite1.spriteName = DownName1;
        }
        if (DownName2 != null)
        {
            NGUITools.SetActive(Down, true);
            NGUITools.SetActive(DownSprite2.gameObject, true);
            DownSprite2.spriteName = DownName2;
        }
        // Copies this object's UIButtonMessage target onto Down's, so clicks on Down reach the
        // same receiver; both components must exist or this throws.
        Down.GetComponent<UIButtonMessage>().target = gameObject.GetComponent<UIButtonMessage>().target;
    }
	// Use this for initialization
	void Start () {
	
	}

    /// <summary>
    /// 获取该组件参数.
    /// </summary>
    /// <returns></returns>
    public object GetItemValue()
    {
        return ID;
    }

    public void ShowMask()
    {
        ShipBluePrintsController shipBP = (ShipBluePrintsController)(GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipBluePrints));
        // Fill is the blueprint timer's currentTime divided by the devNeedTime of the blueprint
        // for the stored ID.
        MaskSprite.fillAmount = shipBP.Timecount.currentTime / ShipBluePrintsPool.GetBluePrintsInfo(ID).devNeedTime;
    }
    public void Refresh()
    {
    }
}
