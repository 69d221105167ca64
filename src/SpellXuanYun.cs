/*
 * Runs a single-shot skill that also applies the skill's buffs. After a successful ReadySpell it
 * starts the skill, shows the captain and filters targets. It fires one shell, waits for it, and
 * updates the AdvancedShellController counters. It then adds buffs to all targets through
 * AddBuffToTargetNoDamage, waits one second, resets the camera and ends the skill.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpellXuanYun : DrivingSpell
{
	private AdvancedShellController advancedShellController
	{
		get
		{
			Player player = GameManager.GetInstance().GetPlayer();
			return (AdvancedShellController)player.GetHandler(HandlerType.AdvancedShell);
		}
	}

	public SpellXuanYun()
	{
	}

	public override IEnumerator UseSpell(AbsWarship myShip, List<AbsWarship> myWarshipList, List<AbsWarship> enemyWarshipList)
	{
		SpellXuanYun spellXuanYun = this;
		myShip.warShip.IsUseSpell = true;
		yield return myShip.warShip.StartCoroutine(spellXuanYun.ReadySpell(myShip));
		if (spellXuanYun.IsSussceReady)
		{
			SpellXuanYun.battleController.StartUseSkill(myShip.warShip.team == FightCamp.Self, myShip);
			yield return GameManager.GetInstance().StartCoroutine(spellXuanYun.ShowCaptain(myShip));
			List<AbsWarship> targetList = TargetFilterManager.GetInstance().Filter(spellXuanYun.spellInfo.targetRange, myShip, myWarshipList, enemyWarshipList);
			// Kept in a local so every later branch uses the value from the start of the skill.
			bool isSpellView = SpellXuanYun.battleController.isSpellView;
			if (SpellXuanYun.battleController.isSpellView)
			{
				if (myShip.warShip.team == 0)
				{
					yield return GameManager.GetInstance().StartCoroutine(CameraControl.Instance.OneCannonOneShot2(myShip.warShip, targetList));
				}
			}
			spellXuanYun.ShowTarget(targetList);
			FightProperty damageFightProperty = spellXuanYun.GetDamage(myShip);
			List<Cannon> cannonList = myShip.warShip.GetMainCannon();
			if (targetList.Count > 0)
			{
				// At most one cannon fires. A ship without main cannons fires nothing but still
				// reaches the hit effect, the counters and the buffs.
				for (int i = 0; i < cannonList.Count && i < 1; i = i + 1)
				{
					int num = 0;
					if (myShip.warShip.team == 0)
					{
						num = (!isSpellView ? 0 : 1);
					}
					// This loop yields on SpellFireShell, so ShowSpellBeHit runs only after the
					// shell coroutine ends.
					yield return GameManager.GetInstance().StartCoroutine(cannonList[i].SpellFireShell(targetList[0].warShip, damageFightProperty.atk, 1, 1, num != 0, false));
				}
				CameraControl.Instance.ShowSpellBeHit();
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
				// Counters are touched only when at least one target was found.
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
					yield return GameManager.GetInstance().StartCoroutine(spellXuanYun.UpdateCannonBall(myShip, targetList));
				}
			}
			// Buffs go to every ship in targetList, not just the one that was shot; an empty list
			// adds nothing.
			spellXuanYun.AddBuffToTargetNoDamage(myShip, targetList);
			// A one-second pause, longer than the 0.5 s used by the other attack skills, before
			// the camera is reset.
			yield return new WaitForSeconds(1f);
			yield return GameManager.GetInstance().StartCoroutine(spellXuanYun.ReSetCamera(myShip, targetList, false, isSpellView));
			SpellXuanYun.battleController.EndUseSkill(myShip.warShip.team == FightCamp.Self, isSpellView);
			spellXuanYun.IsSussceReady = false;
		}
		// Always cleared, whether or not the skill was ready.
		myShip.warShip.IsUseSpell = false;
	}
}
