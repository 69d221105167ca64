/// <summary>水手大类 (SailorInfo.hugeTypeId)</summary>
public enum SailorType
{
    GUNNER = 1,
    SEAMAN = 2,
}
