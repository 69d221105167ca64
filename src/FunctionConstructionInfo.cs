public class FunctionConstructionInfo : ConstructionInfo
{
	/// <summary>
    /// 拥有血量
    /// </summary>
    public int hp;

	/// <summary>
	/// 开启建筑Id
	/// </summary>
    public string openIds;
	
	/// <summary>
	/// 最大存储
	/// </summary>
	public int maxCapacity;
	
	
	public FunctionConstructionInfo()
	{
		
	}
}
