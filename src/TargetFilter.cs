/*
 * Base for target rules; each subclass picks ships from both team lists.
 */
using System.Collections.Generic;

public abstract class TargetFilter
{
	protected TargetFilter()
	{
	}

	public abstract List<AbsWarship> Filter(AbsWarship myself, List<AbsWarship> myWarshipList, List<AbsWarship> enemyWarshipList);
}
