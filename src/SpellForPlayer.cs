/*
 * Base for every captain skill. It holds per-player state (id, level, open flag, captain promotion
 * level) and reads static data through SpellPool by id. Subclasses implement UseSpell as a
 * coroutine and apply buffs through AddBuffToTarget or AddBuffToTargetNoDamage. GetCurValue scales
 * buff values by level and promotion, and GetDes puts those values into the description text.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public abstract class SpellForPlayer
{
	/// <summary>
	/// 1 means open; IsOpen treats every other value as closed.
	/// </summary>
	public int isOpen;

	public int id;

	public int level;

	public CaptainSpellType captainSpellType;

	public byte captainPrometLv;

	private string[] ReplaceList;

	public int isRefresh;

	/// <summary>
	/// Looked up on every access, so it follows id and is null for an id SpellPool does not know.
	/// </summary>
	public SpellInfo spellInfo
	{
		get
		{
			return SpellPool.GetInfo(this.id);
		}
	}

	public bool IsOpen
	{
		get
		{
			if (this.isOpen == 1)
			{
				return true;
			}
			return false;
		}
		set
		{
			if (!value)
			{
				this.isOpen = 0;
			}
			else
			{
				this.isOpen = 1;
			}
		}
	}

	protected SpellForPlayer()
	{
		string[] strArrays = new string[] { "{A}", "{B}", "{C}", "{D}", "{E}" };
		this.ReplaceList = strArrays;
		this.isOpen = 1;
		this.level = 1;
	}

	protected void AddBuffToTarget(AbsWarship ship, List<AbsWarship> targetList)
	{
		foreach (AbsWarship absWarship in targetList)
		{
			List<BuffInfo> buffList = this.spellInfo.GetBuffList();
			foreach (BuffInfo buffInfo in buffList)
			{
				absWarship.fightBuffController.AddFightBuff(ship, this, buffInfo);
			}
		}
	}

	protected void AddBuffToTargetNoDamage(AbsWarship ship, List<AbsWarship> targetList)
	{
		foreach (AbsWarship absWarship in targetList)
		{
			List<BuffInfo> buffList = this.spellInfo.GetBuffList();
			foreach (BuffInfo buffInfo in buffList)
			{
				BuffEffectInfo buffEffectInfo = buffInfo.GetBuffEffectInfo(1, this.captainPrometLv);
				// A buff is skipped only when it has an effect for level 1 at this promotion level
				// and its durationTime is exactly -1; all other buffs are added.
				if (buffEffectInfo == null || buffInfo.durationTime != -1f)
				{
					absWarship.fightBuffController.AddFightBuff(ship, this, buffInfo);
				}
			}
		}
	}

	public bool CanLvUp(Officer captian)
	{
		Player _player = GameManager.GetInstance().GetPlayer();
		BackpackController _itemController = _player.GetHandler(HandlerType.Backpack) as BackpackController;
		CurrencyController _currencyController = _player.GetHandler(HandlerType.CURRENCY) as CurrencyController;
		// The cost row is chosen by the current level, and no row means false. Example: a skill at
		// level 4, with captain and player both at level 10, passes when the backpack holds
		// needItemNum of needItemId and the gold covers uplevelNeedGold. The level must be
		// strictly below both.
		SpellUpInfo info = SpellPool.GetSkillUpInfo(this.level);
		if (info != null)
		{
			int costGold = info.uplevelNeedGold;
			if (this.IsOpen && this.level < captian.level && this.level < GameManager.GetInstance().GetPlayer().level)
			{
				BackpackData data = _itemController.GetData(info.needItemId);
				if (data != null && data.num >= info.needItemNum)
				{
					List<Currency> currencyList = new List<Currency>();
					Currency currency = new Currency();
					currency.type = Currency.CURRENCY_TYPE.GOLD;
					currency.restAmount = costGold;
					currencyList.Add(currency);
					if (_currencyController.IsHaveCurrency(currencyList))
					{
						return true;
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Filters the level-scaled values from GetCurValue by effectPropertyId.
	/// GetBuffEffectInfoByType below returns only the first match, or null.
	/// </summary>
	public List<BuffEffectInfo> GetBuffEffectInfoByTypeList(int type)
	{
		List<BuffEffectInfo> curValue = this.GetCurValue();
		List<BuffEffectInfo> buffEffectInfos = new List<BuffEffectInfo>();
		for (int i = 0; i < curValue.Count; i = i + 1)
		{
			BuffEffectInfo item = curValue[i];
			if (item != null && item.effectPropertyId == type)
			{
				buffEffectInfos.Add(item);
			}
		}
		return buffEffectInfos;
	}

	public BuffEffectInfo GetBuffEffectInfoByType(int type)
	{
		List<BuffEffectInfo> curValue = this.GetCurValue();
		for (int i = 0; i < curValue.Count; i = i + 1)
		{
			BuffEffectInfo item = curValue[i];
			if (item != null && item.effectPropertyId == type)
			{
				return item;
			}
		}
		return null;
	}

	public int GetCaptainFateForSpellPlus(AbsWarship myShip)
	{
		return myShip.GetCaptainFateForSpellPlus(this.spellInfo.spellType);
	}

	public List<BuffEffectInfo> GetCurValue()
	{
		List<BuffEffectInfo> buffEffectInfos = new List<BuffEffectInfo>();
		List<BuffInfo> buffList = this.spellInfo.GetBuffList();
		for (int i = 0; i < buffList.Count; i = i + 1)
		{
			BuffInfo item = buffList[i];
			if (item.GetBuffEffectInfoList(this.captainPrometLv).Count > 0)
			{
				for (int j = 0; j < item.GetBuffEffectInfoList(this.captainPrometLv).Count; j = j + 1)
				{
					BuffEffectInfo buffEffectInfo = new BuffEffectInfo();
					BuffEffectInfo item1 = item.GetBuffEffectInfoList(this.captainPrometLv)[j];
					buffEffectInfo.effectPropertyId = item1.effectPropertyId;
					int num = 0;
					// The promotion row falls back to row 0 when captainPrometLv is out of range,
					// so levelUpValueList needs at least one row.
					if (this.captainPrometLv < this.spellInfo.levelUpValueList.Count)
					{
						num = this.captainPrometLv;
					}
					if (this.spellInfo.levelUpValueList[num].Length > j)
					{
						if (item1.effectPropertyValue != 0)
						{
							// Value grows linearly from level 1 and is cast to int. Example: base
							// 100, level 3 and step 15 give 100 + 2 * 15 = 130. When the row has
							// no column j, value and percent both stay 0.
							buffEffectInfo.effectPropertyValue = (int)((float)item1.effectPropertyValue + (float)(this.level - 1) * this.spellInfo.levelUpValueList[num][j]);
						}
						if (item1.effectPropertyPercent != 0)
						{
							buffEffectInfo.effectPropertyPercent = (int)((float)item1.effectPropertyPercent + (float)(this.level - 1) * this.spellInfo.levelUpValueList[num][j]);
						}
					}
					buffEffectInfos.Add(buffEffectInfo);
				}
			}
		}
		return buffEffectInfos;
	}

	public string GetDes()
	{
		string stringValue = string.Empty;
		List<BuffEffectInfo> curValue = this.GetCurValue();
		stringValue = this.spellInfo.description;
		for (int i = 0; i < curValue.Count; i = i + 1)
		{
			BuffEffectInfo item = curValue[i];
			string empty = string.Empty;
			if (item.effectPropertyValue != 0)
			{
				empty = item.effectPropertyValue.ToString();
			}
			else
			{
				empty = (item.effectPropertyPercent / 100).ToString();
			}
			// The i-th effect fills the i-th placeholder in NGUI green. A percent is shown divided
			// by 100 in integer math, so 1550 appears as 15.
			stringValue = stringValue.Replace(this.ReplaceList[i], string.Concat("[00ff00]", empty, "[-]"));
		}
		return stringValue;
	}

	public void LevelUp()
	{
		// Increments without checking CanLvUp or any cap.
		this.level = this.level + 1;
	}

	public abstract IEnumerator UseSpell(AbsWarship ship, List<AbsWarship> myWarshipList, List<AbsWarship> enemyWarshipList);
}
