/*
 * Wraps a unit's combat data: SetData attaches a UnitDecorator and copies radius into it, isAlive
 * reads hp from it, UpdateState calls OnDie once the data reports Wreck, and mouse events pass to
 * the owning WarShip.
 */
using UnityEngine;

/// <summary>
/// Basic unit
/// </summary>
public class Unit : MonoBehaviour
{
	public byte IDinList;
	int uIndex;
	public UnitType unitType = UnitType.BOILER;
	//unit raddius
	public float radius = 1f;

    //unit data
    protected UnitDecorator unitData;

	public WarShip belongTo;
	public FightCamp team;

	void Start()
    {
        if (!unitData) {
			return;
		}
		unitData.Radius = radius;
    }

	public virtual void OnDie() {}
	/// <summary>
	/// With no data attached, the unit counts as alive.
	/// </summary>
	public bool isAlive
    {
        get
        {
			if (unitData != null)
			{
				return unitData.GetMyFightProperty().hp > 0;
			}
			return true;
        }
    }
	/// <summary>
	/// get unit index
	/// </summary>
	/// <returns></returns>
	public int GetIndex()
	{
		return this.uIndex;
	}

	public void SetIndex(int index)
    {
		this.uIndex = index;
    }
	public void SetData(UnitDecorator data) {
		unitData = data;
		unitData.Radius = radius;
	}

	public UnitDecorator GetUnitData() {
		return unitData;
	}

    public void UpdateState(float damage)
    {
        if (unitData == null)
        {
			return;
        }
		// OnDie is an empty virtual hook for subclasses, and it runs again on every call while the
		// data stays wrecked.
		if (unitData.GetUnitBattleState() == CombatStatus.Wreck)
		{
			OnDie();
		}
	}

	public void OnMouseEvent()
	{
		if (belongTo)
		{
			belongTo.OnMouseEvent();
		}
	}

}
