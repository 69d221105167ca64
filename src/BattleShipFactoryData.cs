/// <summary>
/// 玩家在战舰工厂某等级关卡的数据：是否开放、剩余挑战次数
/// </summary>
public class BattleShipFactoryData : System.IComparable
{
    public byte level;
    public byte openSign;       //1 开放
    public byte fightTime;      //剩余挑战次数

    /// <summary>
    /// Looked up by level on every read, so a level missing from the pool gives whatever the pool
    /// returns.
    /// </summary>
    public BattleShipFactoryInfo battleShipFactoryInfo
    {
        get { return BattleShipFactoryPool.GetBattleShipFactoryInfo(level); }
    }

    public bool IsOpen { get { return openSign == 1; } }

    /// <summary>
    /// 开放且还有挑战次数
    /// </summary>
    public bool IsNeedRedPoint()
    {
        return IsOpen && fightTime > 0;
    }

    /// <summary>
    /// Sorts by level, lowest first. The cast throws if obj is not a BattleShipFactoryData.
    /// </summary>
    public int CompareTo(object obj)
    {
        return level.CompareTo(((BattleShipFactoryData)obj).level);
    }
}
