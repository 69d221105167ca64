/*
 * One MopUp goods entry: a prop id and its count.
 */
using UnityEngine;



public class MopUpGoodsInfo
{
	public ushort goodId;
	public int goodCount;
}
