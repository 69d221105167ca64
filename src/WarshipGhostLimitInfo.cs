/*
 * Unlock rule for one soul slot: its 1-based id and the reform level it needs.
 */
using UnityEngine;

public class WarshipGhostLimitInfo
{
	public int id;//第几魂,1开始
	public int needReformLv;
}
