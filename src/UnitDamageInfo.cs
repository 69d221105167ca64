/// <summary>
/// 部件破损表（Data/partHit）：被击中时按概率造成的部件伤害
/// </summary>
public class UnitDamageInfo
{
    public int id;
    public UnitType partType;
    public int partLv;
    public int hitPercent;      //万分比命中概率
    public float damage;        //部件伤害

    /// <summary>
    /// 指挥塔被击破概率（小数）
    /// </summary>
    public float GetCommanderTower { get { return hitPercent / 10000f; } }
}
