/*
 * Shows the detail panel for one ship unit: its name, level and time, the level-up, finish or
 * cancel button, recipe costs and material slots, stat sliders and a type tip. SetItemValue stores
 * the UnitDecorator and calls Refresh, which reads the selected ship from the ship-house
 * controller for level limits and recipes. JudgeShow builds the slider rows from the
 * current-level, next-level and max-level stat tables. While the unit is upgrading, Update
 * rewrites the diamond cost and countdown every frame. The button handlers send level-up, finish,
 * cancel or repair requests through ShipHouseAction for the currently selected ship.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Implements IItemValue, so a list can hand this panel a UnitDecorator through SetItemValue and
/// read it back through GetItemValue.
/// </summary>
public class UnitDetailedItem : MonoBehaviour, IItemValue {

    public UILabel TitleLabel;
    public UIIcon ComponentsIcon;
    public UISprite StateSprite;
    public UILabel Label_LV;
    /// <summary>
    /// Set by SetItemValue; Refresh draws nothing while it is null.
    /// </summary>
    public UnitDecorator unit;

    public List<LabelAndSlider> fightPropertyLabelList;
    /// <summary>
    /// Fixed set of material slots; Refresh shows one slot per recipe ID and hides the rest.
    /// </summary>
    public List<UnitNeedItem> unitNeedList;

    public UIGrid currencyGrid;
    public GameObject prop2;
    /// <summary>
    /// Bound to currencyGrid by Init with a count of 5, then filled by Refresh from the recipe's
    /// CurrencyList.
    /// </summary>
    private UIItemListPool currencyListPool = new UIItemListPool();

    /// <summary>
    /// Rows are filled from index 0 by JudgeShow, so the list must hold at least as many entries as
    /// the stats that pass their checks, which can be up to nine.
    /// </summary>
    public List<LabelAndSlider> Slider_List;

    public UILabel Label_Time;

    /// <summary>
    /// Refresh shows at most one of these three buttons, chosen from the unit state and the ship's
    /// max level.
    /// </summary>
    public GameObject LevelUpBtn;
    public GameObject FinishBtn;
    public GameObject CancelBtn;

    public GameObject Res;
    /// <summary>
    /// Source rows for SetProp, one for each GuankaIds entry of the chosen item.
    /// </summary>
    public List<WayItem> wayList;
    public UIIcon NowBpIcon;
    public UILabel NowBPLabel;

    public GameObject WayObj;
    /// <summary>
    /// dimLabel and SpeedUpLabel are only rewritten by Update while the unit is upgrading.
    /// </summary>
    public UILabel dimLabel;
    public UILabel SpeedUpLabel;

    public UILabel labTips;

    /// <summary>
    /// Background frame whose sprite is chosen from the unit level in Refresh.
    /// </summary>
    public UISprite Bg;

    /// <summary>
    /// Fetched from the current player on every access instead of being stored in a field.
    /// </summary>
    private ShipHouseController shiphouseController
    {
        get{
            return (ShipHouseController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse);
        }
    }
    private CurrencyController currency
    {
        get{
            return (CurrencyController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CURRENCY);
        }
    }
    /// <summary>
    /// Binds the currency pool to its grid; this must happen before Refresh fills the pool.
    /// </summary>
    public void Init()
    {
        currencyListPool.Init(Config.CurrencyOrItem, 5, currencyGrid.gameObject);
    }

    /// <summary>
    /// Hides WayObj each time a new unit is assigned, then redraws everything for it.
    /// </summary>
    public void SetItemValue(object item)
    {
        unit = (UnitDecorator)item;
        WayObj.SetActive(false);
        Refresh();
    }

    public object GetItemValue()
    {
        return unit;
    }
    /// <summary>
    /// Runs every frame, but only does work while the unit is UPLEVELING: it turns the remaining
    /// time into a diamond cost through the currency controller and shows that cost.
    /// </summary>
    public void Update()
    {
        if (unit.GetUnitState () == UnitState.UPLEVELING) {
            int cost=currency.CostNeedDiamond(unit.GetLevelUpTime().currentTime);
            if(dimLabel!=null)
            {
                dimLabel.text = cost.ToString();
            }
            if(SpeedUpLabel)
            {
                // When nothing is left to pay, ConfigString[110] is put in front of the usual
                // speed-up caption.
                if(cost<=0)
                    SpeedUpLabel.text = Config.ConfigString[110]+Config.ConfigString[704];
                else
                    SpeedUpLabel.text = Config.ConfigString[704];
            }
            // This overwrites the required-time text that Refresh wrote, so while upgrading the
            // label counts down the remaining time instead.
            Label_Time.text = TimeManager.TimeToDayString((int)unit.GetLevelUpTime().currentTime,true);
        }

    }
    //刷新
    public void Refresh(){
        // Without a unit the whole panel keeps its previous contents.
        if (unit != null)
        {
            UnitInfo info = unit.info;
            TitleLabel.text = info.name;
            Label_LV.text = "LV"+info.lv.ToString();
            // Shows the time this unit needs at the selected ship's level; Update replaces it
            // while an upgrade runs.
            Label_Time.text = TimeManager.TimeToDayString(shiphouseController.GetUnitNeedTime(unit, shiphouseController.curSelectShip.GetWarshipInfo().lv),true);
            // In NORMAL state, level-up shows only below the ship's max level. UPLEVELING shows
            // finish, and any other state shows cancel.
            if (unit.GetUnitState() == UnitState.NORMAL)
            {
                // Example: with unit level 5 and ship maxLevel 5 this test fails, so no button is
                // shown at all.
                if (unit.info.lv < shiphouseController.curSelectShip.GetWarshipInfo().maxLevel)
                {
                    LevelUpBtn.SetActive(true);
                    FinishBtn.SetActive(false);
                    CancelBtn.SetActive(false);
                }
                else
                {
                    LevelUpBtn.SetActive(false);
                    FinishBtn.SetActive(false);
                    CancelBtn.SetActive(false);
                }
            }
            else if (unit.GetUnitState() == UnitState.UPLEVELING)
            {
                LevelUpBtn.SetActive(false);
                FinishBtn.SetActive(true);
                CancelBtn.SetActive(false);
            }
            else
            {
                LevelUpBtn.SetActive(false);
                FinishBtn.SetActive(false);
                CancelBtn.SetActive(true);
            }
        
            if (unit.GetUnitSystemType() == UnitSystemType.ARTILLERY)
            {
                prop2.SetActive(true);

                JudgeShow(unit);
            }
            else
            {
                prop2.SetActive(true);

                JudgeShow(unit);
            }

            // The recipe is looked up by the unit's infoId and the selected ship's current level,
            // the same key that LevelUp pays with.
            recipesInfo temp_recInfo=GetRecInfo(unit);

            List<Currency> temp_currencyList = temp_recInfo.CurrencyList;

            // "SetItem" is the method name that the pool calls on each entry with one Currency.
            currencyListPool.Refresh(temp_currencyList, "SetItem", string.Empty );

            ComponentsIcon.SetIcon<UnitInfo>(info);

            // IDs and Nums are read in parallel. Example: with 3 slots and 2 IDs, slots 0 and 1
            // get ID and count and slot 2 is hidden. Every slot gets this panel as its
            // back-reference.
            for (int i = 0; i < unitNeedList.Count; i++)
            {
                if (i < temp_recInfo.IDs.Count)
                {
                    unitNeedList[i].gameObject.SetActive(true);
                    unitNeedList[i].SetItemValue(temp_recInfo.IDs[i], temp_recInfo.Nums[i]);
                }
                else
                {
                    unitNeedList[i].gameObject.SetActive(false);
                }
                unitNeedList[i].SetDetailedItem(this);
            }

            // typeId is a string parsed as a byte before the cast, so a non-numeric value or one
            // outside 0–255 throws. ASSISTGUN and ARCHIBALDGUN leave labTips unchanged.
            switch((UnitType)(byte.Parse(unit.GetUnitInfo().typeId)))
            {
                case UnitType.MAINGUN://主炮
                    labTips.text = Config.ConfigString[610];
                    break;
                case UnitType.MAINARMOR://主装甲
                    labTips.text = Config.ConfigString[611];
                    break;
                case UnitType.COFFERDAM://防水舱
                    labTips.text = Config.ConfigString[612];
                    break;
                case UnitType.BOILER://锅炉
                    labTips.text = Config.ConfigString[613];
                    break;
                case UnitType.RADAR://雷达
                    labTips.text = Config.ConfigString[614];
                    break;
                case UnitType.SHOOTDIRECTINSTRUMENT://射击指挥仪
                    labTips.text = Config.ConfigString[615];
                    break;
                case UnitType.COMMANDERTOWER://指挥塔
                    labTips.text = Config.ConfigString[616];
                    break;
                case UnitType.ASSISTGUN://副炮
                    break;
                case UnitType.ARCHIBALDGUN://炮塔
                    break;

            }
			// Level tiers: below 3 uses frame 1, 3 to 5 uses frame 2, and 6 or more uses frame 3;
			// for example lv 4 gives chuanwu_bjk_2.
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
        }
    }

    /// <summary>
    /// Each stat gets a row only if its current value is nonzero and its next-level value is not
    /// lower. A row shows the current value, the gain in an NGUI green color tag, and current, next
    /// and max values for the slider.
    /// </summary>
    public void JudgeShow(UnitDecorator unit)
    {
        UnitInfo info = unit.info;
        UnitInfo MaxInfo;
        // The max-level table is capped by the ship's maxLevel; artillery uses the cannon lookup
        // and every other system uses the general one.
        if (unit.GetUnitSystemType() == UnitSystemType.ARTILLERY)
            MaxInfo = UnitPool.GetMaxCannon(unit.info.id, unit.GetWarShip().warshipInfo.maxLevel);
        else
        {
            MaxInfo = UnitPool.GetMaxUnitValue(unit.info.id, unit.GetWarShip().warshipInfo.maxLevel);
        }
        // With no next-level info, or when the unit is already at the ship's max level, next
        // equals current, so every gain shows as 0.
        UnitInfo NextInfo = UnitPool.GetUnitInfo(info.nextLevelId);
        if (NextInfo == null || info.lv>=unit.GetWarShip().warshipInfo.maxLevel)
            NextInfo = info;

        int Slider_index = 0;
        FightPropertyTable NowFight = info.fightPropertyTable;
        FightPropertyTable NextFight = NextInfo.fightPropertyTable;
        FightPropertyTable MaxFight = MaxInfo.fightPropertyTable;

        // Every row is hidden first so rows left from a previously shown unit do not stay visible.
        for(int i=0;i<Slider_List.Count;i++)
        {
            Slider_List[i].gameObject.SetActive(false);
        }
        if (NextFight.atkPercent >= NowFight.atkPercent && NowFight.atkPercent != 0)
        {
            Slider_List[Slider_index].gameObject.SetActive(true);
            float Atk = NowFight.atkPercent * 0.01f;
            // Percent stats are stored ×100. Example: atkPercent 1250 now and 1500 next gives
            // "12.5%+[9ACD32]2.5%[-]".
            string ConText = Atk.ToString() + "%" + "+[9ACD32]" + ContrastValue((float)(NowFight.atkPercent * 0.01), (float)(NextFight.atkPercent * 0.01)) + "%[-]";
            Slider_List[Slider_index].SetValueAndName(Config.ConfigString[147], ConText,Atk, NextFight.atkPercent * 0.01f, MaxFight.atkPercent * 0.01f);
            Slider_index++;
        }

        if (NextFight.hpPercent >= NowFight.hpPercent && NowFight.hpPercent != 0)
        {
            Slider_List[Slider_index].gameObject.SetActive(true);
            float Hp = NowFight.hpPercent * 0.01f;
            string ConText = Hp.ToString() + "%" + "+[9ACD32]" + ContrastValue(NowFight.hpPercent * 0.01f, NextFight.hpPercent * 0.01f) + "%[-]";
            // The label uses values scaled by 0.01, but the slider gets the raw hpPercent values.
            Slider_List[Slider_index].SetValueAndName(Config.ConfigString[150], ConText, NowFight.hpPercent, NextFight.hpPercent, MaxFight.hpPercent);
            Slider_index++;
        }

        // Flat stats such as speed, crit, dodge, hit and resistCrit are shown unscaled and without
        // a percent sign.
        if (NextFight.speed >= NowFight.speed && NowFight.speed != 0)
        {
            Slider_List[Slider_index].gameObject.SetActive(true);
            float Speed = NowFight.speed;
            string ConText = Speed.ToString() + "+[9ACD32]" + ContrastValue(NowFight.speed, NextFight.speed) + "[-]";
            Slider_List[Slider_index].SetValueAndName(Config.ConfigString[501], ConText, Speed, NextFight.speed,MaxFight.speed);
            Slider_index++;
        }

        if (NextFight.crit >= NowFight.crit && NowFight.crit != 0)
        {
            Slider_List[Slider_index].gameObject.SetActive(true);
            float Crit = NowFight.crit;
            string ConText = Crit.ToString() + "+[9ACD32]" + ContrastValue(NowFight.crit, NextFight.crit) + "[-]";
            Slider_List[Slider_index].SetValueAndName(Config.ConfigString[148], ConText, Crit, NextFight.crit, MaxFight.crit);
            Slider_index++;
        }

        if (NextFight.dodge >= NowFight.dodge && NowFight.dodge != 0)
        {
            Slider_List[Slider_index].gameObject.SetActive(true);
            float Dodg = NowFight.dodge;
            string ConText = Dodg.ToString() + "+[9ACD32]" + ContrastValue(NowFight.dodge, NextFight.dodge) + "[-]";
            Slider_List[Slider_index].SetValueAndName(Config.ConfigString[152], ConText, Dodg, NextFight.dodge, MaxFight.dodge);
            Slider_index++;
        }

        if (NextFight.hit >= NowFight.hit && NowFight.hit != 0)
        {
            Slider_List[Slider_index].gameObject.SetActive(true);
            float Hit = NowFight.hit;
            string ConText = Hit.ToString() + "+[9ACD32]" + ContrastValue(NowFight.hit, NextFight.hit) + "[-]";
            Slider_List[Slider_index].SetValueAndName(Config.ConfigString[149], ConText, Hit, NextFight.hit, MaxFight.hit);
            Slider_index++;
        }

        if (NextFight.resistCrit >= NowFight.resistCrit && NowFight.resistCrit != 0)
        {
            Slider_List[Slider_index].gameObject.SetActive(true);
            float ResistCrit = NowFight.resistCrit;
            string ConText = ResistCrit.ToString() + "+[9ACD32]" + ContrastValue(NowFight.resistCrit, NextFight.resistCrit) + "[-]";
            Slider_List[Slider_index].SetValueAndName(Config.ConfigString[151], ConText, ResistCrit, NextFight.resistCrit, MaxFight.resistCrit);
            Slider_index++;
        }

        // Attack speed is compared by absolute value, so negative values count by their size.
        // Example: -800 now and -1000 next shows "8%+[9ACD32]2%[-]", while the slider gets the
        // signed raw values.
        if (Mathf.Abs(NextFight.atkSpeedPercent) >= Mathf.Abs(NowFight.atkSpeedPercent) && Mathf.Abs(NowFight.atkSpeedPercent) != 0)
        {
            Slider_List[Slider_index].gameObject.SetActive(true);
            float AtkSpeed = Mathf.Abs(NowFight.atkSpeedPercent * 0.01f);
            string ConText = AtkSpeed.ToString() + "%" + "+[9ACD32]" + ContrastValue(Mathf.Abs(NowFight.atkSpeedPercent)*0.01f, Mathf.Abs(NextFight.atkSpeedPercent)*0.01f) + "%[-]";
            Slider_List[Slider_index].SetValueAndName(Config.ConfigString[501], ConText, NowFight.atkSpeedPercent, NextFight.atkSpeedPercent,MaxFight.atkSpeedPercent);
            Slider_index++;
        }

        // GetType here is the unit's own method returning a UnitType; only commander towers get
        // this extra row.
        if (unit.GetType() == UnitType.COMMANDERTOWER)
        {
            // Damage info is keyed by type and level. The next level uses lv+1 only when a
            // nextLevelId exists and the unit is below the ship's max level; otherwise it reuses
            // the current entry.
            UnitDamageInfo NowCommanderTower = UnitPool.GetUnitDamageInfo(UnitType.COMMANDERTOWER, unit.info.lv);
            UnitDamageInfo NextCommanderTower;
            if (unit.info.nextLevelId != 0 && unit.info.lv<unit.GetWarShip().warshipInfo.maxLevel)
                NextCommanderTower = UnitPool.GetUnitDamageInfo(UnitType.COMMANDERTOWER, unit.info.lv + 1);
            else NextCommanderTower = NowCommanderTower;
            UnitDamageInfo MaxCommanderTower = UnitPool.GetMaxUnitDamageInfo(UnitType.COMMANDERTOWER, unit.GetWarShip().warshipInfo.maxLevel);


            if (NextCommanderTower.GetCommanderTower >= NowCommanderTower.GetCommanderTower && NowCommanderTower.GetCommanderTower != 0)
            {
                Slider_List[Slider_index].gameObject.SetActive(true);
                // The stored value is a fraction shown ×100 with one decimal; for example 0.125
                // becomes "12.5".
                string NowCT = Mathf.Abs(NowCommanderTower.GetCommanderTower *100).ToString("F1");
                string ConText = NowCT + "%" + "+[9ACD32]" + ContrastValue(Mathf.Abs(NowCommanderTower.GetCommanderTower*100), Mathf.Abs(NextCommanderTower.GetCommanderTower*100)).ToString("F1") + "%[-]";
                Slider_List[Slider_index].SetValueAndName(Config.ConfigString[1143], ConText, NowCommanderTower.GetCommanderTower*100, NextCommanderTower.GetCommanderTower*100, MaxCommanderTower.GetCommanderTower*100);
                Slider_index++;
            }
        }
    }

    /// <summary>
    /// Activates the panel before assigning the unit, so Refresh runs on a visible object.
    /// </summary>
    public void Show(UnitDecorator unit)
    {
        NGUITools.SetActive(gameObject,true);
        SetItemValue(unit);
    }
    /// <summary>
    /// Resets the panel to local position (24,0,0) before hiding it, so the next Show starts from
    /// there.
    /// </summary>
    public void Hide()
    {
        gameObject.transform.localPosition = new Vector3(24,0,0);
        NGUITools.SetActive(gameObject, false);
    }

    /// <summary>
    /// Sends the selected ship id, unit type and info id, narrowed to short, byte and short.
    /// </summary>
    public void Repair()
    {
        Player player = GameManager.GetInstance().GetPlayer();
        ShipHouseController shipController = (ShipHouseController)player.GetHandler(HandlerType.ShipHouse);
        ShipHouseAction.GetInstance().RepairUnit((short)shipController.curSelectShip.id, (byte)unit.GetType(), (short)unit.infoId);
    }
    public void OnClick()
    {

        Hide();
    }

  	//详情开关
    bool start = false;
    /// <summary>
    /// Flips start on every call. DetailOpen or DetailClosed is played only when an Animator is
    /// attached.
    /// </summary>
    public void ShowDetail()
    {
        start = !start;
        if (gameObject.GetComponent<Animator>())
        {
            if (start)
            {
                gameObject.GetComponent<Animator>().Play("DetailOpen");
            }
            else
            {
                gameObject.GetComponent<Animator>().Play("DetailClosed");
            }
        }
    }

    /// <summary>
    /// UseAllCurrency gets the recipe cost, this object and the name "SendLevelUpByDim". Only a
    /// true result sends the normal request here.
    /// </summary>
    public void LevelUp(){
        
        if(currency.UseAllCurrency(RecipesPool.GetInfo(unit.infoId, shiphouseController.curSelectShip.warshipInfo.lv).CurrencyList,gameObject,"SendLevelUpByDim"))
        {
            SendLevelUp();
        }
    }
    /// <summary>
    /// Sends mode 0; SendLevelUpByDim sends the same request with mode 1.
    /// </summary>
    public void SendLevelUp()
    {
        ShipHouseAction.GetInstance().ApplyLevelUp(shiphouseController.curSelectShip.id, unit.GetType(),0);
    }

    public void SendLevelUpByDim()
    {
        ShipHouseAction.GetInstance().ApplyLevelUp(shiphouseController.curSelectShip.id, unit.GetType(),1);
    }
    /// <summary>
    /// The key string is "3$" followed by ship id, unit type byte and infoId, joined by dashes. For
    /// example ship 12, type 4 and info 301 give "3$12-4-301". FinishLevelUp is named as the
    /// callback.
    /// </summary>
    public void Finish()
    {
        TipManager.GetInstance().ShowTimeToDimTip(unit.GetLevelUpTime(),gameObject,"FinishLevelUp","3$"+shiphouseController.curSelectShip.id+"-"+(byte)unit.GetType()+"-"+unit.infoId);
    }

    /// <summary>
    /// Asks the server to finish the upgrade with mode 1.
    /// </summary>
    public void FinishLevelUp(){
        ShipHouseAction.GetInstance().FinishLevelUp(shiphouseController.curSelectShip.id,unit.GetType(),1);
    }


    public void Cancel()
    {
        
        // Cancels the running upgrade of this unit type on the selected ship.
        ShipHouseAction.GetInstance().CancelLevelUp(shiphouseController.curSelectShip.id, unit.GetType());
        
       
    }

    /// <summary>
    /// Returns the rise from NowNum to NextNum, clamped at zero: 3 to 5 gives 2, and 5 to 3 gives
    /// 0.
    /// </summary>
    public float ContrastValue(float NowNum, float NextNum)
    {
        float value = NextNum - NowNum;
        if (value < 0)
            return 0;
        return NextNum - NowNum;
    }

    /// <summary>
    /// Uses the selected ship's current level, so the same unit can show different recipes on ships
    /// of different levels.
    /// </summary>
    public recipesInfo GetRecInfo(UnitDecorator t_unit)
    {
        AbsWarship curShip = shiphouseController.curSelectShip;
        return RecipesPool.GetInfo(t_unit.infoId, curShip.GetWarshipInfo().lv);
    }
    //设置道具
    public void SetProp(int id){
        // Shows the icon and name of the chosen item, then lists where it can be obtained.
        BackpackInfo info = ItemPool.GetBackPackInfo(id);
        NowBpIcon.SetIcon<BackpackInfo>(info);
        NowBPLabel.text = info.name;
        // All rows are hidden first, so entries left from a previous item do not remain.
        for (int i = 0; i < wayList.Count; i++) {
            wayList [i].gameObject.SetActive (false);
        }

        // Rows are filled by index, so wayList needs at least GuankaIds.Count entries.
        for (int i = 0; i < info.GuankaIds.Count; i++)
        {
            wayList[i].SetItemValue(info.GuankaIds[i]);
            wayList[i].gameObject.SetActive(true);
        }
    }
}
