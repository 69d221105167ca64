/// <summary>
/// 抓捕获得战船提示
/// </summary>
public class AddCatchShipTip : AddShipTip
{
}
