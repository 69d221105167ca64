/*
 * Shows one unit as a row in the refit screen: icon, name, level, background tier and a level-up
 * badge. SetShipRefit links the row to the ShipRefit screen, which Refresh, OnClick and
 * LevelUpOrSpeed all use. Clicking the row makes it the screen's current unit and opens the shared
 * detail panel. LevelUpOrSpeed either starts an upgrade, after a queue check and payment, or
 * offers to finish the running one for diamonds. After an upgrade, Refresh on the current unit's
 * row runs coroutines that build stat-gain strings and spawn floating texts one after another.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UnitItem : MonoBehaviour, IItemValue
{

    public GameObject Title;
    public UILabel TitleLabel;
    public UIIcon ComponentsIcon;
    public UISprite StateSprite;
    public UILabel DescribeLabel;
    public UnitDecorator unit;

    public GameObject makeBtn;
    public GameObject refitBtn;
    public GameObject repairBtn;
    public GameObject selectSprite;
    public GameObject WaitingState;
    public GameObject CancelWaiting;
    public GameObject LevelUp;
    public GameObject SpeedUp;
    public GameObject Btn_SpeedUp;
    public GameObject MaxLevel;
    public HUDText hudText;
    public GameObject CanLevelUpObj;
    public UISprite Bg;

    public UILabel dimLabel;
    public UILabel SpeedUpLabel;

    /// <summary>
    /// Filled by PlayTextAni and read by AddTextShow, which turns each string into one floating
    /// text.
    /// </summary>
    public List<string>stringLsit=new List<string>();
    /// <summary>
    /// Spawned text items in order; each new item waits until the previous one's Animation stops.
    /// </summary>
    private List<PropertyTextItem> Text_List=new List<PropertyTextItem>();

    ShipHouseController shiphouseController
	{
		get{
            return (ShipHouseController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse);
		}
	}

    /// <summary>
    /// Set by SetShipRefit before this row is refreshed or clicked.
    /// </summary>
    private ShipRefit shipRefit;
    private bool isSelect;

    private CurrencyController currency
    {
        get
        {
            return (CurrencyController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CURRENCY);
        }
    }

    /// <summary>
    /// A null item hides the row; otherwise the row is shown and redrawn.
    /// </summary>
    public void SetItemValue(object item)
    {
        unit = (UnitDecorator)item;
        if (unit != null)
        {
            gameObject.SetActive(true);
            Refresh();
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    public object GetItemValue()
    {
        return unit;
    }

    /// <summary>
    /// Only called with a non-null unit; the icon is loaded from the unit icon path at 68×68.
    /// </summary>
    public void Refresh()
    {
        UnitInfo info = unit.info;
        ComponentsIcon.SetIcon(Config.UnitIconPath+info.icon,68,68);
        TitleLabel.text = info.name;
        DescribeLabel.text = "Lv"+info.lv.ToString();

        // The badge's active state is also what LevelUpOrSpeed reads to choose between upgrading
        // and finishing.
        if(unit.IsCanLevelUp()){
            LevelUp.SetActive(true);
        }else{
            LevelUp.SetActive(false);
        }

		// Same level tiers as the detail panel: below 3, 3 to 5, and 6 or more.
		if (info.lv < 3)
		{
			Bg.spriteName = "chuanwu_bjk_1";
		}
		else if(info.lv>=3&&info.lv<6)
		{
			Bg.spriteName = "chuanwu_bjk_2";
		}
		else
			Bg.spriteName = "chuanwu_bjk_3";


        // Runs once: the flag is cleared right after the coroutine starts, and only the row whose
        // unit is shipRefit.curUnit by reference plays it.
        if (shiphouseController.Play_Ani_LevelUp && shipRefit.curUnit==unit)
        {
            StartCoroutine(PlayTextAni());
            shiphouseController.Play_Ani_LevelUp = false;
        }
    }

    /// <summary>
    /// Marking this unit as current first lets the later Refresh find this row for the level-up
    /// animation.
    /// </summary>
    public void LevelUpOrSpeed()
    {
        shipRefit.curUnit = unit;

        if (LevelUp.activeSelf)
        {
            // The queue is full when waiting entries reach WaitingCount. Example: 2 waiting with a
            // limit of 2 shows tip 1003 and sends nothing.
            if (shiphouseController.WaitingTimeList.Count >= shiphouseController.WaitingCount)
            {
                Debug.LogError("超出队列上限");
                TipManager.GetInstance().ShowTip(1003);
            }
            else
            {
                // Payment is tried with this object and the name "SendLevelUpByDim"; only a true
                // result sends the normal request.
                if(currency.UseAllCurrency(RecipesPool.GetInfo(unit.infoId, shiphouseController.curSelectShip.warshipInfo.lv).CurrencyList,gameObject,"SendLevelUpByDim"))
                {
                    SendLevelUp();
                }

            }

            

        }
        else
        {
            // With the badge hidden, this offers the time-to-diamond tip with FinishLevelUp as the
            // callback and key "3$ship-type-info".
            TipManager.GetInstance().ShowTimeToDimTip(unit.GetLevelUpTime(),gameObject,"FinishLevelUp","3$"+shiphouseController.curSelectShip.id+"-"+(byte)unit.GetType()+"-"+unit.infoId);
        }
    }

    /// <summary>
    /// Clears IsFinishLevelUp on the unit after sending the finish request.
    /// </summary>
    public void FinishLevelUp(){
        ShipHouseAction.GetInstance().FinishLevelUp(shiphouseController.curSelectShip.id,unit.GetType(),1);
        unit.IsFinishLevelUp = false;
    }

    public void SendLevelUp()
    {




        // Mode 0 request; SendLevelUpByDim sends mode 1.
        ShipHouseAction.GetInstance().ApplyLevelUp(shiphouseController.curSelectShip.id, unit.GetType(),0);
    }

	public void SendLevelUpByDim()
	{
		
		
		ShipHouseAction.GetInstance().ApplyLevelUp(shiphouseController.curSelectShip.id, unit.GetType(),1);
	}

    public void  Cancel()
    {


        ShipHouseAction.GetInstance().CancelLevelUp(shiphouseController.curSelectShip.id, unit.GetType());
        // Cancelling also clears IsFinishLevelUp, as finishing does.
        unit.IsFinishLevelUp = false;
    }


    public void SetShipRefit(ShipRefit tShipRefit)
    {
        shipRefit = tShipRefit;
    }

    /// <summary>
    /// Order: set the current unit, show the detail panel (which redraws for this unit), play its
    /// Animation if one is attached, then refresh the whole refit screen.
    /// </summary>
    private void OnClick()
    {
        shipRefit.curUnit = unit;

        shipRefit.unitDetailedItemItem.Show(unit);

        if (shipRefit.unitDetailedItemItem.GetComponent<Animation>())
        {
            shipRefit.unitDetailedItemItem.GetComponent<Animation>().Play();
        }
        shipRefit.Refresh();
    }

    /// <summary>
    /// Only toggles the selection sprite; isSelect is not read elsewhere here.
    /// </summary>
    public void SetSelect(bool b)
    {
        isSelect = b;
        if (b)
        {
            NGUITools.SetActive(selectSprite.gameObject, true);
        }
        else
        {
            NGUITools.SetActive(selectSprite.gameObject, false);
        }
    }

    /// <summary>
    /// Sends a create request with the selected ship id, unit type and info id, narrowed to short,
    /// byte and short.
    /// </summary>
    public void Make()
    {
        Player player = GameManager.GetInstance().GetPlayer();
        ShipHouseController shipController = (ShipHouseController)player.GetHandler(HandlerType.ShipHouse);
        ShipHouseAction.GetInstance().CreatUnit((short)shipController.curSelectShip.id, (byte)unit.GetType(),(short)unit.infoId);
    }

    public void Repair()
    {
        Player player = GameManager.GetInstance().GetPlayer();
        ShipHouseController shipController = (ShipHouseController)player.GetHandler(HandlerType.ShipHouse);
        ShipHouseAction.GetInstance().RepairUnit((short)shipController.curSelectShip.id, (byte)unit.GetType(),(short)unit.infoId);
    }

    public void Refit()
    {
        // Swaps the unit in the ship's own collection without sending a ShipHouseAction request.
        shiphouseController.curSelectShip.GetUnitCollection().ReplaceUnit(unit.GetType(), unit.infoId);
    }

    private IEnumerator PlayTextAni()
    {
        // Cleared so strings from an earlier animation are not shown again.
        stringLsit.Clear();
        UnitInfo unitInfo = unit.info;
        // With no next level, or at the ship's max level, next equals current, so no gain strings
        // are added.
        UnitInfo NextUnitInfo =  UnitPool.GetUnitInfo(unitInfo.nextLevelId);
        if (NextUnitInfo == null || unitInfo.lv >= unit.GetWarShip().warshipInfo.maxLevel)
            NextUnitInfo = unitInfo;

        // Artillery lists only the attack-percent gain; other systems list absolute gains for
        // several stats, plus the hp percent gain.
        if (unit.GetUnitSystemType() == UnitSystemType.ARTILLERY)
        {
            FightPropertyTable NowFight = unitInfo.fightPropertyTable;
            FightPropertyTable NextFight = NextUnitInfo.fightPropertyTable;
            if (ContrastValue((float)(NowFight.atkPercent * 0.01), (float)(NextFight.atkPercent * 0.01)) > 0)
            {
                float Atk = NowFight.atkPercent * 0.01f;
                // Example: atkPercent 1000 now and 1200 next gives the attack name followed by
                // "+[9ACD32]2%[-]".
                string ConText = Config.ConfigString[147] + "+[9ACD32]" + ContrastValue((float)(NowFight.atkPercent * 0.01), (float)(NextFight.atkPercent * 0.01)) + "%[-]";
                stringLsit.Add(ConText);
            }
        }
        else
        {
            FightPropertyTable NextFight = NextUnitInfo.fightPropertyTable;
            if (ContrastValue(unitInfo.fightPropertyTable.atk, NextFight.atk) > 0)
            {
                string AtkText = Config.ConfigString[147] + ContrastValue(unitInfo.fightPropertyTable.atk, NextFight.atk);
                stringLsit.Add(AtkText);
            }

            if (ContrastValue(unitInfo.fightPropertyTable.hit, NextFight.hit) > 0)
            {
                string HitText = Config.ConfigString[149] + ContrastValue(unitInfo.fightPropertyTable.hit, NextFight.hit);
                stringLsit.Add(HitText);
            }

            if (ContrastValue(unitInfo.fightPropertyTable.speed, NextFight.speed) > 0)
            {
                // This line uses a literal prefix instead of a ConfigString entry.
                string SpeedText = "速度提升" + ContrastValue(unitInfo.fightPropertyTable.speed, NextFight.speed);
                stringLsit.Add(SpeedText);
            }

            if (ContrastValue(unitInfo.fightPropertyTable.atkSpeed, NextFight.atkSpeed) > 0)
            {
                string SpeedText = Config.ConfigString[501] + ContrastValue(unitInfo.fightPropertyTable.atkSpeed, NextFight.atkSpeed);
                stringLsit.Add(SpeedText);
            }

            if (ContrastValue(unitInfo.fightPropertyTable.hpPercent * 0.01f, NextFight.hpPercent * 0.01f) > 0)
            {
                string HpText = Config.ConfigString[150] + ContrastValue(unitInfo.fightPropertyTable.hpPercent * 0.01f, NextFight.hpPercent * 0.01f) + "%";
                stringLsit.Add(HpText);
            }

            if (ContrastValue(unitInfo.fightPropertyTable.dodge, NextFight.dodge) > 0)
            {
                string DodgeText = Config.ConfigString[152] + ContrastValue(unitInfo.fightPropertyTable.dodge, NextFight.dodge);
                stringLsit.Add(DodgeText);
            }

            if (ContrastValue(unitInfo.fightPropertyTable.crit, NextFight.crit) > 0)
            {
                string CritText = Config.ConfigString[148] + ContrastValue(unitInfo.fightPropertyTable.crit, NextFight.crit);
                stringLsit.Add(CritText);
            }

            if (ContrastValue(unitInfo.fightPropertyTable.resistCrit, NextFight.resistCrit) > 0)
            {
                string ResistCritText = Config.ConfigString[151] + ContrastValue(unitInfo.fightPropertyTable.resistCrit, NextFight.resistCrit);
                stringLsit.Add(ResistCritText);
            }
        }

        // PlayTextAni only builds the strings and then ends; AddTextShow, started by name, does
        // the timed spawning.
        StartCoroutine("AddTextShow");
        yield break;
    }

    public float ContrastValue(float NowNum, float NextNum)
    {
        float value = NextNum - NowNum;
        if (value < 0)
            return 0;
        return NextNum - NowNum;
    }

    /// <summary>
    /// With 3 strings, the first text spawns at once, and each later one waits, checking every 0.1
    /// seconds, until the previous text's Animation stops playing.
    /// </summary>
    IEnumerator AddTextShow()
    {
        Text_List.Clear();
        for (int i = 0; i < stringLsit.Count; i++)
        {
            if (i > 0)
            {
                while (Text_List[i-1].GetComponent<Animation>().isPlaying){
                    yield return new WaitForSeconds(0.1f);
                }
                
            }
            
            // Each text is created from the PropertyTextItem prefab as a child of the panel's
            // PropTextGrid.
            GameObject obj = NGUITools.AddChild(ShipHousePanel.instance.PropTextGrid, ResManager.LoadExist(Config.ComponentItemPath + Config.PropertyTextItem) as GameObject);
            obj.GetComponent<PropertyTextItem>().SetItemValue(stringLsit[i]);
            Text_List.Add(obj.GetComponent<PropertyTextItem>());
        }
    }

    /// <summary>
    /// Skips empty rows; while the unit is upgrading, it shows the diamond cost each frame.
    /// </summary>
    void Update()
    {
        if (unit == null)
            return;
        if (unit.GetUnitState() == UnitState.UPLEVELING) {
            int cost=currency.CostNeedDiamond(unit.GetLevelUpTime().currentTime);
            if(dimLabel!=null)
            {
                dimLabel.text = cost.ToString();
            }
            if(SpeedUpLabel)
            {
                // Unlike the detail panel, a zero cost shows ConfigString[110] alone.
                if(cost<=0)
                    SpeedUpLabel.text = Config.ConfigString[110];
                else
                    SpeedUpLabel.text = Config.ConfigString[704];
            }
        }
    }
}
