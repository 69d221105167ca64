/// <summary>
/// 图纸中一艘船的研发状态
/// </summary>
public class BluePrintStateItem
{
    public int id;
    public BluePrintState state = BluePrintState.NODEVELOP;
}
