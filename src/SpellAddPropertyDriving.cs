/*
 * Casts a buff spell. After ReadySpell succeeds it shows the captain and applies the spell's buffs
 * to the filtered targets through AddBuffToTarget. It then plays a sound at the caster for each
 * JiaGong or JianShang effect the spell carries.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
internal class SpellAddPropertyDriving:DrivingSpell
{
	public SpellAddPropertyDriving()
		: base()
	{
	}

	public override IEnumerator UseSpell(AbsWarship myShip, List<AbsWarship> myWarshipList, List<AbsWarship> enemyWarshipList)
	{
		myShip.warShip.IsUseSpell = true;
		yield return myShip.warShip.StartCoroutine(ReadySpell(myShip));
		if (IsSussceReady)
		{
			yield return GameManager.GetInstance().StartCoroutine(ShowCaptain(myShip));
			List<AbsWarship> targetList = TargetFilterManager.GetInstance().Filter(spellInfo.targetRange, myShip, myWarshipList, enemyWarshipList);
			AddBuffToTarget(myShip, targetList);

			// Each sound depends only on whether an effect of that type exists, so a spell with
			// both types plays both sounds.
			BuffEffectInfo info = GetBuffEffectInfoByType(BUFFTYPE.JiaGong);
			if (info != null)
			{
				MusicManager.instance.Play(AudioConfig.JiaGong, myShip.shipView.transform);
			}
			info = GetBuffEffectInfoByType(BUFFTYPE.JianShang);
			if (info != null)
			{
				MusicManager.instance.Play(AudioConfig.JianShang, myShip.shipView.transform);
			}

			IsSussceReady = false;
		}
		myShip.warShip.IsUseSpell = false;
	}
}
