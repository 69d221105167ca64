/*
 * Targets every enemy ship, returning the caller's enemy list itself rather than a copy.
 */
using System.Collections.Generic;

public class TargetFilterEnemyAll : TargetFilter
{
	public TargetFilterEnemyAll()
	{
	}

	public override List<AbsWarship> Filter(AbsWarship myself, List<AbsWarship> myWarshipList, List<AbsWarship> enemyWarshipList)
	{
		return enemyWarshipList;
	}
}
