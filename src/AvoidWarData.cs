/// <summary>
/// 免战选项: 免战小时数和花费
/// </summary>
public class AvoidWarData
{
    public byte index;
    public byte avoidWarHour;
    public ushort costDiamond;
}
