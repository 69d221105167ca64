/*
 * Holds one set of combat stats as floats and combines sets with each other: they are copied,
 * added (Merge, MergeToNew), subtracted (DeductTable, GetAbateNumericGap), or pushed onto and
 * pulled off a MySprite's buff accumulator (AddToSprite, RemoveFromSprite). The same fields can be
 * read and written through a FightPropertyType key, listed as type/value pairs, and folded into
 * one fightPower score. hp is current health and hpVolume its cap, and DeductTable and
 * RemoveFromSprite pull hp back under the cap after lowering it. Most methods that take a second
 * set treat null as a no-op or as zeros; GetAbateNumericGap does not.
 */
using System.Collections.Generic;

public class FightProperty
{
	public const float MaxAtkSpeed = 50f;

	/// <summary>
	/// Current health; DeductTable, RemoveFromSprite and MySprite.HealHealth clamp it to an
	/// hpVolume.
	/// </summary>
	public float hp;

	/// <summary>
	/// Health cap that hp is held under when the cap shrinks.
	/// </summary>
	public float hpVolume;

	public float atk;

	public float hit;

	public float atkSpeed;

	public float speed;

	public float range;

	public float dodge;

	public float crit;

	public float resistCrit;

	public float critHurt;

	/// <summary>
	/// Not copied by CopyTo or set by MergeToNew, so those results leave it null.
	/// </summary>
	public MySprite sprite;

	public float reduction;

	public float reductionPercent;

	public float deepened;

	public float deepenedPercent;

	/// <summary>
	/// Weighted score in which hit, atkSpeed and critHurt count relative to baselines of 8000, 15
	/// and 20000. Example: atk 1000, hpVolume 20000, hit 8000, atkSpeed 15, critHurt 20000, all
	/// else 0 gives 1000 + 2000 + 0 + 0 = 3000.
	/// </summary>
	public float fightPower
	{
		get
		{
			return this.atk + this.hpVolume / 10f + (this.hit - 8000f) * this.atk / 12000f + this.dodge * this.atk / 12000f + this.crit * this.atk / 13000f + this.resistCrit * this.atk / 15000f + this.atk * (this.atkSpeed / 15f - 1f) + (this.critHurt - 20000f) * 60f;
		}
	}

	/// <summary>
	/// Field-by-field copy of every stat, so later changes to either object don't touch the other.
	/// </summary>
	public FightProperty CopyTo()
	{
		return new FightProperty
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
			deepenedPercent = this.deepenedPercent
		};
	}

	/// <summary>
	/// Subtracts every stat of the argument from this set in place, except hp, which is only
	/// clamped; a null argument changes nothing.
	/// </summary>
	public void DeductTable(FightProperty fightProperty)
	{
		if (fightProperty == null)
		{
			return;
		}
		this.hpVolume -= fightProperty.hpVolume;
		// Keeps hp within the lowered cap: hp 500 with hpVolume 600 minus 200 leaves both at 400.
		if (this.hp > this.hpVolume)
		{
			this.hp = this.hpVolume;
		}
		this.atk -= fightProperty.atk;
		this.hit -= fightProperty.hit;
		this.atkSpeed -= fightProperty.atkSpeed;
		this.speed -= fightProperty.speed;
		this.range -= fightProperty.range;
		this.dodge -= fightProperty.dodge;
		this.crit -= fightProperty.crit;
		this.critHurt -= fightProperty.critHurt;
		this.resistCrit -= fightProperty.resistCrit;
		this.reduction -= fightProperty.reduction;
		this.reductionPercent -= fightProperty.reductionPercent;
		this.deepened -= fightProperty.deepened;
		this.deepenedPercent -= fightProperty.deepenedPercent;
	}

	/// <summary>
	/// Returns p1 minus p2 for each stat without reading this instance; a null p1 or p2 throws
	/// NullReferenceException.
	/// </summary>
	public FightProperty GetAbateNumericGap(FightProperty p1, FightProperty p2)
	{
		return new FightProperty
		{
			hp = p1.hp - p2.hp,
			hpVolume = p1.hpVolume - p2.hpVolume,
			atk = p1.atk - p2.atk,
			hit = p1.hit - p2.hit,
			atkSpeed = p1.atkSpeed - p2.atkSpeed,
			speed = p1.speed - p2.speed,
			range = p1.range - p2.range,
			dodge = p1.dodge - p2.dodge,
			crit = p1.crit - p2.crit,
			critHurt = p1.critHurt - p2.critHurt,
			resistCrit = p1.resistCrit - p2.resistCrit,
			reduction = p1.reduction - p2.reduction,
			reductionPercent = p1.reductionPercent - p2.reductionPercent,
			deepened = p1.deepened - p2.deepened,
			deepenedPercent = p1.deepenedPercent - p2.deepenedPercent
		};
	}

	/// <summary>
	/// Adds this set onto the sprite's buff accumulator, so calling RemoveFromSprite with the same
	/// set afterwards takes the same amounts back off.
	/// </summary>
	public void AddToSprite(MySprite sprite)
	{
		if (sprite == null)
		{
			return;
		}
		FightProperty buffAddFightProperty = sprite.GetBuffAddFightProperty();
		buffAddFightProperty.hp += this.hp;
		buffAddFightProperty.hpVolume += this.hpVolume;
		// Floors the accumulated buff hp at zero, so a negative hp can push it no lower than 0.
		if (buffAddFightProperty.hp < 0f)
		{
			buffAddFightProperty.hp = 0f;
		}
		buffAddFightProperty.atk += this.atk;
		buffAddFightProperty.hit += this.hit;
		buffAddFightProperty.atkSpeed += this.atkSpeed;
		buffAddFightProperty.speed += this.speed;
		buffAddFightProperty.range += this.range;
		buffAddFightProperty.dodge += this.dodge;
		buffAddFightProperty.crit += this.crit;
		buffAddFightProperty.critHurt += this.critHurt;
		buffAddFightProperty.resistCrit += this.resistCrit;
		buffAddFightProperty.reduction += this.reduction;
		buffAddFightProperty.reductionPercent += this.reductionPercent;
		buffAddFightProperty.deepened += this.deepened;
		buffAddFightProperty.deepenedPercent += this.deepenedPercent;
	}

	/// <summary>
	/// Undoes AddToSprite by subtracting each stat from the sprite's buff accumulator; a null
	/// sprite changes nothing.
	/// </summary>
	public void RemoveFromSprite(MySprite sprite)
	{
		if (sprite == null)
		{
			return;
		}
		FightProperty buffAddFightProperty = sprite.GetBuffAddFightProperty();
		buffAddFightProperty.hpVolume -= this.hpVolume;
		buffAddFightProperty.hp -= this.hp;
		// Runs after the hpVolume subtraction, so the sprite's own current hp is compared with the
		// cap GetFightProperty reports at that point and lowered to it if higher.
		if (sprite.GetMyFightProperty().hp > sprite.GetFightProperty().hpVolume)
		{
			sprite.GetMyFightProperty().hp = sprite.GetFightProperty().hpVolume;
		}
		buffAddFightProperty.atk -= this.atk;
		buffAddFightProperty.hit -= this.hit;
		buffAddFightProperty.atkSpeed -= this.atkSpeed;
		buffAddFightProperty.speed -= this.speed;
		buffAddFightProperty.range -= this.range;
		buffAddFightProperty.dodge -= this.dodge;
		buffAddFightProperty.crit -= this.crit;
		buffAddFightProperty.critHurt -= this.critHurt;
		buffAddFightProperty.resistCrit -= this.resistCrit;
		buffAddFightProperty.reduction -= this.reduction;
		buffAddFightProperty.reductionPercent -= this.reductionPercent;
		buffAddFightProperty.deepened -= this.deepened;
		buffAddFightProperty.deepenedPercent -= this.deepenedPercent;
	}

	/// <summary>
	/// Adds every stat of the argument into this set in place, hp included, with no clamping; null
	/// leaves it unchanged.
	/// </summary>
	public void Merge(FightProperty oFightProperty)
	{
		if (oFightProperty == null)
		{
			return;
		}
		this.hp += oFightProperty.hp;
		this.hpVolume += oFightProperty.hpVolume;
		this.atk += oFightProperty.atk;
		this.hit += oFightProperty.hit;
		this.atkSpeed += oFightProperty.atkSpeed;
		this.speed += oFightProperty.speed;
		this.range += oFightProperty.range;
		this.dodge += oFightProperty.dodge;
		this.crit += oFightProperty.crit;
		this.critHurt += oFightProperty.critHurt;
		this.resistCrit += oFightProperty.resistCrit;
		this.reduction += oFightProperty.reduction;
		this.reductionPercent += oFightProperty.reductionPercent;
		this.deepened += oFightProperty.deepened;
		this.deepenedPercent += oFightProperty.deepenedPercent;
	}

	/// <summary>
	/// Sums this set and the argument into a fresh object and leaves both inputs unchanged.
	/// </summary>
	public FightProperty MergeToNew(FightProperty oFightProperty)
	{
		FightProperty fightProperty = new FightProperty();
		// A null argument becomes an all-zero set, so the result is then a copy of this one.
		if (oFightProperty == null)
		{
			oFightProperty = new FightProperty();
		}
		fightProperty.hp = this.hp + oFightProperty.hp;
		fightProperty.hpVolume = this.hpVolume + oFightProperty.hpVolume;
		fightProperty.atk = this.atk + oFightProperty.atk;
		fightProperty.hit = this.hit + oFightProperty.hit;
		fightProperty.atkSpeed = this.atkSpeed + oFightProperty.atkSpeed;
		fightProperty.speed = this.speed + oFightProperty.speed;
		fightProperty.range = this.range + oFightProperty.range;
		fightProperty.dodge = this.dodge + oFightProperty.dodge;
		fightProperty.crit = this.crit + oFightProperty.crit;
		fightProperty.critHurt = this.critHurt + oFightProperty.critHurt;
		fightProperty.resistCrit = this.resistCrit + oFightProperty.resistCrit;
		fightProperty.reduction = this.reduction + oFightProperty.reduction;
		fightProperty.reductionPercent = this.reductionPercent + oFightProperty.reductionPercent;
		fightProperty.deepened = this.deepened + oFightProperty.deepened;
		fightProperty.deepenedPercent = this.deepenedPercent + oFightProperty.deepenedPercent;
		return fightProperty;
	}

	private void AddPro(List<FightPropertyTypeValue> list, FightPropertyType type, float v)
	{
		FightPropertyTypeValue fightPropertyTypeValue = new FightPropertyTypeValue();
		fightPropertyTypeValue.type = type;
		fightPropertyTypeValue.tValue = v;
		list.Add(fightPropertyTypeValue);
	}

	/// <summary>
	/// Lists stats as type/value pairs, skipping zero values unless isAll is set, in which case
	/// every one of the 15 stats appears. The order is fixed, with critHurt last; for a set where
	/// only atk is 50 the list is the single pair (atk, 50).
	/// </summary>
	public List<FightPropertyTypeValue> GetAvailableProperty(bool isAll = false)
	{
		List<FightPropertyTypeValue> list = new List<FightPropertyTypeValue>();
		if (this.hp != 0f || isAll)
		{
			this.AddPro(list, FightPropertyType.hp, this.hp);
		}
		if (this.hpVolume != 0f || isAll)
		{
			this.AddPro(list, FightPropertyType.healthVolume, this.hpVolume);
		}
		if (this.atk != 0f || isAll)
		{
			this.AddPro(list, FightPropertyType.atk, this.atk);
		}
		if (this.hit != 0f || isAll)
		{
			this.AddPro(list, FightPropertyType.hit, this.hit);
		}
		if (this.atkSpeed != 0f || isAll)
		{
			this.AddPro(list, FightPropertyType.atkSpeed, this.atkSpeed);
		}
		if (this.speed != 0f || isAll)
		{
			this.AddPro(list, FightPropertyType.speed, this.speed);
		}
		if (this.range != 0f || isAll)
		{
			this.AddPro(list, FightPropertyType.range, this.range);
		}
		if (this.dodge != 0f || isAll)
		{
			this.AddPro(list, FightPropertyType.dodge, this.dodge);
		}
		if (this.crit != 0f || isAll)
		{
			this.AddPro(list, FightPropertyType.crit, this.crit);
		}
		if (this.resistCrit != 0f || isAll)
		{
			this.AddPro(list, FightPropertyType.resistCrit, this.resistCrit);
		}
		if (this.reduction != 0f || isAll)
		{
			this.AddPro(list, FightPropertyType.reduction, this.reduction);
		}
		if (this.reductionPercent != 0f || isAll)
		{
			this.AddPro(list, FightPropertyType.reductionPercent, this.reductionPercent);
		}
		if (this.deepened != 0f || isAll)
		{
			this.AddPro(list, FightPropertyType.deepened, this.deepened);
		}
		if (this.deepenedPercent != 0f || isAll)
		{
			this.AddPro(list, FightPropertyType.deepenedPercent, this.deepenedPercent);
		}
		if (this.critHurt != 0f || isAll)
		{
			this.AddPro(list, FightPropertyType.critHurt, this.critHurt);
		}
		return list;
	}

	/// <summary>
	/// Returns the value of the first entry with the given type; an absent type and a stored zero
	/// both give 0, and a null list throws.
	/// </summary>
	public static float GetFightPropertyValue(List<FightPropertyTypeValue> list, FightPropertyType type)
	{
		foreach (FightPropertyTypeValue current in list)
		{
			if (current.type == type)
			{
				return current.tValue;
			}
		}
		return 0f;
	}

	/// <summary>
	/// Looks up a display string for the stat in Config.ConfigString. Only the nine listed types
	/// have one; the rest give string.Empty.
	/// </summary>
	public static string GetFightProrertyName(FightPropertyType type)
	{
		switch (type)
		{
		case FightPropertyType.hp:
			return Config.ConfigString[150];
		case FightPropertyType.atk:
			return Config.ConfigString[147];
		case FightPropertyType.hit:
			return Config.ConfigString[149];
		case FightPropertyType.crit:
			return Config.ConfigString[148];
		case FightPropertyType.atkSpeed:
			return Config.ConfigString[751];
		case FightPropertyType.dodge:
			return Config.ConfigString[152];
		case FightPropertyType.resistCrit:
			return Config.ConfigString[151];
		// Uses the same entry as hp, so both stats show the same name.
		case FightPropertyType.healthVolume:
			return Config.ConfigString[150];
		case FightPropertyType.critHurt:
			return Config.ConfigString[2699];
		}
		return string.Empty;
	}

	/// <summary>
	/// Writes one stat by key; healthVolume maps to hpVolume, and a key outside the listed cases
	/// changes nothing.
	/// </summary>
	public void SetFightPropertyByType(FightPropertyType type, float value)
	{
		switch (type)
		{
		case FightPropertyType.hp:
			this.hp = value;
			break;
		case FightPropertyType.atk:
			this.atk = value;
			break;
		case FightPropertyType.hit:
			this.hit = value;
			break;
		case FightPropertyType.crit:
			this.crit = value;
			break;
		case FightPropertyType.atkSpeed:
			this.atkSpeed = value;
			break;
		case FightPropertyType.dodge:
			this.dodge = value;
			break;
		case FightPropertyType.resistCrit:
			this.resistCrit = value;
			break;
		case FightPropertyType.healthVolume:
			this.hpVolume = value;
			break;
		case FightPropertyType.range:
			this.range = value;
			break;
		case FightPropertyType.speed:
			this.speed = value;
			break;
		case FightPropertyType.reduction:
			this.reduction = value;
			break;
		case FightPropertyType.reductionPercent:
			this.reductionPercent = value;
			break;
		case FightPropertyType.deepened:
			this.deepened = value;
			break;
		case FightPropertyType.deepenedPercent:
			this.deepenedPercent = value;
			break;
		case FightPropertyType.critHurt:
			this.critHurt = value;
			break;
		}
	}

	/// <summary>
	/// Reads one stat by key, mirroring SetFightPropertyByType; a key outside the listed cases
	/// gives 0.
	/// </summary>
	public float GetFightPropertyValue(FightPropertyType type)
	{
		switch (type)
		{
		case FightPropertyType.hp:
			return this.hp;
		case FightPropertyType.atk:
			return this.atk;
		case FightPropertyType.hit:
			return this.hit;
		case FightPropertyType.crit:
			return this.crit;
		case FightPropertyType.atkSpeed:
			return this.atkSpeed;
		case FightPropertyType.dodge:
			return this.dodge;
		case FightPropertyType.resistCrit:
			return this.resistCrit;
		case FightPropertyType.healthVolume:
			return this.hpVolume;
		case FightPropertyType.range:
			return this.range;
		case FightPropertyType.speed:
			return this.speed;
		case FightPropertyType.reduction:
			return this.reduction;
		case FightPropertyType.reductionPercent:
			return this.reductionPercent;
		case FightPropertyType.deepened:
			return this.deepened;
		case FightPropertyType.deepenedPercent:
			return this.deepenedPercent;
		case FightPropertyType.critHurt:
			return this.critHurt;
		default:
			return 0f;
		}
	}
}
