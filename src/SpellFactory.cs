/// <summary>
/// Builds a skill object from an id. It looks up SpellInfo through SpellPool, picks the
/// SpellForPlayer subclass that matches spellInfo.spellType, sets the id on it and returns it. Any
/// spellType without a case falls back to SpellAddProperty, so a new skill type must get its own
/// case or it acts as a plain buff skill. An id with no SpellInfo returns null. The new object
/// links to its data only through id, because spellInfo is read back from SpellPool on each access.
/// Other fields keep the constructor defaults: open and level 1.
/// </summary>
public class SpellFactory
{
	public SpellFactory()
	{
	}

	public static SpellForPlayer CreatSpell(int id)
	{
		SpellInfo spellInfo = SpellPool.GetInfo(id);
		SpellForPlayer spellAddProperty = null;
		if (spellInfo != null)
		{
			switch (spellInfo.spellType)
			{
				case SpellType.AddProperty:
				{
					spellAddProperty = new SpellAddProperty();
					break;
				}
				case SpellType.SuShe:
				{
					spellAddProperty = new SpellSuShe();
					break;
				}
				case SpellType.SuShe2:
				{
					spellAddProperty = new SpellSuShe2();
					break;
				}
				case SpellType.PoJiaDan:
				{
					spellAddProperty = new SpellPoJiaDan();
					break;
				}
				case SpellType.LiJiHuiFu:
				{
					spellAddProperty = new SpellLiJiHuiFu();
					break;
				}
				case SpellType.HuanManHuiFu:
				{
					spellAddProperty = new SpellHuanManHuiFu();
					break;
				}
				case SpellType.QunTiPaoJi:
				{
					spellAddProperty = new SpellQunTiPaoJi();
					break;
				}
				case SpellType.JuJiZhiHuiTa:
				{
					spellAddProperty = new SpellJuJiZhiHuiTa();
					break;
				}
				case SpellType.KongXi:
				{
					spellAddProperty = new SpellKongXi();
					break;
				}
				case SpellType.XuanYun:
				{
					spellAddProperty = new SpellXuanYun();
					break;
				}
				case SpellType.YuLei:
				{
					spellAddProperty = new SpellYuLei();
					break;
				}
				case SpellType.HengPai:
				{
					spellAddProperty = new SpellHengPai();
					break;
				}
				case SpellType.ShuPai:
				{
					spellAddProperty = new SpellShuPai();
					break;
				}
				case SpellType.AddPropertyDriving:
				{
					spellAddProperty = new SpellAddPropertyDriving();
					break;
				}
				case SpellType.DestoryToLeast:
				{
					spellAddProperty = new SpellDestoryToLeast();
					break;
				}
				case SpellType.DestoryToMost:
				{
					spellAddProperty = new SpellDestoryToMost();
					break;
				}
				case SpellType.AircraftCarrierLianShe:
				{
					spellAddProperty = new AircraftCarrierLianShe();
					break;
				}
				case SpellType.AircraftCarrierHengPai:
				{
					spellAddProperty = new AircraftCarrierHengPai();
					break;
				}
				case SpellType.AircraftCarrierShuPai:
				{
					spellAddProperty = new AircraftCarrierShuPai();
					break;
				}
				case SpellType.AircraftCarrierQunTi:
				{
					spellAddProperty = new AircraftCarrierQunTi();
					break;
				}
				case SpellType.AimHorizontalPlusOneRandom:
				{
					spellAddProperty = new SpellAimHorizontalPlusOneRandom();
					break;
				}
				case SpellType.AimVerticalPlusOneRandom:
				{
					spellAddProperty = new SpellAimVerticalPlusOneRandom();
					break;
				}
				case SpellType.AimHpLeastPlusOneRandom:
				{
					spellAddProperty = new SpellAimHpLeastPlusOneRandom();
					break;
				}
				case SpellType.AimHpMostPlusOneRandom:
				{
					spellAddProperty = new SpellAimHpMostPlusOneRandom();
					break;
				}
				case SpellType.AimOnePlusOneRandom:
				{
					spellAddProperty = new SpellAimOnePlusOneRandom();
					break;
				}
				case SpellType.MultipleShot:
				{
					spellAddProperty = new SpellMultipleShot();
					break;
				}
				case SpellType.RandomShot:
				{
					spellAddProperty = new SpellRandomShot();
					break;
				}
				case SpellType.MultipleShotPlusOneRandom:
				{
					spellAddProperty = new SpellMultipleShotPlusOneRandom();
					break;
				}
				default:
				{
					spellAddProperty = new SpellAddProperty();
					break;
				}
			}
			spellAddProperty.id = id;
		}
		return spellAddProperty;
	}
}
