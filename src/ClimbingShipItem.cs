/*
 * Renders one ship slot, used both in the team row and in the ship selection list. Refresh shows
 * name, level stars, country, fight power, border and awaken level, or blanks everything and
 * disables dragging for an empty slot. Clicking a team slot stores its index in the controller's
 * selectWarshipIndex and opens the selection panel. Picking a ship there writes it into that
 * stored index or appends it, then saves the team and returns to the home panel. The champion ship
 * cannot enter or leave the team while it still has help uses.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClimbingShipItem : MonoBehaviour, IItemValue
{
	public GameObject shipListObj;
    public GameObject climbingHomeObj;
    public UIIcon icon;
    public UILabel labName;
    public GameObject stars;
    public UISprite sprCountry;
    public bool isUseDrag = false;
    public UILabel labFightPower;
    public UISprite spriteBorder;
    public UILabel awakenLevelLabel;

    private AbsWarship warship;
	private int index;
	private Vector3 initPos;
    private ClimbingShipItemDragDrop script;


    /// <summary>
    /// Optional override: when nonzero, Refresh shows it instead of the ship's own computed fight
    /// power.
    /// </summary>
    private int fightPower;
	
	public void SetItemValue(object item)
	{
		warship = (AbsWarship)item;
        // The drag component is optional; it is cached here so Refresh can switch it by slot
        // state.
        script = GetComponent<ClimbingShipItemDragDrop> ();

		Refresh();
	}

	public object GetItemValue()
	{
		return warship;
	}

	public void Refresh()
	{
		// Re-enabled on every refresh, so a slot that was empty before becomes draggable once it
		// gets a ship.
		if (script != null)
			script.enabled = true;

		if (warship == null)
        {
			// SetIcon still receives null here. Each optional widget is null-checked and only
			// touched when assigned.
			icon.SetIcon(warship);
			labName.text = string.Empty;
			if(labFightPower != null)
			    labFightPower.text = string.Empty;
            if (script != null)
                script.enabled = false;

            if (stars != null)
            {
                stars.SetActive(false);
            }
            
            if (spriteBorder != null)
            {
                spriteBorder.spriteName = Config.GetShipBorderName(0, true);
            }

		    if (awakenLevelLabel)
		    {
		        awakenLevelLabel.text = string.Empty;
		    }
		}
        else
        {
			icon.SetIcon(warship);
            labName.text = Config.GetColorFormLv(warship.warshipInfo.lv) + warship.shipName;

            if (stars != null)
            {
                stars.SetActive(true);
                // Shows as many star children as the level: level 3 with five children lights the
                // first three and hides the other two.
                for (int i = 0; i < stars.transform.childCount; i++)
                {
                    if(i < warship.warshipInfo.lv)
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
					if (warship != null)
					{
						sprCountry.spriteName = warship.warshipInfo.GetCountrySpriteName();
					}
					else
					{
						sprCountry.spriteName = string.Empty;
					}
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
            

            if (spriteBorder != null)
            {
                spriteBorder.spriteName = Config.GetShipBorderName(warship.GetWarshipInfo().lv, false);
            }

		    if (awakenLevelLabel)
		    {
		        // An awaken level of 0 or below shows nothing; otherwise it is formatted into
		        // string 11007.
		        awakenLevelLabel.text = warship.awakenLevel > 0 ? string.Format(Config.ConfigString[11007], warship.awakenLevel) : string.Empty;
		    }
		}
	}

    public void OnShowShipList()
    {
        if (warship != null)
        {
			// Clicks on the champion slot are ignored while the champion still has help uses, so
			// it cannot be swapped out.
			if(warship.id == climbingController.championShipId && climbingController.championCanHelpCount > 0)
			{
				return;
			}
        }

		climbingController.selectWarshipIndex = index;

        PanelManager.GetInstance().ShowPanel(Config.ClimbingSelfWarshipsPanel);
    }

    public void OnSelectShip()
    {
		List<AbsWarship> climbingShipList = climbingController.GetSelfClimbingShipList();
		int currentDeleteIndex = climbingController.selectWarshipIndex;

        if (currentDeleteIndex < climbingShipList.Count)
        {
			// If either the ship in the chosen slot or the picked ship is the champion, the change
			// is refused with tip 50007 while help uses remain; otherwise the picked ship
			// overwrites the slot.
			if(climbingShipList[currentDeleteIndex].id == climbingController.championShipId || warship.id == climbingController.championShipId)
			{
				if(climbingController.championCanHelpCount > 0)
				{
					TipManager.GetInstance().ShowTip(50007);
					return;
				}
				climbingShipList[currentDeleteIndex] = warship;
			}
			else
			{
				climbingShipList[currentDeleteIndex] = warship;
			}
        }
        else
        {
			// An index beyond the team list means an empty trailing slot, so the ship is appended;
			// the same champion rule applies.
			if(warship.id == climbingController.championShipId)
			{
				if(climbingController.championCanHelpCount > 0)
				{
					TipManager.GetInstance().ShowTip(50007);
					return;
				}
				climbingShipList.Add(warship);
			}
			else
			{
				climbingShipList.Add(warship);
			}
        }

        // Saving happens only after a change was made; both champion refusals return before
        // reaching it.
        climbingController.ApplySaveSelfClimbingShips();
		
		PanelManager.GetInstance().ShowPanel(Config.ClimbingHomePanel);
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
        return this.initPos;
    }
    
    private ClimbingController climbingController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CLIMBING_TOWER) as ClimbingController;
        }
    }

    private WarshipController warshipController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController;
        }
    }
}
