/*
 * Applies the skill's buffs at once with no animation: ships from targetRange are narrowed by
 * spellTargetType, and each gets every buff in the list.
 */
using System.Collections;
using System.Collections.Generic;

public class SpellAddProperty : SpellForPlayer
{
	public SpellAddProperty()
	{
	}

	public override IEnumerator UseSpell(AbsWarship ship, List<AbsWarship> myWarshipList, List<AbsWarship> enemyWarshipList)
	{
		List<AbsWarship> absWarshipList = TargetFilterManager.GetInstance().Filter(this.spellInfo.targetRange, ship, myWarshipList, enemyWarshipList);
		absWarshipList = TargetFilterManager.GetInstance().FilterShipType(this.spellInfo.spellTargetType, absWarshipList);
		this.AddBuffToTarget(ship, absWarshipList);
		yield break;
	}
}
