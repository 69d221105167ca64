/*
 * Static data for one skill: text, icon, targeting, type and timing fields, plus lists of buffs,
 * per-promotion level-up steps, scores and voices. GetCurValue and GetDes here give base values
 * and description text with no level scaling.
 */
using System;
using System.Collections.Generic;

public class SpellInfo
{
	public const int MaxCritRange = 10000;

	public int id;

	public string name;

	public int type;

	public string description;

	public string icon;

	public string effect;

	public string skillAddBuff;

	public WarshipType spellTargetType;

	public TargetFilterType targetRange;

	public SpellFightPhasic fightPhasic;

	public int cdtime;

	public string voice;

	public int spellKind;

	public int uplevelNeedPractice;

	public SpellType spellType;

	public string baseScore;

	public string upScore;

	public int quality;

	public int ratioSpellChance;

	public int ratioDamageBuffId;

	/// <summary>
	/// Defaults of one target, a 0.5 s ready time and three shots apply wherever a value is not
	/// assigned.
	/// </summary>
	public int targetNum = 1;

	private List<BuffInfo> buffList;

	public string levelUpValue = string.Empty;

	/// <summary>
	/// One float row per promotion level; column j is the per-level step for the j-th effect of a
	/// buff.
	/// </summary>
	public List<float[]> levelUpValueList;

	public float ReadyTime = 0.5f;

	public int fireTimes = 3;

	private List<int> baseScroeList;

	private List<int> upScoreList;

	private List<string> voicelist;

	private string[] ReplaceList;

	public SpellInfo()
	{
		this.buffList = new List<BuffInfo>();
		this.levelUpValueList = new List<float[]>();
		this.baseScroeList = new List<int>();
		this.upScoreList = new List<int>();
		this.voicelist = new List<string>();
		string[] strArrays = new string[] { "{A}", "{B}", "{C}", "{D}", "{E}" };
		this.ReplaceList = strArrays;
	}

	public void AddBaseScore(int score)
	{
		this.baseScroeList.Add(score);
	}

	/// <summary>
	/// Uses Contains, so adding an entry already in the list does nothing.
	/// </summary>
	public void AddBuff(BuffInfo buffInfo)
	{
		if (!this.buffList.Contains(buffInfo))
		{
			this.buffList.Add(buffInfo);
		}
	}

	public void AddUpScore(int score)
	{
		this.upScoreList.Add(score);
	}

	public void AddVoidce(string voice)
	{
		this.voicelist.Add(voice);
	}

	public List<BuffEffectInfo> GetCurValue(byte captainPrometLv)
	{
		List<BuffEffectInfo> buffEffectInfos = new List<BuffEffectInfo>();
		List<BuffInfo> buffList = this.GetBuffList();
		for (int i = 0; i < buffList.Count; i = i + 1)
		{
			BuffInfo item = buffList[i];
			if (item.GetBuffEffectInfoList(captainPrometLv).Count > 0)
			{
				for (int j = 0; j < item.GetBuffEffectInfoList(captainPrometLv).Count; j = j + 1)
				{
					BuffEffectInfo buffEffectInfo = new BuffEffectInfo();
					BuffEffectInfo item1 = item.GetBuffEffectInfoList(captainPrometLv)[j];
					buffEffectInfo.effectPropertyId = item1.effectPropertyId;
					// This check compares the row count with effect index j, and base values are
					// copied unchanged. When the check fails, the effect keeps 0 for both value
					// and percent.
					if (this.levelUpValueList.Count > j)
					{
						if (item1.effectPropertyValue != 0)
						{
							buffEffectInfo.effectPropertyValue = item1.effectPropertyValue;
						}
						if (item1.effectPropertyPercent != 0)
						{
							buffEffectInfo.effectPropertyPercent = item1.effectPropertyPercent;
						}
					}
					buffEffectInfos.Add(buffEffectInfo);
				}
			}
		}
		return buffEffectInfos;
	}

	public string GetDes(byte captainPrometLv)
	{
		string stringValue = string.Empty;
		List<BuffEffectInfo> curValue = this.GetCurValue(captainPrometLv);
		stringValue = this.description;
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
			// Same substitution as the player-side description but without colour tags; percent is
			// divided by 100 in integer math.
			stringValue = stringValue.Replace(this.ReplaceList[i], empty);
		}
		return stringValue;
	}

	public List<BuffInfo> GetBuffList()
	{
		// Returns the live list, so changes made by a caller alter this skill's data.
		return this.buffList;
	}

	public List<int> GetBaseScoreList()
	{
		return this.baseScroeList;
	}

	public int GetPrometionBaseScore(byte prometionLv)
	{
		// An out-of-range promotion level falls back to the first score: with scores 10 and 20,
		// level 5 returns 10. An empty list has no fallback, so at least one score is needed.
		if (prometionLv >= this.baseScroeList.Count)
		{
			return this.baseScroeList[0];
		}
		return this.baseScroeList[prometionLv];
	}

	public List<int> GetUpScoreList()
	{
		return this.upScoreList;
	}

	public int GetPrometionUpScore(byte prometionLv)
	{
		if (prometionLv >= this.upScoreList.Count)
		{
			return this.upScoreList[0];
		}
		return this.upScoreList[prometionLv];
	}

	public List<string> GetVoiceList()
	{
		return this.voicelist;
	}
}
