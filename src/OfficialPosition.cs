/// <summary>
/// 管理船员界面的筛选：舰长或水手
/// </summary>
public enum OfficialPosition
{
    Captain,
    Sailor,
}
