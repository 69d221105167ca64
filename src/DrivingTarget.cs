/*
 * Lets the player pick one ship as a coroutine. It marks every listed ship selectable, then polls
 * each frame until a ship reports IsSpellSelect or TargetFilterManager stops selecting. The chosen
 * ship goes into spellTargetShip, and selectability is cleared afterwards.
 */
using System.Collections;
using System.Collections.Generic;

public class DrivingTarget
{
	public DrivingTarget()
	{
	}

	public IEnumerator SelectTarget(AbsWarship myShip, List<AbsWarship> list)
	{
		foreach (AbsWarship absWarship in list)
		{
			absWarship.IsCanSpellSelect = true;
		}
		myShip.spellTargetShip = null;
		while (TargetFilterManager.GetInstance().IsSelectIng && myShip.spellTargetShip == null)
		{
			foreach (AbsWarship absWarship1 in list)
			{
				if (!absWarship1.IsSpellSelect)
				{
					continue;
				}
				myShip.spellTargetShip = absWarship1;
				break;
			}
			if (myShip.spellTargetShip == null)
			{
				yield return null;
			}
		}
		foreach (AbsWarship absWarship2 in list)
		{
			absWarship2.IsCanSpellSelect = false;
		}
		yield break;
	}
}
