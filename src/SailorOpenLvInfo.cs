/*
 * Holds a byte sailor position with an int property type and an int captain level.
 */
using UnityEngine;

public class SailorOpenLvInfo
{
	public byte sailorPosition;
	public int propertyType;
	public int needCaptainLv;
}
