/*
 * Declares the operations every link of a warship's unit chain offers: taking hits and damage,
 * repair and its fee, combat and unit state, linking child and parent components, placing views,
 * reporting to the server and counting units by type. Code can treat the whole chain through this
 * one type.
 */
using System.Collections.Generic;
using UnityEngine;
using Util;

/// <summary>
/// 战舰单元（装饰链）接口：链尾是 WarshipComponent，其余是各部件 UnitDecorator
/// </summary>
public interface IUnit
{
    void BeAttack(Shell gunBullet);
    void Replace(IUnit targetUnit);
    void GetDeFightProperty(FightProperty tFightProperty);
    CombatStatus GetUnitBattleState();
    void SetUnitBattleState(CombatStatus unitBattleState);
    UnitState GetUnitState();
    void SetUnitState(UnitState unitState);
    void RepairUnit(int unitInfoId);
    void RepairAllUnits();
    float GetAllUnitsRepairFee();
    void SetComponent(IUnit unit);
    void SetParentComponent(IUnit unit);
    IUnit GetParentComponent();
    void Damage(IUnit targetUnit, float damageValue);
    void SetCoordinate(UnitType typeId, int unitId, Vector3 coordinate, Unit tUnitView);
    List<IUnit> GetUnitsInfo();
    bool IsDead();
    void WriteToServer(ByteBuffer reportBuffer);
    AbsWarship GetWarShip();
    int GetUnitCountByType(UnitType type);
    void ReSetHp();
}
