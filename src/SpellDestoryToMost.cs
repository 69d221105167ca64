/*
 * Fires one shot at the first ship returned by TargetFilterManager for spellInfo.targetRange, from
 * the first main cannon, with damage from GetDamage. The camera move and cannonball refresh happen
 * only for the own side in spell view. Around the shot it updates the advanced-shell counters once
 * per cast and adds no-damage buffs. It then waits one second before the camera reset and
 * EndUseSkill.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

internal class SpellDestoryToMost : DrivingSpell
{
	private AdvancedShellController advancedShellController
	{
		get { return (AdvancedShellController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.AdvancedShell);}
	}
	public SpellDestoryToMost()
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
			// Captured before the camera move so the same view flag reaches the shell, cannonball,
			// camera reset and EndUseSkill.
			bool isSpellView = battleController.isSpellView;
			if (battleController.isSpellView && myShip.warShip.team == FightCamp.Self)
			{
				yield return GameManager.GetInstance().StartCoroutine(CameraControl.Instance.OneCannonOneShot2(myShip.warShip, targetList));
			}
			ShowTarget(targetList);
			FightProperty damageFightProperty=GetDamage(myShip);
			List<Cannon> mainCannon = myShip.warShip.GetMainCannon();
			if (targetList.Count > 0)
			{
				for(int i=0;i<mainCannon.Count&&i<1;i++)// 基础拋射只能发射一炮 后续的可以扩展
				{
					{
						// Awaited, so the hit effect and counter updates come after this shell's
						// coroutine finishes.
						yield return GameManager.GetInstance().StartCoroutine(mainCannon[i].SpellFireShell(targetList[0].warShip, damageFightProperty.atk, 1, 1,myShip.warShip.team == FightCamp.Self ? isSpellView : false, false));
					}
				}
				// Shown once per cast, and only when the filter returned a target.
				CameraControl.Instance.ShowSpellBeHit();
				if(myShip.warShip.team == FightCamp.Self)
				{
					// With myShellCount 1 and myFireCount 0, the first own-side cast sets
					// playerCanUse and the count to 1; the next cast sets playerCanUse false.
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
			
			if (isSpellView&&myShip.warShip.team==FightCamp.Self)
			{
				yield return GameManager.GetInstance().StartCoroutine(UpdateCannonBall(myShip,targetList));
			}
			// Buffs go to the whole filtered list, even though only the first ship was shot.
			AddBuffToTargetNoDamage(myShip, targetList);
			
			yield return new WaitForSeconds(1f);
			yield return GameManager.GetInstance().StartCoroutine(ReSetCamera(myShip, targetList, false, isSpellView));
			battleController.EndUseSkill(myShip.warShip.team==FightCamp.Self,isSpellView);
			IsSussceReady = false;
		}
		myShip.warShip.IsUseSpell = false;
	}
}
