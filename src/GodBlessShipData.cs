/// <summary>
/// 一艘战舰的海神祝福: 已加的属性、祝福值和强化次数
/// </summary>
public class GodBlessShipData
{
    /// <summary>
    /// Key in GodBlessController.shipDataList; ReadShipData reads it first.
    /// </summary>
    public short shipId;
    public int atk;
    public int arm;
    public int crit;
    public int resistCrit;
    public int blessPoint;
    public int strengthCount;
}
