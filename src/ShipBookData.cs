/*
 * Pairs an entry id, resolved through ShipBookPool on each read, with a lit flag.
 */
using UnityEngine;

public class ShipBookData
{
	//shipBookInfo的绑定信息
	public ushort infoId;
	private bool isLight;

	public ShipBookInfo shipBookInfo
	{
		get
		{
			return ShipBookPool.GetShipBookInfo (infoId);
		}
	}

	public bool IsLight
	{
		get
		{
			return isLight;
		}
		set
		{
			isLight = value;
		}
	}
}
