/// <summary>
/// 关卡难度（与章节quality一致）
/// </summary>
public enum GuankaLevel
{
    Normal = 1,
    Hard = 2,
    VeryHard = 3,
}
