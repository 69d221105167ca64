using UnityEngine;

/// <summary>
/// Soul section of the warship reform panel: lists the selected ship's souls, shows details for the
/// chosen one and drives the level-up popup. Init must run first to set up the two item pools. Show
/// then selects the ship's first soul, and Refresh redraws the list, the details, the lock state
/// and, while the popup is open, its cost list. Selection is shared with WarShipSoulItem through
/// Get/SetCurWarShipSoulData. LevelUp spends SailorSoul currency for the soldier cost and sends the
/// upgrade request through ShipHouseAction.
/// </summary>
public class WarShipSoulPanel : MonoBehaviour 
{
	public UILabel nameLabel;
	public UILabel desLabel;
	public UIIcon icon;
	
	public UILabel nameLabel2;
	public UILabel desLabel2;
	public UIIcon icon2;

	public GameObject LevelUpObj;
	public UIGrid grid;
	public GameObject lockObj;
	public GameObject levelUpBtn;
	public UILabel lockLabel;
	public GameObject noSoulObj;

    public UIGrid needGrid;
    public UILabel MaxLabel;
    public UILabel MaxLabel2;

	public GameObject levelUpBtn2;

	/// <summary>
	/// The current soul. It is null when the ship has no souls, and Refresh then shows the empty
	/// state.
	/// </summary>
	WarShipSoulData curSelectSoul;
	UIItemListPool itemListPool = new UIItemListPool();
    UIItemListPool needItemListPool = new UIItemListPool();

    #region opt
    public void Init()
	{
        itemListPool.Init(Config.WarShipSoulItem, 1, grid.gameObject);
        needItemListPool.Init(Config.WarShipSoulNeedItem, 1, needGrid.gameObject);
	}
	public void Show()
	{
		if(shipHouseController.curSelectShip != null)
		{
            if (shipHouseController.curSelectShip.soulDataList.Count > 0)
            {
                // Resets the selection to the first soul each time the panel is shown, dropping
                // any earlier choice.
                curSelectSoul = shipHouseController.curSelectShip.soulDataList[0];
            }
            else
            {
                curSelectSoul = null;
            }
		}
	}

	public void Refresh()
	{
		// With no selected ship, the whole section is left as it was.
		if(shipHouseController.curSelectShip != null)
		{
			// Each list entry is passed to a pooled item through a method named SetItem.
			itemListPool.Refresh(shipHouseController.curSelectShip.soulDataList, "SetItem", string.Empty);
			grid.Reposition();
			if(curSelectSoul != null)
			{
				nameLabel.text = curSelectSoul.warShipSoulInfo.name+"LV"+curSelectSoul.level;
				string countStr = curSelectSoul.GetCurValue().ToString();
				if(curSelectSoul.warShipSoulInfo.addPropertyType == FightPropertyType.critHurt)
				{
					// critHurt values are shown divided by 100, e.g. 150 becomes 1.5.
					countStr = ((float)(curSelectSoul.GetCurValue()*1.0f/100.0f)).ToString();
				}
				desLabel.text = curSelectSoul.warShipSoulInfo.describe.Replace("{A}",countStr);
				icon.gameObject.SetActive(true);
				icon.SetIcon(curSelectSoul.warShipSoulInfo);
				// The popup fields and cost list are rebuilt only while the popup is visible,
				// which is why ShowLevelUp activates it before refreshing.
				if(LevelUpObj.activeInHierarchy)
				{
					nameLabel2.text = curSelectSoul.warShipSoulInfo.name+"LV"+curSelectSoul.level;
					desLabel2.text = curSelectSoul.warShipSoulInfo.describe.Replace("{A}",countStr);
					icon2.SetIcon(curSelectSoul.warShipSoulInfo);
                    needItemListPool.Refresh(curSelectSoul.GetNeedRewardItemList(), "SetItem", string.Empty);
                    if (curSelectSoul.IsLevelMax())
                    {
                        needGrid.gameObject.SetActive(false);
                        MaxLabel2.gameObject.SetActive(true);
						levelUpBtn2.SetActive(false);
                    }
                    else
                    {
                        needGrid.gameObject.SetActive(true);
                        MaxLabel2.gameObject.SetActive(false);
						levelUpBtn2.SetActive(true);
                        needGrid.Reposition();
                    }
				}

				// Max level takes precedence over the lock check, so a maxed soul never shows the
				// lock.
				if(curSelectSoul.IsLevelMax())
				{
					MaxLabel.gameObject.SetActive(true);
					lockObj.SetActive(false);
					levelUpBtn.SetActive(false);
				}
				else if(curSelectSoul.IsOpen())
				{
					MaxLabel.gameObject.SetActive(false);
					lockObj.SetActive(false);
					levelUpBtn.SetActive(true);
				}
				else
				{
					MaxLabel.gameObject.SetActive(false);
					lockObj.SetActive(true);
					levelUpBtn.SetActive(false);
				}
				lockLabel.text = curSelectSoul.GetOpenDes();
				noSoulObj.SetActive(false);
			}
			else
			{
				nameLabel.text = string.Empty;
				desLabel.text = string.Empty;
				icon.gameObject.SetActive(false);
				lockObj.SetActive(false);
				MaxLabel.gameObject.SetActive(false);
				levelUpBtn.SetActive(false);
				lockLabel.text = string.Empty;
				noSoulObj.SetActive(true);
			}
		}
	}

	public void ShowLevelUp()
	{
		LevelUpObj.SetActive(true);
		Refresh();
	}
	public void CloseLevelUp()
	{
		LevelUpObj.SetActive(false);
	}
	public void LevelUp()
	{
        // The amount is the soldier cost from GetNeedSoul. This object and the name "LevelUpE" are
        // passed to UseCurrency, and the request with flag 0 is sent here only when UseCurrency
        // returns true.
        if (currencyController.UseCurrency(Currency.CURRENCY_TYPE.SailorSoul, GetNeedSoul(), this.gameObject, "LevelUpE"))//士魂
        {
            if (shipHouseController.curSelectShip != null && curSelectSoul != null)
            {
                ShipHouseAction.GetInstance().ApplyWarshipSoul(shipHouseController.curSelectShip.id, (byte)curSelectSoul.id, (byte)curSelectSoul.level, 0);
            }
        }
		
	}
    public void LevelUpE()
    {
        if (shipHouseController.curSelectShip != null && curSelectSoul != null)
        {
            // Sends the same request as LevelUp, but with flag 1 and no currency check.
            ShipHouseAction.GetInstance().ApplyWarshipSoul(shipHouseController.curSelectShip.id, (byte)curSelectSoul.id, (byte)curSelectSoul.level, 1);
        }
    }

	public int GetNeedSoul()
	{
        
		// Finds the type 1, id 18 entry that GetNeedRewardItemList adds for the soldier cost.
		// Returns 0 when that cost truncated to 0 and was left out. curSelectSoul must be set.
		for(int i=0;i<curSelectSoul.GetNeedRewardItemList().Count;i++)
		{
			RewardData data = curSelectSoul.GetNeedRewardItemList()[i];
			if(data.rewardType == 1 && data.rewardId == 18)
			{
				return data.rewardCount;
			}
		}
		return 0;
	}

    #endregion
    #region get/set
	public WarShipSoulData GetCurWarShipSoulData()
	{
		return curSelectSoul;
	}
	public void SetCurWarShipSoulData(WarShipSoulData data)
	{
		// Only stores the reference; callers refresh the panel themselves.
		curSelectSoul = data;
    }
    #endregion


    #region property
	private ShipHouseController shipHouseController
	{
		get
		{
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse) as ShipHouseController;
		}
	}
	private CurrencyController currencyController
	{
		get
		{
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CURRENCY)as CurrencyController;
		}
	}
	#endregion

}
