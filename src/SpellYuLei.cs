/*
 * Runs a single-shot skill with no AdvancedShellController bookkeeping. After a successful
 * ReadySpell it starts the skill, shows the captain and plays the OneCannonOneShot camera shot for
 * team 0 in spell view. It then fires one shell from the first main cannon at the first target,
 * waits for it, resets the camera and ends the skill.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpellYuLei : DrivingSpell
{
	public SpellYuLei()
	{
	}

	public override IEnumerator UseSpell(AbsWarship myShip, List<AbsWarship> myWarshipList, List<AbsWarship> enemyWarshipList)
	{
		myShip.warShip.IsUseSpell = true;
		yield return myShip.warShip.StartCoroutine(this.ReadySpell(myShip));
		if (this.IsSussceReady)
		{
			DrivingSpell.battleController.StartUseSkill(myShip.warShip.team == FightCamp.Self, myShip);
			yield return GameManager.GetInstance().StartCoroutine(this.ShowCaptain(myShip));
			List<AbsWarship> targetList = TargetFilterManager.GetInstance().Filter(this.spellInfo.targetRange, myShip, myWarshipList, enemyWarshipList);
			bool isSpellView = DrivingSpell.battleController.isSpellView;
			if (DrivingSpell.battleController.isSpellView)
			{
				if (myShip.warShip.team == 0)
				{
					yield return GameManager.GetInstance().StartCoroutine(CameraControl.Instance.OneCannonOneShot(myShip.warShip, targetList));
				}
			}
			this.ShowTarget(targetList);
			FightProperty damageFightProperty = this.GetDamage(myShip);
			List<Cannon> cannonList = myShip.warShip.GetMainCannon();
			if (targetList.Count > 0)
			{
				for (int i = 0; i < cannonList.Count && i < 1; i = i + 1)
				{
					// The shell flag is always false here, even for team 0 in spell view, and no
					// cannon-ball update follows.
					yield return GameManager.GetInstance().StartCoroutine(cannonList[i].SpellFireShell(targetList[0].warShip, damageFightProperty.atk, 1, 1, false, false));
				}
				CameraControl.Instance.ShowSpellBeHit();
			}
			yield return new WaitForSeconds(0.5f);
			yield return GameManager.GetInstance().StartCoroutine(this.ReSetCamera(myShip, targetList, false, isSpellView));
			DrivingSpell.battleController.EndUseSkill(myShip.warShip.team == FightCamp.Self, isSpellView);
			this.IsSussceReady = false;
		}
		// Cleared on every path.
		myShip.warShip.IsUseSpell = false;
	}
}
