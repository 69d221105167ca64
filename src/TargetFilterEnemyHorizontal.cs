/*
 * Targets the ship's current hitTarget plus its paired position, where 1 pairs with 2 and 3 with
 * 4. The partner is searched in enemyWarshipList. Any other position yields the hit target alone,
 * which need not be in that list.
 */
using System.Collections.Generic;

public class TargetFilterEnemyHorizontal : TargetFilter
{
	public TargetFilterEnemyHorizontal()
	{
	}

	public override List<AbsWarship> Filter(AbsWarship myself, List<AbsWarship> myWarshipList, List<AbsWarship> enemyWarshipList)
	{
		List<AbsWarship> absWarships = new List<AbsWarship>();
		AbsWarship absWarship = myself.warShip.hitTarget.shipData;
		absWarships.Add(absWarship);
		int num = -1;
		int num1 = absWarship.posInTeam;
		if (num1 == 1)
		{
			num = 2;
		}
		else if (num1 == 2)
		{
			num = 1;
		}
		else if (num1 == 3)
		{
			num = 4;
		}
		else if (num1 == 4)
		{
			num = 3;
		}
		if (num != -1)
		{
			for (int i = 0; i < enemyWarshipList.Count; i = i + 1)
			{
				if (enemyWarshipList[i].posInTeam == num)
				{
					absWarships.Add(enemyWarshipList[i]);
				}
			}
		}
		return absWarships;
	}
}
