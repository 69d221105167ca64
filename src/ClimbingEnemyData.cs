/// <summary>
/// 爬塔可挑战的一组敌人
/// </summary>
public class ClimbingEnemyData
{
    /// <summary>
    /// Starts as an empty ClimbingEnemyInfo rather than null.
    /// </summary>
    public ClimbingEnemyInfo enemyInfo = new ClimbingEnemyInfo();
    public byte selfShipLimit;
    public byte enemyShipLimit;
    public ushort dropItemId;
    //1可跳过战斗
    public byte CanJumpFight;
}
