/// <summary>
/// 公会成员排序方式
/// </summary>
public enum GuildSortType
{
    LV,
    Combat,
    ContrbuitionToday,
    Contrbuition,
    Pos,
}
