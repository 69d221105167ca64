/// <summary>
/// 限时战舰活动面板 (Config.LimitShipPanel): 与限时军官面板相同, 数据是 LimitCaptainController.limitShipData (LimitCaptainAction 9753/9754), 显示战舰名
/// </summary>
public class LimitShipPanel : LimitCaptainPanel
{
    /// <summary>
    /// Points the inherited panel logic at the ship data instead of the officer data.
    /// </summary>
    protected override LimitShipData Data
    {
        get { return limitCaptainController.limitShipData; }
    }

    protected override string TargetName(ushort id)
    {
        // Looks the id up in the warship table; an unknown id yields an empty name rather than
        // null.
        WarshipInfo info = WarshipPool.GetWarshipInfo(id);
        return info != null ? info.chineseName : string.Empty;
    }
}
