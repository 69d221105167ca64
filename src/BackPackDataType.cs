/// <summary>
/// 背包分页 (BackpackInfo.clientTypeId)
/// </summary>
public enum BackPackDataType
{
    Item = 1,
    Clip = 2,
    Part = 3,
    Equipment = 4,
}
