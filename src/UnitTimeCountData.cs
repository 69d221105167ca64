/// <summary>
/// 船坞中正在升级/等待升级的部件计时项
/// </summary>
public class UnitTimeCountData
{
    public UnitDecorator unit;

    /// <summary>
    /// 部件所在战船 id
    /// </summary>
    public int id { get { return unit != null && unit.GetWarShip() != null ? unit.GetWarShip().id : 0; } }

    public UnitType type { get { return unit != null ? unit.GetType() : UnitType.MAINGUN; } }
}
