/*
 * Fires one shell per filtered target from the main cannons in rotation, with vertical camera
 * moves for the own side in spell view. A flagged random extra target gets the second OneAttack
 * damage. Shells are started without waiting, so a one-second pause spaces them. A half-second
 * pause follows the volley, before the cannonball update, no-damage buffs, camera reset and
 * EndUseSkill.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SpellAimVerticalPlusOneRandom : DrivingSpell
{
	private AdvancedShellController advancedShellController
	{
		get { return (AdvancedShellController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.AdvancedShell);}
	}
	public SpellAimVerticalPlusOneRandom()
		: base()
	{
	}

	public override IEnumerator UseSpell(AbsWarship myShip, List<AbsWarship> myWarshipList, List<AbsWarship> enemyWarshipList)
	{
		myShip.warShip.IsUseSpell = true;
		yield return myShip.warShip.StartCoroutine(ReadySpell(myShip));
		if (IsSussceReady)
		{
			battleController.StartUseSkill(myShip.warShip.team == FightCamp.Self,myShip);
			
			yield return GameManager.GetInstance().StartCoroutine(ShowCaptain(myShip));
			List<AbsWarship> targetList = TargetFilterManager.GetInstance().Filter(spellInfo.targetRange, myShip, myWarshipList, enemyWarshipList);
			
			AbsWarship randomOne = null;
			// A null in the filter result triggers the random pick: the last element is kept as
			// randomOne and the first null is taken out before firing.
			if(targetList.Contains(null))
			{
				randomOne = targetList[targetList.Count-1];
				targetList.Remove(null);
			}
			
			
			List<BuffEffectInfo> buffEffectList = GetBuffEffectInfoByTypeList(BUFFTYPE.OneAttack);
			FightProperty damageFightProperty=GetDamageByBuff(myShip,buffEffectList[0]);
			List<Cannon> mainCannon = myShip.warShip.GetMainCannon();
			bool isSpellView = battleController.isSpellView;
			
			if (battleController.isSpellView&&myShip.warShip.team==FightCamp.Self)
			{
				yield return GameManager.GetInstance().StartCoroutine(CameraControl.Instance.VerticalAttack2(myShip.warShip, targetList, mainCannon, 0));
			}
			
			ShowTarget(targetList);
			if (targetList.Count > 0)
			{
				for (int i = 0; i< targetList.Count; i++)
				{
					if (i > 0)
					{
						if (battleController.isSpellView&&myShip.warShip.team==FightCamp.Self)
						{
							// The camera follows the firing cannon: with three cannons, the fifth
							// target (i = 4) uses index 4 % 3 = 1.
							yield return GameManager.GetInstance().StartCoroutine(CameraControl.Instance.VerticalAttack2(myShip.warShip, targetList, mainCannon, i % mainCannon.Count));
						}
						if(randomOne!=null && randomOne.Equals(targetList[i]))
						{
							damageFightProperty = GetDamageByBuff(myShip,buffEffectList[1]);
						}
					}
					// The shell is visible only for own-side casts in spell view; its damage comes
					// from whichever OneAttack entry is current.
					GameManager.GetInstance().StartCoroutine(mainCannon[i % mainCannon.Count].SpellFireShell(targetList[i].warShip, damageFightProperty.atk, 1, 1,myShip.warShip.team==FightCamp.Self&&isSpellView, false));
					yield return new WaitForSeconds(1);
					CameraControl.Instance.ShowSpellBeHit();
				}

				if(myShip.warShip.team == FightCamp.Self)
				{
					if(advancedShellController.myFireCount < advancedShellController.myShellCount&& advancedShellController.shellSwitch)
					{
						advancedShellController.playerCanUse = true;
						advancedShellController.myFireCount++;
						Debug.LogError(advancedShellController.myFireCount + "  +++++++++++++");
					}
					else
					{
						advancedShellController.playerCanUse = false;
					}
				}
				// Enemy casts raise enemyFireCount while it is below enemyShellCount, with no
				// shellSwitch check; at the limit enemyCanUse is cleared.
				if(myShip.warShip.team == FightCamp.Enemy)
				{
					if(advancedShellController.enemyFireCount < advancedShellController.enemyShellCount)
					{
						advancedShellController.enemyCanUse = true;
						advancedShellController.enemyFireCount++;
						Debug.LogError(advancedShellController.enemyFireCount + "  ---------------");
					}
					else
					{
						advancedShellController.enemyCanUse = false;
					}
				}
			}
			// This pause runs even when no target was found.
			yield return new WaitForSeconds(0.5f);
			if (isSpellView&&myShip.warShip.team==FightCamp.Self)
			{
				yield return GameManager.GetInstance().StartCoroutine(UpdateCannonBall(myShip,targetList));
			}
			// Buffs are added after the cannonball update, whether or not any shot was fired.
			AddBuffToTargetNoDamage(myShip, targetList);
			yield return GameManager.GetInstance().StartCoroutine(ReSetCamera(myShip, targetList, false, isSpellView));
			
			battleController.EndUseSkill(myShip.warShip.team == FightCamp.Self, isSpellView);
			// Reset so that a later cast must get through ReadySpell again.
			IsSussceReady = false;
		}
		myShip.warShip.IsUseSpell = false;
	}
}
