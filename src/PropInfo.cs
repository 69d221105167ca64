/// <summary>
/// 道具信息 as PropPool reads it from Data/item
/// </summary>
public class PropInfo : BackpackInfo
{
}
