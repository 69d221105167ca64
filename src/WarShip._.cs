/*
 * Acts as the innermost link of the unit chain and wraps the AbsWarship itself. It turns a shell
 * hit into damage to the ship's own hp and drives the hit display, rage and battle-mode
 * bookkeeping. Its other IUnit members are no-ops or return base values (Normal, 0, an empty
 * list), which ends the recursive calls coming from the decorators.
 */
using UnityEngine;
using System.Collections.Generic;
using Util;

/// <summary>
/// 战船类
/// </summary>
public class WarshipComponent : IUnit
{
    private AbsWarship ship;    //战船
	protected CombatStatus unitBattleState = CombatStatus.Normal;
    /// <summary>
    /// The ship's property object is read on every access, so writes to hp here change the ship's
    /// own values.
    /// </summary>
    protected FightProperty fightProperty { get { return ship.GetMyFightProperty();} }
    public WarshipComponent() {}
    public WarshipComponent(AbsWarship ship) { this.ship = ship; }

    // Gun Hit
	public void BeAttack(Shell gunBullet)
	{
        // 安装炮弹伤害效果
        AbsWarship tShellFormShip = gunBullet.ship.shipData;
		FightProperty tShellFromShipFightProperty = tShellFormShip.GetFightProperty ();
		// The flat part is atk minus reduction plus deepened, scaled by percent terms in
		// ten-thousandths. For example, atk 1000, reduction 200 and deepened 50 give 850;
		// reductionPercent 2000 and deepenedPercent 1000 give 0.9; the result is 765.
		float tShellDamageForIntValue = (gunBullet.GetFightProperty().atk - ship.GetFightProperty().reduction + tShellFromShipFightProperty.deepened) * (1 - ship.GetFightProperty ().reductionPercent / 10000 + tShellFromShipFightProperty.deepenedPercent / 10000);

		#region 浮动伤害1%浮动
		//指挥官司伤害减少 1/2
		int tMainCannonCount = tShellFormShip.GetMainCannonAndPosCount();
		AbsWarship commaderShip =  battleController.GetCommaderShip(tShellFormShip);
		if(commaderShip != null && commaderShip.isDead)
		{
			tShellDamageForIntValue = tShellDamageForIntValue/2;
		}
		// Damage is floored at 10% of the shooter's entry attack per main cannon. For example,
		// 5000 over 4 cannons gives a floor of 125. The floor applies after the commander halving,
		// so halving cannot push damage below it.
		if (tShellDamageForIntValue < tShellFormShip.EnterBattleAttack / tMainCannonCount * 0.1f)
		{
			tShellDamageForIntValue = tShellFormShip.EnterBattleAttack / tMainCannonCount * 0.1f;
		}
		// This adds up to ±1% random spread after the floor, so the final value can fall slightly
		// below the floor.
		tShellDamageForIntValue += UnityEngine.Random.Range (-tShellDamageForIntValue * 0.01f, tShellDamageForIntValue * 0.01f);
		#endregion

		// The advanced-shell bonus is in ten-thousandths; the player's bonus also requires
		// playerCanUse.
		if(gunBullet.ship.team == FightCamp.Our && advancedShellController.playerCanUse && advancedShellController.myShellId != 0)
		{
			tShellDamageForIntValue += tShellDamageForIntValue *(AdvancedShellPool.getInfo(advancedShellController.myShellId).addDamageValue/10000f);
		}
		if(gunBullet.ship.team == FightCamp.Enemy && advancedShellController.enemyShellId != 0)
		{
			tShellDamageForIntValue += tShellDamageForIntValue *(AdvancedShellPool.getInfo(advancedShellController.enemyShellId).addDamageValue/10000f);
		}

		// 世界Boss战特殊伤害处理
		if(battleController.battleMode == BattleMode.WorldBoss && ship.isNPC)
		{
			WorldBossController tWorldBossController = (WorldBossController)GameManager.GetInstance().GetPlayer().GetHandler (HandlerType.WorldBoss);
			float percent = ship.GetFightProperty().hp / ship.GetFightProperty().hpVolume;
			// For a world-boss NPC that cannot yet be killed, hp is untouched once at or below 2%;
			// above that, hp is clamped at 1. Only after CanKillBoss does hp clamp at 0.
			if (!tWorldBossController.CanKillBoss && percent <= 0.02f)
			{

			}
			else if(tWorldBossController.CanKillBoss){
				fightProperty.hp = System.Math.Max(fightProperty.hp - tShellDamageForIntValue, 0);
			}
			else{
				fightProperty.hp = System.Math.Max(fightProperty.hp - tShellDamageForIntValue, 1);
			}
		}
		else
		{
			fightProperty.hp = System.Math.Max(fightProperty.hp - tShellDamageForIntValue, 0);
		}

        if (tShellDamageForIntValue > 0 && gunBullet.ship != null && gunBullet.ship.shipData != null)
        {
            // 登记伤害
            battleController.RecordShipDamage(gunBullet.isSpellBall, gunBullet.ship.shipData, tShellDamageForIntValue, (int)(tShellDamageForIntValue * gunBullet.ship.shipData.GetMainCannonAndPosCount()));
        }
        
        //显示伤害值
		if(ship.shipView.bloodText)
		{
			Vector3 percent = CameraControl.Instance.cam.WorldToViewportPoint (gunBullet.transform.position);
			// Lifts the number by a random 0 to 0.05 in viewport height.
			float randomY = UnityEngine.Random.Range (0f, 0.05f);
			percent = new Vector3 (percent.x, percent.y + randomY, percent.z);

            HUDNumText.NumType tType = HUDNumText.NumType.Hit;
            if (gunBullet.isSpellBall) { 
                tType = HUDNumText.NumType.SpellHit;
            }else if (gunBullet.IsCrit)
            {
                tType = HUDNumText.NumType.BigHit;
            }
			// RandomSpellHit overrides the spell, crit and plain types chosen above.
			if(gunBullet.isRandomSpell)
			{
				tType = HUDNumText.NumType.RandomSpellHit;
			}
			bool tIsSpell = false;
			if(gunBullet.isSpellBall){tIsSpell = true; }

			if(ship.shipView.bloodNumText != null)
			{
                ship.shipView.bloodNumText.Add((int)tShellDamageForIntValue, tType, 0.5f, Vector3.zero, tIsSpell);
			}

			if(battleController.battleMode == BattleMode.WorldBoss)
			{
				WorldBossController tWorldBossController = (WorldBossController)GameManager.GetInstance().GetPlayer().GetHandler (HandlerType.WorldBoss);
                if (tShellFormShip.id != tWorldBossController.BossId)
                {
                    battleController.DamageValue += (int)tShellDamageForIntValue;
                }
				// While fFireNum is below mFireNum, a hit on the first enemy ship sets its hp to 0
				// and resets both counters and CanKillBoss.
				if(tWorldBossController.fFireNum < tWorldBossController.mFireNum && GetWarShip() == battleController.enemyFightCorps.GetShipList()[0])
				{
					GetWarShip().GetMyFightProperty().hp = 0;
					tWorldBossController.fFireNum = 0;
					tWorldBossController.mFireNum = 0;
					tWorldBossController.CanKillBoss = false;
				}
			}
			else if(battleController.battleMode == BattleMode.GuildGuanka)
			{
				GuildGuankaController tWorldBossController = (GuildGuankaController)GameManager.GetInstance().GetPlayer().GetHandler (HandlerType.GuildGuanka);
				if(tShellFormShip.IsEnemy == false)
				{
					battleController.DamageValue += (int)tShellDamageForIntValue;
				}
			}

			//计算船的怒气
	        float tAddRagePercent = 40f/ gunBullet.ship.shipData.GetMainCannonAndPosCount();
	        ship.AddRageValue(tAddRagePercent);
		}

		//更新舰船的战斗状态
		UpdateBattleState(tShellDamageForIntValue);
    }


	public void UpdateBattleState(float damage)
	{
		CombatStatus tUnitBattleState = unitBattleState;
        // The maximum comes from the warship's combined properties, truncated to int, while hp
        // comes from its own properties.
        int hpVolume = (int)GetWarShip().GetFightProperty().hpVolume;
		if (fightProperty.hp == 0) {tUnitBattleState = CombatStatus.Wreck;}
        else if (fightProperty.hp > 0 && fightProperty.hp < hpVolume) {tUnitBattleState = CombatStatus.CatchFire;}
        else if (fightProperty.hp >= hpVolume) { tUnitBattleState = CombatStatus.Normal; }    
		
			// The view updates on every call, not only on a change of state.
			if(ship.shipView != null)
			{
				ship.shipView.UpdateState(damage);
			}else{
				Debug.LogError("Don't find the ship model!");
			}
			unitBattleState = tUnitBattleState;
	}
	
    public void Replace(IUnit targetUnit){}
	public void GetDeFightProperty (FightProperty tFightProperty) {}
    
	
	/// <summary>
	/// These ignore the unitBattleState field and always report Normal and NORMAL, so decorator
	/// checks that forward here never treat the ship as damaged.
	/// </summary>
	public CombatStatus GetUnitBattleState() { return CombatStatus.Normal; }
	public void SetUnitBattleState(CombatStatus unitBattleState) {  }
	public UnitState GetUnitState() { return UnitState.NORMAL; }
	public void SetUnitState(UnitState unitState) { }
	public void RepairUnit(int unitInfoId) {}
	public void RepairAllUnits() {}
	public float GetAllUnitsRepairFee()	{return 0;}
	public void SetComponent(IUnit unit) {}
	public void SetParentComponent(IUnit unit){ }
	public IUnit GetParentComponent() { return null; }
	public void Damage(IUnit targetUnit, float damageValue) {}
	public void SetCoordinate(UnitType typeId, int unitId, Vector3 coordinate, Unit tUnitView) {}
	/// <summary>
	/// A new empty list is the base that each damaged decorator appends to.
	/// </summary>
	public List<IUnit> GetUnitsInfo() {return new List<IUnit>(); }
	public bool IsDead() { if (fightProperty.hp > 0) { return false; } else { return true; } }
	public void WriteToServer(ByteBuffer reportBuffer) { 
		//单位信息
		reportBuffer.WriteByte(0);
		reportBuffer.WriteInt16(0);
		reportBuffer.WriteByte(0);
		reportBuffer.WriteInt32((int)fightProperty.hp);
        Debug.Log("Ship Health = " + fightProperty.hp);
	}
    public AbsWarship GetWarShip() { return ship; }
    public int GetUnitCountByType(UnitType type) { return 0; }
    public void ReSetHp() { }
	/// <summary>
	/// The handler is looked up again on every access.
	/// </summary>
	BattleController battleController {
		get{ 
			return (BattleController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE);
		}
	}

	AdvancedShellController advancedShellController {
		get{
			return ((AdvancedShellController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.AdvancedShell));
		}
	}

}
