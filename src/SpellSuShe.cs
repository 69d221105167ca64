/*
 * Runs a three-shot skill attack as a coroutine. After ReadySpell succeeds, it announces the skill
 * to battleController, shows the captain and picks targets by targetRange. For team 0 in spell
 * view it also plays a camera shot. It then fires three shells from the first main cannon at the
 * first target, updates the shared AdvancedShellController counters, resets the camera and ends
 * the skill. IsUseSpell stays true on the ship for the whole run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpellSuShe : DrivingSpell
{
	private AdvancedShellController advancedShellController
	{
		get
		{
			Player player = GameManager.GetInstance().GetPlayer();
			return (AdvancedShellController)player.GetHandler(HandlerType.AdvancedShell);
		}
	}

	public SpellSuShe()
	{
	}

	public override IEnumerator UseSpell(AbsWarship myShip, List<AbsWarship> myWarshipList, List<AbsWarship> enemyWarshipList)
	{
		SpellSuShe spellSuShe = this;
		// Cleared at the very end, on both the ready and the not-ready path.
		myShip.warShip.IsUseSpell = true;
		yield return myShip.warShip.StartCoroutine(spellSuShe.ReadySpell(myShip));
		if (spellSuShe.IsSussceReady)
		{
			SpellSuShe.battleController.StartUseSkill(myShip.warShip.team == FightCamp.Self, myShip);
			yield return GameManager.GetInstance().StartCoroutine(spellSuShe.ShowCaptain(myShip));
			List<AbsWarship> targetList = TargetFilterManager.GetInstance().Filter(spellSuShe.spellInfo.targetRange, myShip, myWarshipList, enemyWarshipList);
			// Captured once, so the camera shot, shell flag and camera reset all see the same
			// value even if the controller's flag changes during the yields.
			bool isSpellView = SpellSuShe.battleController.isSpellView;
			if (SpellSuShe.battleController.isSpellView)
			{
				if (myShip.warShip.team == 0)
				{
					yield return GameManager.GetInstance().StartCoroutine(CameraControl.Instance.OneCannonThreeShot2(myShip.warShip, targetList));
				}
			}
			spellSuShe.ShowTarget(targetList);
			FightProperty damageFightProperty = spellSuShe.GetDamage(myShip);
			List<Cannon> cannonList = myShip.warShip.GetMainCannon();
			if (targetList.Count > 0)
			{
				// Every shot goes from cannonList[0] to targetList[0], so the main cannon list
				// must not be empty. The 0.8 s wait after each shot spaces the three shots, not
				// the shell's flight.
				for (int i = 0; i < 3; i = i + 1)
				{
					int num = 0;
					if (myShip.warShip.team == 0)
					{
						num = (!isSpellView ? 0 : 1);
					}
					GameManager.GetInstance().StartCoroutine(cannonList[0].SpellFireShell(targetList[0].warShip, damageFightProperty.atk, 1, 1, num != 0, false));
					yield return new WaitForSeconds(0.8f);
					CameraControl.Instance.ShowSpellBeHit();
				}
				// Counters move once per skill use, not per shot. Example: myFireCount 2 of
				// myShellCount 3 with shellSwitch on sets playerCanUse and raises the count to 3;
				// the next use then sets playerCanUse false. The enemy side ignores shellSwitch.
				if (myShip.warShip.team == 0)
				{
					if ((this.advancedShellController.myFireCount < this.advancedShellController.myShellCount) && this.advancedShellController.shellSwitch)
					{
						this.advancedShellController.playerCanUse = true;
						AdvancedShellController _myFireCount = this.advancedShellController;
						int num1 = _myFireCount.myFireCount;
						_myFireCount.myFireCount = num1 + 1;
						UnityEngine.Debug.LogError(string.Concat(this.advancedShellController.myFireCount, "  +++++++++++++"));
					}
					else
					{
						this.advancedShellController.playerCanUse = false;
					}
				}
				if (myShip.warShip.team == FightCamp.Enemy)
				{
					if (this.advancedShellController.enemyFireCount < this.advancedShellController.enemyShellCount)
					{
						this.advancedShellController.enemyCanUse = true;
						AdvancedShellController _enemyFireCount = this.advancedShellController;
						int num2 = _enemyFireCount.enemyFireCount;
						_enemyFireCount.enemyFireCount = num2 + 1;
						UnityEngine.Debug.LogError(string.Concat(this.advancedShellController.enemyFireCount, "  ---------------"));
					}
					else
					{
						this.advancedShellController.enemyCanUse = false;
					}
				}
			}
			if (isSpellView)
			{
				if (myShip.warShip.team == 0)
				{
					yield return GameManager.GetInstance().StartCoroutine(spellSuShe.UpdateCannonBall(myShip, targetList));
				}
			}
			yield return new WaitForSeconds(0.5f);
			yield return GameManager.GetInstance().StartCoroutine(spellSuShe.ReSetCamera(myShip, targetList, false, isSpellView));
			SpellSuShe.battleController.EndUseSkill(myShip.warShip.team == FightCamp.Self, isSpellView);
			spellSuShe.IsSussceReady = false;
		}
		myShip.warShip.IsUseSpell = false;
	}
}
