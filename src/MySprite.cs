/// <summary>
/// Abstract base for a combat unit with three stat sets: fightProperty, whose hpVolume caps
/// healing; myFightProperty, which holds current hp; and buffAddFightProperty, the running total
/// that FightProperty.AddToSprite and RemoveFromSprite add to and subtract from. Subclasses supply
/// how the main set is read and written.
/// </summary>
public abstract class MySprite
{
	protected FightProperty fightProperty;

	protected FightProperty myFightProperty;

	public int id;

	public int cost;

	public int level;

	public AbsWarship enemyShip;

	public FightBuffController fightBuffController;

	public FightProperty buffAddFightProperty = new FightProperty();

	public int fightPower;

	public MySprite()
	{
		// Passes this sprite to its buff controller at construction time, before any subclass
		// constructor body runs.
		this.fightBuffController = new FightBuffController(this);
	}

	public abstract FightProperty GetFightProperty();

	public abstract void SetFightProperty(FightProperty fightProperty);

	public abstract FightProperty GetInfoFightProperty();

	public virtual void Init()
	{
		if (this.id == 0)
		{
			return;
		}
	}

	public int GetSpriteType()
	{
		return 0;
	}

	public MySprite CopyTo()
	{
		return null;
	}

	/// <summary>
	/// Adds to current hp and caps it at fightProperty.hpVolume; a negative amount lowers hp and is
	/// not floored at zero.
	/// </summary>
	public virtual void HealHealth(float hp)
	{
		this.myFightProperty.hp += hp;
		if (this.myFightProperty.hp > this.fightProperty.hpVolume)
		{
			this.myFightProperty.hp = this.fightProperty.hpVolume;
		}
	}

	/// <summary>
	/// Adds the amount to hpVolume on whatever GetFightProperty returns, then lowers current hp if
	/// it now exceeds that cap.
	/// </summary>
	public void SetHealthVolume(float hp)
	{
		FightProperty fightProperty = this.GetFightProperty();
		fightProperty.hpVolume += hp;
		if (this.myFightProperty.hp > fightProperty.hpVolume)
		{
			this.myFightProperty.hp = fightProperty.hpVolume;
		}
	}

	public int GetBattleEffectiveness()
	{
		return 0;
	}

	public FightProperty GetMyFightProperty()
	{
		return this.myFightProperty;
	}

	public FightProperty GetBuffAddFightProperty()
	{
		return this.buffAddFightProperty;
	}
}
