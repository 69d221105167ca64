/// <summary>
/// 发行地区（由渠道决定，见 AccountControl.GetAreaType）
/// </summary>
public enum AreaType
{
    China,
    America,
    Russian,
    Europe,
    Formosa,
    Korea,
    Germany,
}
