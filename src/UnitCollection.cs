/*
 * Holds a ship's parts as a decorator chain: head starts as a WarshipComponent for the ship, and
 * each AddUnit wraps the current head in a new UnitDecorator that becomes the new head, so the
 * last part added is called first. unitList keeps the same parts in adding order for lookups by
 * type and id. The chain methods hand damage, property, coordinate, repair and serialization calls
 * to head. Clear and InitDefaultUnit rebuild from a bare component, and the server-response
 * methods apply replace and level-up steps to every part of one type.
 */
using System.Collections.Generic;
using UnityEngine;
using Util;

/// <summary>
/// 战船的单元集合：各部件 UnitDecorator 依次包裹 WarshipComponent 组成装饰链，
/// 伤害、属性、修理、升级都沿链传递
/// </summary>
public class UnitCollection
{
    private AbsWarship ship;
    /// <summary>
    /// Outermost link; every chain call enters here.
    /// </summary>
    private IUnit head;
    private List<UnitDecorator> unitList = new List<UnitDecorator>();

    public UnitCollection(AbsWarship ship)
    {
        this.ship = ship;
        head = new WarshipComponent(ship);
    }

    /// <summary>
    /// 按战船表配置装上默认部件（主炮按数量，其余各一个），id 从 1 开始
    /// </summary>
    public void InitDefaultUnit()
    {
        // Resets head and list first, so a repeated call does not stack parts onto an old chain.
        head = new WarshipComponent(ship);
        unitList.Clear();
        foreach (UnitOfWarshipInfo info in ship.warshipInfo.GetUnitOfWarshipInfo())
        {
            // Ids run from 1 to num per type, so a type with num 3 gets parts 1, 2 and 3.
            for (int i = 1; i <= info.num; i++)
            {
                AddUnit(info.type, info.defaultId, i);
            }
        }
        // Properties and hp are recomputed only after every part is on the chain.
        ship.ReSetFightProperty();
        ship.ReSetHp();
    }

    /// <summary>
    /// 装上一个部件（服务器下发或默认配置）
    /// </summary>
    public UnitDecorator AddUnit(UnitType type, int infoId, int id)
    {
        // An infoId of 0 or one missing from UnitPool adds nothing and returns null, leaving the
        // chain unchanged.
        if (infoId == 0 || UnitPool.GetUnitInfo(infoId) == null)
        {
            return null;
        }
        UnitDecorator unit = UnitFactory.CreateUnit(type) as UnitDecorator;
        if (unit == null)
        {
            return null;
        }
        unit.SetType(type);
        unit.SetId(id);
        unit.SetInfoId(infoId);
        // The previous head becomes the inner component, so parts added later wrap earlier ones.
        unit.SetComponent(head);
        head = unit;
        unitList.Add(unit);
        return unit;
    }

    public void Clear()
    {
        head = new WarshipComponent(ship);
        unitList.Clear();
    }

    public List<UnitDecorator> GetUnitList() { return unitList; }

    public List<UnitDecorator> GetAllUnit() { return unitList; }

    public List<UnitDecorator> GetUnitListByType(UnitType type)
    {
        // Matches on the part's own GetType returning UnitType, not System.Object.GetType.
        return unitList.FindAll(u => u.GetType() == type);
    }

    public List<UnitDecorator> GetTypeUnitList(UnitType type)
    {
        List<UnitDecorator> list = GetUnitListByType(type);
        // Sorts the fresh list from FindAll by id; unitList keeps its adding order.
        list.Sort((a, b) => a.GetId().CompareTo(b.GetId()));
        return list;
    }

    public UnitDecorator GetUnit(UnitType type, int id)
    {
        return unitList.Find(u => u.GetType() == type && u.GetId() == id);
    }

    public List<UnitType> GetUnitTypeListBySystemType(UnitSystemType systemType)
    {
        List<UnitType> list = new List<UnitType>();
        foreach (UnitDecorator unit in unitList)
        {
            if (unit.info != null && unit.GetUnitSystemType() == systemType && !list.Contains(unit.GetType()))
            {
                list.Add(unit.GetType());
            }
        }
        return list;
    }

    #region 链操作
    public void BeAttack(Shell gunBullet) { head.BeAttack(gunBullet); }
    public void GetDeFightProperty(FightProperty fightProperty) { head.GetDeFightProperty(fightProperty); }
    public void SetCoordinate(UnitType type, int unitId, Vector3 coordinate, Unit unitView) { head.SetCoordinate(type, unitId, coordinate, unitView); }
    public void ReSetHp() { head.ReSetHp(); }
    public void RepairAllUnits() { head.RepairAllUnits(); }
    public void WriteToServer(ByteBuffer buffer) { head.WriteToServer(buffer); }
    #endregion

    #region 服务器回应
    /// <summary>
    /// 替换部件（换成同类型的另一配置）
    /// </summary>
    public void OnReplaceUnit(UnitType type, int infoId)
    {
        foreach (UnitDecorator unit in GetUnitListByType(type))
        {
            unit.SetInfoId(infoId);
            unit.InitHp();
            unit.SetUnitBattleState(CombatStatus.Normal);
        }
    }

    public void OnRepairUnit(UnitType type, int infoId)
    {
        // Repair passes down the chain keyed by the type's byte value.
        head.RepairUnit((byte)type);
    }

    /// <summary>
    /// 申请替换部件
    /// </summary>
    public void ReplaceUnit(UnitType type, int infoId)
    {
        ShipHouseAction.GetInstance().ReplaceUnit((short)ship.id, (byte)type, (short)infoId);
    }

    public void StartLevelUp(UnitType type, float time)
    {
        foreach (UnitDecorator unit in GetUnitListByType(type))
        {
            unit.StartLevelUp(time);
        }
    }

    public void StartWaiting(UnitType type)
    {
        foreach (UnitDecorator unit in GetUnitListByType(type))
        {
            unit.StartWaiting();
        }
    }

    public void CancelLevelUp(UnitType type)
    {
        foreach (UnitDecorator unit in GetUnitListByType(type))
        {
            unit.CancelLevelUp();
        }
    }

    public void FinishLevelUp(UnitType type)
    {
        foreach (UnitDecorator unit in GetUnitListByType(type))
        {
            unit.FinishLevelUp();
            // Sets the part's infoId again after FinishLevelUp, then resets hp, in the same order
            // OnReplaceUnit uses.
            unit.SetInfoId(unit.infoId);
            unit.InitHp();
        }
    }
    #endregion
}
