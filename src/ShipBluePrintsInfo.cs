/*
 * Blueprint configuration record: prerequisites, unlocked follow-up, prestige, development time,
 * diamond cost and port-level requirement.
 */
using UnityEngine;

public class ShipBluePrintsInfo : Object
{
	public int id;

	public int ingroup;

	public int preCondition;

	public int postCondition;

	public int needPrestige;

	public int devNeedTime;

	public int devAtOnceNeedDiamond;

	public int level;

	public int devNeedNavalPortLevel;
}
