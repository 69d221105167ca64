/// <summary>
/// 道具信息 as ItemPool keeps it by id
/// </summary>
public class ItemInfo : BackpackInfo
{
}
