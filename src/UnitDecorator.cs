/*
 * Models each ship part as one link in a chain of decorators: every UnitDecorator wraps an inner
 * IUnit in `unit` and handles a call itself when the call matches its own type, id or infoId. It
 * then passes the same call inward, so repairs, damage, coordinates, counts, fees and
 * serialization visit every link. A WarshipComponent ends the chain, and its versions of these
 * calls do nothing or return base values. Each part keeps its own hit points in myFightProperty,
 * while fightProperty holds the equipment-boosted values merged into the ship. SetInfoId creates
 * both property objects, so it must run before any hp, repair, fee or serialization call.
 */
using UnityEngine;
using System.Collections.Generic;
using Util;
public abstract class UnitDecorator : IUnit
{
    /// <summary>
    /// Together with type, this identifies one slot on the ship; Replace, Damage and SetCoordinate
    /// use both to decide whether a call is meant for this link.
    /// </summary>
    public int id;
    /// <summary>
    /// This is the next link inward. Almost every method forwards to it, so it must be set by the
    /// constructor or by SetComponent before those methods run.
    /// </summary>
    protected IUnit unit;
    /// <summary>
    /// SetComponent on the outer link sets this. Replace uses it to splice a new decorator into
    /// this link's place.
    /// </summary>
    public IUnit parentUnit;
    protected CombatStatus unitBattleState = CombatStatus.Normal;
    protected UnitState unitState = UnitState.NORMAL;
    protected UnitSystemType unitSystemType;
    protected FightProperty fightProperty;						//装备加成后的属性
	protected FightProperty myFightProperty;					//插件自身的属性
    protected UnitType type;
    protected Vector3 coordinate;
    public Unit unitView;
    protected MyTime LevelUpTime;
    public float Radius;
    /// <summary>
    /// This is the key into UnitPool. The info property looks it up again on every access, so
    /// changing infoId, as FinishLevelUp does, takes effect at once.
    /// </summary>
    public int infoId;			//继承 key
    /// <summary>
    /// SendFinishLevelUp checks this flag so that only one finish request goes out per level-up.
    /// CancelLevelUp clears it, so a timer that fires after a cancel sends nothing.
    /// </summary>
    public bool IsFinishLevelUp;
    private const float MingZhongPro = 0.25f;

    public static float[] HpByLevelValue = new float[] { 2.6f, 3.2f, 3.8f, 5.0f, 5.8f, 6.6f, 8.0f, 9.0f, 10.0f };
    public UnitDecorator() { }
    public UnitDecorator(IUnit unit) { this.unit = unit; }

    /// <summary>
    /// This performs a fresh pool lookup on each read; no UnitInfo is cached.
    /// </summary>
    public UnitInfo info {
        get{ 
            return UnitPool.GetUnitInfo( infoId );
        }
    }

	public CombatStatus GetUnitBattleState() { return unitBattleState; }
	public void SetUnitBattleState(CombatStatus unitBattleState) { this.unitBattleState = unitBattleState; }
    public UnitState GetUnitState() { return unitState; }
    public void SetUnitState(UnitState unitState) { this.unitState = unitState; }

    /// <summary>
    /// Subtracts from this part's own hp and clamps it at zero. Unlike the Shell overload, it does
    /// not forward to the inner unit.
    /// </summary>
    public virtual void BeAttack(float damage) {
        GetMyFightProperty().hp -= damage;
        if (myFightProperty.hp < 0) myFightProperty.hp = 0;
        UpdateBattleState(damage);
    }
    //被攻击时掉血（Shell对象）
    public virtual void BeAttack(Shell gunBullet)
    {
		// 1. 单元百分比破损伤害
		float tDamage = 0;
		float tDamageForReal = 0;
		// Only commander towers, boilers and radars take percent damage, and only from shells with
		// positive unitDamage while not already wrecked. This means the wreck handling below runs
		// at most once until the part is repaired.
		if((GetType() == UnitType.COMMANDERTOWER || GetType() == UnitType.BOILER || GetType() == UnitType.RADAR) && gunBullet.unitDamage > 0 && GetUnitBattleState() != CombatStatus.Wreck)
		{
			float tHitPro = UnityEngine.Random.Range (0f, 1f);
            UnitDamageInfo uInfo = UnitPool.GetUnitDamageInfo(GetType(), info.lv);
			if (uInfo != null)
			{
				// hitPercent is in ten-thousandths. For example, 2500 gives a 0.25 chance that the
				// random roll in [0,1] lands below it.
				if(tHitPro < uInfo.hitPercent * 1f/10000)
				{
					tDamage = gunBullet.unitDamage;
                    // 1.1. 适用于单元的增减伤卡牌增减伤。
                    float tIncrement = gunBullet.ship.shipData.fightBuffController.GetFightBuff ().GetUnitAmplifyDamage (GetType()) * 1f/10000;
                    float tDecrease = GetWarShip().fightBuffController.GetFightBuff ().GetUnitResistDamage (GetType()) * 1f/10000;
					// Amplify and resist are also in ten-thousandths. For example, unitDamage 100
					// with amplify 2000 and resist 1000 gives 100 × 1.2 × 0.9 = 108.
					tDamageForReal = tDamage * (1 + tIncrement) * (1 - tDecrease);
					float tTrueDamage = tDamageForReal;
					myFightProperty.hp -= tTrueDamage;
					if(myFightProperty.hp < 0)	{ myFightProperty.hp = 0; }
					UpdateBattleState (tDamageForReal);
					
					// 1.2. 处理怒气增减
					if(GetUnitBattleState() == CombatStatus.Wreck)
					{
						gunBullet.ship.shipData.AddRageValue(100f);		// 炮弹发射者增加怒气值
						GetWarShip().AddRageValue (-100f);				//被攻击者减怒气值
						GetWarShip().ReSetFightProperty();
                        // Commander towers are left out of the fight-ship item's UnitDestory call.
                        // The effect below still plays for them.
                        if (GetType() != UnitType.COMMANDERTOWER && GetWarShip().shipView.fightShipItem != null)
                        {
                            GetWarShip().shipView.fightShipItem.UnitDestory(GetType());
                        }
						EffectController.instance.Play(EffectConfig.UnitDamage, Quaternion.identity, GetWarShip().shipView.transform.position + new Vector3 (0, GetWarShip().shipView.externts.y * 4, 0), GetWarShip().shipView.gameObject);
					}
				}
			}
		}

		// 2. 保龄球破损伤害
        unit.BeAttack(gunBullet);
    }


    /// <summary>
    /// 替换 或 集成
    /// </summary>
    /// <param name="targetUnit">Target unit.</param>
    public void Replace(IUnit targetUnit)
    {
		// The cast requires targetUnit to be a UnitDecorator; any other IUnit throws here.
		UnitDecorator tTargetUnit = (UnitDecorator)targetUnit;
		// A match means the same slot (id and type) with a different infoId, such as a new level
		// record for that slot.
		if (tTargetUnit.infoId != infoId && tTargetUnit.GetId() == GetId() && tTargetUnit.GetType() == GetType())
		{
			if (GetParentComponent() != null)
			{
				//替换
				GetParentComponent().SetComponent(tTargetUnit);
				// The parent now points to the target, and the target wraps this link's inner
				// unit, which removes this decorator from the chain. The order matters: the parent
				// is re-pointed first, then the inner unit's parent becomes the target.
				tTargetUnit.SetComponent(unit);
			}
			//将被替换的单位升级状态设置为正常状态
			this.SetUnitState(UnitState.NORMAL);
			tTargetUnit.SetUnitState(UnitState.NORMAL);
		}
		// The search goes on inward even after a match. It still uses this decorator's own inner
		// reference, which is the target's inner unit after a splice.
		unit.Replace (targetUnit);
    }
    //获取战舰各部件的战斗属性值
	public virtual void GetDeFightProperty (FightProperty tFightProperty)
	{
		// Wrecked parts, assist guns and archibald guns add nothing here, but the call is still
		// forwarded.
		if (GetUnitBattleState() != CombatStatus.Wreck && type != UnitType.ASSISTGUN && type != UnitType.ARCHIBALDGUN) 	//主炮根据百分比计算
		{
			#region  1. 自身属性，强化装备属性，等级逻辑等属性之和
			FightPropertyTable warShipFightPropertyTable = GetUnitInfo().fightPropertyTable;

			fightProperty = new FightProperty ();
			// The part's table is divided by the number of same-type parts on the warship. For
			// example, with 2 boilers each one contributes half before the warship's own
			// fightProperty is combined in.
			int tUnitConut = GetWarShip ().warshipInfo.GetUnitCount (GetType());

			//装备国器加成 天赋 之和 之后的属性
			fightProperty = (warShipFightPropertyTable / tUnitConut).CalculateAdditionFightProperty(GetWarShip ().warshipInfo.fightProperty);
			#endregion

			//合并属性
			tFightProperty.Merge (fightProperty);
		}
		//合并属性
		unit.GetDeFightProperty (tFightProperty);
    }
	/// <summary>
	/// Derives the state from this part's own hp. At 0 or below it is Wreck, below hpVolume it is
	/// CatchFire, and exactly at hpVolume it is Normal. If hp is above hpVolume, the previous state
	/// is kept.
	/// </summary>
	public void UpdateBattleState(float damage)
	{
		CombatStatus tUnitBattleState = unitBattleState;
		if (myFightProperty.hp <= 0) {tUnitBattleState = CombatStatus.Wreck;}	//战损状态 ( 计算自己的血量 )
        else if (myFightProperty.hp < myFightProperty.hpVolume) { tUnitBattleState = CombatStatus.CatchFire; }							//起火状态
        else if (myFightProperty.hp <= myFightProperty.hpVolume) { tUnitBattleState = CombatStatus.Normal; }							// 正常状态  ( 理论上 不会到 )
        // The view update and the wreck notices happen only on a state change, so repeated hits on
        // a wrecked part do not announce it again.
        if (tUnitBattleState != unitBattleState)
        {
            unitBattleState = tUnitBattleState;
            if (unitView != null)
            {
                unitView.UpdateState(damage);
            }

            if (unitBattleState == CombatStatus.Wreck)
			{
				// 单元被击破提示
				if (GetWarShip ().shipView.bloodText) {
                    GetWarShip ().shipView.bloodText.Add ("[" + UnitInfo.GetUnitTypeName (GetType()) + "]" + Config.ConfigString[7], Color.yellow, 1.0f, Vector3.zero, 30);
				}
                FightPanel panel = (FightPanel)PanelManager.GetInstance().GetPanel(Config.FightPanel);
                if(panel != null)
                {
                    // For our ship, the warship goes in the first argument with false; for an
                    // enemy ship, it goes in the second argument with true.
                    if(GetWarShip().warShip.team == FightCamp.Our)
                    {
                        panel.fightTips.ShipUnitDestory(GetWarShip().warShip, null, this, false);
                    }
                    else
                    {
                        panel.fightTips.ShipUnitDestory(null, GetWarShip().warShip, this, true);
                    }
                }
			}

        }
	}

    /// <summary>
    /// 获取单元基础信息
    /// </summary>
    /// <returns>The unit info.</returns>
    public UnitSystemType GetUnitSystemType()
    {
        // The id is cast through byte, so only its low 8 bits select the UnitSystemType.
        return (UnitSystemType)(byte)info.systemTypeId;       
    }

    public UnitInfo GetUnitInfo()
    {
        return info;
    }
	
	//修复部件
	public void RepairUnit(int unitTypeId)
    {
		// Every part of the matching type is restored to full hp and Normal. The call always
		// forwards, so all same-type parts along the chain are repaired.
		if(unitTypeId == (byte)GetType())
        {
			SetUnitBattleState(CombatStatus.Normal);
            myFightProperty.hp = myFightProperty.hpVolume;
            //特效放于 ShipSpace 中的 Repair()
		}
		unit.RepairUnit(unitTypeId);
    }
	
	//修复所有部件
	public void RepairAllUnits()
    {
		// Any state other than Normal, whether CatchFire or Wreck, is restored to full hp.
		if(GetUnitBattleState() != CombatStatus.Normal)
        {
			//战损状态 
			SetUnitBattleState(CombatStatus.Normal);
            myFightProperty.hp = myFightProperty.hpVolume;
            //特效放于 ShipSpace 中的 Repair()
		}
		unit.RepairAllUnits();
    }

	#region  逻辑
    public int GetId() { return id; }
    public void SetId(int id) { this.id = id; }
    public IUnit GetUnit() { return unit; }
    public UnitType GetType() { return type; }
    public void SetType(UnitType type) { this.type = type; }
    public void SetComponent(IUnit unit)
    {
        this.unit = unit;
        unit.SetParentComponent(this);
    }
    public void SetParentComponent(IUnit unit) { parentUnit = unit; }
    public IUnit GetParentComponent() { return parentUnit; }
	public void Damage(IUnit targetUnit, float damageValue)
	{
        UnitDecorator tTargetUnit = (UnitDecorator)targetUnit;
        //战舰自身不处理该消息
        if (!(unit is WarshipComponent) && tTargetUnit.infoId == infoId && tTargetUnit.GetId() == GetId() && tTargetUnit.GetType() == GetType())
        {
            // Unlike BeAttack, this does not clamp at zero or update the battle state.
            myFightProperty.hp -= damageValue;
        }
		unit.Damage(targetUnit, damageValue);
	}
    public Vector3 GetCoordinate() { return coordinate; }
    public void SetCoordinate(Vector3 coordinate) { this.coordinate = coordinate; }
    /// <summary>
    /// 设置单位的坐标
    /// </summary>
    /// <param name="typeId">单位类型ID</param>
    /// <param name="unitId">单位ID</param>
    /// <param name="coordinate">坐标位置</param>
	public void SetCoordinate(UnitType typeId, int unitId, Vector3 coordinate, Unit tUnitView)
    {
        // Only the matching slot takes the coordinate and view, and it binds the view back to
        // itself through SetData.
        if (typeId == this.GetType() && unitId == this.GetId())
        {
            SetCoordinate(coordinate);
            unitView = tUnitView;
            unitView.SetData(this);
        }
        unit.SetCoordinate(typeId, unitId, coordinate, tUnitView);
    }
    //获得所有单位的修理费用（单元百分比破损没有修理费用）
    public float GetAllUnitsRepairFee()
    {
        float tSumRepairFee = unit.GetAllUnitsRepairFee();
        if(GetUnitBattleState() != CombatStatus.Normal)
        {
            // Each damaged part adds its missing fraction of hp. For example, hpVolume 200 with hp
            // 150 adds 0.25. The innermost WarshipComponent contributes 0.
            return ((myFightProperty.hpVolume - myFightProperty.hp) / myFightProperty.hpVolume) + tSumRepairFee;
        }
        return tSumRepairFee;

    }
    //获得单位列表 ( 用于维修战舰 )
    public List<IUnit> GetUnitsInfo()
    {
        // The innermost link returns a new empty list, and each damaged decorator appends itself
        // on the way out, so the list runs from inner links to outer ones.
        List<IUnit> tUnitsInfo = unit.GetUnitsInfo();
        if (GetUnitBattleState() != CombatStatus.Normal)
        {
            tUnitsInfo.Add(this);
        }
        return tUnitsInfo;
    }
    //判断战舰上的所有单位是否是死亡状态
    public bool IsDead()
    {
       // Only the ship's hp decides this, because the call goes straight to the chain's end. This
       // part's own hp is not checked.
       return unit.IsDead();
    }
    /// <summary>
    /// 设置部件一级ID
    /// </summary>
    /// <param name="id">Identifier.</param>
    public void SetInfoId(int id)
    {
        infoId = id;
        // Both property objects are rebuilt from the pool tables, which discards any hp set
        // earlier.
        fightProperty = info.fightPropertyTable.CalculateToFightProperty(new FightProperty ());	//强化后的
        myFightProperty = info.myselfFightPropertyTable.CalculateToFightProperty(new FightProperty ());
    }
    public void SetHp(int hp)
    {
       // No clamping is applied; the caller supplies a value within 0..hpVolume.
       myFightProperty.hp = hp;
    }

	// 用于船坞单元升级后继承血量，最大血量的继承
	public void SetHpVolume(int hp)
	{
		myFightProperty.hpVolume = hp;
	}

	// 用于船坞单元升级后继承血量，最大血量的继承
	public void SetHpVolume()
	{
		// Makes the current hp the new maximum, so the part reads as full afterward.
		myFightProperty.hpVolume = myFightProperty.hp;
	}

	public void InitHp()
	{
		// This reads the pool table's hpVolume, not myFightProperty.hpVolume, so an hpVolume set
		// with SetHpVolume is not used here.
		myFightProperty.hp = info.myselfFightPropertyTable.hpVolume;
	}
	public FightProperty GetMyFightProperty() {
		return myFightProperty;
	}
	public FightProperty GetFightProperty() {
		return fightProperty;
	}

	public void WriteToServer(ByteBuffer reportBuffer)
    {
        //序列部件信息
        reportBuffer.WriteByte((byte)GetType() );
        // Each record is 8 bytes: a type byte, a 16-bit infoId, an id byte and a 32-bit hp. The
        // inner links follow, and the ship's record comes last.
        reportBuffer.WriteInt16((short)infoId );
        reportBuffer.WriteByte((byte)id );
        reportBuffer.WriteInt32((int)myFightProperty.hp);
        Debug.Log("Type = " + (byte)GetType() + "\tInfoID = " + infoId + "\tID = " + id + "\thealth = " + myFightProperty.hp);
        unit.WriteToServer(reportBuffer);
    }
	#endregion

	#region 维修价格
	public int GetRepairGold()
    {
        
            // Scales the full repair gold by the missing fraction of hp. For example, hpVolume
            // 200, hp 50 and repairNeedGold 400 give 0.75 × 400 = 300.
            return (int)(((myFightProperty.hpVolume - myFightProperty.hp) * 1.0f / myFightProperty.hpVolume ) * GetUnitInfo().repairNeedGold * 1f);


    }

    public List<Currency> GetRepairCurrency()
    {
        return UnitPool.GetUnitInfo(infoId).RepairNeedCurrencyList;
    }
	#endregion

	#region 升级
    /// <summary>
    /// 开始升级
    /// </summary>
    /// <param name="t_time"></param>
    public void StartLevelUp(float t_time)
    {
        // If t_time is 0 or less, SetLevelUpTime does nothing, leaving the flag set while the
        // state stays unchanged.
        IsFinishLevelUp = true;
        SetLevelUpTime(t_time);
    }
    /// <summary>
    /// 开始等待
    /// </summary>
    public void StartWaiting()
    {
        // WAITING is not NORMAL, so IsCanLevelUp returns false while a part waits.
        unitState = UnitState.WAITING;
    }
    public void CancelLevelUp()
    {
        // A zero time fails the time > 0 guard, so this call changes nothing; the lines below do
        // the actual reset.
        SetLevelUpTime(0);
        IsFinishLevelUp = false;
        if (LevelUpTime != null)
        {
            LevelUpTime.currentTime = 0;
        }
        unitState = UnitState.NORMAL;
    }
    public void SetLevelUpTime(float time)
    {
        if(time > 0)
        {
            unitState = UnitState.UPLEVELING;
            // The timer is created and subscribed only once. Later calls only reset currentTime,
            // so SendFinishLevelUp is never attached twice.
            if (LevelUpTime == null)
            {
                LevelUpTime = TimeManager.GetInstance().AddTime(time);
                LevelUpTime.onFinish += SendFinishLevelUp;
            }
            else
            {
                LevelUpTime.currentTime = time;
            }
            IsFinishLevelUp = true;
        }
    }
    public void SendFinishLevelUp()
    {
        if (IsFinishLevelUp)
        {
            ShipHouseAction.GetInstance().FinishLevelUp(GetWarShip().id, GetType(), 0);
            IsFinishLevelUp = false;
        }
    }
    /// <summary>
    /// 完成升级后要设置的数据
    /// </summary>
    public void FinishLevelUp()
    {
        unitState = UnitState.NORMAL;
        if(LevelUpTime != null)
        {
            LevelUpTime.currentTime = 0;
        }
        // info is read before the assignment, so infoId moves to the next level's record. The
        // property objects are not rebuilt here.
        infoId = info.nextLevelId;
        IsFinishLevelUp = false;
    }
    public MyTime GetLevelUpTime()
    {
        return this.LevelUpTime;
    }
    /// <summary>
    /// 获取战船
    /// </summary>
    /// <returns></returns>
    public AbsWarship GetWarShip()
    {
        return unit.GetWarShip();
    }
    /// <summary>
    /// 根据类型获取单位数量
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public int GetUnitCountByType(UnitType type)
    {
        if (this.GetType() == type)
        {
            // Each matching link adds 1 to the count that comes back from the inner links;
            // WarshipComponent starts it at 0.
            return unit.GetUnitCountByType(type) + 1;
        }
        else
        {
            return unit.GetUnitCountByType(type);
        }
    }

    public void ReSetHp()
    {
        this.myFightProperty.hp = this.myFightProperty.hpVolume;
        this.unitBattleState = CombatStatus.Normal;
        // Full hp and Normal state are restored on every link down the chain.
        this.unit.ReSetHp();
    }

    /// <summary>
    /// 是否可以升级
    /// </summary>
    /// <returns></returns>
    public bool IsCanLevelUp()
    {
        AbsWarship warShip = GetWarShip();
		recipesInfo tRecInfo = GetRecInfo ();
		BackpackController backpackController = (BackpackController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Backpack);
		CurrencyController currencyController = (CurrencyController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CURRENCY);
        ShipHouseController shipHouseController = (ShipHouseController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse);

        // Only the first part of this type in the warship's collection may level up; any other
        // same-type part gets false.
        List<UnitDecorator> tUnitDecoratorsList = GetWarShip().GetUnitCollection().GetTypeUnitList(GetType());
        if(tUnitDecoratorsList.Count > 0)
        {
            UnitDecorator tUnitDecorator = tUnitDecoratorsList[0];
            if (tUnitDecorator != this)
            {
                return false;
            }
        }
		bool tResult = false;
        // A nextLevelId of 0 means there is no next record. The part's level must also be below
        // the warship's maxLevel.
        if (info.nextLevelId != 0 && info.lv < warShip.warshipInfo.maxLevel)
        {
            tResult = true;
        }
		if (tResult)
		{
			tResult = currencyController.IsHaveCurrency(tRecInfo.CurrencyList);
		}
		if (tResult)
		{
			// IDs and Nums are parallel lists read at the same index. One missing item is enough
			// to make the result false.
			for (int i = 0, n = tRecInfo.IDs.Count; i < n; i++)
			{
				if(!backpackController.IsHaveItem(tRecInfo.IDs[i], tRecInfo.Nums[i]))
				{
					tResult = false;
				}
			}
		}
        if (tResult)
        {
            if (unitState != UnitState.NORMAL)
            {
                tResult = false;
            }
            else
            {
                tResult = true;
            }
        }
		return tResult;
    }
	#endregion

	#region  配方信息
    public recipesInfo GetRecInfo()
    {
        AbsWarship tWarship = GetWarShip();
        // The recipe is keyed by the part's info id and the warship's level, not the part's own
        // level.
        return RecipesPool.GetInfo (info.id, tWarship.GetWarshipInfo ().lv);
    }
	#endregion

	public static implicit operator bool (UnitDecorator ud) 
	{
		// The cast to object makes this a plain reference check, so the check does not call this
		// operator again.
		if ((object)ud == null)
			return false;
		else 
			return true;
	}
}
