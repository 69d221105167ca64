/*
 * Runs a two-shot skill attack as a coroutine with the OneCannonTwoShot2 camera shot. Once
 * ReadySpell leaves IsSussceReady set, it starts the skill, shows the captain and filters targets.
 * It then fires two shells from the first main cannon at the first target, bumps the shared
 * AdvancedShellController counters, and finally resets the camera and ends the skill.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpellSuShe2 : DrivingSpell
{
	private AdvancedShellController advancedShellController
	{
		get
		{
			Player player = GameManager.GetInstance().GetPlayer();
			return (AdvancedShellController)player.GetHandler(HandlerType.AdvancedShell);
		}
	}

	public SpellSuShe2()
	{
	}

	public override IEnumerator UseSpell(AbsWarship myShip, List<AbsWarship> myWarshipList, List<AbsWarship> enemyWarshipList)
	{
		SpellSuShe2 spellSuShe = this;
		myShip.warShip.IsUseSpell = true;
		yield return myShip.warShip.StartCoroutine(spellSuShe.ReadySpell(myShip));
		// When ReadySpell fails, nothing below runs and only IsUseSpell is reset.
		if (spellSuShe.IsSussceReady)
		{
			SpellSuShe2.battleController.StartUseSkill(myShip.warShip.team == FightCamp.Self, myShip);
			yield return GameManager.GetInstance().StartCoroutine(spellSuShe.ShowCaptain(myShip));
			List<AbsWarship> targetList = TargetFilterManager.GetInstance().Filter(spellSuShe.spellInfo.targetRange, myShip, myWarshipList, enemyWarshipList);
			bool isSpellView = SpellSuShe2.battleController.isSpellView;
			if (SpellSuShe2.battleController.isSpellView)
			{
				if (myShip.warShip.team == 0)
				{
					yield return GameManager.GetInstance().StartCoroutine(CameraControl.Instance.OneCannonTwoShot2(myShip.warShip, targetList));
				}
			}
			spellSuShe.ShowTarget(targetList);
			FightProperty damageFightProperty = spellSuShe.GetDamage(myShip);
			List<Cannon> cannonList = myShip.warShip.GetMainCannon();
			if (targetList.Count > 0)
			{
				for (int i = 0; i < 2; i = i + 1)
				{
					int num = 0;
					if (myShip.warShip.team == 0)
					{
						// The shell flag is true only for team 0 when spell view was on at the
						// start; other ships always pass false.
						num = (!isSpellView ? 0 : 1);
					}
					// Started without waiting: the 0.8 s delay paces the shots, so the second shot
					// launches 0.8 s after the first whatever the shell's flight time.
					GameManager.GetInstance().StartCoroutine(cannonList[0].SpellFireShell(targetList[0].warShip, damageFightProperty.atk, 1, 1, num != 0, false));
					yield return new WaitForSeconds(0.8f);
					CameraControl.Instance.ShowSpellBeHit();
				}
				if (myShip.warShip.team == 0)
				{
					// The player's grant needs a free shell and shellSwitch on. With myShellCount
					// 1 and myFireCount 0, one use sets playerCanUse and raises the count to 1;
					// every later use sets it false.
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
			SpellSuShe2.battleController.EndUseSkill(myShip.warShip.team == FightCamp.Self, isSpellView);
			// Reset so the next use has to pass ReadySpell again.
			spellSuShe.IsSussceReady = false;
		}
		myShip.warShip.IsUseSpell = false;
	}
}
