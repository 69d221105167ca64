/*
 * Plain data record for a share mission's id, name, type id and times.
 */
using UnityEngine;
using System;

public class ShareMissionInfo {
	public Int32 id;
	public string name;
	public Int32 typeid;
	public Int32 times;
}
