/// <summary>
/// Adds percent modifiers to FightProperty, in units where 10000 means +100%. Tables are summed
/// with MergeTable, averaged with the division operator, and applied to a base set either as a full
/// result (CalculateToFightProperty) or as just the bonus (CalculateAdditionFightProperty).
/// critHurt, reduction and deepened have no percent field and are only ever added flat.
/// </summary>
public class FightPropertyTable : FightProperty
{
	public float hpPercent;

	public float hpVolumePercent;

	public float atkPercent;

	public float hitPercent;

	/// <summary>
	/// The four percent fields from here through resistCritPercent are ints, so dividing the table
	/// rounds them toward zero.
	/// </summary>
	public int rangePercent;

	public int dodgePercent;

	public int critPercent;

	public int resistCritPercent;

	public float atkSpeedPercent;

	public float speedPercent;

	/// <summary>
	/// Sums every flat and percent field of the argument into this table in place; a null argument
	/// changes nothing.
	/// </summary>
	public void MergeTable(FightPropertyTable oTable)
	{
		if (oTable == null)
		{
			return;
		}
		this.hp += oTable.hp;
		this.hpVolume += oTable.hpVolume;
		this.atk += oTable.atk;
		this.hit += oTable.hit;
		this.atkSpeed += oTable.atkSpeed;
		this.speed += oTable.speed;
		this.range += oTable.range;
		this.dodge += oTable.dodge;
		this.crit += oTable.crit;
		this.critHurt += oTable.critHurt;
		this.resistCrit += oTable.resistCrit;
		this.reduction += oTable.reduction;
		this.reductionPercent += oTable.reductionPercent;
		this.deepened += oTable.deepened;
		this.deepenedPercent += oTable.deepenedPercent;
		this.hpPercent += oTable.hpPercent;
		this.hpVolumePercent += oTable.hpVolumePercent;
		this.atkPercent += oTable.atkPercent;
		this.hitPercent += oTable.hitPercent;
		this.atkSpeedPercent += oTable.atkSpeedPercent;
		this.speedPercent += oTable.speedPercent;
		this.rangePercent += oTable.rangePercent;
		this.dodgePercent += oTable.dodgePercent;
		this.critPercent += oTable.critPercent;
		this.resistCritPercent += oTable.resistCritPercent;
	}

	/// <summary>
	/// Builds a full stat set as (base + flat) times (1 + percent / 10000). Example: base atk 1000,
	/// flat atk 200, atkPercent 1500 gives 1200 * 1.15 = 1380. The flat bonus is added before
	/// scaling, so it is scaled too.
	/// </summary>
	public FightProperty CalculateToFightProperty(FightProperty spriteFightProperty)
	{
		return new FightProperty
		{
			hp = (spriteFightProperty.hp + this.hp) * (1f + this.hpPercent / 10000f),
			hpVolume = (spriteFightProperty.hpVolume + this.hpVolume) * (1f + this.hpVolumePercent / 10000f),
			atk = (spriteFightProperty.atk + this.atk) * (1f + this.atkPercent / 10000f),
			hit = (spriteFightProperty.hit + this.hit) * (1f + this.hitPercent / 10000f),
			atkSpeed = (spriteFightProperty.atkSpeed + this.atkSpeed) * (1f + this.atkSpeedPercent / 10000f),
			speed = (spriteFightProperty.speed + this.speed) * (1f + this.speedPercent / 10000f),
			range = (spriteFightProperty.range + this.range) * (1f + (float)this.rangePercent / 10000f),
			dodge = (spriteFightProperty.dodge + this.dodge) * (1f + (float)this.dodgePercent / 10000f),
			crit = (spriteFightProperty.crit + this.crit) * (1f + (float)this.critPercent / 10000f),
			critHurt = spriteFightProperty.critHurt + this.critHurt,
			resistCrit = (spriteFightProperty.resistCrit + this.resistCrit) * (1f + (float)this.resistCritPercent / 10000f),
			reduction = spriteFightProperty.reduction + this.reduction,
			reductionPercent = spriteFightProperty.reductionPercent + this.reductionPercent,
			deepened = spriteFightProperty.deepened + this.deepened,
			deepenedPercent = spriteFightProperty.deepenedPercent + this.deepenedPercent
		};
	}

	/// <summary>
	/// Builds only the increase: base times percent / 10000 plus flat, without scaling the flat
	/// part. With the same numbers as above, 1000 * 0.15 + 200 = 350, which is 30 less than the 380
	/// gained through CalculateToFightProperty.
	/// </summary>
	public FightProperty CalculateAdditionFightProperty(FightProperty spriteFightProperty)
	{
		return new FightProperty
		{
			hp = spriteFightProperty.hp * (this.hpPercent / 10000f) + this.hp,
			hpVolume = spriteFightProperty.hpVolume * (this.hpVolumePercent / 10000f) + this.hpVolume,
			atk = spriteFightProperty.atk * (this.atkPercent / 10000f) + this.atk,
			hit = spriteFightProperty.hit * (this.hitPercent / 10000f) + this.hit,
			atkSpeed = spriteFightProperty.atkSpeed * (this.atkSpeedPercent / 10000f) + this.atkSpeed,
			speed = spriteFightProperty.speed * (this.speedPercent / 10000f) + this.speed,
			range = spriteFightProperty.range * ((float)this.rangePercent / 10000f) + this.range,
			dodge = spriteFightProperty.dodge * ((float)this.dodgePercent / 10000f) + this.dodge,
			crit = spriteFightProperty.crit * ((float)this.critPercent / 10000f) + this.crit,
			critHurt = this.critHurt,
			resistCrit = spriteFightProperty.resistCrit * ((float)this.resistCritPercent / 10000f) + this.resistCrit,
			reduction = this.reduction,
			reductionPercent = this.reductionPercent,
			deepened = this.deepened,
			deepenedPercent = this.deepenedPercent
		};
	}

	/// <summary>
	/// Copies flat and percent fields into a new table. It hides the base CopyTo rather than
	/// overriding it, so a call through a FightProperty-typed reference returns a plain
	/// FightProperty without the percent fields.
	/// </summary>
	public FightPropertyTable CopyTo()
	{
		return new FightPropertyTable
		{
			hp = this.hp,
			hpVolume = this.hpVolume,
			atk = this.atk,
			hit = this.hit,
			atkSpeed = this.atkSpeed,
			speed = this.speed,
			range = this.range,
			dodge = this.dodge,
			crit = this.crit,
			critHurt = this.critHurt,
			resistCrit = this.resistCrit,
			reduction = this.reduction,
			reductionPercent = this.reductionPercent,
			deepened = this.deepened,
			deepenedPercent = this.deepenedPercent,
			hpPercent = this.hpPercent,
			hpVolumePercent = this.hpVolumePercent,
			atkPercent = this.atkPercent,
			hitPercent = this.hitPercent,
			atkSpeedPercent = this.atkSpeedPercent,
			speedPercent = this.speedPercent,
			rangePercent = this.rangePercent,
			dodgePercent = this.dodgePercent,
			critPercent = this.critPercent,
			resistCritPercent = this.resistCritPercent
		};
	}

	/// <summary>
	/// Divides every field by count to average summed tables. The int percent fields use integer
	/// division, so rangePercent 7 / 2 gives 3. A count of 0 turns the float fields into infinity
	/// or NaN and throws DivideByZeroException on the int fields.
	/// </summary>
	public static FightPropertyTable operator /(FightPropertyTable fightProperty, int count)
	{
		return new FightPropertyTable
		{
			hp = fightProperty.hp / (float)count,
			hpVolume = fightProperty.hpVolume / (float)count,
			atk = fightProperty.atk / (float)count,
			hit = fightProperty.hit / (float)count,
			atkSpeed = fightProperty.atkSpeed / (float)count,
			speed = fightProperty.speed / (float)count,
			range = fightProperty.range / (float)count,
			dodge = fightProperty.dodge / (float)count,
			crit = fightProperty.crit / (float)count,
			critHurt = fightProperty.critHurt / (float)count,
			resistCrit = fightProperty.resistCrit / (float)count,
			reduction = fightProperty.reduction / (float)count,
			reductionPercent = fightProperty.reductionPercent / (float)count,
			deepened = fightProperty.deepened / (float)count,
			deepenedPercent = fightProperty.deepenedPercent / (float)count,
			hpPercent = fightProperty.hpPercent / (float)count,
			hpVolumePercent = fightProperty.hpVolumePercent / (float)count,
			atkPercent = fightProperty.atkPercent / (float)count,
			hitPercent = fightProperty.hitPercent / (float)count,
			atkSpeedPercent = fightProperty.atkSpeedPercent / (float)count,
			speedPercent = fightProperty.speedPercent / (float)count,
			rangePercent = fightProperty.rangePercent / count,
			dodgePercent = fightProperty.dodgePercent / count,
			critPercent = fightProperty.critPercent / count,
			resistCritPercent = fightProperty.resistCritPercent / count
		};
	}
}
