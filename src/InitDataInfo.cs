/// <summary>
/// Keeps one float factor, 10000, between stored numbers and on-screen values; because it is float,
/// 2500 / NUMERICE_RATIO gives 0.25 instead of the integer result 0.
/// </summary>
public class InitDataInfo
{
	// 数据与界面数值之前的倍数
    public const float NUMERICE_RATIO = 10000f;
}
