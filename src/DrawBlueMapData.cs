/// <summary>
/// Draw state for one level: free draws, two diamond costs and an open flag; its info is looked up
/// by level in BattleShipFactoryPool, and it wants a red point only when open with free draws left.
/// </summary>
public class DrawBlueMapData
{
	public byte level;

	public byte freeTime;

	public ushort costDiamond;

	public ushort tenCostDiamond;

	public byte openSign;

	public DrawBlueMapInfo drawBlueMapInfo
	{
		get
		{
			return BattleShipFactoryPool.GetDrawBlueMapInfo(this.level);
		}
	}

	public bool IsOpen
	{
		get
		{
			return this.openSign == 1;
		}
	}

	public bool IsNeedRedPoint()
	{
		return this.openSign == 1 && this.freeTime > 0;
	}
}
